using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using System.ServiceModel;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;




using Telerik.WinControls.UI;
using Telerik.WinControls;


using C1.Win.C1Report;


namespace FenvaLio.SightMax.OperatorGUIv3 {
	public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm {

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem1 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem2 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem3 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem4 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem16 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem17 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem18 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem19 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem20 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem21 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem22 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem5 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem23 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip19 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem24 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem19 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem6 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem25 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip20 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem26 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem20 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem7 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem27 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip21 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem28 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem21 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem8 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem29 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip22 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem30 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem22 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem9 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem31 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip23 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem32 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem23 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem10 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem33 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip24 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem34 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem24 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem11 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem35 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip25 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem36 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem25 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem12 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem37 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip26 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem38 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem26 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem13 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem39 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip27 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem40 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem27 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem14 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem41 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip28 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem42 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem28 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem15 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem43 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip29 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem44 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem29 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem16 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem45 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
			DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup2 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem1 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem2 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem3 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem4 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem5 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem6 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem7 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem8 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem9 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem10 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem11 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup3 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem12 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem13 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem14 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem15 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem16 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem17 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem18 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem19 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem20 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem21 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.XtraBars.Ribbon.GalleryItem galleryItem22 = new DevExpress.XtraBars.Ribbon.GalleryItem();
			DevExpress.Utils.SuperToolTip superToolTip30 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem46 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem30 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip31 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem47 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem31 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip32 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem48 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem32 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip33 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem49 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem33 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip34 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem50 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem34 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip35 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem51 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem35 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip36 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem52 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem36 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip37 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem53 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem37 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem17 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem54 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip38 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem55 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem38 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip39 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem56 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem39 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip40 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem57 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem40 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip41 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem58 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem41 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem18 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem59 = new DevExpress.Utils.ToolTipTitleItem();
			Telerik.WinControls.UI.RadTreeNode radTreeNode1 = new Telerik.WinControls.UI.RadTreeNode();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition2 = new DevExpress.XtraGrid.StyleFormatCondition();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition3 = new DevExpress.XtraGrid.StyleFormatCondition();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition4 = new DevExpress.XtraGrid.StyleFormatCondition();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition5 = new DevExpress.XtraGrid.StyleFormatCondition();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition6 = new DevExpress.XtraGrid.StyleFormatCondition();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition7 = new DevExpress.XtraGrid.StyleFormatCondition();
			this.m_filteredGVColChatState = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_myChatGVStateCol = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_VisitorGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn14 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn15 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn16 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn17 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn18 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn19 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn20 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_lvSessions = new DevExpress.XtraGrid.GridControl();
			this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.m_MainAppMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
			this.m_OptionsBI = new DevExpress.XtraBars.BarButtonItem();
			this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
			this.m_miServerConnection = new DevExpress.XtraBars.BarButtonItem();
			this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
			this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
			this.m_16ImageCollection = new DevExpress.Utils.ImageCollection(this.components);
			this.m_ChangePasswordBI = new DevExpress.XtraBars.BarButtonItem();
			this.m_ChatHistoryBI = new DevExpress.XtraBars.BarButtonItem();
			this.m_ReportsButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
			this.m_DDMWindow = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_ShowHideSiteList = new DevExpress.XtraBars.BarButtonItem();
			this.m_ShowHideOperators = new DevExpress.XtraBars.BarButtonItem();
			this.m_ShowHideChatList = new DevExpress.XtraBars.BarButtonItem();
			this.m_ShowHideGeoLocation = new DevExpress.XtraBars.BarButtonItem();
			this.m_ShowHideChat = new DevExpress.XtraBars.BarButtonItem();
			this.m_ShowHidePageDetails = new DevExpress.XtraBars.BarButtonItem();
			this.m_ShowHideVirtualEarth = new DevExpress.XtraBars.BarButtonItem();
			this.m_ShowHideCoBrowse = new DevExpress.XtraBars.BarButtonItem();
			this.m_ShowHideChatHistory = new DevExpress.XtraBars.BarButtonItem();
			this.m_AppButtinItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_DDMHideSightMax = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_HideButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_ChatSurveysButtonItems = new DevExpress.XtraBars.BarButtonItem();
			this.m_DDMSurveys = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_InviteVisitorButton = new DevExpress.XtraBars.BarButtonItem();
			this.m_BanVisitorButton = new DevExpress.XtraBars.BarButtonItem();
			this.m_ReleaseBanButton = new DevExpress.XtraBars.BarButtonItem();
			this.m_CannedResponsBI = new DevExpress.XtraBars.BarButtonItem();
			this.m_DDMCannedRes = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_miAccountCannedResponses = new DevExpress.XtraBars.BarSubItem();
			this.m_miOperatorCannedResponses = new DevExpress.XtraBars.BarSubItem();
			this.m_miManageCannedResponses = new DevExpress.XtraBars.BarButtonItem();
			this.m_btnJoinChatTB = new DevExpress.XtraBars.BarButtonItem();
			this.m_btnJoinChatAsCoachTB = new DevExpress.XtraBars.BarButtonItem();
			this.m_btnTransferChatTB = new DevExpress.XtraBars.BarButtonItem();
			this.m_DDMTransfer = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_btnEndChatTB = new DevExpress.XtraBars.BarButtonItem();
			this.m_btnAcceptNextChatTB = new DevExpress.XtraBars.BarButtonItem();
			this.rgbiSkins = new DevExpress.XtraBars.RibbonGalleryBarItem();
			this.windowsGallery = new DevExpress.XtraBars.RibbonGalleryBarItem();
			this.m_32ImageCollection = new DevExpress.Utils.ImageCollection(this.components);
			this.m_WindowsGalleryDD = new DevExpress.XtraBars.Ribbon.GalleryDropDown(this.components);
			this.m_TextInviteBtn = new DevExpress.XtraBars.BarButtonItem();
			this.m_ChatsFilterBI = new DevExpress.XtraBars.BarButtonItem();
			this.m_DDMChatsFilter = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_ShowAllChatsCB = new DevExpress.XtraBars.BarCheckItem();
			this.m_ShowOnlyMyChatsCB = new DevExpress.XtraBars.BarCheckItem();
			this.m_filterOnlineOpsCB = new DevExpress.XtraBars.BarCheckItem();
			this.m_filterAvailOpsCB = new DevExpress.XtraBars.BarCheckItem();
			this.m_filterOperatorsBI = new DevExpress.XtraBars.BarButtonItem();
			this.m_DDMFilterOperators = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_changeOpStatusBI = new DevExpress.XtraBars.BarButtonItem();
			this.m_DDMStatus = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_OpStatusOnlineBC = new DevExpress.XtraBars.BarCheckItem();
			this.m_OpStatusAwayBC = new DevExpress.XtraBars.BarCheckItem();
			this.m_OpStatusBack5BC = new DevExpress.XtraBars.BarCheckItem();
			this.m_OpStatusLunchBC = new DevExpress.XtraBars.BarCheckItem();
			this.barButtonGroup1 = new DevExpress.XtraBars.BarButtonGroup();
			this.m_ChatStatReq = new DevExpress.XtraBars.BarStaticItem();
			this.m_VisitorStatTB = new DevExpress.XtraBars.BarStaticItem();
			this.barButtonGroup2 = new DevExpress.XtraBars.BarButtonGroup();
			this.m_ChatStatTotal = new DevExpress.XtraBars.BarStaticItem();
			this.barButtonGroup3 = new DevExpress.XtraBars.BarButtonGroup();
			this.m_ChatStatMine = new DevExpress.XtraBars.BarStaticItem();
			this.barButtonGroup4 = new DevExpress.XtraBars.BarButtonGroup();
			this.barButtonGroup5 = new DevExpress.XtraBars.BarButtonGroup();
			this.m_VisitorStatFiltered = new DevExpress.XtraBars.BarStaticItem();
			this.m_EditRulesBtn = new DevExpress.XtraBars.BarButtonItem();
			this.m_HomePage = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup8 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup7 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.m_SettingsPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonStatusBar1 = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
			this.m_btnAcceptNextChat = new DevExpress.XtraEditors.SimpleButton();
			this.m_SpecificChatbtnCTX = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_btnRespondToSegment = new DevExpress.XtraEditors.SimpleButton();
			this.m_RespondCTX = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_tvChats = new Telerik.WinControls.UI.RadTreeView();
			this.m_ChatOptionsCTX = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_tvOperators = new Telerik.WinControls.UI.RadTreeView();
			this.m_OperatorTreeCTX = new DevExpress.XtraBars.PopupMenu(this.components);
			this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
			this.dockPanel5_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.m_filteredChatGC = new DevExpress.XtraGrid.GridControl();
			this.m_filteredChatsGV = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_filterdGVColSite = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_filteredGVColQueue = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_filteredGVColName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
			this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
			this.m_MyChatsGC = new DevExpress.XtraGrid.GridControl();
			this.m_myChatsGV = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_myChatGVSiteCol = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_myChatGVQueueCol = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_myChatsGVNameCol = new DevExpress.XtraGrid.Columns.GridColumn();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.m_btnPrevChat = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnNextChat = new DevExpress.XtraEditors.SimpleButton();
			this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.m_tvSites = new Telerik.WinControls.UI.RadTreeView();
			this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.dockPanel6_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.grdCntlVisitorInfo = new DevExpress.XtraGrid.GridControl();
			this.grdViewVisitorInfo = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.dockPanel4_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.m_PageDetailsGrid = new DevExpress.XtraGrid.GridControl();
			this.m_pageDetailsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.dockPanel8_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.VirtualEarthBrowser = new System.Windows.Forms.WebBrowser();
			this.dockPanel9_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.m_CoBrowser = new System.Windows.Forms.WebBrowser();
			this.dockPanel10_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.m_ChatHistory = new System.Windows.Forms.WebBrowser();
			this.dockPanel7_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.m_CannedRespGrid = new DevExpress.XtraGrid.GridControl();
			this.m_CannedRespView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_typeNfill = new System.Windows.Forms.TextBox();
			this.m_ctxSysTray = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_miAboutAppFromSysTray = new System.Windows.Forms.ToolStripMenuItem();
			this.m_miHideAppFromSysTray = new System.Windows.Forms.ToolStripMenuItem();
			this.m_miShowAppFromSysTray = new System.Windows.Forms.ToolStripMenuItem();
			this.m_miExitAppFromSysTray = new System.Windows.Forms.ToolStripMenuItem();
			this.layoutViewCard2 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
			this.layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
			this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
			this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
			this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_GeoLocationDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_SiteDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_OperatorDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_ChatDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_myChatsDP = new DevExpress.XtraBars.Docking.DockPanel();
			this.panelContainer2 = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_ChatDockItemContainerItem = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_PageDetails = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_VirtualEarthPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_CoBrowsePanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_ChatHistoryPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_CannedRespPanel = new DevExpress.XtraBars.Docking.DockPanel();
			this.m_SysTrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.m_spoolTimer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_VisitorGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_lvSessions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_MainAppMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_16ImageCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMWindow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMHideSightMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMSurveys)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMCannedRes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMTransfer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_32ImageCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_WindowsGalleryDD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMChatsFilter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMFilterOperators)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_SpecificChatbtnCTX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_RespondCTX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_tvChats)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_ChatOptionsCTX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_tvOperators)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_OperatorTreeCTX)).BeginInit();
			this.dockPanel5_Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_filteredChatGC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_filteredChatsGV)).BeginInit();
			this.controlContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_MyChatsGC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_myChatsGV)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			this.dockPanel3_Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_tvSites)).BeginInit();
			this.dockPanel1_Container.SuspendLayout();
			this.dockPanel6_Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdCntlVisitorInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdViewVisitorInfo)).BeginInit();
			this.dockPanel2_Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_PageDetailsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pageDetailsGridView)).BeginInit();
			this.dockPanel8_Container.SuspendLayout();
			this.dockPanel9_Container.SuspendLayout();
			this.dockPanel10_Container.SuspendLayout();
			this.dockPanel7_Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CannedRespGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_CannedRespView)).BeginInit();
			this.m_ctxSysTray.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewCard2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
			this.panelContainer1.SuspendLayout();
			this.m_GeoLocationDockPanel.SuspendLayout();
			this.m_SiteDockPanel.SuspendLayout();
			this.m_OperatorDockPanel.SuspendLayout();
			this.m_ChatDockPanel.SuspendLayout();
			this.m_myChatsDP.SuspendLayout();
			this.panelContainer2.SuspendLayout();
			this.m_ChatDockItemContainerItem.SuspendLayout();
			this.m_PageDetails.SuspendLayout();
			this.m_VirtualEarthPanel.SuspendLayout();
			this.m_CoBrowsePanel.SuspendLayout();
			this.m_ChatHistoryPanel.SuspendLayout();
			this.m_CannedRespPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_filteredGVColChatState
			// 
			this.m_filteredGVColChatState.Caption = "Chat State";
			this.m_filteredGVColChatState.FieldName = "State";
			this.m_filteredGVColChatState.Name = "m_filteredGVColChatState";
			this.m_filteredGVColChatState.OptionsColumn.AllowEdit = false;
			this.m_filteredGVColChatState.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
			this.m_filteredGVColChatState.Visible = true;
			this.m_filteredGVColChatState.VisibleIndex = 3;
			// 
			// m_myChatGVStateCol
			// 
			this.m_myChatGVStateCol.AppearanceCell.Options.UseTextOptions = true;
			this.m_myChatGVStateCol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.m_myChatGVStateCol.Caption = "Chat State";
			this.m_myChatGVStateCol.FieldName = "State";
			this.m_myChatGVStateCol.Name = "m_myChatGVStateCol";
			this.m_myChatGVStateCol.OptionsColumn.AllowEdit = false;
			this.m_myChatGVStateCol.Visible = true;
			this.m_myChatGVStateCol.VisibleIndex = 3;
			// 
			// m_VisitorGridView
			// 
			this.m_VisitorGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn12,
            this.gridColumn13,
            this.gridColumn14,
            this.gridColumn15,
            this.gridColumn16,
            this.gridColumn17,
            this.gridColumn18,
            this.gridColumn19,
            this.gridColumn20});
			this.m_VisitorGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.m_VisitorGridView.GridControl = this.m_lvSessions;
			this.m_VisitorGridView.Name = "m_VisitorGridView";
			this.m_VisitorGridView.OptionsBehavior.AutoExpandAllGroups = true;
			this.m_VisitorGridView.OptionsBehavior.Editable = false;
			this.m_VisitorGridView.OptionsFilter.AllowColumnMRUFilterList = false;
			this.m_VisitorGridView.OptionsFilter.AllowMRUFilterList = false;
			this.m_VisitorGridView.OptionsLayout.Columns.StoreAllOptions = true;
			this.m_VisitorGridView.OptionsLayout.Columns.StoreAppearance = true;
			this.m_VisitorGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_VisitorGridView.OptionsView.ShowHorzLines = false;
			this.m_VisitorGridView.OptionsView.ShowIndicator = false;
			this.m_VisitorGridView.OptionsView.ShowVertLines = false;
			this.m_VisitorGridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
			this.m_VisitorGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnCustomDraw);
			this.m_VisitorGridView.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.m_VisitorGridView_CustomColumnSort);
			this.m_VisitorGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_VisitorGridView_MouseUp);
			this.m_VisitorGridView.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.m_VisitorGridView_ShowGridMenu);
			// 
			// gridColumn1
			// 
			this.gridColumn1.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn1.Caption = "Site";
			this.gridColumn1.FieldName = "Site";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 0;
			// 
			// gridColumn12
			// 
			this.gridColumn12.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn12.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn12.Caption = "Host Name";
			this.gridColumn12.FieldName = "HostName";
			this.gridColumn12.Name = "gridColumn12";
			this.gridColumn12.Visible = true;
			this.gridColumn12.VisibleIndex = 1;
			// 
			// gridColumn13
			// 
			this.gridColumn13.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn13.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn13.Caption = "Browser";
			this.gridColumn13.FieldName = "Browser";
			this.gridColumn13.Name = "gridColumn13";
			this.gridColumn13.Visible = true;
			this.gridColumn13.VisibleIndex = 2;
			// 
			// gridColumn14
			// 
			this.gridColumn14.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn14.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn14.Caption = "Chat";
			this.gridColumn14.FieldName = "Chat";
			this.gridColumn14.Name = "gridColumn14";
			this.gridColumn14.Visible = true;
			this.gridColumn14.VisibleIndex = 3;
			// 
			// gridColumn15
			// 
			this.gridColumn15.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn15.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn15.Caption = "Current Page";
			this.gridColumn15.FieldName = "CurrentPage";
			this.gridColumn15.Name = "gridColumn15";
			this.gridColumn15.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
			this.gridColumn15.Visible = true;
			this.gridColumn15.VisibleIndex = 4;
			// 
			// gridColumn16
			// 
			this.gridColumn16.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn16.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn16.Caption = "# Pages";
			this.gridColumn16.FieldName = "PagesVisited";
			this.gridColumn16.Name = "gridColumn16";
			this.gridColumn16.Visible = true;
			this.gridColumn16.VisibleIndex = 5;
			// 
			// gridColumn17
			// 
			this.gridColumn17.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn17.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn17.Caption = "# Chats";
			this.gridColumn17.FieldName = "PreviousChats";
			this.gridColumn17.Name = "gridColumn17";
			this.gridColumn17.Visible = true;
			this.gridColumn17.VisibleIndex = 6;
			// 
			// gridColumn18
			// 
			this.gridColumn18.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn18.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn18.Caption = "Time On Site (Idle Time)";
			this.gridColumn18.FieldName = "TimeIdle";
			this.gridColumn18.Name = "gridColumn18";
			this.gridColumn18.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
			this.gridColumn18.Visible = true;
			this.gridColumn18.VisibleIndex = 7;
			// 
			// gridColumn19
			// 
			this.gridColumn19.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn19.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn19.Caption = "# Visits";
			this.gridColumn19.FieldName = "PreviousVisits";
			this.gridColumn19.Name = "gridColumn19";
			this.gridColumn19.Visible = true;
			this.gridColumn19.VisibleIndex = 8;
			// 
			// gridColumn20
			// 
			this.gridColumn20.Caption = "PendingSegs";
			this.gridColumn20.FieldName = "PendingSegs";
			this.gridColumn20.Name = "gridColumn20";
			this.gridColumn20.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// m_lvSessions
			// 
			this.m_lvSessions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvSessions.EmbeddedNavigator.Name = "";
			this.m_lvSessions.Location = new System.Drawing.Point(248, 148);
			this.m_lvSessions.MainView = this.m_VisitorGridView;
			this.m_lvSessions.MenuManager = this.ribbonControl1;
			this.m_lvSessions.Name = "m_lvSessions";
			this.m_lvSessions.ShowOnlyPredefinedDetails = true;
			this.m_lvSessions.Size = new System.Drawing.Size(768, 328);
			this.m_lvSessions.TabIndex = 3;
			this.m_lvSessions.ToolTipController = this.toolTipController1;
			this.m_lvSessions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_VisitorGridView});
			// 
			// ribbonControl1
			// 
			this.ribbonControl1.ApplicationButtonDropDownControl = this.m_MainAppMenu;
			this.ribbonControl1.ApplicationButtonKeyTip = "";
			this.ribbonControl1.ApplicationIcon = ((System.Drawing.Bitmap)(resources.GetObject("ribbonControl1.ApplicationIcon")));
			this.ribbonControl1.Images = this.m_16ImageCollection;
			this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_OptionsBI,
            this.m_ChangePasswordBI,
            this.m_ChatHistoryBI,
            this.m_ReportsButtonItem,
            this.barButtonItem5,
            this.m_AppButtinItem,
            this.m_ChatSurveysButtonItems,
            this.m_InviteVisitorButton,
            this.m_BanVisitorButton,
            this.m_ReleaseBanButton,
            this.m_CannedResponsBI,
            this.m_miManageCannedResponses,
            this.m_btnJoinChatTB,
            this.m_btnJoinChatAsCoachTB,
            this.m_btnTransferChatTB,
            this.m_btnEndChatTB,
            this.m_HideButtonItem,
            this.m_ShowHideSiteList,
            this.m_ShowHideOperators,
            this.m_ShowHideChatList,
            this.m_ShowHideGeoLocation,
            this.m_ShowHideChat,
            this.m_ShowHidePageDetails,
            this.m_ShowHideVirtualEarth,
            this.m_ShowHideCoBrowse,
            this.m_ShowHideChatHistory,
            this.barSubItem1,
            this.barButtonItem2,
            this.barSubItem2,
            this.m_miServerConnection,
            this.barButtonItem4,
            this.barButtonItem6,
            this.barButtonItem8,
            this.m_miAccountCannedResponses,
            this.m_miOperatorCannedResponses,
            this.m_btnAcceptNextChatTB,
            this.rgbiSkins,
            this.windowsGallery,
            this.m_TextInviteBtn,
            this.m_ChatsFilterBI,
            this.m_filterOnlineOpsCB,
            this.m_filterAvailOpsCB,
            this.m_ShowOnlyMyChatsCB,
            this.m_ShowAllChatsCB,
            this.m_filterOperatorsBI,
            this.m_changeOpStatusBI,
            this.m_OpStatusOnlineBC,
            this.m_OpStatusAwayBC,
            this.m_OpStatusBack5BC,
            this.m_OpStatusLunchBC,
            this.barButtonGroup1,
            this.m_ChatStatReq,
            this.m_VisitorStatTB,
            this.barButtonGroup2,
            this.barButtonGroup3,
            this.barButtonGroup4,
            this.barButtonGroup5,
            this.m_ChatStatTotal,
            this.m_ChatStatMine,
            this.m_VisitorStatFiltered,
            this.m_EditRulesBtn});
			this.ribbonControl1.LargeImages = this.m_32ImageCollection;
			this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
			this.ribbonControl1.MaxItemId = 90;
			this.ribbonControl1.Name = "ribbonControl1";
			this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.m_HomePage,
            this.m_SettingsPage});
			this.ribbonControl1.SelectedPage = this.m_HomePage;
			this.ribbonControl1.Size = new System.Drawing.Size(1016, 148);
			this.ribbonControl1.StatusBar = this.ribbonStatusBar1;
			this.ribbonControl1.Toolbar.ItemLinks.Add(this.m_OptionsBI);
			this.ribbonControl1.Toolbar.ItemLinks.Add(this.m_btnAcceptNextChatTB);
			this.ribbonControl1.Toolbar.ItemLinks.Add(this.m_btnEndChatTB);
			this.ribbonControl1.Toolbar.ItemLinks.Add(this.m_AppButtinItem);
            // 
			// ApplicationMenu
			// 
			this.m_MainAppMenu.BottomPaneControlContainer = null;
			this.m_MainAppMenu.ItemLinks.Add(this.m_OptionsBI);
			this.m_MainAppMenu.ItemLinks.Add(this.barSubItem1);
			this.m_MainAppMenu.ItemLinks.Add(this.barSubItem2);
			this.m_MainAppMenu.ItemLinks.Add(this.barButtonItem2);
			this.m_MainAppMenu.Name = "m_MainAppMenu";
			this.m_MainAppMenu.Ribbon = this.ribbonControl1;
			this.m_MainAppMenu.RightPaneControlContainer = null;
			this.m_MainAppMenu.RightPaneWidth = 240;
			// 
			// m_OptionsBI
			// 
			this.m_OptionsBI.Caption = "Options";
			this.m_OptionsBI.Description = "Operator Settings & Preferences";
			this.m_OptionsBI.Id = 0;
			this.m_OptionsBI.ImageIndex = 20;
			this.m_OptionsBI.LargeImageIndex = 15;
			this.m_OptionsBI.Name = "m_OptionsBI";
			this.m_OptionsBI.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem1.Text = "Options";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "Customize notifications, spell check\r\noptions, and Operator Away time outs.";
			toolTipTitleItem2.LeftIndent = 6;
			toolTipTitleItem2.Text = "Shortcut: None";
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			superToolTip1.Items.Add(toolTipSeparatorItem1);
			superToolTip1.Items.Add(toolTipTitleItem2);
			this.m_OptionsBI.SuperTip = superToolTip1;
			this.m_OptionsBI.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSetOptions);
			// 
			// barSubItem1
			// 
			this.barSubItem1.Caption = "Server";
			this.barSubItem1.Description = "Connect or Disconnect from the Server";
			this.barSubItem1.Id = 32;
			this.barSubItem1.ImageIndex = 34;
			this.barSubItem1.LargeImageIndex = 18;
			this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_miServerConnection)});
			this.barSubItem1.Name = "barSubItem1";
			this.barSubItem1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			// 
			// m_miServerConnection
			// 
			this.m_miServerConnection.Caption = "&Connect";
			this.m_miServerConnection.Description = "Disconnect or Reconnect to the SightMax Server";
			this.m_miServerConnection.Id = 35;
			this.m_miServerConnection.LargeImageIndex = 29;
			this.m_miServerConnection.Name = "m_miServerConnection";
			toolTipTitleItem3.Text = "Connection";
			toolTipItem2.LeftIndent = 6;
			toolTipItem2.Text = "Connect or disconnect from the\r\nSightMax server.";
			superToolTip2.Items.Add(toolTipTitleItem3);
			superToolTip2.Items.Add(toolTipItem2);
			this.m_miServerConnection.SuperTip = superToolTip2;
			this.m_miServerConnection.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnServerConnection);
			// 
			// barSubItem2
			// 
			this.barSubItem2.Caption = "Help";
			this.barSubItem2.Description = "General Help For SightMax";
			this.barSubItem2.Id = 34;
			this.barSubItem2.ImageIndex = 35;
			this.barSubItem2.LargeImageIndex = 19;
			this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem6),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem8)});
			this.barSubItem2.Name = "barSubItem2";
			this.barSubItem2.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			// 
			// barButtonItem4
			// 
			this.barButtonItem4.Caption = "Operator Quickstart Guide";
			this.barButtonItem4.Description = "A brief reference to get you familiar with the SightMax Operator Console";
			this.barButtonItem4.Id = 36;
			this.barButtonItem4.ImageIndex = 36;
			this.barButtonItem4.LargeImageIndex = 20;
			this.barButtonItem4.Name = "barButtonItem4";
			toolTipTitleItem4.Text = "Operator Quickstart Guide";
			toolTipItem3.LeftIndent = 6;
			toolTipItem3.Text = "An overview of the functionality\r\nprovided by the SightMax Operator\r\nConsole.\r" +
                "\n";
			superToolTip3.Items.Add(toolTipTitleItem4);
			superToolTip3.Items.Add(toolTipItem3);
			this.barButtonItem4.SuperTip = superToolTip3;
			this.barButtonItem4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnOperatorQuickstartGuide);
			// 
			// barButtonItem6
			// 
			this.barButtonItem6.Caption = "SightMax Icon List";
			this.barButtonItem6.Description = "A guide to the SightMax Icons";
			this.barButtonItem6.Id = 37;
			this.barButtonItem6.ImageIndex = 38;
			this.barButtonItem6.LargeImageIndex = 32;
			this.barButtonItem6.Name = "barButtonItem6";
			toolTipTitleItem5.Text = "SightMax Icon List";
			toolTipItem4.LeftIndent = 6;
			toolTipItem4.Text = "Provides a reference to the various \r\nicons used in the SightMax Operator \r\nCon" +
                "sole.";
			superToolTip4.Items.Add(toolTipTitleItem5);
			superToolTip4.Items.Add(toolTipItem4);
			this.barButtonItem6.SuperTip = superToolTip4;
			this.barButtonItem6.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnViewIconList);
			// 
			// barButtonItem8
			// 
			this.barButtonItem8.Caption = "About";
			this.barButtonItem8.Description = "SightMax Version and Copyright information";
			this.barButtonItem8.Id = 38;
			this.barButtonItem8.ImageIndex = 37;
			this.barButtonItem8.LargeImageIndex = 31;
			this.barButtonItem8.Name = "barButtonItem8";
			this.barButtonItem8.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAboutSightMax);
			// 
			// barButtonItem2
			// 
			this.barButtonItem2.Caption = "Exit";
			this.barButtonItem2.Description = "Close the SightMax Operator Console";
			this.barButtonItem2.Id = 33;
			this.barButtonItem2.ImageIndex = 33;
			this.barButtonItem2.LargeImageIndex = 17;
			this.barButtonItem2.Name = "barButtonItem2";
			toolTipTitleItem6.Text = "Exit";
			toolTipItem5.LeftIndent = 6;
			toolTipItem5.Text = "Exit and close down the SightMax\r\nApplicatoin.";
			superToolTip5.Items.Add(toolTipTitleItem6);
			superToolTip5.Items.Add(toolTipItem5);
			this.barButtonItem2.SuperTip = superToolTip5;
			this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnExitApp);
			// 
			// m_16ImageCollection
			// 
			this.m_16ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_16ImageCollection.ImageStream")));
			// 
			// m_ChangePasswordBI
			// 
			this.m_ChangePasswordBI.Caption = "Change &Password";
			this.m_ChangePasswordBI.Id = 1;
			this.m_ChangePasswordBI.ImageIndex = 22;
			this.m_ChangePasswordBI.LargeImageIndex = 16;
			this.m_ChangePasswordBI.Name = "m_ChangePasswordBI";
			this.m_ChangePasswordBI.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem7.Text = "Change Password";
			toolTipItem6.LeftIndent = 6;
			toolTipItem6.Text = "Change the current Operator Password";
			toolTipTitleItem8.LeftIndent = 6;
			toolTipTitleItem8.Text = "Shortcut: None";
			superToolTip6.Items.Add(toolTipTitleItem7);
			superToolTip6.Items.Add(toolTipItem6);
			superToolTip6.Items.Add(toolTipSeparatorItem2);
			superToolTip6.Items.Add(toolTipTitleItem8);
			this.m_ChangePasswordBI.SuperTip = superToolTip6;
			this.m_ChangePasswordBI.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnChangePassword);
			// 
			// m_ChatHistoryBI
			// 
			this.m_ChatHistoryBI.Caption = "&Historical Chats";
			this.m_ChatHistoryBI.Id = 5;
			this.m_ChatHistoryBI.ImageIndex = 21;
			this.m_ChatHistoryBI.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F10);
			this.m_ChatHistoryBI.LargeImageIndex = 14;
			this.m_ChatHistoryBI.Name = "m_ChatHistoryBI";
			this.m_ChatHistoryBI.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem9.Text = "Chat History";
			toolTipItem7.LeftIndent = 6;
			toolTipItem7.Text = "Allows the Operator to lookup and \r\nview previous chats that occurred.";
			toolTipTitleItem10.LeftIndent = 6;
			toolTipTitleItem10.Text = "Shortcut: F10";
			superToolTip7.Items.Add(toolTipTitleItem9);
			superToolTip7.Items.Add(toolTipItem7);
			superToolTip7.Items.Add(toolTipSeparatorItem3);
			superToolTip7.Items.Add(toolTipTitleItem10);
			this.m_ChatHistoryBI.SuperTip = superToolTip7;
			this.m_ChatHistoryBI.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnShowChatHistoryDlg);
			// 
			// m_ReportsButtonItem
			// 
			this.m_ReportsButtonItem.Caption = "Reports";
			this.m_ReportsButtonItem.Enabled = false;
			this.m_ReportsButtonItem.Id = 6;
			this.m_ReportsButtonItem.ImageIndex = 25;
			this.m_ReportsButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F11);
			this.m_ReportsButtonItem.LargeImageIndex = 13;
			this.m_ReportsButtonItem.Name = "m_ReportsButtonItem";
			this.m_ReportsButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem11.Text = "Reports";
			toolTipItem8.Text = "Administrators are able to generate\r\ndifferent reports based on specified\r\ncrite" +
                "ria.";
			toolTipTitleItem12.Text = "Shortcut: F11";
			superToolTip8.Items.Add(toolTipTitleItem11);
			superToolTip8.Items.Add(toolTipItem8);
			superToolTip8.Items.Add(toolTipSeparatorItem4);
			superToolTip8.Items.Add(toolTipTitleItem12);
			this.m_ReportsButtonItem.SuperTip = superToolTip8;
			this.m_ReportsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnReportDlg);
			// 
			// barButtonItem5
			// 
			this.barButtonItem5.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.barButtonItem5.Caption = "&Windows";
			this.barButtonItem5.DropDownControl = this.m_DDMWindow;
			this.barButtonItem5.Id = 7;
			this.barButtonItem5.ImageIndex = 24;
			this.barButtonItem5.LargeImageIndex = 12;
			this.barButtonItem5.Name = "barButtonItem5";
			this.barButtonItem5.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			// 
			// m_DDMWindow
			// 
			this.m_DDMWindow.ItemLinks.Add(this.m_ShowHideSiteList);
			this.m_DDMWindow.ItemLinks.Add(this.m_ShowHideOperators);
			this.m_DDMWindow.ItemLinks.Add(this.m_ShowHideChatList);
			this.m_DDMWindow.ItemLinks.Add(this.m_ShowHideGeoLocation);
			this.m_DDMWindow.ItemLinks.Add(this.m_ShowHideChat);
			this.m_DDMWindow.ItemLinks.Add(this.m_ShowHidePageDetails);
			this.m_DDMWindow.ItemLinks.Add(this.m_ShowHideVirtualEarth);
			this.m_DDMWindow.ItemLinks.Add(this.m_ShowHideCoBrowse);
			this.m_DDMWindow.ItemLinks.Add(this.m_ShowHideChatHistory);
			this.m_DDMWindow.Name = "m_DDMWindow";
			this.m_DDMWindow.Ribbon = this.ribbonControl1;
			// 
			// m_ShowHideSiteList
			// 
			this.m_ShowHideSiteList.Caption = "Websites";
			this.m_ShowHideSiteList.Id = 22;
			this.m_ShowHideSiteList.ImageIndex = 0;
			this.m_ShowHideSiteList.LargeImageIndex = 21;
			this.m_ShowHideSiteList.Name = "m_ShowHideSiteList";
			toolTipTitleItem13.Text = "Website Panel";
			toolTipItem9.LeftIndent = 6;
			toolTipItem9.Text = "Show or Hide the website panel.";
			superToolTip9.Items.Add(toolTipTitleItem13);
			superToolTip9.Items.Add(toolTipItem9);
			this.m_ShowHideSiteList.SuperTip = superToolTip9;
			this.m_ShowHideSiteList.Tag = "m_SiteDockPanel";
			this.m_ShowHideSiteList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onShowHideWindow);
			// 
			// m_ShowHideOperators
			// 
			this.m_ShowHideOperators.Caption = "Operators";
			this.m_ShowHideOperators.Id = 23;
			this.m_ShowHideOperators.ImageIndex = 3;
			this.m_ShowHideOperators.LargeImageIndex = 4;
			this.m_ShowHideOperators.Name = "m_ShowHideOperators";
			toolTipTitleItem14.Text = "Operators Panel";
			toolTipItem10.LeftIndent = 6;
			toolTipItem10.Text = "Show or Hide the Operator panel";
			superToolTip10.Items.Add(toolTipTitleItem14);
			superToolTip10.Items.Add(toolTipItem10);
			this.m_ShowHideOperators.SuperTip = superToolTip10;
			this.m_ShowHideOperators.Tag = "m_OperatorDockPanel";
			this.m_ShowHideOperators.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onShowHideWindow);
			// 
			// m_ShowHideChatList
			// 
			this.m_ShowHideChatList.Caption = "Chats";
			this.m_ShowHideChatList.Id = 24;
			this.m_ShowHideChatList.ImageIndex = 2;
			this.m_ShowHideChatList.LargeImageIndex = 25;
			this.m_ShowHideChatList.Name = "m_ShowHideChatList";
			toolTipTitleItem15.Text = "Chats Panel";
			toolTipItem11.LeftIndent = 6;
			toolTipItem11.Text = "Show or Hide the panel containing\r\na list of the current chats.";
			superToolTip11.Items.Add(toolTipTitleItem15);
			superToolTip11.Items.Add(toolTipItem11);
			this.m_ShowHideChatList.SuperTip = superToolTip11;
			this.m_ShowHideChatList.Tag = "m_ChatDockPanel";
			this.m_ShowHideChatList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onShowHideWindow);
			// 
			// m_ShowHideGeoLocation
			// 
			this.m_ShowHideGeoLocation.Caption = "GeoLocation";
			this.m_ShowHideGeoLocation.Id = 25;
			this.m_ShowHideGeoLocation.ImageIndex = 1;
			this.m_ShowHideGeoLocation.LargeImageIndex = 23;
			this.m_ShowHideGeoLocation.Name = "m_ShowHideGeoLocation";
			toolTipTitleItem16.Text = "GeoLocation";
			toolTipItem12.LeftIndent = 6;
			toolTipItem12.Text = "Show or Hide the panel containing the visitors GeoLocation.";
			superToolTip12.Items.Add(toolTipTitleItem16);
			superToolTip12.Items.Add(toolTipItem12);
			this.m_ShowHideGeoLocation.SuperTip = superToolTip12;
			this.m_ShowHideGeoLocation.Tag = "m_GeoLocationDockPanel";
			this.m_ShowHideGeoLocation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onShowHideWindow);
			// 
			// m_ShowHideChat
			// 
			this.m_ShowHideChat.Caption = "Chat";
			this.m_ShowHideChat.Id = 26;
			this.m_ShowHideChat.ImageIndex = 5;
			this.m_ShowHideChat.LargeImageIndex = 7;
			this.m_ShowHideChat.Name = "m_ShowHideChat";
			toolTipTitleItem17.Text = "Chat Panel";
			toolTipItem13.LeftIndent = 6;
			toolTipItem13.Text = "Show or Hide the panel containing\r\nthe Operators current chat.";
			superToolTip13.Items.Add(toolTipTitleItem17);
			superToolTip13.Items.Add(toolTipItem13);
			this.m_ShowHideChat.SuperTip = superToolTip13;
			this.m_ShowHideChat.Tag = "m_ChatDockItemContainerItem";
			this.m_ShowHideChat.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onShowHideWindow);
			// 
			// m_ShowHidePageDetails
			// 
			this.m_ShowHidePageDetails.Caption = "Page Details";
			this.m_ShowHidePageDetails.Id = 27;
			this.m_ShowHidePageDetails.ImageIndex = 7;
			this.m_ShowHidePageDetails.LargeImageIndex = 27;
			this.m_ShowHidePageDetails.Name = "m_ShowHidePageDetails";
			toolTipTitleItem18.Text = "Page Details Panel";
			toolTipItem14.LeftIndent = 6;
			toolTipItem14.Text = "Show or Hide the Page Details\r\nof the currently selected visitor.";
			superToolTip14.Items.Add(toolTipTitleItem18);
			superToolTip14.Items.Add(toolTipItem14);
			this.m_ShowHidePageDetails.SuperTip = superToolTip14;
			this.m_ShowHidePageDetails.Tag = "m_PageDetails";
			this.m_ShowHidePageDetails.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onShowHideWindow);
			// 
			// m_ShowHideVirtualEarth
			// 
			this.m_ShowHideVirtualEarth.Caption = "Virtual Earth";
			this.m_ShowHideVirtualEarth.Id = 28;
			this.m_ShowHideVirtualEarth.ImageIndex = 6;
			this.m_ShowHideVirtualEarth.LargeImageIndex = 22;
			this.m_ShowHideVirtualEarth.Name = "m_ShowHideVirtualEarth";
			toolTipTitleItem19.Text = "Virtual Earth Panel";
			toolTipItem15.LeftIndent = 6;
			toolTipItem15.Text = "Show or Hide the panel containing\r\nthe currently selected visitor\'s \r\nVirtual Ea" +
                "rth location.";
			superToolTip15.Items.Add(toolTipTitleItem19);
			superToolTip15.Items.Add(toolTipItem15);
			this.m_ShowHideVirtualEarth.SuperTip = superToolTip15;
			this.m_ShowHideVirtualEarth.Tag = "m_VirtualEarthPanel";
			this.m_ShowHideVirtualEarth.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onShowHideWindow);
			// 
			// m_ShowHideCoBrowse
			// 
			this.m_ShowHideCoBrowse.Caption = "Co-Browse";
			this.m_ShowHideCoBrowse.Id = 29;
			this.m_ShowHideCoBrowse.ImageIndex = 4;
			this.m_ShowHideCoBrowse.LargeImageIndex = 24;
			this.m_ShowHideCoBrowse.Name = "m_ShowHideCoBrowse";
			toolTipTitleItem20.Text = "Co-Browse Panel";
			toolTipItem16.LeftIndent = 6;
			toolTipItem16.Text = "Show or Hide the Co-Browse Panel.";
			superToolTip16.Items.Add(toolTipTitleItem20);
			superToolTip16.Items.Add(toolTipItem16);
			this.m_ShowHideCoBrowse.SuperTip = superToolTip16;
			this.m_ShowHideCoBrowse.Tag = "m_CoBrowsePanel";
			this.m_ShowHideCoBrowse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onShowHideWindow);
			// 
			// m_ShowHideChatHistory
			// 
			this.m_ShowHideChatHistory.Caption = "Chat History";
			this.m_ShowHideChatHistory.Id = 30;
			this.m_ShowHideChatHistory.ImageIndex = 21;
			this.m_ShowHideChatHistory.LargeImageIndex = 26;
			this.m_ShowHideChatHistory.Name = "m_ShowHideChatHistory";
			toolTipTitleItem21.Text = "Chat History Panel";
			toolTipItem17.LeftIndent = 6;
			toolTipItem17.Text = "Show or Hide the currently selected\r\nvisitors Chat History.";
			superToolTip17.Items.Add(toolTipTitleItem21);
			superToolTip17.Items.Add(toolTipItem17);
			this.m_ShowHideChatHistory.SuperTip = superToolTip17;
			this.m_ShowHideChatHistory.Tag = "m_ChatHistoryPanel";
			this.m_ShowHideChatHistory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onShowHideWindow);
			// 
			// m_AppButtinItem
			// 
			this.m_AppButtinItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.m_AppButtinItem.Caption = "&Application";
			this.m_AppButtinItem.DropDownControl = this.m_DDMHideSightMax;
			this.m_AppButtinItem.Id = 8;
			this.m_AppButtinItem.ImageIndex = 23;
			this.m_AppButtinItem.LargeImageIndex = 11;
			this.m_AppButtinItem.Name = "m_AppButtinItem";
			this.m_AppButtinItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem22.Text = "Application";
			toolTipItem18.LeftIndent = 6;
			toolTipItem18.Text = "Minimize SightMax to the\r\ntaskbar, or show it.";
			toolTipTitleItem23.LeftIndent = 6;
			toolTipTitleItem23.Text = "Shortcut: None";
			superToolTip18.Items.Add(toolTipTitleItem22);
			superToolTip18.Items.Add(toolTipItem18);
			superToolTip18.Items.Add(toolTipSeparatorItem5);
			superToolTip18.Items.Add(toolTipTitleItem23);
			this.m_AppButtinItem.SuperTip = superToolTip18;
			this.m_AppButtinItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnHideApp);
			// 
			// m_DDMHideSightMax
			// 
			this.m_DDMHideSightMax.ItemLinks.Add(this.m_HideButtonItem);
			this.m_DDMHideSightMax.Name = "m_DDMHideSightMax";
			this.m_DDMHideSightMax.Ribbon = this.ribbonControl1;
			// 
			// m_HideButtonItem
			// 
			this.m_HideButtonItem.Caption = "Hide SightMax";
			this.m_HideButtonItem.Id = 21;
			this.m_HideButtonItem.Name = "m_HideButtonItem";
			this.m_HideButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnHideApp);
			// 
			// m_ChatSurveysButtonItems
			// 
			this.m_ChatSurveysButtonItems.ActAsDropDown = true;
			this.m_ChatSurveysButtonItems.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.m_ChatSurveysButtonItems.Caption = "Chat S&urveys   ";
			this.m_ChatSurveysButtonItems.DropDownControl = this.m_DDMSurveys;
			this.m_ChatSurveysButtonItems.Enabled = false;
			this.m_ChatSurveysButtonItems.Id = 9;
			this.m_ChatSurveysButtonItems.ImageIndex = 26;
			this.m_ChatSurveysButtonItems.LargeImageIndex = 10;
			this.m_ChatSurveysButtonItems.Name = "m_ChatSurveysButtonItems";
			this.m_ChatSurveysButtonItems.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem24.Text = "Chat Surveys";
			toolTipItem19.Text = "Account and Website Adminsitrators\r\nare able to edit the Pre-Chat and\r\nOffline " +
                "surveys.";
			toolTipTitleItem25.Text = "Shortcut: None";
			superToolTip19.Items.Add(toolTipTitleItem24);
			superToolTip19.Items.Add(toolTipItem19);
			superToolTip19.Items.Add(toolTipSeparatorItem6);
			superToolTip19.Items.Add(toolTipTitleItem25);
			this.m_ChatSurveysButtonItems.SuperTip = superToolTip19;
			// 
			// m_DDMSurveys
			// 
			this.m_DDMSurveys.Name = "m_DDMSurveys";
			this.m_DDMSurveys.Ribbon = this.ribbonControl1;
			// 
			// m_InviteVisitorButton
			// 
			this.m_InviteVisitorButton.Caption = "&Invite Visitor";
			this.m_InviteVisitorButton.Id = 10;
			this.m_InviteVisitorButton.ImageIndex = 12;
			this.m_InviteVisitorButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F2);
			this.m_InviteVisitorButton.LargeImageIndex = 9;
			this.m_InviteVisitorButton.Name = "m_InviteVisitorButton";
			this.m_InviteVisitorButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem26.Text = "Invite Visitor To Chat";
			toolTipItem20.LeftIndent = 6;
			toolTipItem20.Text = "Invite the selected \r\nvisitor on the website \r\nto chat.\r\n";
			toolTipTitleItem27.LeftIndent = 6;
			toolTipTitleItem27.Text = "Shotcut: F2";
			superToolTip20.Items.Add(toolTipTitleItem26);
			superToolTip20.Items.Add(toolTipItem20);
			superToolTip20.Items.Add(toolTipSeparatorItem7);
			superToolTip20.Items.Add(toolTipTitleItem27);
			this.m_InviteVisitorButton.SuperTip = superToolTip20;
			this.m_InviteVisitorButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnInviteSessionToChat);
			// 
			// m_BanVisitorButton
			// 
			this.m_BanVisitorButton.Caption = "&Ban Visitor";
			this.m_BanVisitorButton.Id = 11;
			this.m_BanVisitorButton.ImageIndex = 17;
			this.m_BanVisitorButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F3);
			this.m_BanVisitorButton.LargeImageIndex = 3;
			this.m_BanVisitorButton.Name = "m_BanVisitorButton";
			this.m_BanVisitorButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem28.Text = "Ban Visitor";
			toolTipItem21.LeftIndent = 6;
			toolTipItem21.Text = "Ban the selected visitor from chatting.";
			toolTipTitleItem29.LeftIndent = 6;
			toolTipTitleItem29.Text = "Shortcut: F3";
			superToolTip21.Items.Add(toolTipTitleItem28);
			superToolTip21.Items.Add(toolTipItem21);
			superToolTip21.Items.Add(toolTipSeparatorItem8);
			superToolTip21.Items.Add(toolTipTitleItem29);
			this.m_BanVisitorButton.SuperTip = superToolTip21;
			this.m_BanVisitorButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnBanVisitor);
			// 
			// m_ReleaseBanButton
			// 
			this.m_ReleaseBanButton.Caption = "&Release Ban";
			this.m_ReleaseBanButton.Id = 12;
			this.m_ReleaseBanButton.ImageIndex = 16;
			this.m_ReleaseBanButton.LargeImageIndex = 2;
			this.m_ReleaseBanButton.Name = "m_ReleaseBanButton";
			this.m_ReleaseBanButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem30.Text = "Release Ban";
			toolTipItem22.LeftIndent = 6;
			toolTipItem22.Text = "Release a ban on the \r\ncurrenetly selected banned \r\nvisitor.";
			toolTipTitleItem31.LeftIndent = 6;
			toolTipTitleItem31.Text = "Shortcut: None";
			superToolTip22.Items.Add(toolTipTitleItem30);
			superToolTip22.Items.Add(toolTipItem22);
			superToolTip22.Items.Add(toolTipSeparatorItem9);
			superToolTip22.Items.Add(toolTipTitleItem31);
			this.m_ReleaseBanButton.SuperTip = superToolTip22;
			this.m_ReleaseBanButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnReleaseVisitorBan);
			// 
			// m_CannedResponsBI
			// 
			this.m_CannedResponsBI.ActAsDropDown = true;
			this.m_CannedResponsBI.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.m_CannedResponsBI.Caption = "&Canned Responses";
			this.m_CannedResponsBI.DropDownControl = this.m_DDMCannedRes;
			this.m_CannedResponsBI.Enabled = false;
			this.m_CannedResponsBI.Id = 13;
			this.m_CannedResponsBI.ImageIndex = 14;
			this.m_CannedResponsBI.LargeImageIndex = 1;
			this.m_CannedResponsBI.Name = "m_CannedResponsBI";
			this.m_CannedResponsBI.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem32.Text = "Canned Responses";
			toolTipItem23.LeftIndent = 6;
			toolTipItem23.Text = "A dropdown list of all \r\nCanned Responses with\r\nassigned shortcuts.";
			toolTipTitleItem33.LeftIndent = 6;
			toolTipTitleItem33.Text = "Shortcut: None";
			superToolTip23.Items.Add(toolTipTitleItem32);
			superToolTip23.Items.Add(toolTipItem23);
			superToolTip23.Items.Add(toolTipSeparatorItem10);
			superToolTip23.Items.Add(toolTipTitleItem33);
			this.m_CannedResponsBI.SuperTip = superToolTip23;
			// 
			// m_DDMCannedRes
			// 
			this.m_DDMCannedRes.ItemLinks.Add(this.m_miAccountCannedResponses);
			this.m_DDMCannedRes.ItemLinks.Add(this.m_miOperatorCannedResponses);
			this.m_DDMCannedRes.Name = "m_DDMCannedRes";
			this.m_DDMCannedRes.Ribbon = this.ribbonControl1;
			// 
			// m_miAccountCannedResponses
			// 
			this.m_miAccountCannedResponses.Caption = "Account";
			this.m_miAccountCannedResponses.Id = 39;
			this.m_miAccountCannedResponses.Name = "m_miAccountCannedResponses";
			// 
			// m_miOperatorCannedResponses
			// 
			this.m_miOperatorCannedResponses.Caption = "Operator";
			this.m_miOperatorCannedResponses.Id = 40;
			this.m_miOperatorCannedResponses.Name = "m_miOperatorCannedResponses";
			// 
			// m_miManageCannedResponses
			// 
			this.m_miManageCannedResponses.Caption = "&Manage";
			this.m_miManageCannedResponses.Id = 14;
			this.m_miManageCannedResponses.ImageIndex = 15;
			this.m_miManageCannedResponses.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F4);
			this.m_miManageCannedResponses.LargeImageIndex = 0;
			this.m_miManageCannedResponses.Name = "m_miManageCannedResponses";
			this.m_miManageCannedResponses.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem34.Text = "Manage Canned Responses";
			toolTipItem24.LeftIndent = 6;
			toolTipItem24.Text = "Opens the Canned Response\r\nManager.";
			toolTipTitleItem35.LeftIndent = 6;
			toolTipTitleItem35.Text = "Shortcut: F4";
			superToolTip24.Items.Add(toolTipTitleItem34);
			superToolTip24.Items.Add(toolTipItem24);
			superToolTip24.Items.Add(toolTipSeparatorItem11);
			superToolTip24.Items.Add(toolTipTitleItem35);
			this.m_miManageCannedResponses.SuperTip = superToolTip24;
			this.m_miManageCannedResponses.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnManageCannedResponses);
			// 
			// m_btnJoinChatTB
			// 
			this.m_btnJoinChatTB.Caption = "Join";
			this.m_btnJoinChatTB.Enabled = false;
			this.m_btnJoinChatTB.Id = 16;
			this.m_btnJoinChatTB.ImageIndex = 13;
			this.m_btnJoinChatTB.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F6);
			this.m_btnJoinChatTB.LargeImageIndex = 5;
			this.m_btnJoinChatTB.Name = "m_btnJoinChatTB";
			this.m_btnJoinChatTB.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem36.Text = "Join Chat";
			toolTipItem25.LeftIndent = 6;
			toolTipItem25.Text = "Join the selected chat\r\nas a regular Operator.";
			toolTipTitleItem37.LeftIndent = 6;
			toolTipTitleItem37.Text = "Shortcut: F6";
			superToolTip25.Items.Add(toolTipTitleItem36);
			superToolTip25.Items.Add(toolTipItem25);
			superToolTip25.Items.Add(toolTipSeparatorItem12);
			superToolTip25.Items.Add(toolTipTitleItem37);
			this.m_btnJoinChatTB.SuperTip = superToolTip25;
			this.m_btnJoinChatTB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnJoinChat);
			// 
			// m_btnJoinChatAsCoachTB
			// 
			this.m_btnJoinChatAsCoachTB.Caption = "Coach";
			this.m_btnJoinChatAsCoachTB.Enabled = false;
			this.m_btnJoinChatAsCoachTB.Id = 17;
			this.m_btnJoinChatAsCoachTB.ImageIndex = 3;
			this.m_btnJoinChatAsCoachTB.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F7);
			this.m_btnJoinChatAsCoachTB.LargeImageIndex = 4;
			this.m_btnJoinChatAsCoachTB.Name = "m_btnJoinChatAsCoachTB";
			this.m_btnJoinChatAsCoachTB.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem38.Text = "Coach Chat";
			toolTipItem26.Text = "Join the selected chat as a Coach.\r\nChat segments you send initially\r\ndefault to" +
                " private visibility.";
			toolTipTitleItem39.Text = "Shortcut: F7";
			superToolTip26.Items.Add(toolTipTitleItem38);
			superToolTip26.Items.Add(toolTipItem26);
			superToolTip26.Items.Add(toolTipSeparatorItem13);
			superToolTip26.Items.Add(toolTipTitleItem39);
			this.m_btnJoinChatAsCoachTB.SuperTip = superToolTip26;
			this.m_btnJoinChatAsCoachTB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnJoinChatAsCoach);
			// 
			// m_btnTransferChatTB
			// 
			this.m_btnTransferChatTB.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.m_btnTransferChatTB.Caption = "Transfer";
			this.m_btnTransferChatTB.DropDownControl = this.m_DDMTransfer;
			this.m_btnTransferChatTB.Enabled = false;
			this.m_btnTransferChatTB.Id = 18;
			this.m_btnTransferChatTB.ImageIndex = 18;
			this.m_btnTransferChatTB.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F8);
			this.m_btnTransferChatTB.LargeImageIndex = 6;
			this.m_btnTransferChatTB.Name = "m_btnTransferChatTB";
			this.m_btnTransferChatTB.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem40.Text = "Transfer Chat";
			toolTipItem27.LeftIndent = 6;
			toolTipItem27.Text = "Transfer the selected chat\r\nto a chosen Operator.";
			toolTipTitleItem41.LeftIndent = 6;
			toolTipTitleItem41.Text = "Shortcut: F8";
			superToolTip27.Items.Add(toolTipTitleItem40);
			superToolTip27.Items.Add(toolTipItem27);
			superToolTip27.Items.Add(toolTipSeparatorItem14);
			superToolTip27.Items.Add(toolTipTitleItem41);
			this.m_btnTransferChatTB.SuperTip = superToolTip27;
			this.m_btnTransferChatTB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnBuildXfrMenu);
			// 
			// m_DDMTransfer
			// 
			this.m_DDMTransfer.Name = "m_DDMTransfer";
			this.m_DDMTransfer.Ribbon = this.ribbonControl1;
			// 
			// m_btnEndChatTB
			// 
			this.m_btnEndChatTB.Caption = "End";
			this.m_btnEndChatTB.Enabled = false;
			this.m_btnEndChatTB.Id = 19;
			this.m_btnEndChatTB.ImageIndex = 19;
			this.m_btnEndChatTB.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F9);
			this.m_btnEndChatTB.LargeImageIndex = 8;
			this.m_btnEndChatTB.Name = "m_btnEndChatTB";
			this.m_btnEndChatTB.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem42.Text = "End Chat";
			toolTipItem28.Text = "End currently selected chat.";
			toolTipTitleItem43.Text = "Shortcut: F9";
			superToolTip28.Items.Add(toolTipTitleItem42);
			superToolTip28.Items.Add(toolTipItem28);
			superToolTip28.Items.Add(toolTipSeparatorItem15);
			superToolTip28.Items.Add(toolTipTitleItem43);
			this.m_btnEndChatTB.SuperTip = superToolTip28;
			this.m_btnEndChatTB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLeaveChat);
			// 
			// m_btnAcceptNextChatTB
			// 
			this.m_btnAcceptNextChatTB.Caption = "Next";
			this.m_btnAcceptNextChatTB.Enabled = false;
			this.m_btnAcceptNextChatTB.Id = 43;
			this.m_btnAcceptNextChatTB.ImageIndex = 5;
			this.m_btnAcceptNextChatTB.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
			this.m_btnAcceptNextChatTB.LargeImageIndex = 7;
			this.m_btnAcceptNextChatTB.Name = "m_btnAcceptNextChatTB";
			this.m_btnAcceptNextChatTB.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipTitleItem44.Text = "Accept Next Chat";
			toolTipItem29.LeftIndent = 6;
			toolTipItem29.Text = "Accepts the next longest \r\nwaiting chat from the queue.";
			toolTipTitleItem45.LeftIndent = 6;
			toolTipTitleItem45.Text = "Shortcut: F5";
			superToolTip29.Items.Add(toolTipTitleItem44);
			superToolTip29.Items.Add(toolTipItem29);
			superToolTip29.Items.Add(toolTipSeparatorItem16);
			superToolTip29.Items.Add(toolTipTitleItem45);
			this.m_btnAcceptNextChatTB.SuperTip = superToolTip29;
			this.m_btnAcceptNextChatTB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAcceptNextChat);
			// 
			// rgbiSkins
			// 
			this.rgbiSkins.Caption = "Skins";
			this.rgbiSkins.Gallery.AllowHoverImages = true;
			this.rgbiSkins.Gallery.Appearance.ItemCaption.Options.UseFont = true;
			this.rgbiSkins.Gallery.Appearance.ItemCaption.Options.UseTextOptions = true;
			this.rgbiSkins.Gallery.Appearance.ItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.rgbiSkins.Gallery.ColumnCount = 4;
			this.rgbiSkins.Gallery.FixedHoverImageSize = false;
			galleryItemGroup1.Caption = "Main Skins";
			this.rgbiSkins.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup1});
			this.rgbiSkins.Gallery.HoverImageSize = new System.Drawing.Size(32, 32);
			this.rgbiSkins.Gallery.ImageSize = new System.Drawing.Size(16, 16);
			this.rgbiSkins.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Top;
			this.rgbiSkins.Gallery.RowCount = 4;
			this.rgbiSkins.Gallery.InitDropDownGallery += new DevExpress.XtraBars.Ribbon.InplaceGalleryEventHandler(this.ribbonGalleryBarItem1_Gallery_InitDropDownGallery);
			this.rgbiSkins.Gallery.ItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.ribbonGalleryBarItem1_Gallery_ItemClick);
			this.rgbiSkins.Id = 44;
			this.rgbiSkins.Name = "rgbiSkins";
			// 
			// windowsGallery
			// 
			this.windowsGallery.Caption = "Windows";
			this.windowsGallery.Gallery.AllowHoverImages = true;
			this.windowsGallery.Gallery.Appearance.ItemCaption.Options.UseTextOptions = true;
			this.windowsGallery.Gallery.Appearance.ItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.windowsGallery.Gallery.ColumnCount = 6;
			this.windowsGallery.Gallery.DrawImageBackground = false;
			galleryItemGroup2.Caption = "Windows";
			galleryItem1.Caption = "Canned Response";
			galleryItem1.HoverImageIndex = 28;
			galleryItem1.ImageIndex = 32;
			galleryItem1.Tag = "m_CannedRespPanel";
			galleryItem2.Caption = "Site List";
			galleryItem2.HoverImageIndex = 21;
			galleryItem2.ImageIndex = 0;
			galleryItem2.Tag = "m_SiteDockPanel";
			galleryItem3.Caption = "Operators";
			galleryItem3.HoverImageIndex = 4;
			galleryItem3.ImageIndex = 3;
			galleryItem3.Tag = "m_OperatorDockPanel";
			galleryItem4.Caption = "Chats";
			galleryItem4.HoverImageIndex = 25;
			galleryItem4.ImageIndex = 2;
			galleryItem4.Tag = "m_ChatDockPanel";
			galleryItem5.Caption = "Geolocation";
			galleryItem5.HoverImageIndex = 23;
			galleryItem5.ImageIndex = 1;
			galleryItem5.Tag = "m_GeoLocationDockPanel";
			galleryItem6.Caption = "Current Chat";
			galleryItem6.HoverImageIndex = 7;
			galleryItem6.ImageIndex = 5;
			galleryItem6.Tag = "m_ChatDockItemContainerItem";
			galleryItem7.Caption = "Page Details";
			galleryItem7.HoverImageIndex = 27;
			galleryItem7.ImageIndex = 7;
			galleryItem7.Tag = "m_PageDetails";
			galleryItem8.Caption = "Virutal Earth";
			galleryItem8.HoverImageIndex = 22;
			galleryItem8.ImageIndex = 6;
			galleryItem8.Tag = "m_VirtualEarthPanel";
			galleryItem9.Caption = "Co-Browse";
			galleryItem9.HoverImageIndex = 24;
			galleryItem9.ImageIndex = 4;
			galleryItem9.Tag = "m_CoBrowsePanel";
			galleryItem10.Caption = "Chat History";
			galleryItem10.HoverImageIndex = 14;
			galleryItem10.ImageIndex = 21;
			galleryItem10.Tag = "m_ChatHistoryPanel";
			galleryItem11.Caption = S_MyChatsNodeText;
			galleryItem11.HoverImageIndex = 34;
			galleryItem11.ImageIndex = 41;
			galleryItem11.Tag = "m_myChatsDP";
			galleryItemGroup2.Items.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItem[] {
            galleryItem1,
            galleryItem2,
            galleryItem3,
            galleryItem4,
            galleryItem5,
            galleryItem6,
            galleryItem7,
            galleryItem8,
            galleryItem9,
            galleryItem10,
            galleryItem11});
			this.windowsGallery.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup2});
			this.windowsGallery.Gallery.HoverImages = this.m_32ImageCollection;
			this.windowsGallery.Gallery.Images = this.m_16ImageCollection;
			this.windowsGallery.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Top;
			this.windowsGallery.Gallery.RowCount = 2;
			this.windowsGallery.GalleryDropDown = this.m_WindowsGalleryDD;
			this.windowsGallery.Id = 51;
			this.windowsGallery.Name = "windowsGallery";
			this.windowsGallery.GalleryItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.m_WindowsGalleryDD_GalleryItemClick);
			// 
			// m_32ImageCollection
			// 
			this.m_32ImageCollection.ImageSize = new System.Drawing.Size(32, 32);
			this.m_32ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_32ImageCollection.ImageStream")));
			// 
			// m_WindowsGalleryDD
			// 
			this.m_WindowsGalleryDD.Gallery.DrawImageBackground = false;
			galleryItemGroup3.Caption = "Select a Window panel to show or hide.";
			galleryItem12.Caption = "Canned Responses";
			galleryItem12.Checked = true;
			galleryItem12.ImageIndex = 28;
			galleryItem12.Tag = "m_CannedRespPanel";
			galleryItem13.Caption = "Site List";
			galleryItem13.Checked = true;
			galleryItem13.ImageIndex = 21;
			galleryItem13.Tag = "m_SiteDockPanel";
			galleryItem14.Caption = "Operators";
			galleryItem14.Checked = true;
			galleryItem14.ImageIndex = 4;
			galleryItem14.Tag = "m_OperatorDockPanel";
			galleryItem15.Caption = "Chats";
			galleryItem15.Checked = true;
			galleryItem15.ImageIndex = 25;
			galleryItem15.Tag = "m_ChatDockPanel";
			galleryItem16.Caption = "Geolocation";
			galleryItem16.Checked = true;
			galleryItem16.ImageIndex = 23;
			galleryItem16.Tag = "m_GeoLocationDockPanel";
			galleryItem17.Caption = "Current Chat";
			galleryItem17.Checked = true;
			galleryItem17.ImageIndex = 7;
			galleryItem17.Tag = "m_ChatDockItemContainerItem";
			galleryItem18.Caption = "Page Details";
			galleryItem18.Checked = true;
			galleryItem18.ImageIndex = 27;
			galleryItem18.Tag = "m_PageDetails";
			galleryItem19.Caption = "Virtual Earth";
			galleryItem19.Checked = true;
			galleryItem19.ImageIndex = 22;
			galleryItem19.Tag = "m_VirtualEarthPanel";
			galleryItem20.Caption = "Co-Browse";
			galleryItem20.Checked = true;
			galleryItem20.ImageIndex = 24;
			galleryItem20.Tag = "m_CoBrowsePanel";
			galleryItem21.Caption = "Chat History";
			galleryItem21.Checked = true;
			galleryItem21.ImageIndex = 14;
			galleryItem21.Tag = "m_ChatHistoryPanel";
			galleryItem22.Caption = S_MyChatsNodeText;
			galleryItem22.ImageIndex = 34;
			galleryItem22.Tag = "m_myChatsDP";
			galleryItemGroup3.Items.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItem[] {
            galleryItem12,
            galleryItem13,
            galleryItem14,
            galleryItem15,
            galleryItem16,
            galleryItem17,
            galleryItem18,
            galleryItem19,
            galleryItem20,
            galleryItem21,
            galleryItem22});
			this.m_WindowsGalleryDD.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup3});
			this.m_WindowsGalleryDD.Gallery.Images = this.m_32ImageCollection;
			this.m_WindowsGalleryDD.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Top;
			this.m_WindowsGalleryDD.Gallery.RowCount = 2;
			this.m_WindowsGalleryDD.Gallery.ShowItemText = true;
			this.m_WindowsGalleryDD.MenuCaption = "Select a Window panel to show or hide.";
			this.m_WindowsGalleryDD.Name = "m_WindowsGalleryDD";
			this.m_WindowsGalleryDD.Ribbon = this.ribbonControl1;
			this.m_WindowsGalleryDD.ShowCaption = true;
			this.m_WindowsGalleryDD.GalleryItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.m_WindowsGalleryDD_GalleryItemClick);
			// 
			// m_TextInviteBtn
			// 
			this.m_TextInviteBtn.Caption = "Text Invite";
			this.m_TextInviteBtn.Id = 54;
			this.m_TextInviteBtn.ImageIndex = 39;
			this.m_TextInviteBtn.LargeImageIndex = 33;
			this.m_TextInviteBtn.Name = "m_TextInviteBtn";
			toolTipTitleItem46.Text = "Text Invite";
			toolTipItem30.LeftIndent = 6;
			toolTipItem30.Text = "Send an invite with your own custom text!";
			superToolTip30.Items.Add(toolTipTitleItem46);
			superToolTip30.Items.Add(toolTipItem30);
			this.m_TextInviteBtn.SuperTip = superToolTip30;
			this.m_TextInviteBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnTextInviteSessionToChat);
			// 
			// m_ChatsFilterBI
			// 
			this.m_ChatsFilterBI.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.m_ChatsFilterBI.Caption = "Chats";
			this.m_ChatsFilterBI.DropDownControl = this.m_DDMChatsFilter;
			this.m_ChatsFilterBI.Id = 56;
			this.m_ChatsFilterBI.ImageIndex = 41;
			this.m_ChatsFilterBI.LargeImageIndex = 34;
			this.m_ChatsFilterBI.Name = "m_ChatsFilterBI";
			toolTipTitleItem47.Text = "Chats Filter";
			toolTipItem31.LeftIndent = 6;
			toolTipItem31.Text = "Quickly filter the Visitor grid to show only the chats you have accepted, or all" +
                " visitors and chats.";
			superToolTip31.Items.Add(toolTipTitleItem47);
			superToolTip31.Items.Add(toolTipItem31);
			this.m_ChatsFilterBI.SuperTip = superToolTip31;
			this.m_ChatsFilterBI.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnShowOnlyMyChats);
			// 
			// m_DDMChatsFilter
			// 
			this.m_DDMChatsFilter.ItemLinks.Add(this.m_ShowAllChatsCB);
			this.m_DDMChatsFilter.ItemLinks.Add(this.m_ShowOnlyMyChatsCB);
			this.m_DDMChatsFilter.Name = "m_DDMChatsFilter";
			this.m_DDMChatsFilter.Ribbon = this.ribbonControl1;
			// 
			// m_ShowAllChatsCB
			// 
			this.m_ShowAllChatsCB.Caption = "Show All Chats";
			this.m_ShowAllChatsCB.Checked = true;
			this.m_ShowAllChatsCB.Id = 63;
			this.m_ShowAllChatsCB.Name = "m_ShowAllChatsCB";
			this.m_ShowAllChatsCB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnShowOnlyMyChats);
			// 
			// m_ShowOnlyMyChatsCB
			// 
			this.m_ShowOnlyMyChatsCB.Caption = "Show Only My Chats";
			this.m_ShowOnlyMyChatsCB.Id = 62;
			this.m_ShowOnlyMyChatsCB.Name = "m_ShowOnlyMyChatsCB";
			this.m_ShowOnlyMyChatsCB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnShowOnlyMyChats);
			// 
			// m_filterOnlineOpsCB
			// 
			this.m_filterOnlineOpsCB.Caption = "Online Operators";
			this.m_filterOnlineOpsCB.Id = 57;
			this.m_filterOnlineOpsCB.Name = "m_filterOnlineOpsCB";
			this.m_filterOnlineOpsCB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnShowHideOfflineOps);
			// 
			// m_filterAvailOpsCB
			// 
			this.m_filterAvailOpsCB.Caption = "Available Operators";
			this.m_filterAvailOpsCB.Enabled = false;
			this.m_filterAvailOpsCB.Id = 59;
			this.m_filterAvailOpsCB.Name = "m_filterAvailOpsCB";
			this.m_filterAvailOpsCB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnShowHideOfflineOps);
			// 
			// m_filterOperatorsBI
			// 
			this.m_filterOperatorsBI.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.m_filterOperatorsBI.Caption = "Operators";
			this.m_filterOperatorsBI.DropDownControl = this.m_DDMFilterOperators;
			this.m_filterOperatorsBI.Id = 65;
			this.m_filterOperatorsBI.ImageIndex = 3;
			this.m_filterOperatorsBI.LargeImageIndex = 4;
			this.m_filterOperatorsBI.Name = "m_filterOperatorsBI";
			toolTipTitleItem48.Text = "Operator Filter";
			toolTipItem32.LeftIndent = 6;
			toolTipItem32.Text = "Filter the Operator and Chats trees to show only online Operators or only Operat" +
                "ors whose status is set to Online.";
			superToolTip32.Items.Add(toolTipTitleItem48);
			superToolTip32.Items.Add(toolTipItem32);
			this.m_filterOperatorsBI.SuperTip = superToolTip32;
			this.m_filterOperatorsBI.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnShowHideOfflineOps);
			// 
			// m_DDMFilterOperators
			// 
			this.m_DDMFilterOperators.ItemLinks.Add(this.m_filterOnlineOpsCB);
			this.m_DDMFilterOperators.ItemLinks.Add(this.m_filterAvailOpsCB);
			this.m_DDMFilterOperators.Name = "m_DDMFilterOperators";
			this.m_DDMFilterOperators.Ribbon = this.ribbonControl1;
			// 
			// m_changeOpStatusBI
			// 
			this.m_changeOpStatusBI.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.m_changeOpStatusBI.Caption = "Status";
			this.m_changeOpStatusBI.DropDownControl = this.m_DDMStatus;
			this.m_changeOpStatusBI.Id = 66;
			this.m_changeOpStatusBI.ImageIndex = 40;
			this.m_changeOpStatusBI.LargeImageIndex = 35;
			this.m_changeOpStatusBI.Name = "m_changeOpStatusBI";
			toolTipTitleItem49.Text = "Operator Status";
			toolTipItem33.LeftIndent = 6;
			toolTipItem33.Text = "Change your status from Away, Online, Out To Lunch, or Back In 5.";
			superToolTip33.Items.Add(toolTipTitleItem49);
			superToolTip33.Items.Add(toolTipItem33);
			this.m_changeOpStatusBI.SuperTip = superToolTip33;
			this.m_changeOpStatusBI.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnChangeOperatorAvailability);
			// 
			// m_DDMStatus
			// 
			this.m_DDMStatus.ItemLinks.Add(this.m_OpStatusOnlineBC);
			this.m_DDMStatus.ItemLinks.Add(this.m_OpStatusAwayBC);
			this.m_DDMStatus.ItemLinks.Add(this.m_OpStatusBack5BC);
			this.m_DDMStatus.ItemLinks.Add(this.m_OpStatusLunchBC);
			this.m_DDMStatus.Name = "m_DDMStatus";
			this.m_DDMStatus.Ribbon = this.ribbonControl1;
			// 
			// m_OpStatusOnlineBC
			// 
			this.m_OpStatusOnlineBC.Caption = "Online";
			this.m_OpStatusOnlineBC.Id = 71;
			this.m_OpStatusOnlineBC.Name = "m_OpStatusOnlineBC";
			this.m_OpStatusOnlineBC.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnChangeOperatorAvailability);
			// 
			// m_OpStatusAwayBC
			// 
			this.m_OpStatusAwayBC.Caption = "Away";
			this.m_OpStatusAwayBC.Id = 72;
			this.m_OpStatusAwayBC.Name = "m_OpStatusAwayBC";
			this.m_OpStatusAwayBC.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnChangeOperatorAvailability);
			// 
			// m_OpStatusBack5BC
			// 
			this.m_OpStatusBack5BC.Caption = "Back In 5";
			this.m_OpStatusBack5BC.Id = 73;
			this.m_OpStatusBack5BC.Name = "m_OpStatusBack5BC";
			this.m_OpStatusBack5BC.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnChangeOperatorAvailability);
			// 
			// m_OpStatusLunchBC
			// 
			this.m_OpStatusLunchBC.Caption = "Out To Lunch";
			this.m_OpStatusLunchBC.Id = 74;
			this.m_OpStatusLunchBC.Name = "m_OpStatusLunchBC";
			this.m_OpStatusLunchBC.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnChangeOperatorAvailability);
			// 
			// barButtonGroup1
			// 
			this.barButtonGroup1.Caption = "Chat Request: 0";
			this.barButtonGroup1.Id = 76;
			this.barButtonGroup1.ItemLinks.Add(this.m_ChatStatReq);
			this.barButtonGroup1.Name = "barButtonGroup1";
			// 
			// m_ChatStatReq
			// 
			this.m_ChatStatReq.Caption = "Total Chat Request";
			this.m_ChatStatReq.Id = 77;
			this.m_ChatStatReq.Name = "m_ChatStatReq";
			this.m_ChatStatReq.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// m_VisitorStatTB
			// 
			this.m_VisitorStatTB.Caption = "Total Visitors";
			this.m_VisitorStatTB.Id = 79;
			this.m_VisitorStatTB.Name = "m_VisitorStatTB";
			this.m_VisitorStatTB.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// barButtonGroup2
			// 
			this.barButtonGroup2.Caption = "Total Chats: 0";
			this.barButtonGroup2.Id = 80;
			this.barButtonGroup2.ItemLinks.Add(this.m_ChatStatTotal);
			this.barButtonGroup2.Name = "barButtonGroup2";
			// 
			// m_ChatStatTotal
			// 
			this.m_ChatStatTotal.Caption = "Total Chats: ";
			this.m_ChatStatTotal.Id = 84;
			this.m_ChatStatTotal.Name = "m_ChatStatTotal";
			this.m_ChatStatTotal.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// barButtonGroup3
			// 
			this.barButtonGroup3.Caption = "My Chats: 0";
			this.barButtonGroup3.Id = 81;
			this.barButtonGroup3.ItemLinks.Add(this.m_ChatStatMine);
			this.barButtonGroup3.Name = "barButtonGroup3";
			// 
			// m_ChatStatMine
			// 
			this.m_ChatStatMine.Caption = "My Chats:";
			this.m_ChatStatMine.Id = 85;
			this.m_ChatStatMine.Name = "m_ChatStatMine";
			this.m_ChatStatMine.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// barButtonGroup4
			// 
			this.barButtonGroup4.Caption = "Total Visitors: 0";
			this.barButtonGroup4.Id = 82;
			this.barButtonGroup4.ItemLinks.Add(this.m_VisitorStatTB);
			this.barButtonGroup4.Name = "barButtonGroup4";
			// 
			// barButtonGroup5
			// 
			this.barButtonGroup5.Caption = "Filtered Visotrs: 0";
			this.barButtonGroup5.Id = 83;
			this.barButtonGroup5.ItemLinks.Add(this.m_VisitorStatFiltered);
			this.barButtonGroup5.Name = "barButtonGroup5";
			// 
			// m_VisitorStatFiltered
			// 
			this.m_VisitorStatFiltered.Caption = "Filtered Visitors";
			this.m_VisitorStatFiltered.Id = 86;
			this.m_VisitorStatFiltered.Name = "m_VisitorStatFiltered";
			this.m_VisitorStatFiltered.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// m_EditRulesBtn
			// 
			this.m_EditRulesBtn.Caption = "Edit Rules";
			this.m_EditRulesBtn.Enabled = false;
			this.m_EditRulesBtn.Id = 89;
			this.m_EditRulesBtn.ImageIndex = 46;
			this.m_EditRulesBtn.LargeImageIndex = 40;
			this.m_EditRulesBtn.Name = "m_EditRulesBtn";
			this.m_EditRulesBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnEditRules);
			// 
			// m_HomePage
			// 
			this.m_HomePage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup8,
            this.ribbonPageGroup2,
            this.ribbonPageGroup6,
            this.ribbonPageGroup7,
            this.ribbonPageGroup3});
			this.m_HomePage.KeyTip = "H";
			this.m_HomePage.Name = "m_HomePage";
			this.m_HomePage.Text = "Home";
			// 
			// ribbonPageGroup8
			// 
			this.ribbonPageGroup8.ItemLinks.Add(this.m_changeOpStatusBI);
			this.ribbonPageGroup8.ItemLinks.Add(this.m_filterOperatorsBI);
			this.ribbonPageGroup8.ItemLinks.Add(this.m_ChatsFilterBI);
			this.ribbonPageGroup8.KeyTip = "";
			this.ribbonPageGroup8.Name = "ribbonPageGroup8";
			this.ribbonPageGroup8.ShowCaptionButton = false;
			this.ribbonPageGroup8.Text = "Operator Actions";
			// 
			// ribbonPageGroup2
			// 
			this.ribbonPageGroup2.ItemLinks.Add(this.m_InviteVisitorButton);
			this.ribbonPageGroup2.ItemLinks.Add(this.m_TextInviteBtn);
			this.ribbonPageGroup2.ItemLinks.Add(this.m_BanVisitorButton);
			this.ribbonPageGroup2.ItemLinks.Add(this.m_ReleaseBanButton);
			this.ribbonPageGroup2.KeyTip = "";
			this.ribbonPageGroup2.Name = "ribbonPageGroup2";
			this.ribbonPageGroup2.ShowCaptionButton = false;
			toolTipTitleItem50.Text = "Session Actions";
			toolTipItem34.LeftIndent = 6;
			toolTipItem34.Text = "Session Actions allow you to interact with a visitor browsing the website.  Bans" +
                " are not permanent and only disallow the visitor from chatting, not browsing th" +
                "e site.";
			superToolTip34.Items.Add(toolTipTitleItem50);
			superToolTip34.Items.Add(toolTipItem34);
			this.ribbonPageGroup2.SuperTip = superToolTip34;
			this.ribbonPageGroup2.Text = "Session Actions";
			// 
			// ribbonPageGroup6
			// 
			this.ribbonPageGroup6.ItemLinks.Add(this.m_CannedResponsBI);
			this.ribbonPageGroup6.ItemLinks.Add(this.m_miManageCannedResponses);
			this.ribbonPageGroup6.KeyTip = "";
			this.ribbonPageGroup6.Name = "ribbonPageGroup6";
			this.ribbonPageGroup6.ShowCaptionButton = false;
			toolTipTitleItem51.Text = "Canned Responses";
			toolTipItem35.LeftIndent = 6;
			toolTipItem35.Text = "Canned Responses offer the Operator easy access to commonly used phrases.  Canne" +
                "d Responses can be accessed through assigned shortcuts or the Canned Response Q" +
                "uick Access grid.";
			superToolTip35.Items.Add(toolTipTitleItem51);
			superToolTip35.Items.Add(toolTipItem35);
			this.ribbonPageGroup6.SuperTip = superToolTip35;
			this.ribbonPageGroup6.Text = "Canned Responses";
			// 
			// ribbonPageGroup7
			// 
			this.ribbonPageGroup7.ItemLinks.Add(this.m_btnAcceptNextChatTB);
			this.ribbonPageGroup7.ItemLinks.Add(this.m_btnJoinChatTB);
			this.ribbonPageGroup7.ItemLinks.Add(this.m_btnJoinChatAsCoachTB);
			this.ribbonPageGroup7.ItemLinks.Add(this.m_btnTransferChatTB);
			this.ribbonPageGroup7.ItemLinks.Add(this.m_btnEndChatTB);
			this.ribbonPageGroup7.KeyTip = "";
			this.ribbonPageGroup7.Name = "ribbonPageGroup7";
			this.ribbonPageGroup7.ShowCaptionButton = false;
			toolTipTitleItem52.Text = "Chat Actions";
			toolTipItem36.LeftIndent = 6;
			toolTipItem36.Text = "Chat Actions enable the Operator to manipulate selected chats with the 5 most co" +
                "mmon chat functions.";
			superToolTip36.Items.Add(toolTipTitleItem52);
			superToolTip36.Items.Add(toolTipItem36);
			this.ribbonPageGroup7.SuperTip = superToolTip36;
			this.ribbonPageGroup7.Text = "Chat Action";
			// 
			// ribbonPageGroup3
			// 
			this.ribbonPageGroup3.ItemLinks.Add(this.m_ChatHistoryBI);
			this.ribbonPageGroup3.ItemLinks.Add(this.m_ReportsButtonItem);
			this.ribbonPageGroup3.KeyTip = "";
			this.ribbonPageGroup3.Name = "ribbonPageGroup3";
			this.ribbonPageGroup3.ShowCaptionButton = false;
			toolTipTitleItem53.Text = "Chat Data";
			toolTipItem37.LeftIndent = 6;
			toolTipTitleItem54.LeftIndent = 6;
			toolTipTitleItem54.Text = "Note: Reports are only accessible by Account Administrators.";
			superToolTip37.Items.Add(toolTipTitleItem53);
			superToolTip37.Items.Add(toolTipItem37);
			superToolTip37.Items.Add(toolTipSeparatorItem17);
			superToolTip37.Items.Add(toolTipTitleItem54);
			this.ribbonPageGroup3.SuperTip = superToolTip37;
			this.ribbonPageGroup3.Text = "Chat Data";
			// 
			// m_SettingsPage
			// 
			this.m_SettingsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup4,
            this.ribbonPageGroup5});
			this.m_SettingsPage.KeyTip = "S";
			this.m_SettingsPage.Name = "m_SettingsPage";
			this.m_SettingsPage.Text = "Settings";
			// 
			// ribbonPageGroup1
			// 
			this.ribbonPageGroup1.ItemLinks.Add(this.m_OptionsBI);
			this.ribbonPageGroup1.ItemLinks.Add(this.m_ChangePasswordBI);
			this.ribbonPageGroup1.KeyTip = "";
			this.ribbonPageGroup1.Name = "ribbonPageGroup1";
			this.ribbonPageGroup1.ShowCaptionButton = false;
			toolTipTitleItem55.Text = "Operator Settings";
			toolTipItem38.LeftIndent = 6;
			toolTipItem38.Text = "Change the behavior of Sightmax in the way of notifications, spelling check opti" +
                "ons, away timeouts, and others.";
			superToolTip38.Items.Add(toolTipTitleItem55);
			superToolTip38.Items.Add(toolTipItem38);
			this.ribbonPageGroup1.SuperTip = superToolTip38;
			this.ribbonPageGroup1.Text = "Operator Settings";
			// 
			// ribbonPageGroup4
			// 
			this.ribbonPageGroup4.ItemLinks.Add(this.rgbiSkins);
			this.ribbonPageGroup4.ItemLinks.Add(this.windowsGallery);
			this.ribbonPageGroup4.ItemLinks.Add(this.barButtonItem5);
			this.ribbonPageGroup4.ItemLinks.Add(this.m_AppButtinItem);
			this.ribbonPageGroup4.KeyTip = "";
			this.ribbonPageGroup4.Name = "ribbonPageGroup4";
			this.ribbonPageGroup4.ShowCaptionButton = false;
			toolTipTitleItem56.Text = "View";
			toolTipItem39.LeftIndent = 6;
			toolTipItem39.Text = "Alter the look and feel of SightMax.  From here you can change the theme of Sigh" +
                "tMax, Show/Hide panels, or minimize the SightMax application to the toolbar.";
			superToolTip39.Items.Add(toolTipTitleItem56);
			superToolTip39.Items.Add(toolTipItem39);
			this.ribbonPageGroup4.SuperTip = superToolTip39;
			this.ribbonPageGroup4.Text = "View";
			// 
			// ribbonPageGroup5
			// 
			this.ribbonPageGroup5.ItemLinks.Add(this.m_ChatSurveysButtonItems);
			this.ribbonPageGroup5.ItemLinks.Add(this.m_EditRulesBtn);
			this.ribbonPageGroup5.KeyTip = "";
			this.ribbonPageGroup5.Name = "ribbonPageGroup5";
			this.ribbonPageGroup5.ShowCaptionButton = false;
			toolTipTitleItem57.Text = "Management";
			toolTipItem40.LeftIndent = 6;
			toolTipItem40.Text = "From here, website and account administrators can alter Pre-Chat and Offline surv" +
                "eys for a selected website.";
			superToolTip40.Items.Add(toolTipTitleItem57);
			superToolTip40.Items.Add(toolTipItem40);
			this.ribbonPageGroup5.SuperTip = superToolTip40;
			this.ribbonPageGroup5.Text = "Management";
			// 
			// ribbonStatusBar1
			// 
			this.ribbonStatusBar1.ItemLinks.Add(this.barButtonGroup1);
			this.ribbonStatusBar1.ItemLinks.Add(this.barButtonGroup2);
			this.ribbonStatusBar1.ItemLinks.Add(this.barButtonGroup3);
			this.ribbonStatusBar1.ItemLinks.Add(this.barButtonGroup4);
			this.ribbonStatusBar1.ItemLinks.Add(this.barButtonGroup5);
			this.ribbonStatusBar1.Location = new System.Drawing.Point(0, 744);
			this.ribbonStatusBar1.Name = "ribbonStatusBar1";
			this.ribbonStatusBar1.Ribbon = this.ribbonControl1;
			this.ribbonStatusBar1.Size = new System.Drawing.Size(1016, 23);
			// 
			// m_btnAcceptNextChat
			// 
			this.m_btnAcceptNextChat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_btnAcceptNextChat.Enabled = false;
			this.m_btnAcceptNextChat.ImageIndex = 5;
			this.m_btnAcceptNextChat.ImageList = this.m_16ImageCollection;
			this.m_btnAcceptNextChat.Location = new System.Drawing.Point(2, 2);
			this.m_btnAcceptNextChat.Name = "m_btnAcceptNextChat";
			this.ribbonControl1.SetPopupContextMenu(this.m_btnAcceptNextChat, this.m_SpecificChatbtnCTX);
			this.m_btnAcceptNextChat.Size = new System.Drawing.Size(87, 29);
			toolTipTitleItem58.Text = "Next Chat";
			toolTipItem41.LeftIndent = 6;
			toolTipItem41.Text = "Accept the longest waiting chat.";
			toolTipTitleItem59.LeftIndent = 6;
			toolTipTitleItem59.Text = "Shortcut: F5";
			superToolTip41.Items.Add(toolTipTitleItem58);
			superToolTip41.Items.Add(toolTipItem41);
			superToolTip41.Items.Add(toolTipSeparatorItem18);
			superToolTip41.Items.Add(toolTipTitleItem59);
			this.m_btnAcceptNextChat.SuperTip = superToolTip41;
			this.m_btnAcceptNextChat.TabIndex = 12;
			this.m_btnAcceptNextChat.Text = "Next";
			this.m_btnAcceptNextChat.Click += new System.EventHandler(this.OnAcceptNextChat);
			this.m_btnAcceptNextChat.EnabledChanged += new System.EventHandler(this.OnAcceptChatEnableChanged);
			// 
			// m_SpecificChatbtnCTX
			// 
			this.m_SpecificChatbtnCTX.Name = "m_SpecificChatbtnCTX";
			this.m_SpecificChatbtnCTX.Ribbon = this.ribbonControl1;
			// 
			// m_btnRespondToSegment
			// 
			this.m_btnRespondToSegment.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_btnRespondToSegment.Enabled = false;
			this.m_btnRespondToSegment.ImageIndex = 11;
			this.m_btnRespondToSegment.ImageList = this.m_16ImageCollection;
			this.m_btnRespondToSegment.Location = new System.Drawing.Point(89, 2);
			this.m_btnRespondToSegment.Name = "m_btnRespondToSegment";
			this.ribbonControl1.SetPopupContextMenu(this.m_btnRespondToSegment, this.m_RespondCTX);
			this.m_btnRespondToSegment.Size = new System.Drawing.Size(79, 29);
			this.m_btnRespondToSegment.TabIndex = 2;
			this.m_btnRespondToSegment.Text = "Respond";
			this.m_btnRespondToSegment.Click += new System.EventHandler(this.OnShowNewResponseSegments);
			// 
			// m_RespondCTX
			// 
			this.m_RespondCTX.Name = "m_RespondCTX";
			this.m_RespondCTX.Ribbon = this.ribbonControl1;
			// 
			// m_tvChats
			// 
			this.m_tvChats.AccessibleName = "m_tvChats";
			this.m_tvChats.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
			this.m_tvChats.AllowDragDropBetweenTreeViews = false;
			this.m_tvChats.BackColor = System.Drawing.Color.White;
			this.m_tvChats.Cursor = System.Windows.Forms.Cursors.Default;
			this.m_tvChats.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_tvChats.ExpandAnimation = Telerik.WinControls.UI.ExpandAnimation.None;
			this.m_tvChats.Font = new System.Drawing.Font("Tahoma", 8.6F);
			this.m_tvChats.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.m_tvChats.Location = new System.Drawing.Point(0, 0);
			this.m_tvChats.Name = "m_tvChats";
			radTreeNode1.Text = "All";
			this.m_tvChats.Nodes.Add(radTreeNode1);
			this.ribbonControl1.SetPopupContextMenu(this.m_tvChats, this.m_ChatOptionsCTX);
			this.m_tvChats.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.m_tvChats.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.m_tvChats.Size = new System.Drawing.Size(220, 308);
			this.toolTipController1.SetSuperTip(this.m_tvChats, null);
			this.m_tvChats.TabIndex = 13;
			this.m_tvChats.Text = "radTreeView1";
			this.m_tvChats.ThemeName = "Office2007BlueNoAnimation";
			this.m_tvChats.Selected += new System.EventHandler(this.OnChatTVNodeSelected);
			this.m_tvChats.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseUpChatsTV);
			this.m_tvChats.DoubleClick += new System.EventHandler(this.OnDblClkChatsTV);
			// 
			// m_ChatOptionsCTX
			// 
			this.m_ChatOptionsCTX.Name = "m_ChatOptionsCTX";
			this.m_ChatOptionsCTX.Ribbon = this.ribbonControl1;
			// 
			// m_tvOperators
			// 
			this.m_tvOperators.AccessibleName = "m_tvOperators";
			this.m_tvOperators.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
			this.m_tvOperators.BackColor = System.Drawing.Color.White;
			this.m_tvOperators.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tvOperators.ExpandAnimation = Telerik.WinControls.UI.ExpandAnimation.None;
			this.m_tvOperators.Font = new System.Drawing.Font("Tahoma", 8.6F);
			this.m_tvOperators.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.m_tvOperators.Location = new System.Drawing.Point(0, 0);
			this.m_tvOperators.Name = "m_tvOperators";
			this.ribbonControl1.SetPopupContextMenu(this.m_tvOperators, this.m_OperatorTreeCTX);
			this.m_tvOperators.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.m_tvOperators.Size = new System.Drawing.Size(220, 564);
			this.toolTipController1.SetSuperTip(this.m_tvOperators, null);
			this.m_tvOperators.TabIndex = 0;
			this.m_tvOperators.Text = "Operators";
			this.m_tvOperators.ThemeName = "Office2007BlueNoAnimation";
			this.m_tvOperators.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseUpOperatorsTV);
			this.m_tvOperators.DoubleClick += new System.EventHandler(this.OnDblClkOperatorsTV);
			// 
			// m_OperatorTreeCTX
			// 
			this.m_OperatorTreeCTX.Name = "m_OperatorTreeCTX";
			this.m_OperatorTreeCTX.Ribbon = this.ribbonControl1;
			// 
			// toolTipController1
			// 
			this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(toolTipController1_GetActiveObjectInfo);
			// 
			// dockPanel5_Container
			// 
			this.dockPanel5_Container.Controls.Add(this.m_filteredChatGC);
			this.dockPanel5_Container.Controls.Add(this.splitterControl1);
			this.dockPanel5_Container.Controls.Add(this.m_tvChats);
			this.dockPanel5_Container.Location = new System.Drawing.Point(0, 0);
			this.dockPanel5_Container.Name = "dockPanel5_Container";
			this.dockPanel5_Container.Size = new System.Drawing.Size(220, 564);
			this.toolTipController1.SetSuperTip(this.dockPanel5_Container, null);
			this.dockPanel5_Container.TabIndex = 0;
			// 
			// m_filteredChatGC
			// 
			this.m_filteredChatGC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_filteredChatGC.EmbeddedNavigator.Name = "";
			this.m_filteredChatGC.Location = new System.Drawing.Point(0, 314);
			this.m_filteredChatGC.MainView = this.m_filteredChatsGV;
			this.m_filteredChatGC.Name = "m_filteredChatGC";
			this.m_filteredChatGC.Size = new System.Drawing.Size(220, 250);
			this.m_filteredChatGC.TabIndex = 15;
			this.m_filteredChatGC.ToolTipController = this.toolTipController1;
			this.m_filteredChatGC.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_filteredChatsGV});
			// 
			// m_filteredChatsGV
			// 
			this.m_filteredChatsGV.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_filterdGVColSite,
            this.m_filteredGVColQueue,
            this.m_filteredGVColChatState,
            this.m_filteredGVColName});
			styleFormatCondition1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			styleFormatCondition1.Appearance.Options.UseBackColor = true;
			styleFormatCondition1.ApplyToRow = true;
			styleFormatCondition1.Column = this.m_filteredGVColChatState;
			styleFormatCondition1.Value1 = "Request";
			styleFormatCondition2.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			styleFormatCondition2.Appearance.Options.UseBackColor = true;
			styleFormatCondition2.ApplyToRow = true;
			styleFormatCondition2.Column = this.m_filteredGVColChatState;
			styleFormatCondition2.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatCondition2.Value1 = "Transfer";
			styleFormatCondition3.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			styleFormatCondition3.Appearance.Options.UseBackColor = true;
			styleFormatCondition3.ApplyToRow = true;
			styleFormatCondition3.Column = this.m_filteredGVColChatState;
			styleFormatCondition3.Value1 = "Active";
			styleFormatCondition4.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			styleFormatCondition4.Appearance.Options.UseBackColor = true;
			styleFormatCondition4.ApplyToRow = true;
			styleFormatCondition4.Column = this.m_filteredGVColChatState;
			styleFormatCondition4.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatCondition4.Value1 = "Ended";
			this.m_filteredChatsGV.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1,
            styleFormatCondition2,
            styleFormatCondition3,
            styleFormatCondition4});
			this.m_filteredChatsGV.GridControl = this.m_filteredChatGC;
			this.m_filteredChatsGV.Name = "m_filteredChatsGV";
			this.m_filteredChatsGV.OptionsBehavior.Editable = false;
			this.m_filteredChatsGV.OptionsLayout.Columns.StoreAllOptions = true;
			this.m_filteredChatsGV.OptionsLayout.Columns.StoreAppearance = true;
			this.m_filteredChatsGV.OptionsLayout.StoreAllOptions = true;
			this.m_filteredChatsGV.OptionsLayout.StoreAppearance = true;
			this.m_filteredChatsGV.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_filteredChatsGV.OptionsView.ShowIndicator = false;
			this.m_filteredChatsGV.OptionsView.ShowVertLines = false;
			this.m_filteredChatsGV.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnCustomDraw);
			this.m_filteredChatsGV.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.OnCustomRowFilter);
			this.m_filteredChatsGV.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_VisitorGridView_MouseUp);
			this.m_filteredChatsGV.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.m_VisitorGridView_ShowGridMenu);
			this.m_filteredChatsGV.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.OnCustomRowStyle);
			// 
			// m_filterdGVColSite
			// 
			this.m_filterdGVColSite.Caption = "Site";
			this.m_filterdGVColSite.FieldName = "Site";
			this.m_filterdGVColSite.Name = "m_filterdGVColSite";
			this.m_filterdGVColSite.OptionsColumn.AllowEdit = false;
			this.m_filterdGVColSite.Visible = true;
			this.m_filterdGVColSite.VisibleIndex = 0;
			// 
			// m_filteredGVColQueue
			// 
			this.m_filteredGVColQueue.Caption = "Queue";
			this.m_filteredGVColQueue.FieldName = "Queue";
			this.m_filteredGVColQueue.Name = "m_filteredGVColQueue";
			this.m_filteredGVColQueue.OptionsColumn.AllowEdit = false;
			this.m_filteredGVColQueue.Visible = true;
			this.m_filteredGVColQueue.VisibleIndex = 1;
			// 
			// m_filteredGVColName
			// 
			this.m_filteredGVColName.Caption = "Chat Name";
			this.m_filteredGVColName.FieldName = "Name";
			this.m_filteredGVColName.Name = "m_filteredGVColName";
			this.m_filteredGVColName.OptionsColumn.AllowEdit = false;
			this.m_filteredGVColName.Visible = true;
			this.m_filteredGVColName.VisibleIndex = 2;
			// 
			// splitterControl1
			// 
			this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterControl1.Location = new System.Drawing.Point(0, 308);
			this.splitterControl1.Name = "splitterControl1";
			this.splitterControl1.Size = new System.Drawing.Size(220, 6);
			this.toolTipController1.SetSuperTip(this.splitterControl1, null);
			this.splitterControl1.TabIndex = 14;
			this.splitterControl1.TabStop = false;
			// 
			// controlContainer1
			// 
			this.controlContainer1.Controls.Add(this.m_MyChatsGC);
			this.controlContainer1.Controls.Add(this.panelControl1);
			this.controlContainer1.Location = new System.Drawing.Point(0, 0);
			this.controlContainer1.Name = "controlContainer1";
			this.controlContainer1.Size = new System.Drawing.Size(220, 564);
			this.toolTipController1.SetSuperTip(this.controlContainer1, null);
			this.controlContainer1.TabIndex = 0;
			// 
			// m_MyChatsGC
			// 
			this.m_MyChatsGC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_MyChatsGC.EmbeddedNavigator.Name = "";
			this.m_MyChatsGC.Location = new System.Drawing.Point(0, 0);
			this.m_MyChatsGC.MainView = this.m_myChatsGV;
			this.m_MyChatsGC.Name = "m_MyChatsGC";
			this.m_MyChatsGC.Size = new System.Drawing.Size(220, 531);
			this.m_MyChatsGC.TabIndex = 13;
			this.m_MyChatsGC.ToolTipController = this.toolTipController1;
			this.m_MyChatsGC.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_myChatsGV});
			// 
			// m_myChatsGV
			// 
			this.m_myChatsGV.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_myChatGVSiteCol,
            this.m_myChatGVQueueCol,
            this.m_myChatGVStateCol,
            this.m_myChatsGVNameCol});
			styleFormatCondition5.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			styleFormatCondition5.Appearance.Options.UseBackColor = true;
			styleFormatCondition5.ApplyToRow = true;
			styleFormatCondition5.Column = this.m_myChatGVStateCol;
			styleFormatCondition5.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatCondition5.Value1 = "0";
			styleFormatCondition6.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			styleFormatCondition6.Appearance.Options.UseBackColor = true;
			styleFormatCondition6.ApplyToRow = true;
			styleFormatCondition6.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatCondition6.Value1 = "1";
			styleFormatCondition7.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			styleFormatCondition7.Appearance.Options.UseBackColor = true;
			styleFormatCondition7.Column = this.m_myChatGVStateCol;
			styleFormatCondition7.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatCondition7.Value1 = "2";
			this.m_myChatsGV.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition5,
            styleFormatCondition6,
            styleFormatCondition7});
			this.m_myChatsGV.GridControl = this.m_MyChatsGC;
			this.m_myChatsGV.Name = "m_myChatsGV";
			this.m_myChatsGV.OptionsBehavior.Editable = false;
			this.m_myChatsGV.OptionsLayout.Columns.StoreAllOptions = true;
			this.m_myChatsGV.OptionsLayout.Columns.StoreAppearance = true;
			this.m_myChatsGV.OptionsLayout.StoreAllOptions = true;
			this.m_myChatsGV.OptionsLayout.StoreAppearance = true;
			this.m_myChatsGV.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_myChatsGV.OptionsView.ShowIndicator = false;
			this.m_myChatsGV.OptionsView.ShowVertLines = false;
			this.m_myChatsGV.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnCustomDraw);
			this.m_myChatsGV.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.OnCustomRowFilter);
			this.m_myChatsGV.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_VisitorGridView_MouseUp);
			this.m_myChatsGV.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.m_VisitorGridView_ShowGridMenu);
			this.m_myChatsGV.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.OnCustomRowStyle);
			// 
			// m_myChatGVSiteCol
			// 
			this.m_myChatGVSiteCol.AppearanceCell.Options.UseTextOptions = true;
			this.m_myChatGVSiteCol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.m_myChatGVSiteCol.Caption = "Site";
			this.m_myChatGVSiteCol.FieldName = "Site";
			this.m_myChatGVSiteCol.Name = "m_myChatGVSiteCol";
			this.m_myChatGVSiteCol.OptionsColumn.AllowEdit = false;
			this.m_myChatGVSiteCol.Visible = true;
			this.m_myChatGVSiteCol.VisibleIndex = 0;
			// 
			// m_myChatGVQueueCol
			// 
			this.m_myChatGVQueueCol.AppearanceCell.Options.UseTextOptions = true;
			this.m_myChatGVQueueCol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.m_myChatGVQueueCol.Caption = "Queue";
			this.m_myChatGVQueueCol.FieldName = "Queue";
			this.m_myChatGVQueueCol.Name = "m_myChatGVQueueCol";
			this.m_myChatGVQueueCol.OptionsColumn.AllowEdit = false;
			this.m_myChatGVQueueCol.Visible = true;
			this.m_myChatGVQueueCol.VisibleIndex = 1;
			// 
			// m_myChatsGVNameCol
			// 
			this.m_myChatsGVNameCol.AppearanceCell.Options.UseTextOptions = true;
			this.m_myChatsGVNameCol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.m_myChatsGVNameCol.Caption = "Chat Name";
			this.m_myChatsGVNameCol.FieldName = "Name";
			this.m_myChatsGVNameCol.Name = "m_myChatsGVNameCol";
			this.m_myChatsGVNameCol.OptionsColumn.AllowEdit = false;
			this.m_myChatsGVNameCol.Visible = true;
			this.m_myChatsGVNameCol.VisibleIndex = 2;
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.m_btnAcceptNextChat);
			this.panelControl1.Controls.Add(this.m_btnRespondToSegment);
			this.panelControl1.Controls.Add(this.m_btnPrevChat);
			this.panelControl1.Controls.Add(this.m_btnNextChat);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl1.Location = new System.Drawing.Point(0, 531);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(220, 33);
			this.toolTipController1.SetSuperTip(this.panelControl1, null);
			this.panelControl1.TabIndex = 12;
			// 
			// m_btnPrevChat
			// 
			this.m_btnPrevChat.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_btnPrevChat.Enabled = false;
			this.m_btnPrevChat.ImageIndex = 10;
			this.m_btnPrevChat.ImageList = this.m_16ImageCollection;
			this.m_btnPrevChat.Location = new System.Drawing.Point(168, 2);
			this.m_btnPrevChat.Name = "m_btnPrevChat";
			this.m_btnPrevChat.Size = new System.Drawing.Size(25, 29);
			this.m_btnPrevChat.TabIndex = 1;
			this.m_btnPrevChat.Click += new System.EventHandler(this.OnGotoMyPrevChat);
			// 
			// m_btnNextChat
			// 
			this.m_btnNextChat.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_btnNextChat.Enabled = false;
			this.m_btnNextChat.ImageIndex = 9;
			this.m_btnNextChat.ImageList = this.m_16ImageCollection;
			this.m_btnNextChat.Location = new System.Drawing.Point(193, 2);
			this.m_btnNextChat.Name = "m_btnNextChat";
			this.m_btnNextChat.Size = new System.Drawing.Size(25, 29);
			this.m_btnNextChat.TabIndex = 0;
			this.m_btnNextChat.Click += new System.EventHandler(this.OnGotoMyNextChat);
			// 
			// dockPanel3_Container
			// 
			this.dockPanel3_Container.Controls.Add(this.m_tvSites);
			this.dockPanel3_Container.Location = new System.Drawing.Point(0, 0);
			this.dockPanel3_Container.Name = "dockPanel3_Container";
			this.dockPanel3_Container.Size = new System.Drawing.Size(220, 564);
			this.toolTipController1.SetSuperTip(this.dockPanel3_Container, null);
			this.dockPanel3_Container.TabIndex = 0;
			// 
			// m_tvSites
			// 
			this.m_tvSites.AccessibleName = "RadTreeView";
			this.m_tvSites.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
			this.m_tvSites.BackColor = System.Drawing.Color.White;
			this.m_tvSites.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tvSites.Font = new System.Drawing.Font("Tahoma", 8.6F);
			this.m_tvSites.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.m_tvSites.Location = new System.Drawing.Point(0, 0);
			this.m_tvSites.Name = "m_tvSites";
			this.m_tvSites.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.m_tvSites.Size = new System.Drawing.Size(220, 564);
			this.toolTipController1.SetSuperTip(this.m_tvSites, null);
			this.m_tvSites.TabIndex = 0;
			this.m_tvSites.Text = "radTreeView1";
			this.m_tvSites.ThemeName = "Office2007BlueNoAnimation";
			this.m_tvSites.Selected += new System.EventHandler(this.OnSelectSitesTV);
			// 
			// dockPanel1_Container
			// 
			this.dockPanel1_Container.Controls.Add(this.m_tvOperators);
			this.dockPanel1_Container.Location = new System.Drawing.Point(0, 0);
			this.dockPanel1_Container.Name = "dockPanel1_Container";
			this.dockPanel1_Container.Size = new System.Drawing.Size(220, 564);
			this.toolTipController1.SetSuperTip(this.dockPanel1_Container, null);
			this.dockPanel1_Container.TabIndex = 0;
			// 
			// dockPanel6_Container
			// 
			this.dockPanel6_Container.Controls.Add(this.grdCntlVisitorInfo);
			this.dockPanel6_Container.Location = new System.Drawing.Point(0, 0);
			this.dockPanel6_Container.Name = "dockPanel6_Container";
			this.dockPanel6_Container.Size = new System.Drawing.Size(220, 564);
			this.toolTipController1.SetSuperTip(this.dockPanel6_Container, null);
			this.dockPanel6_Container.TabIndex = 0;
			// 
			// grdCntlVisitorInfo
			// 
			this.grdCntlVisitorInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdCntlVisitorInfo.EmbeddedNavigator.Name = "";
			this.grdCntlVisitorInfo.Location = new System.Drawing.Point(0, 0);
			this.grdCntlVisitorInfo.MainView = this.grdViewVisitorInfo;
			this.grdCntlVisitorInfo.Name = "grdCntlVisitorInfo";
			this.grdCntlVisitorInfo.Size = new System.Drawing.Size(220, 564);
			this.grdCntlVisitorInfo.TabIndex = 11;
			this.grdCntlVisitorInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdViewVisitorInfo});
			// 
			// grdViewVisitorInfo
			// 
			this.grdViewVisitorInfo.GridControl = this.grdCntlVisitorInfo;
			this.grdViewVisitorInfo.Name = "grdViewVisitorInfo";
			this.grdViewVisitorInfo.OptionsBehavior.AutoExpandAllGroups = true;
			this.grdViewVisitorInfo.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.grdViewVisitorInfo.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.grdViewVisitorInfo.OptionsView.EnableAppearanceEvenRow = true;
			this.grdViewVisitorInfo.OptionsView.ShowColumnHeaders = false;
			this.grdViewVisitorInfo.OptionsView.ShowDetailButtons = false;
			this.grdViewVisitorInfo.OptionsView.ShowGroupPanel = false;
			this.grdViewVisitorInfo.OptionsView.ShowHorzLines = false;
			this.grdViewVisitorInfo.OptionsView.ShowIndicator = false;
			// 
			// dockPanel4_Container
			// 
			this.dockPanel4_Container.Location = new System.Drawing.Point(0, 0);
			this.dockPanel4_Container.Name = "dockPanel4_Container";
			this.dockPanel4_Container.Size = new System.Drawing.Size(762, 214);
			this.toolTipController1.SetSuperTip(this.dockPanel4_Container, null);
			this.dockPanel4_Container.TabIndex = 0;
			// 
			// dockPanel2_Container
			// 
			this.dockPanel2_Container.Controls.Add(this.m_PageDetailsGrid);
			this.dockPanel2_Container.Location = new System.Drawing.Point(0, 0);
			this.dockPanel2_Container.Name = "dockPanel2_Container";
			this.dockPanel2_Container.Size = new System.Drawing.Size(762, 214);
			this.toolTipController1.SetSuperTip(this.dockPanel2_Container, null);
			this.dockPanel2_Container.TabIndex = 0;
			// 
			// m_PageDetailsGrid
			// 
			this.m_PageDetailsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_PageDetailsGrid.EmbeddedNavigator.Name = "";
			this.m_PageDetailsGrid.Location = new System.Drawing.Point(0, 0);
			this.m_PageDetailsGrid.MainView = this.m_pageDetailsGridView;
			this.m_PageDetailsGrid.Name = "m_PageDetailsGrid";
			this.m_PageDetailsGrid.Size = new System.Drawing.Size(762, 214);
			this.m_PageDetailsGrid.TabIndex = 11;
			this.m_PageDetailsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_pageDetailsGridView});
			// 
			// m_pageDetailsGridView
			// 
			this.m_pageDetailsGridView.GridControl = this.m_PageDetailsGrid;
			this.m_pageDetailsGridView.Name = "m_pageDetailsGridView";
			this.m_pageDetailsGridView.OptionsBehavior.AutoExpandAllGroups = true;
			this.m_pageDetailsGridView.OptionsNavigation.AutoFocusNewRow = true;
			this.m_pageDetailsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_pageDetailsGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.m_pageDetailsGridView.OptionsView.EnableAppearanceEvenRow = true;
			this.m_pageDetailsGridView.OptionsView.ShowColumnHeaders = false;
			this.m_pageDetailsGridView.OptionsView.ShowDetailButtons = false;
			this.m_pageDetailsGridView.OptionsView.ShowGroupPanel = false;
			this.m_pageDetailsGridView.OptionsView.ShowHorzLines = false;
			this.m_pageDetailsGridView.OptionsView.ShowIndicator = false;
			this.m_pageDetailsGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.m_pageDetailsGridView_CustomRowCellEdit);
			// 
			// dockPanel8_Container
			// 
			this.dockPanel8_Container.Controls.Add(this.VirtualEarthBrowser);
			this.dockPanel8_Container.Location = new System.Drawing.Point(0, 0);
			this.dockPanel8_Container.Name = "dockPanel8_Container";
			this.dockPanel8_Container.Size = new System.Drawing.Size(762, 214);
			this.toolTipController1.SetSuperTip(this.dockPanel8_Container, null);
			this.dockPanel8_Container.TabIndex = 0;
			// 
			// VirtualEarthBrowser
			// 
			this.VirtualEarthBrowser.AllowWebBrowserDrop = false;
			this.VirtualEarthBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.VirtualEarthBrowser.IsWebBrowserContextMenuEnabled = false;
			this.VirtualEarthBrowser.Location = new System.Drawing.Point(0, 0);
			this.VirtualEarthBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.VirtualEarthBrowser.Name = "VirtualEarthBrowser";
			this.VirtualEarthBrowser.ScriptErrorsSuppressed = true;
			this.VirtualEarthBrowser.Size = new System.Drawing.Size(762, 214);
			this.toolTipController1.SetSuperTip(this.VirtualEarthBrowser, null);
			this.VirtualEarthBrowser.TabIndex = 11;
			// 
			// dockPanel9_Container
			// 
			this.dockPanel9_Container.Controls.Add(this.m_CoBrowser);
			this.dockPanel9_Container.Location = new System.Drawing.Point(0, 0);
			this.dockPanel9_Container.Name = "dockPanel9_Container";
			this.dockPanel9_Container.Size = new System.Drawing.Size(762, 214);
			this.toolTipController1.SetSuperTip(this.dockPanel9_Container, null);
			this.dockPanel9_Container.TabIndex = 0;
			// 
			// m_CoBrowser
			// 
			this.m_CoBrowser.AllowWebBrowserDrop = false;
			this.m_CoBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_CoBrowser.Location = new System.Drawing.Point(0, 0);
			this.m_CoBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_CoBrowser.Name = "m_CoBrowser";
			this.m_CoBrowser.ScriptErrorsSuppressed = true;
			this.m_CoBrowser.Size = new System.Drawing.Size(762, 214);
			this.toolTipController1.SetSuperTip(this.m_CoBrowser, null);
			this.m_CoBrowser.TabIndex = 11;
			this.m_CoBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.m_CoBrowser_DocumentCompleted);
			// 
			// dockPanel10_Container
			// 
			this.dockPanel10_Container.Controls.Add(this.m_ChatHistory);
			this.dockPanel10_Container.Location = new System.Drawing.Point(0, 0);
			this.dockPanel10_Container.Name = "dockPanel10_Container";
			this.dockPanel10_Container.Size = new System.Drawing.Size(762, 214);
			this.toolTipController1.SetSuperTip(this.dockPanel10_Container, null);
			this.dockPanel10_Container.TabIndex = 0;
			// 
			// m_ChatHistory
			// 
			this.m_ChatHistory.AllowWebBrowserDrop = false;
			this.m_ChatHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ChatHistory.Location = new System.Drawing.Point(0, 0);
			this.m_ChatHistory.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_ChatHistory.Name = "m_ChatHistory";
			this.m_ChatHistory.Size = new System.Drawing.Size(762, 214);
			this.toolTipController1.SetSuperTip(this.m_ChatHistory, null);
			this.m_ChatHistory.TabIndex = 11;
			// 
			// dockPanel7_Container
			// 
			this.dockPanel7_Container.Controls.Add(this.m_CannedRespGrid);
			this.dockPanel7_Container.Controls.Add(this.m_typeNfill);
			this.dockPanel7_Container.Location = new System.Drawing.Point(0, 0);
			this.dockPanel7_Container.Name = "dockPanel7_Container";
			this.dockPanel7_Container.Size = new System.Drawing.Size(762, 214);
			this.toolTipController1.SetSuperTip(this.dockPanel7_Container, null);
			this.dockPanel7_Container.TabIndex = 0;
			// 
			// m_CannedRespGrid
			// 
			this.m_CannedRespGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_CannedRespGrid.EmbeddedNavigator.Name = "";
			this.m_CannedRespGrid.Location = new System.Drawing.Point(0, 20);
			this.m_CannedRespGrid.MainView = this.m_CannedRespView;
			this.m_CannedRespGrid.MenuManager = this.ribbonControl1;
			this.m_CannedRespGrid.Name = "m_CannedRespGrid";
			this.m_CannedRespGrid.Size = new System.Drawing.Size(762, 194);
			this.m_CannedRespGrid.TabIndex = 0;
			this.m_CannedRespGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_CannedRespView});
			this.m_CannedRespGrid.DoubleClick += new System.EventHandler(this.m_CannedRespGrid_DoubleClick);
			// 
			// m_CannedRespView
			// 
			this.m_CannedRespView.GridControl = this.m_CannedRespGrid;
			this.m_CannedRespView.Name = "m_CannedRespView";
			this.m_CannedRespView.OptionsBehavior.AutoExpandAllGroups = true;
			this.m_CannedRespView.OptionsLayout.Columns.StoreAllOptions = true;
			this.m_CannedRespView.OptionsLayout.Columns.StoreAppearance = true;
			this.m_CannedRespView.OptionsLayout.StoreAllOptions = true;
			this.m_CannedRespView.OptionsLayout.StoreAppearance = true;
			this.m_CannedRespView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_CannedRespView.OptionsView.RowAutoHeight = true;
			this.m_CannedRespView.OptionsView.ShowIndicator = false;
			this.m_CannedRespView.OptionsView.ShowVertLines = false;
			this.m_CannedRespView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
			// 
			// m_typeNfill
			// 
			this.m_typeNfill.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.m_typeNfill.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.m_typeNfill.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_typeNfill.Location = new System.Drawing.Point(0, 0);
			this.m_typeNfill.Name = "m_typeNfill";
			this.m_typeNfill.Size = new System.Drawing.Size(762, 20);
			this.toolTipController1.SetSuperTip(this.m_typeNfill, null);
			this.m_typeNfill.TabIndex = 12;
			this.m_typeNfill.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_typeNfill_KeyDown);
			// 
			// m_ctxSysTray
			// 
			this.m_ctxSysTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_miAboutAppFromSysTray,
            this.m_miHideAppFromSysTray,
            this.m_miShowAppFromSysTray,
            this.m_miExitAppFromSysTray});
			this.m_ctxSysTray.Name = "m_ctxSysTray";
			this.m_ctxSysTray.Size = new System.Drawing.Size(160, 92);
			this.toolTipController1.SetSuperTip(this.m_ctxSysTray, null);
			this.m_ctxSysTray.Opening += new System.ComponentModel.CancelEventHandler(this.OnSysTrayContextMenuPopup);
			// 
			// m_miAboutAppFromSysTray
			// 
			this.m_miAboutAppFromSysTray.Name = "m_miAboutAppFromSysTray";
			this.m_miAboutAppFromSysTray.Size = new System.Drawing.Size(159, 22);
			this.m_miAboutAppFromSysTray.Text = "&About SightMax";
			this.m_miAboutAppFromSysTray.Click += new System.EventHandler(this.OnAboutSightMax);
			// 
			// m_miHideAppFromSysTray
			// 
			this.m_miHideAppFromSysTray.Name = "m_miHideAppFromSysTray";
			this.m_miHideAppFromSysTray.Size = new System.Drawing.Size(159, 22);
			this.m_miHideAppFromSysTray.Text = "&Hide";
			this.m_miHideAppFromSysTray.Click += new System.EventHandler(this.OnHideApp);
			// 
			// m_miShowAppFromSysTray
			// 
			this.m_miShowAppFromSysTray.Name = "m_miShowAppFromSysTray";
			this.m_miShowAppFromSysTray.Size = new System.Drawing.Size(159, 22);
			this.m_miShowAppFromSysTray.Text = "&Open";
			this.m_miShowAppFromSysTray.Click += new System.EventHandler(this.OnShowApp);
			// 
			// m_miExitAppFromSysTray
			// 
			this.m_miExitAppFromSysTray.Name = "m_miExitAppFromSysTray";
			this.m_miExitAppFromSysTray.Size = new System.Drawing.Size(159, 22);
			this.m_miExitAppFromSysTray.Text = "&Exit";
			this.m_miExitAppFromSysTray.Click += new System.EventHandler(this.OnExitApp);
			// 
			// layoutViewCard2
			// 
			this.layoutViewCard2.CustomizationFormText = "layoutViewTemplateCard";
			this.layoutViewCard2.ExpandButtonLocation = DevExpress.Utils.GroupElementLocation.AfterText;
			this.layoutViewCard2.Name = "layoutViewCard2";
			this.layoutViewCard2.Text = "TemplateCard";
			// 
			// layoutViewCard1
			// 
			this.layoutViewCard1.CustomizationFormText = "layoutViewTemplateCard";
			this.layoutViewCard1.ExpandButtonLocation = DevExpress.Utils.GroupElementLocation.AfterText;
			this.layoutViewCard1.Name = "layoutViewCard1";
			this.layoutViewCard1.Text = "TemplateCard";
			// 
			// defaultLookAndFeel1
			// 
			this.defaultLookAndFeel1.LookAndFeel.SkinName = "Blue";
			// 
			// dockManager1
			// 
			this.dockManager1.Form = this;
			this.dockManager1.Images = this.m_16ImageCollection;
			this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1,
            this.panelContainer2});
			this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
			this.dockManager1.ClosingPanel += new DevExpress.XtraBars.Docking.DockPanelCancelEventHandler(this.dockManager1_ClosingPanel);
			this.dockManager1.ActiveChildChanged += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockManager1_ActiveChildChanged);
			this.dockManager1.TabbedChanged += new DevExpress.XtraBars.Docking.DockPanelEventHandler(this.dockManager1_TabbedChanged);
			this.dockManager1.EndDocking += new DevExpress.XtraBars.Docking.EndDockingEventHandler(this.dockManager1_EndDocking);
			// 
			// panelContainer1
			// 
			this.panelContainer1.ActiveChild = this.m_GeoLocationDockPanel;
			this.panelContainer1.Controls.Add(this.m_SiteDockPanel);
			this.panelContainer1.Controls.Add(this.m_OperatorDockPanel);
			this.panelContainer1.Controls.Add(this.m_ChatDockPanel);
			this.panelContainer1.Controls.Add(this.m_myChatsDP);
			this.panelContainer1.Controls.Add(this.m_GeoLocationDockPanel);
			this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
			this.panelContainer1.FloatVertical = true;
			this.panelContainer1.ID = new System.Guid("675a6443-c231-4b56-afd1-1588e3c84ec7");
			this.panelContainer1.ImageIndex = 1;
			this.panelContainer1.Location = new System.Drawing.Point(0, 148);
			this.panelContainer1.Name = "panelContainer1";
			this.panelContainer1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.panelContainer1.Size = new System.Drawing.Size(248, 596);
			this.panelContainer1.Tabbed = true;
			this.panelContainer1.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Bottom;
			this.panelContainer1.Text = "panelContainer1";
			// 
			// m_GeoLocationDockPanel
			// 
			this.m_GeoLocationDockPanel.Controls.Add(this.dockPanel6_Container);
			this.m_GeoLocationDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.m_GeoLocationDockPanel.ID = new System.Guid("45e8927c-4d5c-4785-a956-f9df75592028");
			this.m_GeoLocationDockPanel.ImageIndex = 1;
			this.m_GeoLocationDockPanel.Location = new System.Drawing.Point(25, 29);
			this.m_GeoLocationDockPanel.Name = "m_GeoLocationDockPanel";
			this.m_GeoLocationDockPanel.Size = new System.Drawing.Size(220, 564);
			this.m_GeoLocationDockPanel.Text = "Geolocation";
			// 
			// m_SiteDockPanel
			// 
			this.m_SiteDockPanel.Controls.Add(this.dockPanel3_Container);
			this.m_SiteDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.m_SiteDockPanel.ID = new System.Guid("6144f9b0-55d2-45ce-a1c4-5f573a11c505");
			this.m_SiteDockPanel.ImageIndex = 0;
			this.m_SiteDockPanel.Location = new System.Drawing.Point(25, 29);
			this.m_SiteDockPanel.Name = "m_SiteDockPanel";
			this.m_SiteDockPanel.Size = new System.Drawing.Size(220, 564);
			this.m_SiteDockPanel.Text = "Site List";
			// 
			// m_OperatorDockPanel
			// 
			this.m_OperatorDockPanel.Controls.Add(this.dockPanel1_Container);
			this.m_OperatorDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.m_OperatorDockPanel.FloatVertical = true;
			this.m_OperatorDockPanel.ID = new System.Guid("dddf5f5b-fa08-4a25-826b-bba8861348c9");
			this.m_OperatorDockPanel.ImageIndex = 3;
			this.m_OperatorDockPanel.Location = new System.Drawing.Point(25, 29);
			this.m_OperatorDockPanel.Name = "m_OperatorDockPanel";
			this.m_OperatorDockPanel.Size = new System.Drawing.Size(220, 564);
			this.m_OperatorDockPanel.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Bottom;
			this.m_OperatorDockPanel.Text = "Operators";
			// 
			// m_ChatDockPanel
			// 
			this.m_ChatDockPanel.Controls.Add(this.dockPanel5_Container);
			this.m_ChatDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.m_ChatDockPanel.FloatVertical = true;
			this.m_ChatDockPanel.ID = new System.Guid("242afb9e-6bc4-491b-b308-d2f71220e822");
			this.m_ChatDockPanel.ImageIndex = 2;
			this.m_ChatDockPanel.Location = new System.Drawing.Point(25, 29);
			this.m_ChatDockPanel.Name = "m_ChatDockPanel";
			this.m_ChatDockPanel.Size = new System.Drawing.Size(220, 564);
			this.m_ChatDockPanel.Text = "Chats: 0 Waiting / 0 Accepted";
			// 
			// m_myChatsDP
			// 
			this.m_myChatsDP.Controls.Add(this.controlContainer1);
			this.m_myChatsDP.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.m_myChatsDP.ID = new System.Guid("22c90543-1c1d-4f59-a74d-1071a744c8e9");
			this.m_myChatsDP.ImageIndex = 41;
			this.m_myChatsDP.Location = new System.Drawing.Point(25, 29);
			this.m_myChatsDP.Name = "m_myChatsDP";
			this.m_myChatsDP.Size = new System.Drawing.Size(220, 564);
			this.m_myChatsDP.Text = S_MyChatsNodeText;
			// 
			// panelContainer2
			// 
			this.panelContainer2.ActiveChild = this.m_ChatDockItemContainerItem;
			this.panelContainer2.Controls.Add(this.m_ChatDockItemContainerItem);
			this.panelContainer2.Controls.Add(this.m_PageDetails);
			this.panelContainer2.Controls.Add(this.m_VirtualEarthPanel);
			this.panelContainer2.Controls.Add(this.m_CoBrowsePanel);
			this.panelContainer2.Controls.Add(this.m_ChatHistoryPanel);
			this.panelContainer2.Controls.Add(this.m_CannedRespPanel);
			this.panelContainer2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
			this.panelContainer2.FloatVertical = true;
			this.panelContainer2.ID = new System.Guid("e89d1a38-f06d-48c9-ac8a-737650d30c36");
			this.panelContainer2.ImageIndex = 5;
			this.panelContainer2.Location = new System.Drawing.Point(248, 476);
			this.panelContainer2.Name = "panelContainer2";
			this.panelContainer2.Size = new System.Drawing.Size(768, 268);
			this.panelContainer2.Tabbed = true;
			this.panelContainer2.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;
			this.panelContainer2.Text = "panelContainer2";
			// 
			// m_ChatDockItemContainerItem
			// 
			this.m_ChatDockItemContainerItem.Controls.Add(this.dockPanel4_Container);
			this.m_ChatDockItemContainerItem.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.m_ChatDockItemContainerItem.ID = new System.Guid("32df4baa-db26-445b-9ee1-5c0bb028a8c4");
			this.m_ChatDockItemContainerItem.ImageIndex = 5;
			this.m_ChatDockItemContainerItem.Location = new System.Drawing.Point(3, 51);
			this.m_ChatDockItemContainerItem.Name = "m_ChatDockItemContainerItem";
			this.m_ChatDockItemContainerItem.Size = new System.Drawing.Size(762, 214);
			this.m_ChatDockItemContainerItem.Text = "Chat";
			// 
			// m_PageDetails
			// 
			this.m_PageDetails.Controls.Add(this.dockPanel2_Container);
			this.m_PageDetails.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.m_PageDetails.FloatVertical = true;
			this.m_PageDetails.ID = new System.Guid("0f633456-b028-45a0-83c6-fc9a5eefec0f");
			this.m_PageDetails.ImageIndex = 7;
			this.m_PageDetails.Location = new System.Drawing.Point(3, 51);
			this.m_PageDetails.Name = "m_PageDetails";
			this.m_PageDetails.Size = new System.Drawing.Size(762, 214);
			this.m_PageDetails.Text = "Page Details";
			// 
			// m_VirtualEarthPanel
			// 
			this.m_VirtualEarthPanel.Controls.Add(this.dockPanel8_Container);
			this.m_VirtualEarthPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.m_VirtualEarthPanel.ID = new System.Guid("a1493a6f-e7fe-4fd2-ae99-e3dd942f5861");
			this.m_VirtualEarthPanel.ImageIndex = 6;
			this.m_VirtualEarthPanel.Location = new System.Drawing.Point(3, 51);
			this.m_VirtualEarthPanel.Name = "m_VirtualEarthPanel";
			this.m_VirtualEarthPanel.Size = new System.Drawing.Size(762, 214);
			this.m_VirtualEarthPanel.Text = "Virtual Earth";
			// 
			// m_CoBrowsePanel
			// 
			this.m_CoBrowsePanel.Controls.Add(this.dockPanel9_Container);
			this.m_CoBrowsePanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.m_CoBrowsePanel.ID = new System.Guid("7c4e1274-4a5c-42fd-b47e-d7693bd7f6ec");
			this.m_CoBrowsePanel.ImageIndex = 4;
			this.m_CoBrowsePanel.Location = new System.Drawing.Point(3, 51);
			this.m_CoBrowsePanel.Name = "m_CoBrowsePanel";
			this.m_CoBrowsePanel.Size = new System.Drawing.Size(762, 214);
			this.m_CoBrowsePanel.Text = "Co-Browse";
			// 
			// m_ChatHistoryPanel
			// 
			this.m_ChatHistoryPanel.Controls.Add(this.dockPanel10_Container);
			this.m_ChatHistoryPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.m_ChatHistoryPanel.ID = new System.Guid("c76dde3c-dc3f-4546-a069-59899c41840c");
			this.m_ChatHistoryPanel.Location = new System.Drawing.Point(3, 51);
			this.m_ChatHistoryPanel.Name = "m_ChatHistoryPanel";
			this.m_ChatHistoryPanel.Size = new System.Drawing.Size(762, 214);
			this.m_ChatHistoryPanel.Text = "Chat History";
			// 
			// m_CannedRespPanel
			// 
			this.m_CannedRespPanel.Controls.Add(this.dockPanel7_Container);
			this.m_CannedRespPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
			this.m_CannedRespPanel.FloatVertical = true;
			this.m_CannedRespPanel.ID = new System.Guid("b2ccbee7-1330-465a-895a-e0de4d229090");
			this.m_CannedRespPanel.ImageIndex = 32;
			this.m_CannedRespPanel.Location = new System.Drawing.Point(3, 51);
			this.m_CannedRespPanel.Name = "m_CannedRespPanel";
			this.m_CannedRespPanel.Size = new System.Drawing.Size(762, 214);
			this.m_CannedRespPanel.Text = "Canned Responses Quick Access";
			// 
			// m_SysTrayIcon
			// 
			this.m_SysTrayIcon.ContextMenuStrip = this.m_ctxSysTray;
			this.m_SysTrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("m_SysTrayIcon.Icon")));
			this.m_SysTrayIcon.Text = "SightMax Operator";
			this.m_SysTrayIcon.Visible = true;
			this.m_SysTrayIcon.DoubleClick += new System.EventHandler(this.OnShowApp);
			// 
			// m_spoolTimer
			// 
			this.m_spoolTimer.Tick += new System.EventHandler(this.OnSpoolTimer);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1016, 767);
			this.Controls.Add(this.m_lvSessions);
			this.Controls.Add(this.panelContainer2);
			this.Controls.Add(this.panelContainer1);
			this.Controls.Add(this.ribbonStatusBar1);
			this.Controls.Add(this.ribbonControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.Opacity = 0D;
			this.Ribbon = this.ribbonControl1;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.StatusBar = this.ribbonStatusBar1;
			this.toolTipController1.SetSuperTip(this, null);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
			((System.ComponentModel.ISupportInitialize)(this.m_VisitorGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_lvSessions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_MainAppMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_16ImageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMWindow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMHideSightMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMSurveys)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMCannedRes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMTransfer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_32ImageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_WindowsGalleryDD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMChatsFilter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMFilterOperators)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_DDMStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_SpecificChatbtnCTX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_RespondCTX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_tvChats)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_ChatOptionsCTX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_tvOperators)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_OperatorTreeCTX)).EndInit();
			this.dockPanel5_Container.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_filteredChatGC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_filteredChatsGV)).EndInit();
			this.controlContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_MyChatsGC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_myChatsGV)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.dockPanel3_Container.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_tvSites)).EndInit();
			this.dockPanel1_Container.ResumeLayout(false);
			this.dockPanel6_Container.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdCntlVisitorInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdViewVisitorInfo)).EndInit();
			this.dockPanel2_Container.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_PageDetailsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pageDetailsGridView)).EndInit();
			this.dockPanel8_Container.ResumeLayout(false);
			this.dockPanel9_Container.ResumeLayout(false);
			this.dockPanel10_Container.ResumeLayout(false);
			this.dockPanel7_Container.ResumeLayout(false);
			this.dockPanel7_Container.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CannedRespGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_CannedRespView)).EndInit();
			this.m_ctxSysTray.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutViewCard2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
			this.panelContainer1.ResumeLayout(false);
			this.m_GeoLocationDockPanel.ResumeLayout(false);
			this.m_SiteDockPanel.ResumeLayout(false);
			this.m_OperatorDockPanel.ResumeLayout(false);
			this.m_ChatDockPanel.ResumeLayout(false);
			this.m_myChatsDP.ResumeLayout(false);
			this.panelContainer2.ResumeLayout(false);
			this.m_ChatDockItemContainerItem.ResumeLayout(false);
			this.m_PageDetails.ResumeLayout(false);
			this.m_VirtualEarthPanel.ResumeLayout(false);
			this.m_CoBrowsePanel.ResumeLayout(false);
			this.m_ChatHistoryPanel.ResumeLayout(false);
			this.m_CannedRespPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}

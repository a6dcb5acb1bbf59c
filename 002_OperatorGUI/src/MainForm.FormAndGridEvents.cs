/*
 * Handles the main window's closing and the saving and restoring of user settings, along with the
 * skin gallery, the panel-visibility gallery and the context menus of the three session and chat
 * grids. When the form closes, it inspects the call stack to classify the reason, may cancel and
 * hide the window instead, and then writes settings plus five grid and dock layout XML files into
 * the application base directory. When a grid asks for a menu, the three shared context menus are
 * cleared and rebuilt: group rows get a single expand or collapse item, and data rows get a chat
 * menu built by MenuHelper and wired to handlers here. Those handlers, including ban release,
 * session push and ended-chat removal, read their target object back from the clicked menu item's
 * Tag. The canned-URL double-click and PushSession share one flow: URL dialog, then an optional
 * name prompt, then sending.
 */
using FenvaLio.SightMax.OperatorGUIv3.BindableObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using FenvaLio.SightMax.OperatorGUIv3.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using System.ServiceModel;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Menu;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.Agent.Operator;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.Agent.Visitor;
using DevExpress.Utils.Menu;
using DevExpress.LookAndFeel;
using System.Text.RegularExpressions;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using DevExpress.XtraEditors;
using DevExpress.Skins;
using System.Drawing;
using DevExpress.Utils.Drawing;

using System.Threading.Tasks;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using C1;

namespace FenvaLio.SightMax.OperatorGUIv3
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm 
    {
        /// <summary>
        /// Classification stored in m_ReasonForClose by MainForm_FormClosing; Unknown is the
        /// fallback when none of the stack probes match.
        /// </summary>
        public enum ReasonForClose
        {
            Unknown,
            TaskManagerEndTask,
            CallInCode,
            SystemShutdown,
            TitleBarXClick,
            SystemMenuOrTaskBarClose
        }

        #region Context Menu Events

        #region session lv and session chat lv context menus

        /// <summary>
        /// Works out why the window is closing by comparing lowercased method names at fixed depths
        /// of the current call stack; the checks run in order and the first match wins, so
        /// reordering them changes the result. Any exception raised while probing or saving is
        /// traced, and the close goes ahead unless Cancel was set.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Passing true also captures file and line data, but only the method names of the
                // frames are used below.
                StackTrace trace = new StackTrace(true);
                // ToLower on the frame name makes each comparison independent of the casing of the
                // runtime method name.
                if ("dispatchmessagew" == trace.GetFrame(8).GetMethod().Name.ToLower())
                {
                    this.m_ReasonForClose = ReasonForClose.TaskManagerEndTask;
                    this.TraceGui("Attempting to close SightMax GUI due to Task Manager: End Task");
                }
                else if ("close" == trace.GetFrame(10).GetMethod().Name.ToLower())
                {
                    this.m_ReasonForClose = ReasonForClose.CallInCode;
                    this.TraceGui("Attempting to close SightMax GUI due to a call in the code");
                }
                else if ("peekmessage" == trace.GetFrame(20).GetMethod().Name.ToLower())
                {
                    this.m_ReasonForClose = ReasonForClose.SystemShutdown;
                    this.TraceGui("Attempting to close SightMax GUI due to the system shutting down");
                }
                else if ("wndproc" == trace.GetFrame(17).GetMethod().Name.ToLower())
                {
                    //User clicked on the X on the title bar (Not the mimimize one. . .)
                    if (this.m_Options.MinimizeOnClose)
                    {
                        // Cancelling keeps the form alive and hides it instead; m_ReasonForClose
                        // is left unchanged, and settings are still saved below.
                        e.Cancel = true;
                        this.HideApp();
                    }
                    else
                    {
                        this.m_ReasonForClose = ReasonForClose.TitleBarXClick;
                        this.TraceGui("Attempting to close SightMax GUI due to an X click on the Title Bar");
                    }
                }
                else if ("onlinkaction" == trace.GetFrame(17).GetMethod().Name.ToLower() || "fireeventinteractive" == trace.GetFrame(17).GetMethod().Name.ToLower())
                {
                    this.m_ReasonForClose = ReasonForClose.SystemMenuOrTaskBarClose;
                    this.TraceGui("Attempting to close SightMax GUI due to Close selected from the System Menu or Task Bar");
                }
                else
                {
                    // No probe matched, so every frame's index and method name is written through
                    // Trace.WriteLine after the TraceGui header, to help identify the caller.
                    this.m_ReasonForClose = ReasonForClose.Unknown;
                    this.TraceGui("Attempting to close SightMax GUI due to an unknown reason. Stack Trace:\r\n");
                    for (int i = 0; i < trace.FrameCount; i++)
                    {
                        StackFrame frame = trace.GetFrame(i);
                        Trace.WriteLine("\t" + i.ToString() + " " + frame.GetMethod().Name);
                    }
                }
                // Reached on every branch, including the cancelled hide-on-close case, so the
                // layout is also written when the window is only hidden.
                this.SaveMyCustomSettings();
            }
            catch (Exception ex)
            {
                this.TraceGui(ex.ToString());
            }
        }

        /// <summary>
        /// Applies stored settings at startup. An empty or null CSSUrl is replaced with
        /// chatWindow_style.css in the base directory and saved at once, so later loads find a
        /// value. The plain concatenation relies on BaseDirectory ending with a path separator.
        /// </summary>
        private void LoadMyCustomSettings()
        {
            if (mySettings.CSSUrl == null || mySettings.CSSUrl == "")
            {
                mySettings.CSSUrl = AppDomain.CurrentDomain.BaseDirectory + "chatWindow_style.css";
                mySettings.Save();
            }
            this.m_Options.DockingEnabled = mySettings.DockingEnabled;
            // The stored Color is a skin name; SaveMyCustomSettings writes the active skin's name
            // into it, so this call restores the last skin used.
            UserLookAndFeel.Default.SetSkinStyle(mySettings.Color);
            // Each status button's Tag carries the availability value it stands for; the button
            // labelled Back5 is mapped to Busy.
            this.m_OpStatusAwayBC.Tag = OperatorAgentAvailability.Away;
            this.m_OpStatusBack5BC.Tag = OperatorAgentAvailability.Busy;
            this.m_OpStatusLunchBC.Tag = OperatorAgentAvailability.Lunch;
            this.m_OpStatusOnlineBC.Tag = OperatorAgentAvailability.Online;
            // Online is checked at startup whatever status was stored, and the status bar item's
            // Tag matches it.
            this.m_OpStatusOnlineBC.Checked = true;
            this.m_changeOpStatusBI.Tag = OperatorAgentAvailability.Online;
            // When historical lookup is disabled in settings, the chat history button is greyed
            // out; otherwise its enabled state is left as designed.
            if (mySettings.DisableHisotricalChatLookup == true)
                m_ChatHistoryBI.Enabled = false;
            
            // Setting all five ribbon animation lengths to zero turns ribbon animation off
            // completely.
            if (mySettings.EnableAnimation == false)
            {
                ribbonControl1.ItemAnimationLength = 0;
                ribbonControl1.GroupAnimationLength = 0;
                ribbonControl1.ApplicationButtonAnimationLength = 0;
                ribbonControl1.PageAnimationLength = 0;
                ribbonControl1.GalleryAnimationLength = 0;
            }
        }

        /// <summary>
        /// Persists the window size and state, docking option, skin and confirmed beta language,
        /// then writes the layouts of the canned-response grid, dock manager, visitor grid and both
        /// chat grids to XML in the base directory. Each save overwrites the previous file.
        /// </summary>
        private void SaveMyCustomSettings()
        {
           
            foreach (DevExpress.XtraBars.Docking.DockPanel panel in this.dockManager1.Panels)
            {
                // Floating panels are restored before the dock layout is written, so Layout.xml
                // records them in their restored positions rather than floating.
                if (panel.Dock == DevExpress.XtraBars.Docking.DockingStyle.Float)
                {
                    panel.Restore();
                }
            }
            mySettings.MainFormSize = Size;
            mySettings.WindowState = WindowState;
            // Color is assigned twice. The second assignment, the skin name of
            // defaultLookAndFeel1, is the value that gets saved, which keeps it usable by
            // SetSkinStyle at load time.
            mySettings.Color = this.m_Options.Console_color;
            mySettings.DockingEnabled = this.m_Options.DockingEnabled;
            mySettings.Color = this.defaultLookAndFeel1.LookAndFeel.SkinName;
            // Saves whether the chat control's beta language was confirmed so that choice survives
            // a restart.
            mySettings.LangBeta = this.m_ChatCtrl.ConfirmedBetaLang;
            mySettings.Save();

            // File names are fixed, so a single layout file per grid is kept for each installation
            // directory.
            this.m_CannedRespView.SaveLayoutToXml(AppDomain.CurrentDomain.BaseDirectory + "CannedGrid.xml");
            this.dockManager1.SaveLayoutToXml(AppDomain.CurrentDomain.BaseDirectory + "Layout.xml");
            this.m_VisitorGridView.SaveLayoutToXml(AppDomain.CurrentDomain.BaseDirectory + "Grid.xml");
            this.m_myChatsGV.SaveLayoutToXml(AppDomain.CurrentDomain.BaseDirectory + "MyChatGrid.xml");
            this.m_filteredChatsGV.SaveLayoutToXml(AppDomain.CurrentDomain.BaseDirectory + "FilteredChatGrid.xml");
        }

        #endregion


        /// <summary>
        /// Allows navigation only when the lowercased URL contains the fixed host string. Every
        /// other navigation is cancelled, which keeps the embedded browser on that site.
        /// </summary>
        private void VirtualEarthBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.ToString().ToLower().Contains("local.live.com") == false)
                e.Cancel = true;
        }

    #endregion

        /// <summary>
        /// Menu handler: the clicked DXMenuItem's Tag must hold the GuiVisitorAgent whose ban is
        /// released. Afterwards, column 1 of the currently selected visitor row is refreshed with
        /// the formatted host name. A wrong Tag type throws InvalidCastException, which is traced.
        /// </summary>
        private void OnRelaseBan(object sender, EventArgs e)
        {
            try
            {
                DXMenuItem i = (DXMenuItem)sender;
                GuiVisitorAgent gva = (GuiVisitorAgent)i.Tag;
                this.m_GuiData.ReleaseVisitorBan(gva);
                // Refresh only happens when a visitor row is selected; it updates the selected
                // row, which the code does not check against the agent that was just released.
                if (this.m_VisitorGridView.SelectedRowsCount > 0)
                {
                    XDataRow srow = this.SelectedXDataRow;
                    GuiVisitorAgentSession session = srow.Tag as GuiVisitorAgentSession;
                    // Recomputes the displayed host name from the row's session with a null second
                    // argument, so the row reflects the state after the release.
                    srow[1] = UIFormatting.DisplayedHostName(session, null);
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.ToString());
            }
        }


        #region main form events

        #region grids
        /// <summary>
        /// set the tab position of a docked panel to match the side it is docked on
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dockManager1_EndDocking(object sender, DevExpress.XtraBars.Docking.EndDockingEventArgs e)
        {
            // Right docking puts tabs on the right and Left docking on the left; every other
            // style, such as top, bottom, fill or float, falls through to Top.
            if (e.Panel.Dock == DevExpress.XtraBars.Docking.DockingStyle.Right)
            {
                e.Panel.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Right;
                return;
            }
            else if (e.Panel.Dock == DevExpress.XtraBars.Docking.DockingStyle.Left)
            {
                e.Panel.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Left;
                return;
            }
            e.Panel.TabsPosition = DevExpress.XtraBars.Docking.TabsPosition.Top;

        }



        /// <summary>
        /// The EventHandler-compatible overload; new EventHandler(this.OnReleaseVisitorBan) in the
        /// grid menu builder resolves to this one. It expects a DXMenuItem sender whose Tag is a
        /// GuiVisitorAgent.
        /// </summary>
        void OnReleaseVisitorBan(object sender, EventArgs e)
        {
            try
            {
                DXMenuItem i = (DXMenuItem)sender;
                GuiVisitorAgent gva = (GuiVisitorAgent)i.Tag;
                this.m_GuiData.ReleaseVisitorBan(gva);

                if (this.m_VisitorGridView.SelectedRowsCount > 0)
                {
                    XDataRow srow = this.SelectedXDataRow;
                    GuiVisitorAgentSession session = srow.Tag as GuiVisitorAgentSession;

                    srow[1] = UIFormatting.DisplayedHostName(session, null);
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.ToString());
            }
        }


        /// <summary>
        /// Releases Ban (previously set)  on a client information
        /// </summary>
        void OnReleaseVisitorBan(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Bar item overload: the agent is read from e.Item.Tag instead of from the sender,
                // so it can serve ribbon or bar items.
                GuiVisitorAgent gva = (GuiVisitorAgent)e.Item.Tag;
                this.m_GuiData.ReleaseVisitorBan(gva);
                if (this.m_VisitorGridView.SelectedRowsCount > 0)
                {
                    XDataRow srow = this.SelectedXDataRow;
                    GuiVisitorAgentSession session = srow.Tag as GuiVisitorAgentSession;
                    srow[1] = UIFormatting.DisplayedHostName(session, null);
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.ToString());
            }
        }


        /// <summary>
        /// insert the typed canned response into the chat when Enter is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_typeNfill_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return triggers insertion; any text, even empty, is passed to the chat control,
            // and then the box is cleared for the next entry.
            if (e.KeyCode == Keys.Return)
            {
                TextBox tb = sender as TextBox;
                this.m_ChatCtrl.InsertCannedResponse(tb.Text);

                tb.Clear();
            }
        }

        /// <summary>
        /// Populate and display the canned URL form with the canned URLs of the account,
        /// or insert a text based canned response into the chat
        /// </summary>
        private void m_CannedRespGrid_DoubleClick(object sender, EventArgs e)
        {
            // Acts only when a chat is open in the chat control and the focused row maps to a data
            // row; otherwise the double-click is ignored.
            if (this.m_ChatCtrl.Chat != null && this.m_CannedRespView.GetDataRow(this.m_CannedRespView.FocusedRowHandle) != null)
            {
                // Column 5 of the focused row holds text accepted by bool.Parse, such as True or
                // False, and it decides between the URL flow and the plain-text flow.
                bool isUrl = bool.Parse(this.m_CannedRespView.GetDataRow(this.m_CannedRespView.FocusedRowHandle)[5].ToString());
                if (isUrl)
                {
                    try
                    {
                        // load the canned responses that are urls
                        CannedResponseSharedData[] cannedResponses = this.m_GuiData.AccountData.CannedResponses.GetUrlCannedResponses;

                        PushURLDlg url = new PushURLDlg(cannedResponses, this.Icon, false);
                        // Prefills the dialog with the focused row's column 2 value, which serves
                        // as the URL for URL-type responses.
                        url.FullUrl = this.m_CannedRespView.GetDataRow(this.m_CannedRespView.FocusedRowHandle)[2].ToString();
                        DialogResult ret = url.ShowDialog();

                        if (DialogResult.OK == ret && url.FullUrl.Length > 0)
                        {
                            // unknown url, ask for the name

                            NameCannedResponseDlg nameDlg = null;
                            string trimmedvalue = url.FullUrl;
                            int index = url.CannedResponseStartingIndex;
                            // Strips the dialog-reported prefix before the duplicate check. For
                            // example, a 20-character URL with starting index 7 becomes its last
                            // 13 characters. An index of zero or less keeps the whole URL.
                            if (index > 0)
                            {
                                trimmedvalue = trimmedvalue.Substring(index, trimmedvalue.Length - index);
                            }

                            // Only URLs not already stored as canned responses prompt for a name.
                            // If that prompt is cancelled, responseName stays null and the URL is
                            // still sent.
                            bool alreadyExists = m_GuiData.AccountData.CannedResponses.AlreadyHaveCannedResponse(trimmedvalue, true);
                            string responseName = null;
                            if (alreadyExists == false)
                            {
                                nameDlg = new NameCannedResponseDlg(url.FullUrl, this.Icon);
                                if (DialogResult.OK == nameDlg.ShowDialog())
                                {
                                    responseName = nameDlg.ResponseName;
                                }
                            }

                            // push or paste
                            int delivery = 0;        // paste
                            // The delivery code is 0 for paste and 1 for push, taken from the
                            // dialog's Push choice.
                            if (url.Push)
                            {
                                delivery = 1;       // push
                            }


                            // The segment returned for the sent URL is appended to the chat's
                            // segment list and rendered in the chat control, so the operator sees
                            // it immediately.
                            ChatSegmentSharedData cssd = m_GuiData.SendUrlSegment(this.m_ChatCtrl.Chat, responseName, url.FullUrl, delivery);
                            this.m_ChatCtrl.Chat.Segments.Add(cssd);
                            this.m_ChatCtrl.AddSegmentToChat(cssd);

                        }
                    }
                    catch (System.Exception) 
                    {
                    }
                }
                else// it is a text based canned response
                {
                    // Text responses are read from the backing DataTable. The focused row handle
                    // is first converted to a data-source index, because sorting or grouping makes
                    // handles differ from table positions. Column 2 holds the response text.
                    this.m_ChatCtrl.InsertCannedResponse(this.m_CannedRespDT.Rows[ this.m_CannedRespView.GetDataSourceRowIndex(this.m_CannedRespView.FocusedRowHandle)][2].ToString());
                }
            }
            
        }



        /// <summary>
        /// The popup gallery is cloned from the ribbon's skin gallery, and each item's small image
        /// is replaced by its 32×32 hover image, so the popup shows large thumbnails in two
        /// columns. Only the first group is adjusted.
        /// </summary>
        private void ribbonGalleryBarItem1_Gallery_InitDropDownGallery(object sender, InplaceGalleryEventArgs e)
        {
            e.PopupGallery.CreateFrom(this.rgbiSkins.Gallery);
            e.PopupGallery.AllowFilter = false;
            e.PopupGallery.ShowItemText = true;
            e.PopupGallery.ShowGroupCaption = true;
            e.PopupGallery.AllowHoverImages = false;
            foreach (GalleryItem item in e.PopupGallery.Groups[0].Items)
                item.Image = item.HoverImage;
            e.PopupGallery.ColumnCount = 2;
            e.PopupGallery.ImageSize = new Size(32, 32);
        }

        private void ribbonGalleryBarItem1_Gallery_ItemClick(object sender, GalleryItemClickEventArgs e)
        {
            // The caption is the skin name set in InitSkinGallery, so clicking an item switches
            // the application skin directly.
            UserLookAndFeel.Default.SetSkinStyle(e.Item.Caption);
        }

        /// <summary>
        /// One SimpleButton is reused and re-skinned for each installed skin to paint thumbnails.
        /// Each skin adds one item to group 0 with a 16×16 image (indent 2) and a 32×32 hover image
        /// (indent 5), captioned with the skin name.
        /// </summary>
        void InitSkinGallery()
        {
            SimpleButton btn = new SimpleButton();
            foreach (SkinContainer cnt in SkinManager.Default.Skins)
            {
                btn.LookAndFeel.SetSkinStyle(cnt.SkinName);
                GalleryItem item = new GalleryItem();
                rgbiSkins.Gallery.Groups[0].Items.Add(item);
                item.Image = GetSkinImage(btn, 16, 16, 2);
                item.HoverImage = GetSkinImage(btn, 32, 32, 5);
                item.Caption = cnt.SkinName;
            }
        }

        /// <summary>
        /// Paints the group panel and border over the full bitmap, then draws the button shifted by
        /// indent while keeping the full width and height, so its lower and right edges are
        /// clipped. For example, at 16×16 with indent 2, the button rectangle is (2,2)-(18,18), and
        /// only a 14×14 part shows.
        /// </summary>
        Bitmap GetSkinImage(SimpleButton button, int width, int height, int indent)
        {
            Bitmap bmp = new Bitmap(width, height);
            StyleObjectInfoArgs e = new StyleObjectInfoArgs(new GraphicsCache(Graphics.FromImage(bmp)));
            e.Bounds = new Rectangle(0, 0, width, height);
            button.LookAndFeel.Painter.GroupPanel.DrawObject(e);
            button.LookAndFeel.Painter.Border.DrawObject(e);
            e.Bounds = new Rectangle(indent, indent, width, height);
            button.LookAndFeel.Painter.Button.DrawObject(e);
           
            return bmp;
        }

        private void m_WindowsGalleryDD_GalleryItemClick(object sender, GalleryItemClickEventArgs e)
        {
            // Finds the dock panel whose Name equals the clicked item's Tag and toggles its
            // visibility: visible becomes hidden, and anything else becomes visible.
            for (int i = 0; i < this.dockManager1.Panels.Count; i++)
            {
                if (this.dockManager1.Panels[i].Name == e.Item.Tag.ToString())
                {
                    for (int k = 0; k < this.m_WindowsGalleryDD.Gallery.Groups[0].Items.Count; k++)
                    {
                        // The same index k is used for both galleries, so m_WindowsGalleryDD and
                        // windowsGallery must list their items in the same order for the
                        // checkmarks to stay in step with the panel.
                        if (this.m_WindowsGalleryDD.Gallery.Groups[0].Items[k].Tag.ToString() == e.Item.Tag.ToString())
                        {
                            if (this.dockManager1.Panels[i].Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible)
                            {
                                this.m_WindowsGalleryDD.Gallery.Groups[0].Items[k].Checked = false;
                                this.windowsGallery.Gallery.Groups[0].Items[k].Checked = false;
                                this.dockManager1.Panels[i].Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                            }
                            else
                            {
                                this.m_WindowsGalleryDD.Gallery.Groups[0].Items[k].Checked = true;
                                this.windowsGallery.Gallery.Groups[0].Items[k].Checked = true;
                                this.dockManager1.Panels[i].Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                            }
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Show proper menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_VisitorGridView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {

            #region Clear Context menus before populating
            // The three menus are shared fields reused on every request, so they are emptied first
            // to stop items from piling up across right-clicks.
            this.m_ctxSessionLV.Items.Clear();
            this.m_ctxMyChatMenu.Items.Clear();
            this.m_ctxFilteredChatMenu.Items.Clear();
            #endregion Clear Context menus before populating

            // Only clicks on rows get a custom menu; for headers or empty space, e.Menu is left as
            // the grid supplied it.
            if (e.HitInfo.InRow == true)
            {
                GridViewMenu menu = null;
                // Negative row handles are group rows. The single item's caption depends on the
                // group's current expanded state, and the item is added to whichever of the three
                // grids raised the event.
                if (e.HitInfo.RowHandle < 0)  // header/group menus are only 'Expand/Collapse'
                {
                    GridView gv = sender as GridView;
                    DXMenuItem dxmi = new DXMenuItem();
                    if (gv.GetRowExpanded(e.HitInfo.RowHandle) == true)
                    {
                        dxmi.Caption = "Collapse Group";
                    }
                    else
                        dxmi.Caption = "Expand Group";
                    dxmi.Click += new EventHandler(ExpandCollapseGrouping);
                    // The Tag carries both the row handle and the view, so ExpandCollapseGrouping
                    // can act on the correct grid without knowing which one raised the menu.
                    dxmi.Tag = new KeyValuePair<int, GridView>(e.HitInfo.RowHandle, gv);
                    if (sender == this.m_VisitorGridView)
                    {
                        this.m_ctxSessionLV.Items.Add(dxmi);
                        menu = this.m_ctxSessionLV;
                    }
                    else if (sender == this.m_filteredChatsGV)
                    {
                        this.m_ctxFilteredChatMenu.Items.Add(dxmi);
                        menu = this.m_ctxFilteredChatMenu;
                    }
                    else if (sender == this.m_myChatsGV)
                    {
                        this.m_ctxMyChatMenu.Items.Add(dxmi);
                        menu = this.m_ctxMyChatMenu;
                    }

                   
                }
                else
                {

                    try
                    {
                        GuiVisitorAgentSession session = null;
                        if (sender == this.m_VisitorGridView)
                        {
                            // The visitor grid takes its session from the selected row's Tag
                            // rather than from the hit row, and passes that session so
                            // session-only items can be built; the chat grids pass null in that
                            // position.
                            session = (GuiVisitorAgentSession)this.SelectedXDataRow.Tag;
                            menu = this.m_ctxSessionLV;
                            MenuHelper.CreateChatContextMenu(ref menu,
                                                            null,
                                                          this.m_GuiData.LoggedInOperator,
                                                          session.ChatRequest,
                                                          session.Chat,
                                                              null,
                                                              null,

                                                              sender == this.m_VisitorGridView ? session : null,
                                                              new EventHandler(this.OnAcceptSpecificChat),
                                                              new EventHandler(this.OnLeaveChat),
                                                              new EventHandler(this.OnRequestTransfer),
                                                              new EventHandler(this.OnAcceptTransfer),
                                                              new EventHandler(this.OnRejectTransfer),
                                                              new EventHandler(this.OnWithdrawTransferRequest),
                                                              new EventHandler(this.OnJoinChat),
                                                              new EventHandler(this.OnJoinChatAsCoach),
                                                              new EventHandler(this.OnInviteSessionToChat),
                                                              new EventHandler(this.OnBanVisitor),
                                                              new EventHandler(this.OnReleaseVisitorBan),
                                                              new EventHandler(this.OnTextInviteSessionToChat),
                                                              new EventHandler(this.PushSession),
                                                              new EventHandler(this.RemoveEndedChatFromGV));
                        }
                        else if (sender == this.m_filteredChatsGV)
                        {
                            // Chat grids use the row under the cursor, which must be a
                            // BindableGuiChatOrRequest; its request and chat decide which chat
                            // actions the menu offers.
                            BindableGuiChatOrRequest bgcor = this.m_filteredChatsGV.GetRow(e.HitInfo.RowHandle) as BindableGuiChatOrRequest;
                            menu = this.m_ctxFilteredChatMenu;
                           
                                MenuHelper.CreateChatContextMenu(ref menu,
                                                          null,
                                                          this.m_GuiData.LoggedInOperator,
                                                          bgcor.Request,
                                                          bgcor.Chat,
                                                              null,
                                                              null,

                                                              null,
                                                              new EventHandler(this.OnAcceptSpecificChat),
                                                              new EventHandler(this.OnLeaveChat),
                                                              new EventHandler(this.OnRequestTransfer),
                                                              new EventHandler(this.OnAcceptTransfer),
                                                              new EventHandler(this.OnRejectTransfer),
                                                              new EventHandler(this.OnWithdrawTransferRequest),
                                                              new EventHandler(this.OnJoinChat),
                                                              new EventHandler(this.OnJoinChatAsCoach),
                                                              new EventHandler(this.OnInviteSessionToChat),
                                                              new EventHandler(this.OnBanVisitor),
                                                              new EventHandler(this.OnReleaseVisitorBan),
                                                              new EventHandler(this.OnTextInviteSessionToChat),
                                                              new EventHandler(this.PushSession),
                                                              new EventHandler(this.RemoveEndedChatFromGV));
                        }

                        else if (sender == this.m_myChatsGV)
                        {
                            BindableGuiChatOrRequest bgcor = this.m_myChatsGV.GetRow(e.HitInfo.RowHandle) as BindableGuiChatOrRequest;
                            menu = this.m_ctxMyChatMenu;
                            MenuHelper.CreateChatContextMenu(ref menu,
                                                          null,
                                                          this.m_GuiData.LoggedInOperator,
                                                          bgcor.Request,
                                                          bgcor.Chat,
                                                              null,
                                                              null,

                                                              null,
                                                              new EventHandler(this.OnAcceptSpecificChat),
                                                              new EventHandler(this.OnLeaveChat),
                                                              new EventHandler(this.OnRequestTransfer),
                                                              new EventHandler(this.OnAcceptTransfer),
                                                              new EventHandler(this.OnRejectTransfer),
                                                              new EventHandler(this.OnWithdrawTransferRequest),
                                                              new EventHandler(this.OnJoinChat),
                                                              new EventHandler(this.OnJoinChatAsCoach),
                                                              new EventHandler(this.OnInviteSessionToChat),
                                                              new EventHandler(this.OnBanVisitor),
                                                              new EventHandler(this.OnReleaseVisitorBan),
                                                              new EventHandler(this.OnTextInviteSessionToChat),
                                                              new EventHandler(this.PushSession),
                                                              new EventHandler(this.RemoveEndedChatFromGV));
                        }

                    }
                    catch(Exception x)
                    {
                        // Errors while building the menu are traced, and the cleared menu is still
                        // assigned below.
                        Trace.WriteLine(x.ToString());
                      
                    }

                }
                // If the sender is none of the three grids, menu stays null.
                e.Menu = menu;
            }
        }




        private void ExpandCollapseGrouping(object sender, EventArgs e)
        {
            DXMenuItem dxmi = sender as DXMenuItem;
            KeyValuePair<int, GridView> kvp = (KeyValuePair<int, GridView>)dxmi.Tag;
            // A collapsed group is expanded together with its child groups; an expanded group is
            // collapsed on its own level only, since the recursive flag is false.
            if (kvp.Value.GetRowExpanded(kvp.Key) == false)
            {
                kvp.Value.ExpandGroupRow(kvp.Key, true);
                return;
            }
            kvp.Value.SetRowExpanded(kvp.Key, false, false);
        }

        /// <summary>
        /// The menu item's Tag holds the ended GuiChat. A new wrapper is built around it for
        /// List.Remove, so the entry is found only if wrapper equality matches on the chat. The
        /// list object is locked during the removal.
        /// </summary>
        private void RemoveEndedChatFromGV(object sender, EventArgs e)
        {
            DXMenuItem dxmi = sender as DXMenuItem;
            GuiChat chat = dxmi.Tag as GuiChat;
            BindableGuiChatOrRequest bgcr = new BindableGuiChatOrRequest(chat);
            lock (m_myChatList)
            {
                m_myChatList.Remove(bgcr);
            }
        }
        /// <summary>
        /// Pushes a URL to a visitor session taken from the menu item's Tag. It runs the same URL
        /// dialog and name-prompt flow as the canned-response double-click, but the dialog is
        /// opened with true as its third argument and with no prefilled URL.
        /// </summary>
        private void PushSession(object sender, EventArgs e)
        {
            DXMenuItem dxmi = (DXMenuItem)sender;
            GuiVisitorAgentSession session = (GuiVisitorAgentSession)dxmi.Tag;
            
            // load the canned responses that are urls
            CannedResponseSharedData[] cannedResponses = this.m_GuiData.AccountData.CannedResponses.GetUrlCannedResponses;

            PushURLDlg url = new PushURLDlg(cannedResponses, this.Icon, true);
            DialogResult ret = url.ShowDialog();

            if (DialogResult.OK == ret && url.FullUrl.Length > 0)
            {
                // unknown url, ask for the name

                NameCannedResponseDlg nameDlg = null;
                string trimmedvalue = url.FullUrl;
                int index = url.CannedResponseStartingIndex;
                if (index > 0)
                {
                    // Same trimming as the double-click path; for example, with index 4 a
                    // 15-character URL keeps its last 11 characters for the duplicate lookup.
                    trimmedvalue = trimmedvalue.Substring(index, trimmedvalue.Length - index);
                }
                
                bool alreadyExists = m_GuiData.AccountData.CannedResponses.AlreadyHaveCannedResponse(trimmedvalue, true);
                string responseName = null;
                if (alreadyExists == false)
                {
                    nameDlg = new NameCannedResponseDlg(url.FullUrl, this.Icon);
                    if (DialogResult.OK == nameDlg.ShowDialog())
                    {
                        responseName = nameDlg.ResponseName;
                    }
                }

                // push or paste
                int delivery = 0;        // paste
                if (url.Push)
                {
                    delivery = 1;       // push
                }
                // The full URL, not the trimmed value, is sent to the session through m_GuiData.
                m_GuiData.PushSession(session, url.FullUrl);
            }
        }


        #endregion

        #endregion
    }
}

// Stand-in for DevExpress XtraBars.Ribbon (commercial, not available): the ribbon is a quick-access ToolStrip plus a TabControl of ToolStrips, galleries are menus.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>
    /// Imitates the DevExpress ribbon with WinForms controls. RibbonControl rebuilds a quick-access
    /// ToolStrip, plus one TabPage with a flow ToolStrip for each visible page, whenever pages,
    /// groups or toolbar links change, deferring the rebuild through BeginInvoke. Galleries become
    /// menu items, and RibbonForm runs item shortcuts itself.
    /// </summary>
    [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

    public class RibbonForm : XtraEditors.XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var item = Ribbon == null ? null : Linked(Ribbon.Items).FirstOrDefault(i => i.ItemShortcut != null && i.ItemShortcut.Key == keyData && i.Enabled && i.Visibility != BarItemVisibility.Never);
            if (item != null) { item.PerformClick(); return true; }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        // the items and those reached through their links (a sub-item's shortcut items)
        static IEnumerable<BarItem> Linked(IEnumerable<BarItem> items) =>
            items.SelectMany(i => new[] { i }.Concat(i is BarSubItem s ? Linked(s.ItemLinks.Cast<BarItemLink>().Select(l => l.Item)) : new BarItem[0]));
    }

    public class RibbonBarManager : BarManager { }

    public class RibbonPageGroup : Component
    {
        string text;
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public string Text { get => text; set { text = value; Changed?.Invoke(); } }
        public string Name { get; set; }
        /// <summary>
        /// Key tips are only stored in this stub, here and on pages and the application button,
        /// while DevExpress shows them as Alt-key badges.
        /// </summary>
        public string KeyTip { get; set; }
        public bool ShowCaptionButton { get; set; }
        public bool Visible { get; set; } = true;
        public SuperToolTip SuperTip { get; set; }
        internal Action Changed;
    }

    public class RibbonPage : Component
    {
        string text;
        public RibbonPage() { Groups.Changed = () => Changed?.Invoke(); }
        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
        public string Text { get => text; set { text = value; Changed?.Invoke(); } }
        public string Name { get; set; }
        public string KeyTip { get; set; }
        public bool Visible { get; set; } = true;
        internal Action Changed;
    }

    public class RibbonPageGroupCollection : List<RibbonPageGroup>
    {
        internal Action Changed;
        public new void Add(RibbonPageGroup g) { base.Add(g); g.ItemLinks.Changed += () => Changed?.Invoke(); g.Changed = () => Changed?.Invoke(); Changed?.Invoke(); }
        public new void AddRange(IEnumerable<RibbonPageGroup> gs) { foreach (var g in gs) Add(g); }
    }

    public class RibbonPageCollection : List<RibbonPage>
    {
        internal Action Changed;
        public new void Add(RibbonPage p) { base.Add(p); p.Changed = () => Changed?.Invoke(); Changed?.Invoke(); }
        public new void AddRange(IEnumerable<RibbonPage> ps) { foreach (var p in ps) Add(p); }
    }

    public class RibbonQuickAccessToolbar { public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection(); }

    public class RibbonControl : Control
    {
        readonly ToolStrip qat = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        readonly ToolStripDropDownButton appButton = new ToolStripDropDownButton("\u2630") { ShowDropDownArrow = false };
        bool pending;
        RibbonPage selected;
        object images;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 120;
            Controls.Add(tabs);
            Controls.Add(qat);
            appButton.DropDownItems.Add(new ToolStripMenuItem());
            appButton.DropDownOpening += (s, e) => (ApplicationButtonDropDownControl as PopupMenu)?.Fill(appButton.DropDownItems);
            Pages.Changed = Rebuild;
            Toolbar.ItemLinks.Changed += Rebuild;
            tabs.SelectedIndexChanged += (s, e) => { if (!pending && tabs.SelectedIndex >= 0) selected = (RibbonPage)tabs.SelectedTab.Tag; };
        }

        public BarItems Items { get; } = new BarItems();
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public RibbonStatusBar StatusBar { get; set; }
        public object Images { get => images; set { images = value; Items.Images = value; } }
        public object LargeImages { get; set; }
        public object ApplicationButtonDropDownControl { get; set; }
        public string ApplicationButtonKeyTip { get; set; }
        public Image ApplicationIcon { get => appButton.Image; set { appButton.Image = value; appButton.Text = value == null ? "\u2630" : ""; } }
        public int MaxItemId { get; set; }
        /// <summary>
        /// These animation lengths are only stored, and this stub animates nothing, unlike the
        /// DevExpress ribbon.
        /// </summary>
        public int PageAnimationLength { get; set; }
        public int ItemAnimationLength { get; set; }
        public int GroupAnimationLength { get; set; }
        public int GalleryAnimationLength { get; set; }
        public int ApplicationButtonAnimationLength { get; set; }
        public RibbonPage SelectedPage
        {
            get => selected;
            set { selected = value; var t = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == value); if (t != null) tabs.SelectedTab = t; }
        }

        public void SetPopupContextMenu(Control c, PopupMenu menu)
        {
            c.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right && c.Enabled) menu.ShowPopup(c.PointToScreen(e.Location)); };
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }

        void Rebuild()
        {
            if (!IsHandleCreated || pending) return;
            pending = true;
            BeginInvoke(new Action(() =>
            {
                var keep = selected;
                BarItem.Rebuild(qat.Items, Toolbar.ItemLinks, false);
                qat.Items.Insert(0, appButton);
                foreach (TabPage t in tabs.TabPages.Cast<TabPage>().ToArray()) { tabs.TabPages.Remove(t); t.Dispose(); }
                foreach (var p in Pages.Where(p => p.Visible))
                {
                    var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill, LayoutStyle = ToolStripLayoutStyle.Flow };
                    foreach (var g in p.Groups.Where(g => g.Visible))
                    {
                        if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                        if (!string.IsNullOrEmpty(g.Text)) strip.Items.Add(new ToolStripLabel(g.Text) { ForeColor = SystemColors.GrayText });
                        g.ItemLinks.Fill(strip.Items, false);
                    }
                    var page = new TabPage(p.Text) { Tag = p };
                    page.Controls.Add(strip);
                    tabs.TabPages.Add(page);
                }
                pending = false;
                SelectedPage = keep ?? Pages.FirstOrDefault();
            }));
        }
    }

    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu() { }
        public ApplicationMenu(IContainer c) : base(c) { }
        /// <summary>
        /// The panes are only stored in this stub, while DevExpress's application menu shows them
        /// beside and below its items.
        /// </summary>
        public Control RightPaneControlContainer { get; set; }
        public Control BottomPaneControlContainer { get; set; }
        public int RightPaneWidth { get; set; }
    }

    public class RibbonStatusBar : StatusStrip
    {
        bool pending;
        public RibbonStatusBar() { ItemLinks.Changed += Rebuild; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public RibbonControl Ribbon { get; set; }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }
        void Rebuild()
        {
            if (!IsHandleCreated || pending) return;
            pending = true;
            BeginInvoke(new Action(() => { pending = false; BarItem.Rebuild(Items, ItemLinks, false); }));
        }
    }

    public class GalleryItem
    {
        public string Caption { get; set; }
        public bool Checked { get; set; }
        public Image Image { get; set; }
        public Image HoverImage { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int HoverImageIndex { get; set; } = -1;
        public object Tag { get; set; }
    }

    public class GalleryItemCollection : List<GalleryItem> { }

    public class GalleryItemGroup
    {
        public string Caption { get; set; }
        public GalleryItemCollection Items { get; } = new GalleryItemCollection();
    }

    public class GalleryItemGroupCollection : List<GalleryItemGroup> { }

    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(GalleryItem item) { Item = item; }
        public GalleryItem Item { get; }
    }
    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    public class InplaceGalleryEventArgs : EventArgs
    {
        public InplaceGalleryEventArgs(InRibbonGallery popup) { PopupGallery = popup; }
        public InRibbonGallery PopupGallery { get; }
    }
    public delegate void InplaceGalleryEventHandler(object sender, InplaceGalleryEventArgs e);

    public class GalleryAppearance { public AppearanceObject ItemCaption { get; } = new AppearanceObject(); }

    public class BaseGallery
    {
        public GalleryItemGroupCollection Groups { get; } = new GalleryItemGroupCollection();
        public object Images { get; set; }
        /// <summary>
        /// These layout, filter and hover settings are only stored, since this stub shows a gallery
        /// as plain menu items rather than a DevExpress image grid.
        /// </summary>
        public object HoverImages { get; set; }
        public bool AllowHoverImages { get; set; }
        public bool AllowFilter { get; set; }
        public bool DrawImageBackground { get; set; }
        public bool FixedHoverImageSize { get; set; }
        public bool ShowItemText { get; set; }
        public bool ShowGroupCaption { get; set; }
        public int ColumnCount { get; set; }
        public int RowCount { get; set; }
        public Size ImageSize { get; set; }
        public Size HoverImageSize { get; set; }
        public Locations ItemImageLocation { get; set; }
        public GalleryAppearance Appearance { get; } = new GalleryAppearance();
        public event GalleryItemClickEventHandler ItemClick;
        internal void OnItemClick(GalleryItemClickEventArgs e) => ItemClick?.Invoke(this, e);

        internal void Fill(ToolStripItemCollection target, Action<GalleryItemClickEventArgs> click)
        {
            foreach (var g in Groups)
            {
                if (target.Count > 0) target.Add(new ToolStripSeparator());
                if (!string.IsNullOrEmpty(g.Caption)) target.Add(new ToolStripMenuItem(g.Caption) { Enabled = false });
                foreach (var i in g.Items)
                {
                    var t = new ToolStripMenuItem(i.Caption, i.Image ?? ImageCollection.Get(Images, i.ImageIndex)) { Checked = i.Checked };
                    t.Click += (s, e) => click(new GalleryItemClickEventArgs(i));
                    target.Add(t);
                }
            }
        }
    }

    public class InRibbonGallery : BaseGallery
    {
        /// <summary>
        /// The owner argument is ignored in this stub.
        /// </summary>
        internal InRibbonGallery(RibbonGalleryBarItem owner) { }
        public event InplaceGalleryEventHandler InitDropDownGallery;
        internal void OnInitDropDown(InplaceGalleryEventArgs e) => InitDropDownGallery?.Invoke(this, e);
        public void CreateFrom(BaseGallery g)
        {
            Groups.Clear();
            foreach (var src in g.Groups)
            {
                var c = new GalleryItemGroup { Caption = src.Caption };
                c.Items.AddRange(src.Items);
                Groups.Add(c);
            }
            Images = g.Images;
        }
    }

    public class GalleryDropDown : PopupMenu
    {
        public GalleryDropDown() { }
        public GalleryDropDown(IContainer c) : base(c) { }
        public BaseGallery Gallery { get; } = new BaseGallery();
        public string MenuCaption { get; set; }
        public bool ShowCaption { get; set; }
        public event GalleryItemClickEventHandler GalleryItemClick;
        internal override void Fill(ToolStripItemCollection items)
        {
            base.Fill(items);
            if (ShowCaption && !string.IsNullOrEmpty(MenuCaption)) items.Insert(0, new ToolStripMenuItem(MenuCaption) { Enabled = false });
            Gallery.Fill(items, e => { Gallery.OnItemClick(e); GalleryItemClick?.Invoke(this, e); });
        }
    }
}

namespace DevExpress.XtraBars.Ribbon.Gallery { internal class NamespaceMarker { } }
namespace DevExpress.XtraBars.Ribbon.ViewInfo { internal class NamespaceMarker { } }

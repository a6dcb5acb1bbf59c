// Stand-in for DevExpress XtraBars (commercial, not available): bar items shown as WinForms ToolStrip buttons and menus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public enum BarButtonStyle { Default, DropDown, Check, CheckDropDown }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public BarShortcut(Shortcut s) { Key = (Keys)s; }
        public Keys Key { get; }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class LinksInfo
    {
        readonly BarItemLinkCollection links;
        internal LinksInfo(BarItemLinkCollection l) { links = l; }
        public void AddRange(LinkPersistInfo[] infos) { foreach (var i in infos) links.Add(i.Item); }
    }

    public class BarItemLinkCollection : IEnumerable
    {
        readonly List<BarItemLink> list = new List<BarItemLink>();
        internal event Action Changed;
        public BarItemLink Add(BarItem item)
        {
            var l = new BarItemLink(item);
            list.Add(l); Changed?.Invoke();
            return l;
        }
        public void Remove(BarItemLink link) { list.Remove(link); Changed?.Invoke(); }
        public void Clear() { list.Clear(); Changed?.Invoke(); }
        public int Count => list.Count;
        public BarItemLink this[int i] => list[i];
        public IEnumerator GetEnumerator() => list.GetEnumerator();
        internal void Fill(ToolStripItemCollection target, bool menu)
        {
            foreach (var l in list) l.Item.AddViews(target, l, menu);
        }
    }

    public class BarItems : List<BarItem>
    {
        internal object Images;
        public new void Add(BarItem item) { base.Add(item); item.images = () => Images; }
        public new void AddRange(IEnumerable<BarItem> items) { foreach (var i in items) Add(i); }
        public BarItem FindById(int id) => this.FirstOrDefault(i => i.Id == id);
    }

    public class BarItem : Component
    {
        string caption; bool enabled = true; BarItemVisibility visibility; int imageIndex = -1;
        internal readonly List<ToolStripItem> views = new List<ToolStripItem>();
        internal Func<object> images = () => null;
        public string Caption { get => caption; set { caption = value; Update(); } }
        public bool Enabled { get => enabled; set { enabled = value; Update(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; Update(); } }
        public int ImageIndex { get => imageIndex; set { imageIndex = value; Update(); } }
        /// <summary>
        /// LargeImageIndex, RibbonStyle and SuperTip are kept but never drawn here, unlike
        /// DevExpress, which uses them for large ribbon glyphs and rich tooltips.
        /// </summary>
        public int LargeImageIndex { get; set; } = -1;
        public string Description { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// The shortcut is only stored, so pressing it does not raise ItemClick in this stub,
        /// whereas in DevExpress an item's ItemShortcut triggers its click.
        /// </summary>
        public BarShortcut ItemShortcut { get; set; }
        public RibbonItemStyles RibbonStyle { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public event ItemClickEventHandler ItemClick;

        internal void PerformClick() => OnClick(null);
        internal virtual void OnClick(BarItemLink link) { if (Enabled) ItemClick?.Invoke(this, new ItemClickEventArgs(this, link)); }

        internal virtual ToolStripItem CreateView(bool menu, BarItemLink link)
        {
            ToolStripItem t = menu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            t.Click += (s, e) => OnClick(link);
            return t;
        }
        internal virtual void AddViews(ToolStripItemCollection target, BarItemLink link, bool menu)
        {
            var t = CreateView(menu, link);
            if (!menu) t.TextImageRelation = TextImageRelation.ImageAboveText;
            views.RemoveAll(v => v.IsDisposed || v.Owner == null && v.OwnerItem == null);
            views.Add(t);
            Show(t);
            target.Add(t);
        }
        internal void Update() { views.RemoveAll(v => v.IsDisposed); foreach (var v in views) Show(v); }
        internal virtual void Show(ToolStripItem v)
        {
            v.Text = Caption;
            v.Enabled = Enabled;
            // Only Never hides an item here, and OnlyInCustomizing and OnlyInRuntime show it just
            // like Always, while DevExpress hides an OnlyInCustomizing item at runtime.
            v.Visible = Visibility != BarItemVisibility.Never;
            v.Image = ImageCollection.Get(images(), ImageIndex);
            v.ToolTipText = Description;
        }
        internal static void Rebuild(ToolStripItemCollection items, BarItemLinkCollection links, bool menu)
        {
            var old = items.Cast<ToolStripItem>().ToArray();
            items.Clear();
            foreach (var o in old) o.Dispose();
            links.Fill(items, menu);
        }
    }

    public class BarBaseButtonItem : BarItem { }

    public class BarButtonItem : BarBaseButtonItem
    {
        public BarButtonStyle ButtonStyle { get; set; }
        public PopupMenu DropDownControl { get; set; }
        public bool ActAsDropDown { get; set; }

        internal override ToolStripItem CreateView(bool menu, BarItemLink link)
        {
            // Only the DropDown style with a DropDownControl gets a drop-down. Check and
            // CheckDropDown buttons are plain buttons that do not stay pressed, unlike DevExpress,
            // where a Check-style BarButtonItem toggles its Down state.
            if (DropDownControl == null || ButtonStyle != BarButtonStyle.DropDown) return base.CreateView(menu, link);
            ToolStripDropDownItem t;
            if (menu) t = new ToolStripMenuItem();
            else if (ActAsDropDown) t = new ToolStripDropDownButton();
            else { var s = new SplitButton(); s.ButtonClick += (o, e) => OnClick(link); t = s; }
            t.DropDownItems.Add(new ToolStripMenuItem());
            t.DropDownOpening += (o, e) => DropDownControl.Fill(t.DropDownItems);
            return t;
        }
    }

    // Mono looks for a split button's arrow in the strip's first row only (its DropDownButtonBounds has Y 0): the arrow opens wherever the item sits
    class SplitButton : ToolStripSplitButton
    {
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.X >= Bounds.Right - DropDownButtonWidth && !DropDown.Visible) ShowDropDown(); else base.OnMouseDown(e);
        }
    }

    public class BarCheckItem : BarBaseButtonItem
    {
        bool isChecked;
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; Update(); CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
        public event ItemClickEventHandler CheckedChanged;
        internal override void OnClick(BarItemLink link) { if (!Enabled) return; Checked = !Checked; base.OnClick(link); }
        internal override void Show(ToolStripItem v)
        {
            base.Show(v);
            if (v is ToolStripButton b) b.Checked = Checked;
            if (v is ToolStripMenuItem m) m.Checked = Checked;
        }
    }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
        internal override ToolStripItem CreateView(bool menu, BarItemLink link)
        {
            var t = menu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripLabel();
            t.Click += (s, e) => OnClick(link);
            return t;
        }
    }

    public class BarSubItem : BarItem
    {
        public BarSubItem() { LinksPersistInfo = new LinksInfo(ItemLinks); }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; }
        internal override ToolStripItem CreateView(bool menu, BarItemLink link)
        {
            var t = menu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            t.DropDownItems.Add(new ToolStripMenuItem());
            t.DropDownOpening += (o, e) => Rebuild(t.DropDownItems, ItemLinks, true);
            return t;
        }
    }

    public class BarButtonGroup : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        internal override void AddViews(ToolStripItemCollection target, BarItemLink link, bool menu) => ItemLinks.Fill(target, menu);
    }

    public class RibbonGalleryBarItem : BarItem
    {
        public RibbonGalleryBarItem() { Gallery = new InRibbonGallery(this); }
        public InRibbonGallery Gallery { get; }
        public GalleryDropDown GalleryDropDown { get; set; }
        public event GalleryItemClickEventHandler GalleryItemClick;
        internal void OnGalleryItemClick(GalleryItemClickEventArgs e) => GalleryItemClick?.Invoke(this, e);
        internal override ToolStripItem CreateView(bool menu, BarItemLink link)
        {
            var t = menu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            t.DropDownItems.Add(new ToolStripMenuItem());
            t.DropDownOpening += (o, e) =>
            {
                foreach (ToolStripItem i in t.DropDownItems.Cast<ToolStripItem>().ToArray()) i.Dispose();
                t.DropDownItems.Clear();
                if (GalleryDropDown != null) { GalleryDropDown.Fill(t.DropDownItems); return; }
                var args = new InplaceGalleryEventArgs(new InRibbonGallery(this));
                args.PopupGallery.CreateFrom(Gallery);
                Gallery.OnInitDropDown(args);
                args.PopupGallery.Fill(t.DropDownItems, e2 => { Gallery.OnItemClick(e2); OnGalleryItemClick(e2); });
            };
            return t;
        }
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        ContextMenuStrip strip;
        public PopupMenu() { }
        public PopupMenu(IContainer c) { c?.Add(this); }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public RibbonControl Ribbon { get; set; }
        public string Name { get; set; }
        internal virtual void Fill(ToolStripItemCollection items) => BarItem.Rebuild(items, ItemLinks, true);
        public void ShowPopup(Point screen)
        {
            HidePopup();
            strip?.Dispose();
            strip = new ContextMenuStrip();
            Fill(strip.Items);
            strip.Show(screen);
        }
        public void HidePopup() { if (strip != null && !strip.IsDisposed) strip.Close(); }
        public void ClearLinks() => ItemLinks.Clear();
        public void RemoveLink(BarItemLink link) => ItemLinks.Remove(link);
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class BarOptions { public bool AllowQuickCustomization { get; set; } public bool DrawDragBorder { get; set; } public bool UseWholeRow { get; set; } }

    public class Bar
    {
        public Bar() { LinksPersistInfo = new LinksInfo(ItemLinks); }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; }
        public string BarName { get; set; }
        public string Text { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        internal ToolStrip CreateStrip()
        {
            var s = DockStyle == BarDockStyle.Bottom ? new StatusStrip() : new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            s.Dock = System.Windows.Forms.DockStyle.Fill;
            ItemLinks.Fill(s.Items, false);
            ItemLinks.Changed += () => BarItem.Rebuild(s.Items, ItemLinks, false);
            return s;
        }
    }

    public class BarDockControl : Panel { public BarDockControl() { Height = 0; } }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { }
        public BarManager(IContainer c) { c?.Add(this); }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public BarItems Items { get; } = new BarItems();
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
        public Bar StatusBar { get; set; }
        public object Images { get => Items.Images; set => Items.Images = value; }
        public List<XtraEditors.Repository.RepositoryItem> RepositoryItems { get; } = new List<XtraEditors.Repository.RepositoryItem>();
        public void BeginInit() { }
        /// <summary>
        /// Strips are built only here, so a Bar added to Bars after EndInit is never shown, unlike
        /// DevExpress, where bars added at runtime appear.
        /// </summary>
        public void EndInit()
        {
            var docks = new[] { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
            for (int i = 0; i < DockControls.Count && i < 4; i++) DockControls[i].Dock = docks[i];
            foreach (var b in Bars)
            {
                // A Standalone bar goes into the top dock control here, whereas DevExpress shows
                // it in a StandaloneBarDockControl. DockCol, DockRow and OptionsBar play no part
                // in placement.
                int i = b.DockStyle == BarDockStyle.Bottom ? 1 : b.DockStyle == BarDockStyle.Left ? 2 : b.DockStyle == BarDockStyle.Right ? 3 : 0;
                if (i >= DockControls.Count) continue;
                var s = b.CreateStrip();
                DockControls[i].Controls.Add(s);
                if (i < 2) DockControls[i].Height = s.PreferredSize.Height; else DockControls[i].Width = s.PreferredSize.Width;
            }
        }
    }
}

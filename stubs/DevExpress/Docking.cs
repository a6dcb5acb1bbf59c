// Stand-in for DevExpress XtraBars.Docking (commercial, not available): a dock panel is a WinForms Panel docked in its parent, with a caption bar and tabs for its child panels.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }
    public enum TabsPosition { Bottom, Top, Left, Right }

    public class DockPanelEventArgs : EventArgs { public DockPanelEventArgs(DockPanel p) { Panel = p; } public DockPanel Panel { get; } }
    public class DockPanelCancelEventArgs : DockPanelEventArgs { public DockPanelCancelEventArgs(DockPanel p) : base(p) { } public bool Cancel { get; set; } }
    public class EndDockingEventArgs : DockPanelEventArgs { public EndDockingEventArgs(DockPanel p) : base(p) { } }
    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);
    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);
    public delegate void EndDockingEventHandler(object sender, EndDockingEventArgs e);

    public class ControlContainer : Panel { public ControlContainer() { Dock = DockStyle.Fill; } }

    public class DockPanelCollection : List<DockPanel>
    {
        internal DockManager Manager;
        public new void AddRange(IEnumerable<DockPanel> panels) { foreach (var p in panels) { p.manager = Manager; Add(p); } }
    }

    public class DockPanel : Panel
    {
        internal DockManager manager;
        readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 20, BackColor = SystemColors.ActiveCaption };
        readonly Label caption = new Label { Dock = DockStyle.Fill, ForeColor = SystemColors.ActiveCaptionText, TextAlign = ContentAlignment.MiddleLeft };
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Bottom, Height = 24 };
        DockVisibility visibility;
        DockingStyle dock = DockingStyle.Fill;
        DockPanel activeChild;
        bool tabbed, syncing;
        TabsPosition tabsPosition;

        public DockPanel()
        {
            var close = new Label { Text = "x", Dock = DockStyle.Right, Width = 20, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.ActiveCaptionText, Cursor = Cursors.Hand };
            close.Click += (s, e) => (tabbed && activeChild != null ? activeChild : this).Close();
            header.Controls.Add(caption);
            header.Controls.Add(close);
            Controls.Add(header);
            tabs.SelectedIndexChanged += (s, e) => { if (!syncing && tabs.SelectedTab != null) ActiveChild = (DockPanel)tabs.SelectedTab.Tag; };
        }

        public Guid ID { get; set; }
        public bool FloatVertical { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string Text { get => base.Text; set { base.Text = value; caption.Text = value; ParentPanel?.Sync(); } }
        public ControlContainer ControlContainer => Controls.OfType<ControlContainer>().FirstOrDefault();
        public DockPanel ParentPanel => Parent as DockPanel;
        public DockManager DockManager => manager ?? ParentPanel?.DockManager;
        public bool IsTab => ParentPanel != null && ParentPanel.Tabbed;
        public int Count => Children.Count();
        public DockPanel this[int i] => Children.ElementAt(i);
        IEnumerable<DockPanel> Children => Controls.OfType<DockPanel>().Reverse();

        public new DockingStyle Dock
        {
            get => dock;
            // Float only undocks the panel inside its parent (DockStyle.None), whereas DevExpress
            // moves a floating panel into a window of its own.
            set { dock = value; base.Dock = value == DockingStyle.Float ? DockStyle.None : (DockStyle)Enum.Parse(typeof(DockStyle), value.ToString()); }
        }
        public bool Tabbed { get => tabbed; set { tabbed = value; Sync(); DockManager?.OnTabbedChanged(this); } }
        public TabsPosition TabsPosition
        {
            get => tabsPosition;
            set { tabsPosition = value; tabs.Dock = value == TabsPosition.Top ? DockStyle.Top : DockStyle.Bottom; }
        }
        public DockPanel ActiveChild
        {
            get => activeChild;
            set
            {
                if (activeChild == value) return;
                activeChild = value;
                Sync();
                if (value != null) DockManager?.OnActiveChildChanged(value);
            }
        }
        public DockVisibility Visibility
        {
            get => visibility;
            set
            {
                visibility = value;
                var p = ParentPanel;
                // AutoHide is treated like Visible, so the panel stays fully shown, while
                // DevExpress collapses an AutoHide panel to a tab on the form's edge.
                if (p == null) { base.Visible = value != DockVisibility.Hidden; return; }
                if (value != DockVisibility.Hidden && p.tabbed) p.ActiveChild = this;
                else if (p.activeChild == this && value == DockVisibility.Hidden) p.activeChild = p.Children.FirstOrDefault(c => c.visibility != DockVisibility.Hidden);
                p.Sync();
                if (value != DockVisibility.Hidden && p.visibility == DockVisibility.Hidden) p.Visibility = DockVisibility.Visible;
            }
        }

        /// <summary>
        /// Restore always docks a floating panel Left and leaves others alone, whereas DevExpress
        /// returns the panel to the place it had before.
        /// </summary>
        public void Restore() { if (dock == DockingStyle.Float) Dock = DockingStyle.Left; }
        public void Close()
        {
            var e = new DockPanelCancelEventArgs(this);
            DockManager?.OnClosingPanel(e);
            if (!e.Cancel) Visibility = DockVisibility.Hidden;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is ControlContainer) e.Control.BringToFront();
            else if (ControlContainer != null && e.Control != tabs && !(e.Control is DockPanel)) ControlContainer.Controls.Add(e.Control);   // as DevExpress: a plain control goes into the container
            if (e.Control is DockPanel) { if (activeChild == null) activeChild = (DockPanel)e.Control; Sync(); }
        }

        internal void Sync()
        {
            var kids = Children.ToList();
            header.Visible = !IsTab && (tabbed || kids.Count == 0);
            caption.Text = kids.Count > 0 && tabbed && activeChild != null ? activeChild.Text : Text;
            if (kids.Count == 0) return;
            var shown = kids.Where(k => k.visibility != DockVisibility.Hidden).ToList();
            if (tabbed)
            {
                syncing = true;
                if (tabs.Parent == null) Controls.Add(tabs);
                foreach (TabPage t in tabs.TabPages.Cast<TabPage>().ToArray()) { tabs.TabPages.Remove(t); t.Dispose(); }
                foreach (var k in shown) tabs.TabPages.Add(new TabPage(k.Text) { Tag = k });
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().FirstOrDefault(t => t.Tag == activeChild);
                tabs.Visible = shown.Count > 1;
                syncing = false;
                foreach (var k in kids) { k.base_Visible = k == activeChild && k.visibility != DockVisibility.Hidden; if (k.base_Visible) k.BringToFront(); }
            }
            else
            {
                tabs.Visible = false;
                foreach (var k in kids) { k.base_Visible = k.visibility != DockVisibility.Hidden; k.BringToFront(); }
            }
            if (shown.Count == 0 && visibility != DockVisibility.Hidden) base.Visible = false;
            else if (shown.Count > 0 && visibility != DockVisibility.Hidden) base.Visible = true;
            PerformLayout();
        }
        bool base_Visible { get => base.Visible; set => base.Visible = value; }
        void Place(Rectangle r) { base.Dock = DockStyle.None; Bounds = r; }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (tabbed) return;
            var shown = Children.Where(k => k.visibility != DockVisibility.Hidden).ToList();
            if (shown.Count < 2) return;
            var r = DisplayRectangle;
            bool vertical = dock == DockingStyle.Left || dock == DockingStyle.Right;
            for (int i = 0; i < shown.Count; i++)
            {
                shown[i].Place(vertical
                    ? new Rectangle(r.X, r.Y + r.Height * i / shown.Count, r.Width, r.Height / shown.Count)
                    : new Rectangle(r.X + r.Width * i / shown.Count, r.Y, r.Width / shown.Count, r.Height));
            }
        }
    }

    public class DockManager : Component, ISupportInitialize
    {
        public DockManager() { RootPanels = new DockPanelCollection { Manager = this }; }
        public DockManager(IContainer c) : this() { c?.Add(this); }
        public ContainerControl Form { get; set; }
        /// <summary>
        /// Images is only stored, and panel ImageIndex icons are not drawn on captions or tabs,
        /// unlike DevExpress.
        /// </summary>
        public object Images { get; set; }
        public DockPanelCollection RootPanels { get; }
        public List<string> TopZIndexControls { get; } = new List<string>();
        DockPanel activePanel;
        public DockPanel ActivePanel { get => activePanel; set { activePanel = value; if (value?.ParentPanel != null) value.ParentPanel.ActiveChild = value; } }
        public List<DockPanel> Panels
        {
            get
            {
                var all = new List<DockPanel>();
                void Walk(DockPanel p) { all.Add(p); foreach (var c in p.Controls.OfType<DockPanel>()) Walk(c); }
                foreach (var r in RootPanels) Walk(r);
                return all;
            }
        }

        public event DockPanelCancelEventHandler ClosingPanel;
        public event DockPanelEventHandler ActiveChildChanged;
        public event DockPanelEventHandler TabbedChanged;
        /// <summary>
        /// EndDocking keeps no handlers, so it never fires here, while DevExpress raises it after
        /// the user finishes docking a panel.
        /// </summary>
        public event EndDockingEventHandler EndDocking { add { } remove { } }
        internal void OnClosingPanel(DockPanelCancelEventArgs e) => ClosingPanel?.Invoke(this, e);
        internal void OnActiveChildChanged(DockPanel p) { ActivePanel = p; if (!loading) ActiveChildChanged?.Invoke(this, new DockPanelEventArgs(p)); }
        internal void OnTabbedChanged(DockPanel p) { if (!loading) TabbedChanged?.Invoke(this, new DockPanelEventArgs(p)); }

        bool loading;
        public void BeginInit() => loading = true;
        public void EndInit() { loading = false; foreach (var p in Panels) p.Sync(); }

        /// <summary>
        /// The XML written here uses its own DockLayout/Panel elements holding only ID, visibility,
        /// dock, size and active child. This is not the format DevExpress writes, so the two cannot
        /// share layout files.
        /// </summary>
        public void SaveLayoutToXml(string path)
        {
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement("DockLayout"));
            foreach (var p in Panels)
            {
                var e = (XmlElement)root.AppendChild(doc.CreateElement("Panel"));
                e.SetAttribute("ID", p.ID.ToString());
                e.SetAttribute("Visibility", p.Visibility.ToString());
                e.SetAttribute("Dock", p.Dock.ToString());
                e.SetAttribute("Width", p.Width.ToString());
                e.SetAttribute("Height", p.Height.ToString());
                if (p.ActiveChild != null) e.SetAttribute("ActiveChild", p.ActiveChild.ID.ToString());
            }
            doc.Save(path);
        }

        public void RestoreLayoutFromXml(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            var panels = Panels;
            foreach (XmlElement e in doc.DocumentElement.ChildNodes.OfType<XmlElement>().Reverse())   // children first: a shown tab makes itself its parent's active one
            {
                var p = panels.FirstOrDefault(x => x.ID.ToString() == e.GetAttribute("ID"));
                if (p == null) continue;
                p.Dock = (DockingStyle)Enum.Parse(typeof(DockingStyle), e.GetAttribute("Dock"));
                p.Size = new Size(int.Parse(e.GetAttribute("Width")), int.Parse(e.GetAttribute("Height")));
                p.Visibility = (DockVisibility)Enum.Parse(typeof(DockVisibility), e.GetAttribute("Visibility"));
                var a = panels.FirstOrDefault(x => x.ID.ToString() == e.GetAttribute("ActiveChild"));
                if (a != null) p.ActiveChild = a;
            }
        }
    }
}

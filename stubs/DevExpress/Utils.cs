// Stand-in for DevExpress Utils, Utils.Menu, Utils.Drawing, LookAndFeel, Skins and Data (commercial, not available): images, tooltips, plain menus, no-op skins.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Imitates DevExpress helper types. ImageCollection cuts a streamed strip into tiles of
    /// ImageSize, tooltip and menu types map onto WinForms menus, and the drawing, look-and-feel
    /// and skin classes store values without painting or skinning.
    /// </summary>
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum Locations { Default, Left, Top, Right, Bottom }
    public enum GroupElementLocation { Default, BeforeText, AfterText }
    public enum DefaultBoolean { True, False, Default }

    public class TextOptions { public HorzAlignment HAlignment { get; set; } public VertAlignment VAlignment { get; set; } }
    public class AppearanceOptions { public bool UseBackColor { get; set; } public bool UseFont { get; set; } public bool UseTextOptions { get; set; } }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class SuperToolTip { public ToolTipItemCollection Items { get; } = new ToolTipItemCollection(); }
    public class ToolTipItemCollection : List<object> { }
    public class ToolTipItem { public string Text { get; set; } public int LeftIndent { get; set; } }
    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem { }

    public class ToolTipControlInfo { public string Text { get; set; } }
    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControlInfo Info { get; set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipController : Component
    {
        public ToolTipController() { }
        public ToolTipController(IContainer c) { c?.Add(this); }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        /// <summary>
        /// Does nothing in this stub, while DevExpress attaches the super tip so it shows on hover.
        /// </summary>
        public void SetSuperTip(Control c, SuperToolTip tip) { }
        internal string GetText(string text)
        {
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs { Info = new ToolTipControlInfo { Text = text } };
            GetActiveObjectInfo?.Invoke(this, e);
            return e.Info?.Text;
        }
    }

    public class ImageCollectionStreamer
    {
        internal Image Strip;
        public ImageCollectionStreamer(Stream s) { Strip = Image.FromStream(s); }
    }

    public class ImageCollectionImages
    {
        internal readonly List<Image> List = new List<Image>();
        readonly ImageCollection owner;
        internal ImageCollectionImages(ImageCollection o) { owner = o; }
        public Image this[int i] => i >= 0 && i < List.Count ? List[i] : new Bitmap(owner.ImageSize.Width, owner.ImageSize.Height);
        public int Count => List.Count;
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        internal ImageList list;
        public ImageCollection() { Images = new ImageCollectionImages(this); }
        public ImageCollection(IContainer c) : this() { c?.Add(this); }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionImages Images { get; }
        public ImageCollectionStreamer ImageStream
        {
            // The getter always gives null in this stub, and only the setter does work, cutting
            // the strip row by row into ImageSize tiles, so a 48x16 strip at 16x16 gives three
            // images.
            get => null;
            set
            {
                Images.List.Clear(); list = null;
                if (value?.Strip == null) return;
                var strip = value.Strip; int w = ImageSize.Width, h = ImageSize.Height;
                for (int y = 0; y + h <= strip.Height; y += h)
                    for (int x = 0; x + w <= strip.Width; x += w)
                    {
                        var b = new Bitmap(w, h);
                        using (var g = Graphics.FromImage(b)) g.DrawImage(strip, new Rectangle(0, 0, w, h), new Rectangle(x, y, w, h), GraphicsUnit.Pixel);
                        Images.List.Add(b);
                    }
            }
        }
        internal static Image Get(object images, int index) => index >= 0 && images is ImageCollection c && index < c.Images.Count ? c.Images[index] : images is ImageList l && index >= 0 && index < l.Images.Count ? l.Images[index] : null;
        internal ImageList AsImageList()
        {
            if (list == null) { list = new ImageList { ImageSize = ImageSize, ColorDepth = ColorDepth.Depth32Bit }; foreach (var i in Images.List) list.Images.Add(i); }
            return list;
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public string Caption { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public event EventHandler Click;
        internal void OnClick() => Click?.Invoke(this, EventArgs.Empty);
        internal virtual ToolStripItem CreateView()
        {
            var t = new ToolStripMenuItem(Caption) { Enabled = Enabled };
            t.Click += (s, e) => OnClick();
            return t;
        }
        internal static void Fill(ToolStripItemCollection target, DXMenuItemCollection items)
        {
            foreach (var i in items) target.Add(i.CreateView());
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public bool Checked { get; set; }
        internal override ToolStripItem CreateView()
        {
            var t = (ToolStripMenuItem)base.CreateView();
            t.Checked = Checked;
            t.Click += (s, e) => Checked = !Checked;
            return t;
        }
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
        internal override ToolStripItem CreateView()
        {
            var t = new ToolStripMenuItem(Caption) { Enabled = Enabled };
            Fill(t.DropDownItems, Items);
            return t;
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        public void Show(Control c, Point p)
        {
            var m = new ContextMenuStrip();
            Fill(m.Items, Items);
            m.Closed += (s, e) => c.BeginInvoke(new Action(m.Dispose));
            m.Show(c, p);
        }
    }

    public class DXMenuItemCollection : List<DXMenuItem> { }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache { public GraphicsCache(Graphics g) { } }
    public class ObjectInfoArgs { public Rectangle Bounds { get; set; } }
    public class StyleObjectInfoArgs : ObjectInfoArgs { public StyleObjectInfoArgs(GraphicsCache c) { } }
    /// <summary>
    /// Draws nothing in this stub, unlike DevExpress painters.
    /// </summary>
    public class ObjectPainter { public void DrawObject(ObjectInfoArgs e) { } }
}

namespace DevExpress.LookAndFeel
{
    using DevExpress.Utils.Drawing;
    public class BaseLookAndFeelPainters
    {
        public ObjectPainter GroupPanel { get; } = new ObjectPainter();
        public ObjectPainter Border { get; } = new ObjectPainter();
        public ObjectPainter Button { get; } = new ObjectPainter();
    }
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public string SkinName { get; set; } = "Blue";
        public BaseLookAndFeelPainters Painter { get; } = new BaseLookAndFeelPainters();
        /// <summary>
        /// Only records the name in this stub, while DevExpress also applies the skin.
        /// </summary>
        public void SetSkinStyle(string name) { SkinName = name; }
    }
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer c) { c?.Add(this); }
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}

namespace DevExpress.Skins
{
    public class SkinContainer { internal SkinContainer(string n) { SkinName = n; } public string SkinName { get; } }
    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();
        /// <summary>
        /// A fixed list of three names in this stub, while DevExpress lists its registered skins.
        /// </summary>
        public List<SkinContainer> Skins { get; } = new List<SkinContainer> { new SkinContainer("Blue"), new SkinContainer("Black"), new SkinContainer("Silver") };
        /// <summary>
        /// A no-op in this stub, while DevExpress turns on skinned form borders with it.
        /// </summary>
        public static void EnableFormSkins() { }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

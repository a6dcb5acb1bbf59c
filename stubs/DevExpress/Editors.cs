// Stand-in for DevExpress XtraEditors (incl. Controls, Repository) and XtraTab (commercial, not available): each editor is the matching WinForms control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Minus, Plus, OK, Delete, Undo, Redo, SpinUp, SpinDown, DropDown }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum CheckStyles { Standard, Radio }
    public enum ProgressViewStyle { Broken, Solid }

    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
    }

    public class ComboBoxItem
    {
        public object Value { get; set; }
        public override string ToString() => Value?.ToString() ?? "";
    }

    public class ComboBoxItemCollection : IEnumerable
    {
        readonly ComboBox box;
        internal ComboBoxItemCollection(ComboBox b) { box = b; }
        public int Add(object item) => box.Items.Add(item);
        public void AddRange(object[] items) => box.Items.AddRange(items);
        public void Clear() => box.Items.Clear();
        public IEnumerator GetEnumerator() => box.Items.GetEnumerator();
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        /// <summary>
        /// Owner ties a repository item to one editor. ReadOnly, ScrollBars, Caption, MinValue and
        /// MaxValue read and write that control, so on an item not created by its editor these
        /// members fail or do nothing. DevExpress repository items keep these settings themselves.
        /// </summary>
        internal Control Owner;
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// Buttons are kept but no editor shows them, unlike DevExpress, which draws each
        /// EditorButton inside the editor.
        /// </summary>
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        public BorderStyles BorderStyle { get; set; }
        /// <summary>
        /// ReadOnly only takes effect on text boxes, and on other editors the value is dropped and
        /// reads back false, unlike DevExpress, where every editor honours it.
        /// </summary>
        public bool ReadOnly { get => (Owner as TextBoxBase)?.ReadOnly ?? false; set { if (Owner is TextBoxBase t) t.ReadOnly = value; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem { }
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { public ScrollBars ScrollBars { get => ((TextBox)Owner).ScrollBars; set => ((TextBox)Owner).ScrollBars = value; } }
    public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit { public bool SingleClick { get; set; } }
    public class RepositoryItemPictureEdit : RepositoryItem { }
    public class RepositoryItemImageEdit : RepositoryItem { }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get => Owner.Text; set => Owner.Text = value; }
        public CheckStyles CheckStyle { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        internal RepositoryItemComboBox(ComboBox b) { Owner = b; Items = new ComboBoxItemCollection(b); }
        public ComboBoxItemCollection Items { get; }
    }

    public class RepositoryItemTimeEdit : RepositoryItem { }

    public class RepositoryItemDateEdit : RepositoryItem
    {
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
        /// <summary>
        /// Dates before DateTimePicker.MinimumDateTime are raised to it, so earlier limits that
        /// DevExpress accepts cannot be set here.
        /// </summary>
        public DateTime MinValue { get => ((DateTimePicker)Owner).MinDate; set => ((DateTimePicker)Owner).MinDate = value < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime : value; }
        public DateTime MaxValue { get => ((DateTimePicker)Owner).MaxDate; set => ((DateTimePicker)Owner).MaxDate = value > DateTimePicker.MaximumDateTime || value == DateTime.MinValue ? DateTimePicker.MaximumDateTime : value; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum LabelLineOrientation { Default, Horizontal, Vertical }
    public enum LineLocation { Default, Left, Right, Top, Bottom, Center }

    public class XtraForm : Form { public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(); }
    public class XtraUserControl : UserControl { public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(); }

    public class SimpleButton : Button
    {
        ImageCollection images;
        public new ImageCollection ImageList { get => images; set { images = value; base.ImageList = value?.AsImageList(); } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public SuperToolTip SuperTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public HorzAlignment ImageAlignment { get; set; }
    }

    public class LabelControl : Label
    {
        LabelAutoSizeMode mode;
        public LabelControl() { AutoSize = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelLineOrientation LineOrientation { get; set; }
        public LineLocation LineLocation { get; set; }
        public bool LineVisible { get; set; }
        public LabelAutoSizeMode AutoSizeMode { get => mode; set { mode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; } }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!LineVisible) return;
            int w = string.IsNullOrEmpty(Text) ? 0 : TextRenderer.MeasureText(Text, Font).Width + 4;
            e.Graphics.DrawLine(SystemPens.ControlDark, w, Height / 2, Width, Height / 2);
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        /// <summary>
        /// This BorderStyle is only stored and no border is drawn, unlike DevExpress, which draws
        /// the panel's border in the chosen style.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SplitterControl : Splitter { }

    public class SplitContainerControl : SplitContainer
    {
        public AutoSizeMode AutoSizeMode { get; set; }
        public int SplitterPosition { get => SplitterDistance; set { if (value > 0) SplitterDistance = value; } }
        public bool Horizontal { get => Orientation == Orientation.Vertical; set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
    }

    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = CreateProperties(); Properties.Owner = this; }
        internal virtual RepositoryItemTextEdit CreateProperties() => new RepositoryItemTextEdit();
        public RepositoryItemTextEdit Properties { get; }
        public object EditValue { get => Text; set => Text = value?.ToString() ?? ""; }
        public ToolTipController ToolTipController { get; set; }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() { Multiline = true; ScrollBars = ScrollBars.Vertical; AcceptsReturn = true; }
        internal override RepositoryItemTextEdit CreateProperties() => new RepositoryItemMemoEdit();
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties = new RepositoryItemCheckEdit { Owner = this }; }
        public RepositoryItemCheckEdit Properties { get; }
        public object EditValue { get => Checked; set => Checked = value is bool b ? b : value != null && bool.TryParse(value.ToString(), out var v) && v; }
        /// <summary>
        /// ToolTip and ToolTipTitle are stored but never shown, unlike DevExpress, which shows them
        /// when the pointer rests on the editor.
        /// </summary>
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public ToolTipController ToolTipController { get; set; }
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (var o in Parent.Controls.OfType<CheckEdit>().Where(c => c != this && c.Properties.RadioGroupIndex == Properties.RadioGroupIndex)) o.Checked = false;
            base.OnCheckedChanged(e);
        }
        protected override void OnClick(EventArgs e)
        {
            if (Properties.CheckStyle == CheckStyles.Radio && Checked) return;
            base.OnClick(e);
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit() { Properties = new RepositoryItemComboBox(this); }
        public RepositoryItemComboBox Properties { get; }
        public object EditValue
        {
            get => SelectedItem ?? Text;
            set { int i = value == null ? -1 : Items.IndexOf(value); if (i >= 0) SelectedIndex = i; else Text = value?.ToString() ?? ""; }
        }
        public ToolTipController ToolTipController { get; set; }
    }

    public class DateEdit : DateTimePicker
    {
        public DateEdit() { Properties = new RepositoryItemDateEdit { Owner = this }; }
        public RepositoryItemDateEdit Properties { get; }
        public DateTime DateTime { get => Value; set => Value = value; }
        /// <summary>
        /// Assigning null or any non-DateTime value leaves the date unchanged, whereas DevExpress
        /// DateEdit takes null as an empty date.
        /// </summary>
        public object EditValue { get => Value; set { if (value is DateTime d) Value = d; } }
    }

    public class TimeEdit : DateTimePicker
    {
        public TimeEdit() { Format = DateTimePickerFormat.Time; ShowUpDown = true; Properties = new RepositoryItemTimeEdit { Owner = this }; }
        public RepositoryItemTimeEdit Properties { get; }
        public DateTime Time { get => Value; set => Value = value; }
        public object EditValue { get => Value; set { if (value is DateTime d) Value = d; } }
    }

    public class PictureEdit : PictureBox
    {
        public PictureEdit() { SizeMode = PictureBoxSizeMode.Zoom; }
        public RepositoryItemPictureEdit Properties { get; } = new RepositoryItemPictureEdit();
        public object EditValue
        {
            get => Image;
            set => Image = value as Image ?? (value is byte[] b && b.Length > 0 ? Image.FromStream(new System.IO.MemoryStream(b)) : null);
        }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl() { Properties = new RepositoryItemProgressBar { Owner = this }; }
        public RepositoryItemProgressBar Properties { get; }
        public int Position { get => Value; set => Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        public object EditValue { get => Value; set => Position = Convert.ToInt32(value); }
    }
}

namespace DevExpress.XtraTab
{
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prev, XtraTabPage page) { PrevPage = prev; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    /// <summary>
    /// The page Image is only stored and is not drawn in the tab header, unlike DevExpress.
    /// </summary>
    public class XtraTabPage : TabPage { public Image Image { get; set; } }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage last;
        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }
        public int SelectedTabPageIndex { get => SelectedIndex; set => SelectedIndex = value; }
        public object Images { get; set; }
        public event TabPageChangedEventHandler SelectedPageChanged;
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var prev = last;
            last = SelectedTabPage;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, last));
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Filtering { internal class NamespaceMarker { } }
namespace DevExpress.XtraEditors.Scrolling { internal class NamespaceMarker { } }
namespace DevExpress.XtraLayout { internal class NamespaceMarker { } }
namespace DevExpress.XtraLayout.Utils { internal class NamespaceMarker { } }
namespace DevExpress.XtraNavBar { internal class NamespaceMarker { } }
namespace DevExpress.XtraPrinting { internal class NamespaceMarker { } }
namespace DevExpress.XtraPivotGrid { internal class NamespaceMarker { } }
namespace DevExpress.XtraExport { internal class NamespaceMarker { } }
namespace DevExpress.XtraSplashScreen { internal class NamespaceMarker { } }
namespace DevExpress.XtraBars.Helpers { internal class NamespaceMarker { } }
namespace DevExpress.Xpo { internal class NamespaceMarker { } }

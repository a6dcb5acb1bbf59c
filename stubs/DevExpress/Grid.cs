// Stand-in for DevExpress XtraGrid (commercial, not available): GridControl hosts a virtual-mode DataGridView; views keep row handles, filter, sort and draw events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum FormatConditionEnum { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }

    public class StyleFormatCondition
    {
        public StyleFormatCondition() { }
        public StyleFormatCondition(FormatConditionEnum condition, GridColumn column, object tag, object value1) { Condition = condition; Column = column; Tag = tag; Value1 = value1; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ApplyToRow { get; set; }
        public GridColumn Column { get; set; }
        public FormatConditionEnum Condition { get; set; }
        public object Value1 { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// Only Equal and NotEqual are checked here, by comparing the values as strings, and every
        /// other condition such as Between, Less or Expression never matches, unlike DevExpress,
        /// which evaluates those conditions against the cell value.
        /// </summary>
        internal bool Matches(object v)
        {
            bool eq = Equals(Convert.ToString(v), Convert.ToString(Value1));
            return Condition == FormatConditionEnum.Equal ? eq : Condition == FormatConditionEnum.NotEqual && !eq;
        }
    }

    public class StyleFormatConditionCollection : List<StyleFormatCondition> { }

    public class EmbeddedNavigator { public string Name { get; set; } }

    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        internal readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill, VirtualMode = true, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.None, MultiSelect = false
        };
        object dataSource;
        ColumnView mainView;

        public GridControl()
        {
            Controls.Add(Grid);
            Grid.DoubleClick += (s, e) => OnDoubleClick(e);
        }
        public object DataSource { get => dataSource; set { dataSource = value; mainView?.RefreshData(); } }
        public ColumnView MainView { get => mainView; set { mainView = value; if (value != null) { value.GridControl = this; value.RefreshData(); } } }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public object MenuManager { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public EmbeddedNavigator EmbeddedNavigator { get; } = new EmbeddedNavigator();
        public bool ShowOnlyPredefinedDetails { get; set; }
        public void RefreshDataSource() => mainView?.RefreshData();
        public void BeginInit() { }
        public void EndInit() => mainView?.RefreshData();
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
    }

    public class OptionsColumnFilter { public bool AllowFilter { get; set; } = true; }

    public class GridColumn : Component
    {
        string caption, fieldName; bool visible; int visibleIndex = -1, width = 75; ColumnSortOrder sortOrder;
        internal ColumnView View;
        void Changed() => View?.LayoutColumns();
        public string Caption { get => caption; set { caption = value; Changed(); } }
        public string FieldName { get => fieldName; set { fieldName = value; Changed(); } }
        public bool Visible { get => visible; set { visible = value; if (value && visibleIndex < 0) visibleIndex = View?.Columns.Count ?? 0; if (!value) visibleIndex = -1; Changed(); } }
        public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; visible = value >= 0; Changed(); } }
        public int Width { get => width; set { width = value; Changed(); } }
        public ColumnSortOrder SortOrder { get => sortOrder; set { sortOrder = value; View?.RefreshData(); } }
        public int GroupIndex { get; set; } = -1;
        public string Name { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public RepositoryItem ColumnEdit { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }

    public class GridColumnCollection : List<GridColumn>
    {
        readonly ColumnView view;
        internal GridColumnCollection(ColumnView v) { view = v; }
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName) ?? this.FirstOrDefault(c => c.Name == fieldName);
        public new void Add(GridColumn c) { c.View = view; base.Add(c); view.LayoutColumns(); }
        public new void AddRange(IEnumerable<GridColumn> cs) { foreach (var c in cs) Add(c); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedCell, ShowForFocusedRow, ShowOnlyInEditor }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum GridAnimationType { Default, AnimateAllContent, AnimateFocusedItem, NeverAnimate }

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        internal RowCellCustomDrawEventArgs(int row, GridColumn c, object v, string text, Graphics g, Rectangle b, AppearanceObject a) { RowHandle = row; Column = c; CellValue = v; DisplayText = text; Graphics = g; Bounds = b; Appearance = a; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowFilterEventArgs : EventArgs
    {
        internal RowFilterEventArgs(int row) { ListSourceRow = row; Visible = true; }
        public int ListSourceRow { get; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        internal RowObjectCustomDrawEventArgs(int row, object info) { RowHandle = row; Info = info; }
        public int RowHandle { get; }
        public object Info { get; }
        public bool Handled { get; set; }
    }

    public class CustomColumnSortEventArgs : EventArgs
    {
        internal CustomColumnSortEventArgs(GridColumn c, object v1, object v2, int r1, int r2, ColumnSortOrder o) { Column = c; Value1 = v1; Value2 = v2; ListSourceRowIndex1 = r1; ListSourceRowIndex2 = r2; SortOrder = o; }
        public GridColumn Column { get; }
        public object Value1 { get; }
        public object Value2 { get; }
        public int ListSourceRowIndex1 { get; }
        public int ListSourceRowIndex2 { get; }
        public ColumnSortOrder SortOrder { get; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        internal CellValueChangedEventArgs(int row, GridColumn c, object v) { RowHandle = row; Column = c; Value = v; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        internal FocusedRowChangedEventArgs(int focused) { FocusedRowHandle = focused; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>
    /// Only ShowColumnHeaders, ShowHorzLines, ShowVertLines, MultiSelect, Editable and AllowSort
    /// change the grid in this stub; the other options are stored and ignored, unlike DevExpress,
    /// where they change how the view looks and behaves.
    /// </summary>
    public class ViewOptions
    {
        public bool ShowIndicator { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowQuickCustomizeButton { get; set; }
        public bool ShowCardCaption { get; set; }
        public bool ShowCardExpandButton { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool RowAutoHeight { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public GridAnimationType AnimationType { get; set; }
        public bool Editable { get; set; } = true;
        public bool AutoExpandAllGroups { get; set; }
        public bool FieldAutoHeight { get; set; }
        public bool AutoHorzWidth { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool MultiSelect { get; set; }
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public ViewOptions Columns => this;
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; }
        public bool AllowFilter { get; set; }
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AutoFocusNewRow { get; set; }
        public bool AllowMRUFilterList { get; set; }
        public bool AllowFilterEditor { get; set; }
        public bool AllowColumnMRUFilterList { get; set; }
    }

    public class ViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ColumnView : BaseView
    {
        GridControl gc;
        IList source;
        PropertyDescriptorCollection props;
        IBindingList notifier;
        List<int> rows = new List<int>();
        int updating, lastFocused = GridControl.InvalidRowHandle;
        bool refreshing;
        readonly ViewOptions options = new ViewOptions();

        public ColumnView() { Columns = new GridColumnCollection(this); }
        public GridColumnCollection Columns { get; }
        public StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();
        public ViewAppearances Appearance { get; } = new ViewAppearances();
        /// <summary>
        /// All seven option groups return this one shared ViewOptions object, so setting a flag
        /// through OptionsBehavior also changes what OptionsView reads; in DevExpress each group is
        /// a separate object with its own properties.
        /// </summary>
        public ViewOptions OptionsView => options;
        public ViewOptions OptionsBehavior => options;
        public ViewOptions OptionsSelection => options;
        public ViewOptions OptionsLayout => options;
        public ViewOptions OptionsCustomization => options;
        public ViewOptions OptionsNavigation => options;
        public ViewOptions OptionsFilter => options;
        public object Images { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public Cursor Cursor { get; set; }

        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowFilterEventHandler CustomRowFilter;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event CellValueChangedEventHandler CellValueChanged;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event MouseEventHandler MouseUp;
        public event EventHandler DoubleClick;
        public event RowStyleEventHandler RowStyle;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event GridMenuEventHandler ShowGridMenu;

        DataGridView Dgv => gc?.Grid;
        public GridControl GridControl
        {
            get => gc;
            set
            {
                if (gc == value || value == null) return;
                gc = value;
                var g = value.Grid;
                g.CellValueNeeded += (s, e) => e.Value = GetRowCellValue(e.RowIndex, (GridColumn)g.Columns[e.ColumnIndex].Tag);
                g.CellValuePushed += OnCellPushed;
                g.CellFormatting += OnCellFormatting;
                g.CellPainting += OnCellPainting;
                g.CellContentClick += OnCellClick;
                g.CurrentCellChanged += (s, e) => CheckFocus();
                g.ColumnHeaderMouseClick += OnHeaderClick;
                g.ColumnWidthChanged += (s, e) => ((GridColumn)e.Column.Tag).Width = e.Column.Width;
                g.MouseUp += OnMouseUp;
                g.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
                g.CellToolTipTextNeeded += (s, e) => { if (gc.ToolTipController != null) e.ToolTipText = gc.ToolTipController.GetText(e.ToolTipText) ?? e.ToolTipText; };
            }
        }

        /// <summary>
        /// RowCount and DataRowCount always match here because this stub never creates group rows,
        /// unlike DevExpress, where RowCount also counts group rows when the view is grouped.
        /// </summary>
        public int RowCount => rows.Count;
        public int DataRowCount => rows.Count;
        bool IsValidRowHandle(int h) => h >= 0 && h < rows.Count;
        public int FocusedRowHandle
        {
            get => Dgv?.CurrentCell != null && IsValidRowHandle(Dgv.CurrentCell.RowIndex) ? Dgv.CurrentCell.RowIndex : GridControl.InvalidRowHandle;
            set
            {
                var g = Dgv;
                if (g == null) return;
                if (!IsValidRowHandle(value)) { g.CurrentCell = null; g.ClearSelection(); }
                else if (g.Columns.Count > 0)
                {
                    g.CurrentCell = g.Rows[value].Cells[g.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index];
                    g.Rows[value].Selected = true;
                }
                CheckFocus();
            }
        }
        public int SelectedRowsCount => Dgv?.SelectedRows.Count ?? 0;
        int[] GetSelectedRows() => Dgv == null ? new int[0] : Dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        public object GetRow(int handle) => IsValidRowHandle(handle) && rows[handle] < source.Count ? source[rows[handle]] : null;
        public DataRow GetDataRow(int handle) => (GetRow(handle) as DataRowView)?.Row;
        public object GetRowCellValue(int handle, GridColumn column) => column == null ? null : GetRowCellValue(handle, column.FieldName);
        public object GetRowCellValue(int handle, string fieldName)
        {
            var row = GetRow(handle);
            var pd = fieldName == null ? null : props?.Find(fieldName, true);
            return row == null || pd == null ? null : pd.GetValue(row);
        }
        void SetRowCellValue(int handle, GridColumn column, object value)
        {
            var row = GetRow(handle);
            var pd = props?.Find(column.FieldName ?? "", true);
            if (row == null || pd == null) return;
            pd.SetValue(row, value);
            (row as IEditableObject)?.EndEdit();
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(handle, column, value));
            Dgv?.InvalidateRow(handle);
        }
        public int GetRowHandle(int dataSourceIndex) { int i = rows.IndexOf(dataSourceIndex); return i < 0 ? GridControl.InvalidRowHandle : i; }
        public int GetDataSourceRowIndex(int handle) => IsValidRowHandle(handle) ? rows[handle] : -1;
        public int ViewRowHandleToDataSourceIndex(int handle) => GetDataSourceRowIndex(handle);
        public void BeginDataUpdate() => updating++;
        public void EndDataUpdate() { if (--updating <= 0) { updating = 0; RefreshData(); } }

        internal void LayoutColumns()
        {
            var g = Dgv;
            if (g == null) return;
            var visible = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            if (g.Columns.Count == visible.Count && visible.Select((c, i) => g.Columns[i].Tag == c).All(b => b))
            {
                for (int i = 0; i < visible.Count; i++) ShowColumn(g.Columns[i], visible[i]);
                return;
            }
            g.Columns.Clear();
            foreach (var c in visible)
            {
                var dc = new DataGridViewTextBoxColumn { Tag = c, SortMode = DataGridViewColumnSortMode.Programmatic };
                ShowColumn(dc, c);
                g.Columns.Add(dc);
            }
        }
        void ShowColumn(DataGridViewColumn dc, GridColumn c)
        {
            dc.HeaderText = c.Caption ?? c.FieldName;
            dc.Width = c.Width;
            dc.ReadOnly = !options.Editable || !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly;
            dc.HeaderCell.SortGlyphDirection = c.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : c.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
        }

        public void RefreshData()
        {
            if (gc == null || updating > 0) return;
            if (gc.InvokeRequired) { gc.BeginInvoke(new Action(RefreshData)); return; }
            var list = gc.DataSource == null ? null : ListBindingHelper.GetList(gc.DataSource) as IList;
            if (!ReferenceEquals(list, source))
            {
                if (notifier != null) notifier.ListChanged -= OnListChanged;
                notifier = list as IBindingList;
                if (notifier != null) notifier.ListChanged += OnListChanged;
                source = list;
                props = list == null ? null : ListBindingHelper.GetListItemProperties(list);
                if (Columns.Count == 0 && props != null)
                    foreach (PropertyDescriptor p in props) Columns.Add(new GridColumn { FieldName = p.Name, Caption = p.DisplayName, Visible = true });
            }
            int focusedSource = GetDataSourceRowIndex(FocusedRowHandle);
            var keep = new HashSet<int>(GetSelectedRows().Select(GetDataSourceRowIndex));
            var visible = new List<int>();
            for (int i = 0; source != null && i < source.Count; i++)
            {
                var e = new RowFilterEventArgs(i);
                CustomRowFilter?.Invoke(this, e);
                if (!e.Handled || e.Visible) visible.Add(i);
            }
            // Columns with a GroupIndex sort the rows first in this stub, but the rows are not
            // split into group rows as they are in DevExpress.
            var sorts = Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).Concat(Columns.Where(c => c.GroupIndex < 0 && c.SortOrder != ColumnSortOrder.None)).ToList();
            IEnumerable<int> ordered = visible;
            if (sorts.Count > 0) ordered = visible.OrderBy(i => i, Comparer<int>.Create((a, b) => CompareRows(sorts, a, b)));
            refreshing = true;
            rows = ordered.ToList();
            var g = gc.Grid;
            g.ColumnHeadersVisible = options.ShowColumnHeaders;
            g.CellBorderStyle = options.ShowHorzLines ? (options.ShowVertLines ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleHorizontal) : options.ShowVertLines ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            g.MultiSelect = options.MultiSelect;
            if (!Appearance.Empty.BackColor.IsEmpty) g.BackgroundColor = Appearance.Empty.BackColor;
            LayoutColumns();
            g.RowCount = 0;
            g.RowCount = rows.Count;
            g.ClearSelection();
            foreach (var h in keep.Select(GetRowHandle).Where(IsValidRowHandle)) g.Rows[h].Selected = true;
            int f = GetRowHandle(focusedSource);
            if (IsValidRowHandle(f)) FocusedRowHandle = f;
            else if (rows.Count > 0) FocusedRowHandle = 0;
            refreshing = false;
            CheckFocus();
            g.Invalidate();
        }

        int CompareRows(List<GridColumn> sorts, int a, int b)
        {
            foreach (var c in sorts)
            {
                object va = GetValue(a, c), vb = GetValue(b, c);
                var order = c.SortOrder == ColumnSortOrder.None ? ColumnSortOrder.Ascending : c.SortOrder;
                int r;
                var e = new CustomColumnSortEventArgs(c, va, vb, a, b, order);
                if (c.SortMode == ColumnSortMode.Custom) CustomColumnSort?.Invoke(this, e);
                if (e.Handled) r = e.Result;
                else if (va == null || vb == null) r = (va == null ? 0 : 1) - (vb == null ? 0 : 1);
                else if (va.GetType() == vb.GetType() && va is IComparable ca) r = ca.CompareTo(vb);
                else r = string.Compare(va.ToString(), vb.ToString(), StringComparison.CurrentCulture);
                if (r != 0) return order == ColumnSortOrder.Descending ? -r : r;
            }
            return a.CompareTo(b);
        }
        object GetValue(int sourceIndex, GridColumn c) { var pd = props?.Find(c.FieldName ?? "", true); return pd == null ? null : pd.GetValue(source[sourceIndex]); }

        void OnListChanged(object s, ListChangedEventArgs e) { if (updating == 0) RefreshData(); }

        void CheckFocus()
        {
            int f = FocusedRowHandle;
            if (f == lastFocused || refreshing || (f == GridControl.InvalidRowHandle && rows.Count > 0)) return;
            lastFocused = f;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(f));
        }

        void OnHeaderClick(object s, DataGridViewCellMouseEventArgs e)
        {
            var c = (GridColumn)Dgv.Columns[e.ColumnIndex].Tag;
            if (e.Button != MouseButtons.Left || !options.AllowSort || c.OptionsColumn.AllowSort == DefaultBoolean.False) return;
            var next = c.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            // A header click clears the sort order of every other column, so this stub sorts by at
            // most one column from a click.
            foreach (var o in Columns) if (o != c) o.SortOrder = ColumnSortOrder.None;
            c.SortOrder = next;
        }

        void OnCellPushed(object s, DataGridViewCellValueEventArgs e)
        {
            var c = (GridColumn)Dgv.Columns[e.ColumnIndex].Tag;
            var pd = props?.Find(c.FieldName ?? "", true);
            object v = e.Value;
            if (pd != null && v != null && !pd.PropertyType.IsInstanceOfType(v))
                try { v = TypeDescriptor.GetConverter(Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType).ConvertFrom(v); } catch (Exception) { return; }
            SetRowCellValue(e.RowIndex, c, v);
        }

        RepositoryItem EditorFor(int row, GridColumn c)
        {
            if (CustomRowCellEdit == null) return null;
            var e = new CustomRowCellEditEventArgs(row, c);
            CustomRowCellEdit(this, e);
            return e.RepositoryItem;
        }

        void OnCellFormatting(object s, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0) return;
            var c = (GridColumn)Dgv.Columns[e.ColumnIndex].Tag;
            var st = e.CellStyle;
            if (!Appearance.Row.BackColor.IsEmpty) st.BackColor = Appearance.Row.BackColor;
            if (!Appearance.Row.ForeColor.IsEmpty) st.ForeColor = Appearance.Row.ForeColor;
            if (!Appearance.FocusedRow.BackColor.IsEmpty) st.SelectionBackColor = Appearance.FocusedRow.BackColor;
            if (!Appearance.FocusedRow.ForeColor.IsEmpty) st.SelectionForeColor = Appearance.FocusedRow.ForeColor;
            if (c.ColumnEdit is RepositoryItemMemoEdit) st.WrapMode = DataGridViewTriState.True;
            if (c.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center) st.Alignment = DataGridViewContentAlignment.MiddleCenter;
            if (c.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Far) st.Alignment = DataGridViewContentAlignment.MiddleRight;
            // Only the BackColor and ForeColor of a matching condition reach the cell style; its
            // font and other appearance settings are ignored, unlike DevExpress, which applies the
            // condition's whole appearance.
            foreach (var f in FormatConditions)
                if ((f.ApplyToRow || f.Column == c) && f.Column != null && f.Matches(GetRowCellValue(e.RowIndex, f.Column)))
                {
                    if (!f.Appearance.BackColor.IsEmpty) st.BackColor = f.Appearance.BackColor;
                    if (!f.Appearance.ForeColor.IsEmpty) st.ForeColor = f.Appearance.ForeColor;
                }
            if (RowStyle != null)
            {
                var a = new AppearanceObject();
                RowStyle(this, new RowStyleEventArgs(e.RowIndex, a));
                if (!a.BackColor.IsEmpty) { st.BackColor = a.BackColor; if (e.RowIndex == FocusedRowHandle) st.SelectionBackColor = a.BackColor; }
                if (!a.ForeColor.IsEmpty) { st.ForeColor = a.ForeColor; if (e.RowIndex == FocusedRowHandle) st.SelectionForeColor = a.ForeColor; }
                if (a.Font != null) st.Font = a.Font;
            }
            if (EditorFor(e.RowIndex, c) is RepositoryItemHyperLinkEdit)
            {
                st.ForeColor = Color.Blue;
                st.Font = new Font(Dgv.Font, FontStyle.Underline);
            }
        }

        void OnCellClick(object s, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            var c = (GridColumn)Dgv.Columns[e.ColumnIndex].Tag;
            if (EditorFor(e.RowIndex, c) is RepositoryItemHyperLinkEdit)
                try { System.Diagnostics.Process.Start(Convert.ToString(GetRowCellValue(e.RowIndex, c))); } catch (Exception) { }
        }

        void OnCellPainting(object s, DataGridViewCellPaintingEventArgs e)
        {
            if (CustomDrawCell == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var c = (GridColumn)Dgv.Columns[e.ColumnIndex].Tag;
            string text = Convert.ToString(e.FormattedValue);
            var a = new AppearanceObject { BackColor = e.CellStyle.BackColor, ForeColor = e.CellStyle.ForeColor, Font = e.CellStyle.Font };
            bool sel = Dgv.Rows[e.RowIndex].Selected;
            var back = sel ? e.CellStyle.SelectionBackColor : a.BackColor;
            using (var b = new SolidBrush(back.IsEmpty ? (sel ? SystemColors.Highlight : SystemColors.Window) : back)) e.Graphics.FillRectangle(b, e.CellBounds);
            e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
            var args = new RowCellCustomDrawEventArgs(e.RowIndex, c, e.Value, text, e.Graphics, e.CellBounds, a);
            CustomDrawCell(this, args);
            if (!args.Handled)
            {
                var fore = sel ? (e.CellStyle.SelectionForeColor.IsEmpty ? SystemColors.HighlightText : e.CellStyle.SelectionForeColor) : a.ForeColor;
                TextRenderer.DrawText(e.Graphics, args.DisplayText, a.Font ?? Dgv.Font, e.CellBounds, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
            }
            e.Handled = true;
        }

        void OnMouseUp(object s, MouseEventArgs e)
        {
            var hit = Dgv.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Right && hit.RowIndex >= 0 && !Dgv.Rows[hit.RowIndex].Selected) FocusedRowHandle = hit.RowIndex;
            MouseUp?.Invoke(this, e);
            if (e.Button != MouseButtons.Right || ShowGridMenu == null) return;
            var info = new GridHitInfo(hit.RowIndex >= 0 ? hit.RowIndex : GridControl.InvalidRowHandle, hit.ColumnIndex >= 0 ? (GridColumn)Dgv.Columns[hit.ColumnIndex].Tag : null);
            var args = new GridMenuEventArgs(info);
            ShowGridMenu(this, args);
            if (args.Allow) args.Menu?.Show(Dgv, e.Location);
        }

        /// <summary>
        /// Only FieldName, VisibleIndex, Width and SortOrder are written for each column, in this
        /// stub's own element layout. DevExpress stores many more view and column settings in its
        /// layout files, so files from the two are not interchangeable.
        /// </summary>
        public void SaveLayoutToXml(string path)
        {
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement("GridLayout"));
            foreach (var c in Columns)
            {
                var x = (XmlElement)root.AppendChild(doc.CreateElement("Column"));
                x.SetAttribute("FieldName", c.FieldName);
                x.SetAttribute("VisibleIndex", c.VisibleIndex.ToString());
                x.SetAttribute("Width", c.Width.ToString());
                x.SetAttribute("SortOrder", c.SortOrder.ToString());
            }
            doc.Save(path);
        }

        /// <summary>
        /// Columns are looked up by the saved FieldName and skipped when none is found. A Column
        /// element without VisibleIndex, Width or SortOrder makes int.Parse or Enum.Parse throw,
        /// and BeginDataUpdate is then left without its matching EndDataUpdate.
        /// </summary>
        public void RestoreLayoutFromXml(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            BeginDataUpdate();
            foreach (XmlElement x in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                var c = Columns[x.GetAttribute("FieldName")];
                if (c == null) continue;
                c.VisibleIndex = int.Parse(x.GetAttribute("VisibleIndex"));
                c.Width = int.Parse(x.GetAttribute("Width"));
                c.SortOrder = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), x.GetAttribute("SortOrder"));
            }
            EndDataUpdate();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public class RowStyleEventArgs : EventArgs
    {
        internal RowStyleEventArgs(int row, AppearanceObject a) { RowHandle = row; Appearance = a; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class CustomRowCellEditEventArgs : EventArgs
    {
        internal CustomRowCellEditEventArgs(int row, GridColumn c) { RowHandle = row; Column = c; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class GridMenuEventArgs : EventArgs
    {
        internal GridMenuEventArgs(GridHitInfo hit) { HitInfo = hit; }
        public GridHitInfo HitInfo { get; }
        public Menu.GridViewMenu Menu { get; set; }
        public bool Allow { get; set; } = true;
    }
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    /// <summary>
    /// Grouping is not supported in this stub: GetRowExpanded always gives false, SetRowExpanded
    /// and ExpandGroupRow do nothing, and GetGroupRowValue always gives null. DevExpress builds
    /// real group rows that can be expanded and read.
    /// </summary>
    public class GridView : ColumnView
    {
        public bool GetRowExpanded(int handle) => false;
        public void SetRowExpanded(int handle, bool expanded, bool recursive) { }
        public void ExpandGroupRow(int handle, bool recursive) { }
        public object GetGroupRowValue(int handle) => null;
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        internal GridHitInfo(int row, GridColumn c) { RowHandle = row; Column = c; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public bool InRow => RowHandle >= 0;
    }

    public class GridGroupRowInfo { public GridColumn Column { get; set; } public string GroupText { get; set; } }
}

namespace DevExpress.XtraGrid.Menu
{
    public class GridViewMenu : Utils.Menu.DXPopupMenu
    {
        public GridViewMenu(Views.Grid.GridView view) { View = view; }
        public Views.Grid.GridView View { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>
    /// CardView only adds two properties to ColumnView here, so it shows its data as plain grid
    /// rows and not as cards, unlike the DevExpress card view. CardCaptionFormat and
    /// FocusedCardTopFieldIndex are stored but never used.
    /// </summary>
    public class CardView : ColumnView
    {
        public string CardCaptionFormat { get; set; }
        public int FocusedCardTopFieldIndex { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>
    /// BeginInit and EndInit do nothing in this stub, and Text, Name and CustomizationFormText are
    /// only stored, so a LayoutViewCard never reaches the screen.
    /// </summary>
    public class LayoutViewCard : Component, ISupportInitialize
    {
        public string CustomizationFormText { get; set; }
        public GroupElementLocation ExpandButtonLocation { get; set; }
        public string Text { get; set; }
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Layout.ViewInfo { internal class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Layout.Handler { internal class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Layout.Drawing { internal class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Base.ViewInfo { internal class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.BandedGrid { internal class NamespaceMarker { } }

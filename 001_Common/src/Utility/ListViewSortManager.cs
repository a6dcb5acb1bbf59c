using System;
using System.Windows.Forms;

namespace FenvaLio.SightMax.Utility
{
    /// <summary>
    /// Sorts a ListView with one ListViewSort type per column, and re-sorts it when a column header is clicked
    /// (the same column again reverses the order).
    /// </summary>
    public class ListViewSortManager
    {
        private ListView m_listView;
        private Type[] m_sortTypes;
        private int m_column = -1;
        private SortOrder m_order = SortOrder.None;

        public ListViewSortManager(ListView listView, Type[] sortTypes)
        {
            m_listView = listView;
            m_sortTypes = sortTypes;
            m_listView.ColumnClick += new ColumnClickEventHandler(OnColumnClick);
        }

        public void Sort(int column, SortOrder order)
        {
            m_column = column;
            m_order = order;
            if (SortOrder.None == order)
            {
                // None removes the sorter, and the items keep their current order.
                m_listView.ListViewItemSorter = null;
                return;
            }
            // sortTypes needs an entry for this column, each a ListViewSort with an (int, bool)
            // constructor. The bool is true for ascending. Otherwise Activator throws.
            m_listView.ListViewItemSorter = (ListViewSort)Activator.CreateInstance(m_sortTypes[column], column, SortOrder.Ascending == order);
            m_listView.Sort();
        }

        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A repeat click on an ascending column reverses it. Every other click sorts
            // ascending.
            Sort(e.Column, (e.Column == m_column && SortOrder.Ascending == m_order) ? SortOrder.Descending : SortOrder.Ascending);
        }
    }
}

/*
 * Checks that ListViewSortManager orders a ListView's rows with the comparer type given for each
 * column. It does this both through direct Sort calls and through simulated header clicks. The
 * sorts of one list run one after another, so each result starts from the order the previous sort
 * left. Each order is read back as one concatenated string of the first-column texts.
 */
using System;
using System.Windows.Forms;
using FenvaLio.SightMax;
using FenvaLio.SightMax.Utility;
using Xunit;

namespace SightMax.Tests
{
    public class ListViewTests
    {
        /// <summary>
        /// Exposes the protected OnColumnClick so the test can raise ColumnClick the way a header
        /// click does, without a real mouse.
        /// </summary>
        class ClickableListView : ListView
        {
            public void ClickColumn(int column)
            {
                OnColumnClick(new ColumnClickEventArgs(column));
            }
        }

        /// <summary>
        /// With single-character names, "abC" means a, b and C from top to bottom.
        /// </summary>
        static string Order(ListView list)
        {
            string order = "";
            foreach (ListViewItem item in list.Items)
                order += item.Text;
            return order;
        }

        [Fact]
        public void ListViewIsSortedByTheColumnsSortType()
        {
            ClickableListView list = new ClickableListView();
            list.Columns.Add("Name");
            list.Columns.Add("Chats");
            list.Columns.Add("IP");
            list.Items.Add(new ListViewItem(new[] { "b", "10", "9.0.0.1" }));
            list.Items.Add(new ListViewItem(new[] { "C", "9", "10.0.0.2" }));
            list.Items.Add(new ListViewItem(new[] { "a", "100", "192.168.0.1" }));
            // Reading Handle creates the native control before the manager attaches to the list,
            // and the assertion checks that creation succeeded.
            Assert.NotEqual(IntPtr.Zero, list.Handle);
            ListViewSortManager manager = new ListViewSortManager(list,
                new Type[] { typeof(ListViewTextCaseInsensitiveSort), typeof(ListViewInt32Sort), typeof(ListViewIPAddressSort) });

            // Case-insensitive text puts C last; an ordinal comparison would put the capital
            // first.
            manager.Sort(0, SortOrder.Ascending);
            Assert.Equal("abC", Order(list));
            manager.Sort(2, SortOrder.Ascending);
            Assert.Equal("bCa", Order(list));
            // The first click on Chats sorts 9, 10, 100 numerically, which is C, b, a. The second
            // click on the same column reverses this to a, b, C.
            list.ClickColumn(1);
            Assert.Equal("Cba", Order(list));
            list.ClickColumn(1);
            Assert.Equal("abC", Order(list));
        }
    }
}

/*
 * Supplies IComparer objects that sort WinForms ListView items by the text of one sub-item column.
 * The base Compare puts anything that is not a ListViewItem first and asks the virtual OnCompare
 * for an ascending result. It then negates that result for descending order, so each subclass only
 * decides how two cell texts order ascending. Subclasses read the text as case-insensitive text,
 * an IPv4 address, a host name or address, a date, a 32- or 64-bit integer, or a double. Text that
 * fails to parse gets the type's minimum value (0 for addresses), so it sorts first when
 * ascending.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace FenvaLio.SightMax
{
    public class ListViewSort : IComparer
    {
        /// <summary>
        /// Zero-based index into each item's SubItems. It must be in range for every compared item,
        /// because the OnCompare methods index it without checking.
        /// </summary>
        private int m_column;
        /// <summary>
        /// When false, Compare negates the OnCompare result. For example, "b" against "a" gives 1
        /// from OnCompare and becomes -1, so "b" is placed first.
        /// </summary>
        private bool m_ascending;

        public ListViewSort(int sortColumn, bool ascending)
        {
            m_column = sortColumn;
            m_ascending = ascending;
        }
        
        /// <summary>
        /// The `as` casts turn non-ListViewItem arguments into null. Two such objects compare
        /// equal, and one such object sorts before a real item.
        /// </summary>
        public int Compare(object lhs, object rhs)
        {
            // by overriding OnCompare, we let subclasses sort as they see fit.
            ListViewItem lvi = lhs as ListViewItem;
            ListViewItem rvi = rhs as ListViewItem;

            // Non-item objects are ordered before the direction is applied, so they stay at the
            // front in both ascending and descending order.
            if (lvi == null && rvi != null)
                return -1;
            else if (lvi != null && rvi == null)
                return 1;
            else if (lvi == null && rvi == null)
                return 0;

            int ret = OnCompare(lvi, rvi);

            if (!m_ascending)
                ret = -ret;

            return ret;
        }

        /// <summary>
        /// Default ordering uses a case-sensitive, current-culture comparison, with a null Text
        /// treated as the empty string.
        /// </summary>
        protected virtual int OnCompare(ListViewItem lvi, ListViewItem rvi)
        {
            string l = lvi.SubItems[m_column].Text == null? "" : lvi.SubItems[m_column].Text;
            string r = rvi.SubItems[m_column].Text == null? "" : rvi.SubItems[m_column].Text;

            return String.Compare(l, r, false);
        }

        /// <summary>
        /// Exposed so subclasses can read the column index, since m_column is private.
        /// </summary>
        public int Column
        {
            get {return m_column;}
        }
    }

    public class ListViewTextCaseInsensitiveSort : ListViewSort
    {
        public ListViewTextCaseInsensitiveSort(int sortColumn, bool ascending) : base(sortColumn, ascending)
        {
        }

        /// <summary>
        /// Same as the base comparison except the ignoreCase argument is true, so "abc" and "ABC"
        /// compare equal.
        /// </summary>
        protected override int OnCompare(ListViewItem lvi, ListViewItem rvi)
        {
            string l = lvi.SubItems[Column].Text == null? "" : lvi.SubItems[Column].Text;
            string r = rvi.SubItems[Column].Text == null? "" : rvi.SubItems[Column].Text;

            return String.Compare(l, r, true);
        }
    }

    public class ListViewIPAddressSort : ListViewSort
    {
        public ListViewIPAddressSort(int sortColumn, bool ascending) : base(sortColumn, ascending)
        {
        }

        protected override int OnCompare(ListViewItem lvi, ListViewItem rvi)
        {
            uint l, r;
            try
            {
                string sTemp1 = lvi.SubItems[Column].Text;
                byte[] bytes = System.Net.IPAddress.Parse(sTemp1).GetAddressBytes();
                Array.Reverse(bytes);
                l = BitConverter.ToUInt32(bytes, 0);
            }
            catch (Exception)
            {
                l = 0;
            }
            try
            {
                string sTemp2 = rvi.SubItems[Column].Text;
                byte[] bytes = System.Net.IPAddress.Parse(sTemp2).GetAddressBytes();
                Array.Reverse(bytes);
                r = BitConverter.ToUInt32(bytes, 0);
            }
            catch (Exception)
            {
                r = 0;
            }
            return l.CompareTo(r);
        }
    }

    public class ListViewHostNameSort : ListViewSort
    {
        public ListViewHostNameSort(int sortColumn, bool ascending)
            : base(sortColumn, ascending)
        {
        }

        protected override int OnCompare(ListViewItem lvi, ListViewItem rvi)
        {
            uint l, r;
            bool bIsIPAddressL = false;
            bool bIsIPAddressR = false;
            try
            {
                string sTemp1 = lvi.SubItems[Column].Text;
                byte[] bytes = System.Net.IPAddress.Parse(sTemp1).GetAddressBytes();
                Array.Reverse(bytes);
                l = BitConverter.ToUInt32(bytes, 0);
                bIsIPAddressL = true;
            }
            catch (Exception)
            {
                l = 0;
            }
            try
            {
                string sTemp2 = rvi.SubItems[Column].Text;
                byte[] bytes = System.Net.IPAddress.Parse(sTemp2).GetAddressBytes();
                Array.Reverse(bytes);
                r = BitConverter.ToUInt32(bytes, 0);
                bIsIPAddressR = true;
            }
            catch (Exception)
            {
                r = 0;
            }
            int iRet;
            if (bIsIPAddressL && bIsIPAddressR)
            {
                iRet = l.CompareTo(r);
            }
            else if (!bIsIPAddressL && bIsIPAddressR)
                iRet = -1;
            else if (bIsIPAddressL && !bIsIPAddressR)
                iRet = 1;
            else
            {
                string s = lvi.SubItems[Column].Text == null ? "" : lvi.SubItems[Column].Text;
                string o = rvi.SubItems[Column].Text == null ? "" : rvi.SubItems[Column].Text;
                iRet = String.Compare(s, o, true);
            }
            return iRet;
        }
    }

    public class ListViewTextDateSort : ListViewSort
    {
        public ListViewTextDateSort(int sortColumn, bool ascending)
            : base(sortColumn, ascending)
        {
        }

        /// <summary>
        /// Dates are parsed with DateTime.Parse under the current culture. Empty, null or
        /// unparseable cells become DateTime.MinValue and so sort before every real date ascending.
        /// </summary>
        protected override int OnCompare(ListViewItem lvi, ListViewItem rvi)
        {
            DateTime d1, d2;
            try
            {
                d1 = DateTime.Parse(lvi.SubItems[Column].Text);
            }
            catch (Exception)
            {
                d1 = DateTime.MinValue;
            }
            try
            {
                d2 = DateTime.Parse(rvi.SubItems[Column].Text);
            }
            catch (Exception)
            {
                d2 = DateTime.MinValue;
            }
            return d1.CompareTo(d2);
        }
    }

    public class ListViewInt32Sort : ListViewSort
    {
        public ListViewInt32Sort(int sortColumn, bool ascending) : base(sortColumn, ascending)
        {
        }

        /// <summary>
        /// NumberStyles.Number accepts a sign, surrounding white space and thousands separators, so
        /// "1,234" reads as 1234 under a culture that uses commas. A cell that fails becomes
        /// Int32.MinValue and ties with a real Int32.MinValue value.
        /// </summary>
        protected override int OnCompare(ListViewItem lvi, ListViewItem rvi)
        {
            int l;
            try
            {
                l = Int32.Parse(lvi.SubItems[Column].Text, System.Globalization.NumberStyles.Number);
            }
            catch (Exception)
            {
                l = Int32.MinValue;
            }
            int r;
            try
            {
                r = Int32.Parse(rvi.SubItems[Column].Text, System.Globalization.NumberStyles.Number);
            }
            catch (Exception)
            {
                r = Int32.MinValue;
            }
            return l.CompareTo(r);
        }
    }

    public class ListViewInt64Sort : ListViewSort
    {
        public ListViewInt64Sort(int sortColumn, bool ascending)
            : base(sortColumn, ascending)
        {
        }

        /// <summary>
        /// Same scheme as the 32-bit sort but with Int64, so values past the Int32 range still
        /// order correctly.
        /// </summary>
        protected override int OnCompare(ListViewItem lvi, ListViewItem rvi)
        {
            Int64 l;
            try
            {
                l = Int64.Parse(lvi.SubItems[Column].Text, System.Globalization.NumberStyles.Number);
            }
            catch (Exception)
            {
                l = Int64.MinValue;
            }
            Int64 r;
            try
            {
                r = Int64.Parse(rvi.SubItems[Column].Text, System.Globalization.NumberStyles.Number);
            }
            catch (Exception)
            {
                r = Int64.MinValue;
            }
            return l.CompareTo(r);
        }
    }

    public class ListViewDoubleSort : ListViewSort
    {
        public ListViewDoubleSort(int sortColumn, bool ascending)
            : base(sortColumn, ascending)
        {
        }

        /// <summary>
        /// Failed parses become Double.MinValue. The sign of the difference gives the result, so
        /// 2.5 against 10 yields t = -7.5 and returns -1.
        /// </summary>
        protected override int OnCompare(ListViewItem lvi, ListViewItem rvi)
        {
            double l;
            try
            {
                l = Double.Parse(lvi.SubItems[Column].Text, System.Globalization.NumberStyles.Number);
            }
            catch (Exception)
            {
                l = Double.MinValue;
            }
            double r;
            try
            {
                r = Double.Parse(rvi.SubItems[Column].Text, System.Globalization.NumberStyles.Number);
            }
            catch (Exception)
            {
                r = Double.MinValue;
            }
            double t = l - r;
            if (t > 0.0)
                return 1;
            else if (t < 0.0)
                return -1;
            return 0;
        }
    }
}

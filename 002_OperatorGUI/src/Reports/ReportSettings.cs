/*
 * Holds a report screen's choices as settable values with no logic: a date range, a time range,
 * and the selected website, report, sort and order, each kept both as an item object and as an
 * integer index.
 */
using System;

namespace FenvaLio.SightMax.OperatorGUIv3.Reports
{
    public class ReportSettings
    {
        /// <summary>
        /// Dates and times are separate DateTime values. Nothing here combines them or checks that
        /// the minimum comes before the maximum, and unset ones stay DateTime.MinValue.
        /// </summary>
        private DateTime m_minDate;
        private DateTime m_maxDate;
        private DateTime m_minTime;
        private DateTime m_maxTime;

        /// <summary>
        /// Each selection has an object and an index that are set independently. Nothing keeps the
        /// two in step, and an unset index is 0.
        /// </summary>
        private object websiteItem;
        private int websiteIndex;
        private int reportindex;
        private object reportItem;
        private int sortIndex;
        private object sortItem;
        private int orderindex;
        private object orderItem;

        /// <summary>
        /// Leaves every field at its default: null items, zero indices and DateTime.MinValue dates.
        /// </summary>
        public ReportSettings()
        {
        }

        public DateTime MinDate
        {
            get { return m_minDate; }
            set { m_minDate = value; }
        }

        public DateTime MaxDate
        {
            get { return m_maxDate; }
            set { m_maxDate = value; }
        }

        public DateTime MinTime
        {
            get { return m_minTime; }
            set { m_minTime = value; }
        }

        public DateTime MaxTime
        {
            get { return m_maxTime; }
            set { m_maxTime = value; }
        }

        public object WebsiteItem
        {
            get { return websiteItem; }
            set { websiteItem = value; }
        }

        public int WebsiteIndex
        {
            get { return websiteIndex; }
            set { websiteIndex = value; }
        }

        public int ReportIndex
        {
            get { return reportindex; }
            set{reportindex = value;}
        }

        public object ReportItem
        {
            get { return reportItem; }
            set { reportItem = value; }
        }

        public int SortIndex
        {
            get { return sortIndex; }
            set { sortIndex = value; }
        }

        public object SortItem
        {
            get { return sortItem; }
            set { sortItem = value; }
        }

        public int OrderIndex
        {
            get { return orderindex; }
            set { orderindex = value; }
        }

        public object OrderItem
        {
            get { return orderItem; }
            set { orderItem = value; }
        }
    
    }
}

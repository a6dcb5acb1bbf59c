/*
 * Website activity report data: a collection of per-website rows keyed by the integer website id,
 * and the row type itself. The collection forwards its IDictionary members to a private
 * Dictionary, takes the key from WebsiteID in its row overloads, and holds a sort setting that it
 * copies into every row it contains. Each row takes the collection's current setting when built
 * and uses it in CompareTo to choose the field that orders rows. Sorting a list of rows therefore
 * ranks them by the column the collection has chosen.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Reports
{
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Reports")]
    public class WebsiteActivityReportSharedDataCollection : IDictionary<int, WebsiteActivityReportSharedData>
    {
        private System.Collections.Generic.Dictionary<int, WebsiteActivityReportSharedData> _inner = new System.Collections.Generic.Dictionary<int, WebsiteActivityReportSharedData>();
        /// <summary>
        /// Defaults to WebsiteName, which is also the field CompareTo falls back to.
        /// </summary>
        private WebsiteReportSortingParameters m_SortingParameter;

        public WebsiteActivityReportSharedDataCollection()
        {
            m_SortingParameter = WebsiteReportSortingParameters.WebsiteName;
        }

        public void Add(WebsiteActivityReportSharedData websiteReportData)
        {
            if (websiteReportData == null)
            {
                throw new ArgumentNullException("websiteReportData", "websiteReportData must be a valid instance of WebsiteActivityReportSharedData");
            }
            // Adding by row keys it by WebsiteID; a duplicate id makes Dictionary.Add throw
            // ArgumentException.
            Add(websiteReportData.WebsiteID, websiteReportData);
        }

        public bool ContainsValue(WebsiteActivityReportSharedData websiteReportData)
        {
            if (websiteReportData == null)
            {
                throw new ArgumentNullException("websiteReportData", "websiteReportData must be a valid instance of WebsiteActivityReportSharedData");
            }
            // Checks only the id, not object identity or field values.
            return Contains(websiteReportData.WebsiteID);
        }

        public bool Contains(int websiteID)
        {
            return ContainsKey(websiteID);
        }

        public void Remove(WebsiteActivityReportSharedData websiteReportData)
        {
            if (websiteReportData == null)
            {
                throw new ArgumentNullException("websiteReportData", "websiteReportData must be a valid instance of WebsiteActivityReportSharedData");
            }
            // The bool from the keyed Remove is discarded, so removing a row that is not present
            // does nothing.
            Remove(websiteReportData.WebsiteID);
        }

        #region IDictionary<int,WebsiteActivityReportSharedData> Members

        public WebsiteActivityReportSharedData this[int websiteID]
        {
            get
            {
                // Reading a missing id throws KeyNotFoundException.
                return _inner[websiteID];
            }
            set
            {
                // The setter adds or replaces and skips the null check the row overloads make.
                _inner[websiteID] = value;
            }
        }

        public WebsiteReportSortingParameters SortingParameter
        {
            get
            {
                return m_SortingParameter;
            }
            set
            {
                // Rows present now are updated; rows added later keep the value they copied from
                // SortingParameter when they were constructed.
                m_SortingParameter = value; foreach (var row in _inner.Values) row.SortParameter = value;
            }
        }

        public void Add(int key, WebsiteActivityReportSharedData value)
        {
            _inner.Add(key, value);
        }

        public bool ContainsKey(int key)
        {
            return _inner.ContainsKey(key);
        }

        public System.Collections.Generic.ICollection<int> Keys
        {
            get
            {
                return _inner.Keys;
            }
        }

        public bool Remove(int key)
        {
            return _inner.Remove(key);
        }

        public bool TryGetValue(int key, out WebsiteActivityReportSharedData value)
        {
            return _inner.TryGetValue(key, out value);
        }

        public System.Collections.Generic.ICollection<WebsiteActivityReportSharedData> Values
        {
            get
            {
                return _inner.Values;
            }
        }

        #endregion

        #region ICollection<KeyValuePair<int,WebsiteActivityReportSharedData>> Members

        public void Add(System.Collections.Generic.KeyValuePair<int, WebsiteActivityReportSharedData> item)
        {
            _inner.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            _inner.Clear();
        }

        public bool Contains(System.Collections.Generic.KeyValuePair<int, WebsiteActivityReportSharedData> item)
        {
            // Needs both the key and an equal value to return true.
            return ((ICollection<KeyValuePair<int, WebsiteActivityReportSharedData>>)_inner).Contains(item);
        }

        public void CopyTo(System.Collections.Generic.KeyValuePair<int, WebsiteActivityReportSharedData>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<int, WebsiteActivityReportSharedData>>)_inner).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _inner.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(System.Collections.Generic.KeyValuePair<int, WebsiteActivityReportSharedData> item)
        {
            return ((ICollection<KeyValuePair<int, WebsiteActivityReportSharedData>>)_inner).Remove(item);
        }

        #endregion

        #region IEnumerable<KeyValuePair<int,WebsiteActivityReportSharedData>> Members

        public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, WebsiteActivityReportSharedData>> GetEnumerator()
        {
            // Enumeration follows Dictionary order, which is unrelated to SortingParameter.
            return (System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, WebsiteActivityReportSharedData>>)_inner.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}

namespace FenvaLio.SightMax.Reports
{
    /// <summary>
    /// Summary statistics for one website: the data of a row of the website activity report.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Reports")]
    public class WebsiteActivityReportSharedData : IComparable<WebsiteActivityReportSharedData>, IExtensibleDataObject
    {
        public WebsiteActivityReportSharedData(int websiteID, string websiteName,
            WebsiteActivityReportSharedDataCollection parent)
        {
            WebsiteID = websiteID;
            WebsiteName = websiteName;
            // Reads parent.SortingParameter, so parent must not be null; the constructor does not
            // add the row to the parent, so the caller must do that.
            SortParameter = parent.SortingParameter;
        }

        /// <summary>
        /// The internal setter is what the collection's SortingParameter setter uses to keep rows
        /// in step.
        /// </summary>
        [DataMember]
        public WebsiteReportSortingParameters SortParameter { get; internal set; }

        /// <summary>
        /// Set only by the constructor; the collection also uses it as the row's key.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int WebsiteID { get; private set; }

        [DataMember(IsRequired = true)]
        public string WebsiteName { get; set; }

        [DataMember(IsRequired = true)]
        public int TotalVisitors { get; set; }

        [DataMember(IsRequired = true)]
        public double AvgVisitorsPerDay { get; set; }

        [DataMember(IsRequired = true)]
        public int OfflineClicks { get; set; }

        [DataMember(IsRequired = true)]
        public int PreChatSurveys { get; set; }

        [DataMember(IsRequired = true)]
        public int SkippedSurveys { get; set; }

        [DataMember(IsRequired = true)]
        public int Chats { get; set; }

        /// <summary>
        /// Compared as a TimeSpan, so longer waits sort later.
        /// </summary>
        [DataMember(IsRequired = true)]
        public TimeSpan AvgWaitTimeForChats { get; set; }

        public int CompareTo(WebsiteActivityReportSharedData other)
        {
            // Orders rows ascending by the field this row's SortParameter names: with
            // TotalVisitors, 10 against 25 gives a negative result, so this row sorts first. Only
            // this row's setting is read, so both rows should share one; other must not be null.
            switch (SortParameter)
            {
                case WebsiteReportSortingParameters.TotalVisitors:
                    return TotalVisitors.CompareTo(other.TotalVisitors);
                case WebsiteReportSortingParameters.AvgVisitorsPerDay:
                    return AvgVisitorsPerDay.CompareTo(other.AvgVisitorsPerDay);
                case WebsiteReportSortingParameters.OfflineClicks:
                    return OfflineClicks.CompareTo(other.OfflineClicks);
                case WebsiteReportSortingParameters.PreChatSurveys:
                    return PreChatSurveys.CompareTo(other.PreChatSurveys);
                case WebsiteReportSortingParameters.SkippedSurveys:
                    return SkippedSurveys.CompareTo(other.SkippedSurveys);
                case WebsiteReportSortingParameters.Chats:
                    return Chats.CompareTo(other.Chats);
                case WebsiteReportSortingParameters.AvgWaitTimeForChats:
                    return AvgWaitTimeForChats.CompareTo(other.AvgWaitTimeForChats);
            }
            // WebsiteName and any value the switch does not list end here; string.Compare is
            // culture-sensitive and puts a null name before any text.
            return string.Compare(WebsiteName, other.WebsiteName);
        }

        /// <summary>
        /// Keeps unknown contract members across a round trip.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}

/*
 * Dictionary of visitor activity rows keyed by the visitor's database id as a string; it wraps a
 * private Dictionary and forwards the IDictionary members to it. The overloads that take a row
 * work out the key themselves, so a row added that way is always stored under its own id. The
 * collection also holds a sort setting and pushes it into every row it contains, so the rows share
 * one sort field. Only the entries take part in the collection data contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Reports
{
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Reports")]
    public class VisitorActivityReportSharedDataCollection : IDictionary<string, VisitorActivityReportSharedData>
    {
        private System.Collections.Generic.Dictionary<string, VisitorActivityReportSharedData> _inner = new System.Collections.Generic.Dictionary<string, VisitorActivityReportSharedData>();
        /// <summary>
        /// Starts as HostName; only the SortingParameter setter changes it.
        /// </summary>
        private VisitorReportSortingParameters m_SortingParameter;

        public VisitorActivityReportSharedDataCollection()
        {
            m_SortingParameter = VisitorReportSortingParameters.HostName;
        }

        public void Add(VisitorActivityReportSharedData visitorReportData)
        {
            if (visitorReportData == null)
            {
                throw new ArgumentNullException("visitorReportData", "visitorReportData must be a valid instance of an VisitorActivityReportSharedData");
            }
            // The key is the id's ToString, so id 42 is stored under "42"; a second row with the
            // same id makes Dictionary.Add throw ArgumentException.
            var key = visitorReportData.VisitorDatabaseID.ToString();
            Add(key, visitorReportData);
        }

        public bool ContainsValue(VisitorActivityReportSharedData visitorReportData)
        {
            if (visitorReportData == null)
            {
                throw new ArgumentNullException("visitorReportData", "visitorReportData must be a valid instance of an VisitorActivityReportSharedData");
            }
            // Matches by id only, so a different object with the same id counts as present.
            var key=visitorReportData.VisitorDatabaseID.ToString();
            return Contains(key);
        }

        public bool Contains(string key)
        {
            return ContainsKey(key);
        }

        public void Remove(VisitorActivityReportSharedData visitorReportData)
        {
            if (visitorReportData == null)
            {
                throw new ArgumentNullException("visitorReportData", "visitorReportData must be a valid instance of an VisitorActivityReportSharedData");
            }
            // Removes whatever row is stored under this id; the bool from the keyed Remove is
            // dropped, so a missing id passes silently.
            var key = visitorReportData.VisitorDatabaseID.ToString();
            Remove(key);
        }

        #region IDictionary<string,VisitorActivityReportSharedData> Members

        public VisitorActivityReportSharedData this[string key]
        {
            get
            {
                // Reading a missing key throws KeyNotFoundException.
                return _inner[key];
            }
            set
            {
                // Assigning adds the key or replaces its row, without the null check the row
                // overloads make.
                _inner[key] = value;
            }
        }

        public VisitorReportSortingParameters SortingParameter { 
            get
            {
                return m_SortingParameter;
            }
            set
            {
                // Rows already present get the new value; a row added afterwards keeps whatever
                // SortParameter it had.
                m_SortingParameter = value; foreach (var row in _inner.Values) row.SortParameter = value;
            }
        }

        public void Add(string key, VisitorActivityReportSharedData value)
        {
            _inner.Add(key, value);
        }

        public bool ContainsKey(string key)
        {
            return _inner.ContainsKey(key);
        }

        public System.Collections.Generic.ICollection<string> Keys
        {
            get
            {
                return _inner.Keys;
            }
        }

        public bool Remove(string key)
        {
            return _inner.Remove(key);
        }

        public bool TryGetValue(string key, out VisitorActivityReportSharedData value)
        {
            return _inner.TryGetValue(key, out value);
        }

        public System.Collections.Generic.ICollection<VisitorActivityReportSharedData> Values
        {
            get
            {
                return _inner.Values;
            }
        }

        #endregion

        #region ICollection<KeyValuePair<string,VisitorActivityReportSharedData>> Members

        public void Add(System.Collections.Generic.KeyValuePair<string, VisitorActivityReportSharedData> item)
        {
            _inner.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            _inner.Clear();
        }

        public bool Contains(System.Collections.Generic.KeyValuePair<string, VisitorActivityReportSharedData> item)
        {
            // Unlike ContainsKey, this needs both the key and an equal value to return true.
            return ((ICollection<KeyValuePair<string, VisitorActivityReportSharedData>>)_inner).Contains(item);
        }

        public void CopyTo(System.Collections.Generic.KeyValuePair<string, VisitorActivityReportSharedData>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, VisitorActivityReportSharedData>>)_inner).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _inner.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(System.Collections.Generic.KeyValuePair<string, VisitorActivityReportSharedData> item)
        {
            return ((ICollection<KeyValuePair<string, VisitorActivityReportSharedData>>)_inner).Remove(item);
        }

        #endregion

        #region IEnumerable<KeyValuePair<string,VisitorActivityReportSharedData>> Members

        public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, VisitorActivityReportSharedData>> GetEnumerator()
        {
            // The Dictionary's struct enumerator is boxed to the interface here; order is the
            // Dictionary's and has nothing to do with the sort setting.
            return (System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, VisitorActivityReportSharedData>>)_inner.GetEnumerator();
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

/*
 * Holds operator activity report rows in a dictionary keyed by operator database ID, and keeps a
 * sort setting that it copies onto the rows. Add(row) takes the key from the row's
 * OperatorDataBaseID. The IDictionary Add overloads and the indexer setter use whatever key they
 * are given. Lookups through the indexer throw for a missing key.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Reports
{
	//---------------------------------------------------------------
	[CollectionDataContract(Namespace = "FenvaLio.SightMax.Reports")]
	public class OperatorActivityReportSharedDataCollection : IDictionary<int, OperatorActivityReportSharedData>
	{
		Dictionary<int, OperatorActivityReportSharedData> _inner = new Dictionary<int,OperatorActivityReportSharedData>();
		/// <summary>
		/// Starts as OperatorName. The rows receive this value only when SortingParameter is set.
		/// </summary>
		private OperatorReportSortingParameters m_SortingParameter = OperatorReportSortingParameters.OperatorName;

		public OperatorActivityReportSharedDataCollection()
		{
		}

		public void Add(OperatorActivityReportSharedData opReportData)
		{
            if (opReportData == null)
                throw new ArgumentNullException("opReportData", "opReportData must be a valid instance of an OperatorActivityReportSharedData");
            // Dictionary.Add throws ArgumentException when a row for the same operator is already
            // present.
            this.Add(opReportData.OperatorDataBaseID,opReportData);
		}

		public bool ContainsValue(OperatorActivityReportSharedData opReportData)
		{
            if (opReportData == null)
                throw new ArgumentNullException("opReportData", "opReportData must be a valid instance of an OperatorActivityReportSharedData");
            // Checks by operator ID only, not by object identity.
            return Contains(opReportData.OperatorDataBaseID);
		}

		public bool Contains(int operatorDataBaseID)
		{
			return this.ContainsKey(operatorDataBaseID);
		}

		public OperatorActivityReportSharedData this[int operatorDataBaseID]
		{
			get 
			{
                // A missing ID throws KeyNotFoundException here, unlike the canned response
                // collection's indexer, which returns null.
                return _inner[operatorDataBaseID];
			}
			set
			{
                // Adds or replaces the entry without checking that the key matches the row's
                // OperatorDataBaseID.
                _inner[operatorDataBaseID] = value;
			}
		}

        /// <summary>
        /// The setter stamps the new value onto every row present at that moment. Rows added
        /// afterwards keep whatever SortParameter they already had, so a uniform setting needs the
        /// setter to run after all rows are added.
        /// </summary>
        public OperatorReportSortingParameters SortingParameter { get { return m_SortingParameter; } set { m_SortingParameter = value; foreach (var row in _inner.Values) row.SortParameter = value; } }
		#region IDictionary<string,OperatorActivityReportSharedData> Members

        /// <summary>
        /// Nothing ties the key to value.OperatorDataBaseID.
        /// </summary>
        public void Add(int key, OperatorActivityReportSharedData value)
        {
            _inner.Add(key, value);
        }

        public bool ContainsKey(int key)
        {
            return _inner.ContainsKey(key);
        }

        public ICollection<int> Keys
        {
            get { return _inner.Keys; }
        }

        public ICollection<OperatorActivityReportSharedData> Values
        {
            get { return _inner.Values; }
        }

        public bool Remove(int key)
        {
            return _inner.Remove(key);
        }

        public bool TryGetValue(int key, out OperatorActivityReportSharedData value)
        {
            return _inner.TryGetValue(key, out value);
        }

        #endregion

        #region ICollection<KeyValuePair<string,OperatorActivityReportSharedData>> Members

        public void Add(KeyValuePair<int, OperatorActivityReportSharedData> item)
        {
            _inner.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            _inner.Clear();
        }

        public bool Contains(KeyValuePair<int, OperatorActivityReportSharedData> item)
        {
            // True only when both the key and the value match a stored pair.
            return ((ICollection<KeyValuePair<int, OperatorActivityReportSharedData>>)_inner).Contains(item);
        }

        public void CopyTo(KeyValuePair<int, OperatorActivityReportSharedData>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<int, OperatorActivityReportSharedData>>)_inner).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _inner.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyValuePair<int, OperatorActivityReportSharedData> item)
        {
            return ((ICollection<KeyValuePair<int, OperatorActivityReportSharedData>>)_inner).Remove(item);
        }

        #endregion

        #region IEnumerable<KeyValuePair<string,OperatorActivityReportSharedData>> Members

        /// <summary>
        /// Enumerates the live dictionary. Changing it mid-enumeration makes the enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<KeyValuePair<int, OperatorActivityReportSharedData>> GetEnumerator()
        {
            return _inner.GetEnumerator();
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

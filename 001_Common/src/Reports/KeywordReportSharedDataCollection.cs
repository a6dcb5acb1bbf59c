using System.Collections.Generic;
using System.Runtime.Serialization;
namespace FenvaLio.SightMax.Reports
{
	/// <summary>
	/// Collection of KeywordDetailsReportSharedData that contains sorted data.
	/// Notes:
	/// 1- The SharedData Objects are the server-side version of the smaller classes used by GUI; 
	/// in order to avoid adding large libraries to the GUI code they were optomized to do nothing but
	/// store the information without processing.
	/// 2- The SharedData classes were designed to be Serializable with the Remoting Serialization Mechanizm 
	/// that offers greater performance. 
	/// 3- Avoid adding constructors to SharedData Objects, because Remoting Serialization skips the constructors upon deserialization
	/// </summary> 
	[CollectionDataContract(Namespace = "FenvaLio.SightMax.Reports")]
	public class KeywordReportSharedDataCollection : IDictionary<int, KeywordDetailsReportSharedData>
	{
		/// <summary>
		/// The typed Add keys rows by ID. The IDictionary Add and the indexer take any key, so a
		/// key need not equal the row's ID.
		/// </summary>
		private Dictionary<int, KeywordDetailsReportSharedData> _inner = new Dictionary<int, KeywordDetailsReportSharedData>();

		/// <summary>
		/// Initializes a new instance of the KeywordReportSharedDataCollection class.
		/// </summary>
		public KeywordReportSharedDataCollection()
		{
			// Keyword is the default sort until SortingParameter is set.
			m_SortingParameter = KeywordReportSortingParameters.Keyword;
		}

		#region Properties
		private KeywordReportSortingParameters m_SortingParameter;

		/// <summary>
		/// this Gets/Sets the key by which the collection is sorted.
		/// </summary>
		public KeywordReportSortingParameters SortingParameter
		{
			get { return m_SortingParameter; }
			// The setter pushes the value into rows present now. Rows added later keep their own
			// SortParameter until the setter runs again.
			set { m_SortingParameter = value; foreach (var row in _inner.Values) row.SortParameter = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// this Adds a KeywordDetailsReportSharedData object to the collection.
		/// </summary>
		/// <param name="keywordReportData">KeywordDetailsReportSharedData object to add.</param>
		public void Add(KeywordDetailsReportSharedData keywordReportData)
		{
			if (keywordReportData == null)
			{
				throw new System.ArgumentNullException("keywordReportData", "keywordReportData must be a valid instance of ReferrelDetailsReportSharedData");
			}

			// A duplicate ID throws ArgumentException from Dictionary.Add and leaves the existing
			// row in place.
			Add(keywordReportData.ID, keywordReportData);
		}

		/// <summary>
		///  This method wraps the Contains() method, and is complementary to the ContainsKey() method.
		/// </summary>
		/// <param name="keywordReportData">KeywordDetailsReportSharedData to locate in the report collection.</param>
		/// <returns>true  if the KeywordDetailsReportSharedData is found in the report;otherwise, false.</returns>
		public bool ContainsValue(KeywordDetailsReportSharedData keywordReportData)
		{
			if (keywordReportData == null)
			{
				throw new System.ArgumentNullException("keywordReportData", "keywordReportData must be a valid instance of ReferrelDetailsReportSharedData");
			}

			// Matches on ID only, so a different object with the same ID counts as contained.
			return Contains(keywordReportData.ID);
		}

		/// <summary>
		/// Determines whether the KeywordReportSharedDataCollection contains a specific element.
		/// This method wraps the ContainsKey() method, and is complementary to the ContainsValue().
		/// </summary>
		/// <param name="ID">The unique key of the keyword data.</param>
		/// <returns>
		///	true if the collection contains an element with the specified key;otherwise, false.
		///	</returns>
		public bool Contains(int ID)
		{
			return _inner.ContainsKey(ID);
		}

		/// <summary>
		/// This method wraps the Remove method, and is complementary to the Remove()method.
		/// </summary>
		/// <param name="keywordReportData">KeywordDetailsReportSharedData to remove from the report.</param>
		public void Remove(KeywordDetailsReportSharedData keywordReportData)
		{
			if (keywordReportData == null)
			{
				throw new System.ArgumentNullException("keywordReportData", "keywordReportData must be a valid instance of ReferrelDetailsReportSharedData");
			}

			// Removes whatever row is stored under this ID, even a different object. A missing key
			// is a silent no-op.
			Remove(keywordReportData.ID);
		}

		/// <summary>
		/// this Implements the IDictionary Indexer, for setting key/value pairs
		/// by using direct access to the collection.
		/// </summary>
		public KeywordDetailsReportSharedData this[int ID]
		{
			// An absent ID throws KeyNotFoundException. The setter adds or replaces without
			// checking value.ID and accepts null.
			get { return (KeywordDetailsReportSharedData)_inner[ID]; }
			set { _inner[ID] = value; }
		}

		#endregion
		#region IDictionary implementation


		public void Add(int key, KeywordDetailsReportSharedData value)
		{
			_inner.Add(key, value);
		}



		public bool ContainsKey(int key)
		{
			return _inner.ContainsKey(key);
		}

		/// <summary>
		/// Keys and Values are live views of the dictionary, not copies.
		/// </summary>
		public ICollection<int> Keys
		{
			get { return _inner.Keys; }
		}

		public bool Remove(int key)
		{
			return _inner.Remove(key);
		}

		public bool TryGetValue(int key, out KeywordDetailsReportSharedData value)
		{
			return _inner.TryGetValue(key, out value);
		}

		public ICollection<KeywordDetailsReportSharedData> Values
		{
			get { return _inner.Values; }
		}

		public void Add(KeyValuePair<int, KeywordDetailsReportSharedData> item)
		{
			
			_inner.Add(item.Key, item.Value);
		}
		
		public void Clear()
		{
			_inner.Clear();
		}

		public bool Contains(KeyValuePair<int, KeywordDetailsReportSharedData> item)
		{
			// Both key and value must match; the value is compared with the default equality
			// comparer.
			return ((ICollection<KeyValuePair<int, KeywordDetailsReportSharedData>>)_inner).Contains(item);
		}

		public void CopyTo(KeyValuePair<int, KeywordDetailsReportSharedData>[] array, int arrayIndex)
		{
			((ICollection<KeyValuePair<int, KeywordDetailsReportSharedData>>)_inner).CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return _inner.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(KeyValuePair<int, KeywordDetailsReportSharedData> item)
		{
			return ((ICollection<KeyValuePair<int, KeywordDetailsReportSharedData>>)_inner).Remove(item);
		}

		public IEnumerator<KeyValuePair<int, KeywordDetailsReportSharedData>> GetEnumerator()
		{
			// The cast only boxes the dictionary's struct enumerator; enumeration order is the
			// dictionary's, not SortingParameter's.
			return (IEnumerator<KeyValuePair<int, KeywordDetailsReportSharedData>>)_inner.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _inner.GetEnumerator();
		}

		#endregion
	}
}

using System.Collections.Generic;
using System.Runtime.Serialization;
namespace FenvaLio.SightMax.Reports
{
    /// <summary>
    /// Collection of ChatActivityReportSharedData that contains sorted data.
    /// Notes:
    /// 1- The SharedData Objects are the server-side version of the smaller classes used by GUI; 
    /// in order to avoid adding large libraries to the GUI code they were optomized to do nothing but
    /// store the information without processing.
    /// 2- The SharedData classes were designed to be Serializable with the Remoting Serialization Mechanizm 
    /// that offers greater performance. 
    /// 3- Avoid adding constructors to SharedData Objects, because Remoting Serialization skips the constructors upon deserialization
    /// </summary> 
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Reports")]
    public class ChatActivityReportSharedDataCollection : IDictionary<int, ChatActivityReportSharedData>
    {
        /// <summary>
        /// The typed Add keys rows by ChatID. The IDictionary Add and the indexer take any key, so
        /// a key need not equal the row's ChatID.
        /// </summary>
        private Dictionary<int, ChatActivityReportSharedData> _inner = new Dictionary<int, ChatActivityReportSharedData>();

        /// <summary>
        /// Initializes a new instance of the ChatActivityReportSharedDataCollection class.
        /// </summary>
        public ChatActivityReportSharedDataCollection()
        {
            // ChatName is the default sort until SortingParameter is set.
            m_SortingParameter = ChatReportSortingParameters.ChatName;
        }

        #region Properties
        private ChatReportSortingParameters m_SortingParameter;

        /// <summary>
        /// this Gets/Sets the key by which the collection is sorted.
        /// </summary>
        public ChatReportSortingParameters SortingParameter
        {
            get { return m_SortingParameter; }
            // The setter pushes the value into rows present now. Rows added later keep their own
            // SortParameter until the setter runs again.
            set { m_SortingParameter = value; foreach (var row in _inner.Values) row.SortParameter = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// this Adds a ChatActivityReportSharedData object to the collection.
        /// </summary>
        /// <param name="chatReportData">ChatActivityReportSharedData object to add.</param>
        public void Add(ChatActivityReportSharedData chatReportData)
        {
            if (chatReportData == null)
            {
                throw new System.ArgumentNullException("chatReportData", "chatReportData must be a valid instance of ChatActivityReportSharedData");
            }

            // A duplicate ChatID throws ArgumentException from Dictionary.Add and leaves the
            // existing row in place.
            Add(chatReportData.ChatID, chatReportData);
        }

        /// <summary>
        ///  This method wraps the Contains() method, and is complementary to the ContainsKey() method.
        /// </summary>
        /// <param name="chatReportData">ChatActivityReportSharedData to locate in the report collection.</param>
        /// <returns>true  if the ChatActivityReportSharedData is found in the report;otherwise, false.</returns>
        public bool ContainsValue(ChatActivityReportSharedData chatReportData)
        {
            if (chatReportData == null)
            {
                throw new System.ArgumentNullException("chatReportData", "chatReportData must be a valid instance of ChatActivityReportSharedData");
            }

            // Matches on ChatID only, so a different object with the same ChatID counts as
            // contained.
            return Contains(chatReportData.ChatID);
        }

        /// <summary>
        /// Determines whether the ChatActivityReportSharedDataCollection contains a specific element.
        /// This method wraps the ContainsKey() method, and is complementary to the ContainsValue().
        /// </summary>
        /// <param name="chatID">The unique key of the chat, which is the chatID./// </param>
        /// <returns>
        ///	true if the collection contains an element with the specified key;otherwise, false.
        ///	</returns>
        public bool Contains(int chatID)
        {
            return _inner.ContainsKey(chatID);
        }

        /// <summary>
        /// This method wraps the Remove method, and is complementary to the Remove()method.
        /// </summary>
        /// <param name="chatReportData">ChatActivityReportSharedData to remove from the report.</param>
        public void Remove(ChatActivityReportSharedData chatReportData)
        {
            if (chatReportData == null)
            {
                throw new System.ArgumentNullException("chatReportData", "chatReportData must be a valid instance of ChatActivityReportSharedData");
            }

            // Removes whatever row is stored under this ChatID, even a different object. A missing
            // key is a silent no-op.
            Remove(chatReportData.ChatID);
        }

        /// <summary>
        /// this Implements the IDictionary Indexer, for setting key/value pairs
        /// by using direct access to the collection.
        /// </summary>
        public ChatActivityReportSharedData this[int chatID]
        {
            get
            {
                // An absent chatID throws KeyNotFoundException. The setter adds or replaces
                // without checking value.ChatID and accepts null.
                return (ChatActivityReportSharedData)_inner[chatID];
            }
            set
            {
                _inner[chatID] = value;
            }
        }

        #endregion
        #region IDictionary implementation


        public void Add(int key, ChatActivityReportSharedData value)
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

        public bool TryGetValue(int key, out ChatActivityReportSharedData value)
        {
            return _inner.TryGetValue(key, out value);
        }

        public ICollection<ChatActivityReportSharedData> Values
        {
            get { return _inner.Values; }
        }

        public void Add(KeyValuePair<int, ChatActivityReportSharedData> item)
        {
            _inner.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            _inner.Clear();
        }

        public bool Contains(KeyValuePair<int, ChatActivityReportSharedData> item)
        {
            // Both key and value must match; the value is compared with the default equality
            // comparer.
            return ((ICollection<KeyValuePair<int, ChatActivityReportSharedData>>)_inner).Contains(item);
        }

        public void CopyTo(KeyValuePair<int, ChatActivityReportSharedData>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<int, ChatActivityReportSharedData>>)_inner).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _inner.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyValuePair<int, ChatActivityReportSharedData> item)
        {
            return ((ICollection<KeyValuePair<int, ChatActivityReportSharedData>>)_inner).Remove(item);
        }

        public IEnumerator<KeyValuePair<int, ChatActivityReportSharedData>> GetEnumerator()
        {
            // The cast only boxes the dictionary's struct enumerator; enumeration order is the
            // dictionary's, not SortingParameter's.
            return (IEnumerator<KeyValuePair<int, ChatActivityReportSharedData>>)_inner.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _inner.GetEnumerator();
        }

        #endregion
    }
}

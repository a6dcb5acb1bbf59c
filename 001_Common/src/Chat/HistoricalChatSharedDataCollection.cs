/*
 * Holds a list of HistoricalChatSharedData records and passes every IList operation straight to an
 * inner List. Alongside the records it carries three dictionaries that map integer ids to display
 * strings for operators, websites and call queues. Because the type is a collection data contract,
 * the data contract serializer writes only the list items, and these dictionaries are not part of
 * that contract. Unlike the spooled operator queue, duplicates are allowed and records keep their
 * insertion order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat
{
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat")]
    public class HistoricalChatSharedDataCollection : IList<HistoricalChatSharedData>
    {
        /// <summary>
        /// This map and the two below hold only text keyed by id. A record refers to an operator,
        /// website or call queue by id, and callers look the display name up here.
        /// </summary>
        private Dictionary<int, string> _callQueues;
        // Since I can't pass custom objects around, easily just display strings...
        private Dictionary<int, string> _operators;
        private Dictionary<int, string> _websites;

        /// <summary>
        /// The backing list accepts duplicate and null records.
        /// </summary>
        private List<HistoricalChatSharedData> _innerList;

        /// <summary>
        /// All four containers start empty and non-null. The dictionary setters can later replace
        /// them, including with null.
        /// </summary>
        public HistoricalChatSharedDataCollection()
        {
            _innerList = new List<HistoricalChatSharedData>();
            _operators = new Dictionary<int, string>();
            _websites = new Dictionary<int, string>();
            _callQueues = new Dictionary<int, string>();
        }

        /// <summary>
        /// The getter hands out the live dictionary, so changes made through it change this
        /// collection's own copy.
        /// </summary>
        public Dictionary<int, string> Operators
        {
            get { return _operators; }
            set { _operators = value; }
        }

        public Dictionary<int, string> Websites
        {
            get { return _websites; }
            set { _websites = value; }
        }

        public Dictionary<int, string> CallQueues
        {
            get { return _callQueues; }
            set { _callQueues = value; }
        }

        #region IList<HistoricalChatSharedData> Members

        public int IndexOf(HistoricalChatSharedData item)
        {
            return _innerList.IndexOf(item);
        }

        /// <summary>
        /// List&lt;T&gt;.Insert accepts an index from 0 to Count. An index equal to Count appends,
        /// and anything outside that range throws ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, HistoricalChatSharedData item)
        {
            _innerList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _innerList.RemoveAt(index);
        }

        /// <summary>
        /// An index outside 0 to Count-1 throws ArgumentOutOfRangeException for both get and set.
        /// </summary>
        public HistoricalChatSharedData this[int index]
        {
            get { return _innerList[index]; }
            set { _innerList[index] = value; }
        }

        #endregion

        #region ICollection<HistoricalChatSharedData> Members

        public void Add(HistoricalChatSharedData item)
        {
            _innerList.Add(item);
        }

        public void Clear()
        {
            _innerList.Clear();
        }

        public bool Contains(HistoricalChatSharedData item)
        {
            return _innerList.Contains(item);
        }

        public void CopyTo(HistoricalChatSharedData[] array, int arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _innerList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes only the first record that is equal under default equality, and returns false
        /// when there is none.
        /// </summary>
        public bool Remove(HistoricalChatSharedData item)
        {
            return _innerList.Remove(item);
        }

        #endregion

        #region IEnumerable<HistoricalChatSharedData> Members

        public IEnumerator<HistoricalChatSharedData> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        #endregion
    }
}

/*
 * Keeps GuiChatRequest objects indexed by their integer chat request ID in a private Hashtable and
 * exposes them through the non-generic IDictionary interface. The explicit IDictionary members
 * check or cast the object key to int and forward to the typed internal members, which call the
 * Hashtable. Keys, Values, enumeration, Count, CopyTo and the synchronization properties pass
 * straight through. Entries can be added, removed or cleared, but the indexer cannot replace them.
 */
using System;
using System.Collections;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
    /// <summary>
    /// Collection of GuiChatRequests
    /// </summary>
    internal class GuiChatRequestCollection : IDictionary
    {
        #region Private members
        /// <summary>
        /// Maps boxed int IDs to GuiChatRequest values, and every member reads or writes only this
        /// table.
        /// </summary>
        private readonly Hashtable _innerHashtable;

        #endregion

        /// <summary>
        /// Create a GuiChatRequestCollection object
        /// </summary>
        internal GuiChatRequestCollection()
        {
            _innerHashtable = new Hashtable();
        }

        #region Hashtable

        //Properties
        public bool IsReadOnly
        {
            get
            {
                return _innerHashtable.IsReadOnly;
            }
        }

        //Methods
        public IDictionaryEnumerator GetEnumerator() { return _innerHashtable.GetEnumerator(); }

        object IDictionary.this[object key]
        {
            get
            {
                if (!(key is int)) throw new ArgumentException("Key must of type Int32", "key");
                return this[(int) key];
            }

            // Writes through the indexer are rejected, so entries change only through Add, Remove
            // and Clear.
            set
            {
                throw new NotSupportedException();
            }
        }

        internal GuiChatRequest this[int chatRequestID]
        {
            get
            {
                // Hashtable returns null for a missing key, so an unknown ID yields null rather
                // than throwing.
                return (GuiChatRequest)_innerHashtable[chatRequestID];
            }
        }

        void IDictionary.Remove(object key)
        {
            if (!(key is int)) throw new ArgumentException("Key must of type System.Int32", "key");
            Remove((int) key);
        }

        internal void Remove(int chatRequestID)
        {
            // Removing an ID that is not present leaves the table unchanged and raises no error.
            _innerHashtable.Remove(chatRequestID);
        }


        bool IDictionary.Contains(object key)
        {
            if (!(key is int)) throw new ArgumentException("Key must of type System.Int32", "key");
            return Contains((int) key);
        }
        internal bool Contains(int chatRequestID)
        {
            return _innerHashtable.Contains(chatRequestID);
        }

        public void Clear()
        {
            _innerHashtable.Clear();
        }

        //Properties
        public ICollection Values
        {
            get
            {
                return _innerHashtable.Values;
            }
        }

        //Methods
        void IDictionary.Add(object key, object value)
        {
            // A key that is not an int fails here with InvalidCastException from the cast rather
            // than ArgumentException, and a null value passes the cast and is then rejected by
            // Add.
            Add((int)key, (GuiChatRequest)value);
        }

        internal void Add(int chatRequestID, GuiChatRequest chatRequest)
        {
            if (chatRequest == null) throw new ArgumentNullException("chatRequest");
            // Hashtable.Add throws ArgumentException for an ID that is already present, so adding
            // ID 5 twice fails on the second call.
            _innerHashtable.Add(chatRequestID, chatRequest);
        }

        public ICollection Keys
        {
            get
            {
                return _innerHashtable.Keys;
            }
        }

        public bool IsFixedSize
        {
            get
            {
                return _innerHashtable.IsFixedSize;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                // A Hashtable created with new reports false here, so callers that share the
                // collection across threads lock on SyncRoot themselves.
                return _innerHashtable.IsSynchronized;
            }
        }

        public int Count
        {
            get
            {
                return _innerHashtable.Count;
            }
        }

        public void CopyTo(Array array, int index)
        {
            // Copies DictionaryEntry pairs, not bare GuiChatRequest values.
            _innerHashtable.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get
            {
                return _innerHashtable.SyncRoot;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() { return _innerHashtable.GetEnumerator(); }

        #endregion
    }
}

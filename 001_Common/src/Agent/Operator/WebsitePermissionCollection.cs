/*
 * Holds WebsitePermission entries keyed by an int and passes every dictionary and collection
 * operation through to a private Dictionary created in the constructor. It differs from a plain
 * Dictionary in a few places: the indexer returns null for a missing key, and the pair-based
 * Contains and Remove look only at the key. It is marked for both data contract and binary
 * serialization so it can travel as a collection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Operator
{
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    [Serializable]
    public class WebsitePermissionCollection : IDictionary<int, WebsitePermission>
    {
        /// <summary>
        /// Only assigned in the constructor, so Keys and Values hand out live views of this same
        /// dictionary.
        /// </summary>
        private Dictionary<int, WebsitePermission> innerDictionary;
        public WebsitePermissionCollection()
        {
            innerDictionary = new Dictionary<int, WebsitePermission>();
        }

        #region IDictionary<int,WebsitePermission> Members

        /// <summary>
        /// Throws ArgumentException if the key is already present; use the indexer setter to
        /// replace an entry instead.
        /// </summary>
        public void Add(int key, WebsitePermission value)
        {
            innerDictionary.Add(key, value);
        }

        public bool ContainsKey(int key)
        {
            return innerDictionary.ContainsKey(key);
        }

        public ICollection<int> Keys
        {
            get
            {
                return innerDictionary.Keys;
            }
        }

        public bool Remove(int key)
        {
            return innerDictionary.Remove(key);                    
        }

        public bool TryGetValue(int key, out WebsitePermission value)
        {
            return innerDictionary.TryGetValue(key, out value);
        }

        public ICollection<WebsitePermission> Values
        {
            get
            {
                return innerDictionary.Values;
            }
        }

        public WebsitePermission this[int key]
        {
            get
            {
                // A missing key yields null rather than KeyNotFoundException, so callers must
                // check for null; for example, this[7] on an empty collection returns null.
                if (innerDictionary.ContainsKey(key))
                {
                    return innerDictionary[key];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Adds the key if it is absent, or overwrites the existing permission.
                innerDictionary[key] = value;
            }
        }

        #endregion

        #region ICollection<KeyValuePair<int,WebsitePermission>> Members

        public void Add(KeyValuePair<int, WebsitePermission> item)
        {
            innerDictionary.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            innerDictionary.Clear();
        }

        /// <summary>
        /// Matches on the key only, so a pair whose key is present but whose value differs still
        /// returns true.
        /// </summary>
        public bool Contains(KeyValuePair<int, WebsitePermission> item)
        {
            return innerDictionary.ContainsKey(item.Key);
        }

        public bool Contains(int databaseID)
        {
            return innerDictionary.ContainsKey(databaseID);
        }

        /// <summary>
        /// Dictionary implements CopyTo only explicitly, which is why the cast to the collection
        /// interface is needed.
        /// </summary>
        public void CopyTo(KeyValuePair<int, WebsitePermission>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<int, WebsitePermission>>)innerDictionary).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return innerDictionary.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes by key alone, whatever value the given pair carries.
        /// </summary>
        public bool Remove(KeyValuePair<int, WebsitePermission> item)
        {
            return innerDictionary.Remove(item.Key);
        }

        #endregion

        #region IEnumerable<KeyValuePair<int,WebsitePermission>> Members

        public IEnumerator<KeyValuePair<int, WebsitePermission>> GetEnumerator()
        {
            return innerDictionary.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return innerDictionary.GetEnumerator();
        }

        #endregion
    }

}

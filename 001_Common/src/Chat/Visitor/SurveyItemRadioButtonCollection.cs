/*
 * Wraps a List of SurveyItemRadioButton so a survey's radio-button items can be serialized as a
 * data-contract collection in a fixed order. Indexing, IndexOf, Insert, RemoveAt, Add, Remove,
 * Contains, CopyTo and enumeration pass straight to the inner List. Positions, duplicates, null
 * items and out-of-range errors therefore behave exactly as they do for List<T>.
 */
using System;
using System.Collections.Generic;

namespace FenvaLio.SightMax.Chat.Visitor
{
    /// <summary>
    /// This object represents a collection of SurveyItemRadioButton objects.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [Serializable]
    public class SurveyItemRadioButtonCollection : IList<SurveyItemRadioButton>
    {
        #region Member Variables
        /// <summary>
        /// Order here is the order of adds and inserts. IndexOf and the indexer both refer to these
        /// positions.
        /// </summary>
        private List<SurveyItemRadioButton> _innerList;
        #endregion

        public SurveyItemRadioButtonCollection()
        {
            _innerList = new List<SurveyItemRadioButton>();
        }

        #region IList<SurveyItemRadioButton> Members

        public int IndexOf(SurveyItemRadioButton item)
        {
            return _innerList.IndexOf(item);
        }

        /// <summary>
        /// Inserting at index Count appends to the end. A negative index or one above Count throws
        /// ArgumentOutOfRangeException from List&lt;T&gt;.
        /// </summary>
        public void Insert(int index, SurveyItemRadioButton item)
        {
            _innerList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _innerList.RemoveAt(index);
        }

        public SurveyItemRadioButton this[int index]
        {
            get
            {
                return _innerList[index];
            }
            set
            {
                _innerList[index] = value;
            }
        }
        #endregion

        #region ICollection<SurveyItemRadioButton> Members

        public void Add(SurveyItemRadioButton item)
        {
            _innerList.Add(item);
        }

        public void Clear()
        {
            _innerList.Clear();
        }

        public bool Contains(SurveyItemRadioButton item)
        {
            return _innerList.Contains(item);
        }

        public void CopyTo(SurveyItemRadioButton[] array, int arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _innerList.Count; }
        }

        public bool IsReadOnly
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Removes only the first equal item and returns false when none matches.
        /// </summary>
        public bool Remove(SurveyItemRadioButton item)
        {
            return _innerList.Remove(item);
        }

        /// <summary>
        /// List&lt;T&gt;'s enumerator throws InvalidOperationException if the list is changed
        /// during enumeration.
        /// </summary>
        public IEnumerator<SurveyItemRadioButton> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        #endregion
    }
}

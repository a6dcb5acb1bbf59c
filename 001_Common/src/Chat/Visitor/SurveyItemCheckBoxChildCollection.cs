/*
 * Holds the checkboxes of one checkbox group in a List whose order is their display order.
 * SurveyItemGroupCheckBox.MoveUp and MoveDown rearrange that order, and its Delete scans it. Every
 * member forwards straight to the List with no null or duplicate checks, so the same checkbox can
 * appear twice.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Visitor
{
    /// <summary>
    /// This class is used by SurveyItemCheckBoxGroup, contains
    /// the collection for the checkboxes that belong in that group.
    /// </summary>
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [Serializable]
    public class SurveyItemCheckBoxChildCollection : IList<SurveyItemGroupCheckBox>
    {
        List<SurveyItemGroupCheckBox> _innerList;

        public SurveyItemCheckBoxChildCollection()
		{
            _innerList = new List<SurveyItemGroupCheckBox>();
		}

        #region IList<SurveyItem> Members

        /// <summary>
        /// Uses the element's Equals and returns -1 when the item is absent.
        /// </summary>
        public int IndexOf(SurveyItemGroupCheckBox item)
        {
            return _innerList.IndexOf(item);
        }

        /// <summary>
        /// The index may equal Count, which appends. Any larger index makes List throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, SurveyItemGroupCheckBox item)
        {
            _innerList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _innerList.RemoveAt(index);
        }

        public SurveyItemGroupCheckBox this[int index]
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

        #region ICollection<SurveyItem> Members

        public void Add(SurveyItemGroupCheckBox item)
        {
            _innerList.Add(item);
        }

        public void Clear()
        {
            _innerList.Clear();
        }

        public bool Contains(SurveyItemGroupCheckBox item)
        {
            return _innerList.Contains(item);
        }

        public void CopyTo(SurveyItemGroupCheckBox[] array, int arrayIndex)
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
        /// Removes only the first match and returns false when there is none.
        /// </summary>
        public bool Remove(SurveyItemGroupCheckBox item)
        {
            return _innerList.Remove(item);
        }
        #endregion

        #region IEnumerable<SurveyItem> Members

        /// <summary>
        /// Enumerates the live list. Changing the list inside a foreach makes the enumerator throw,
        /// which is why SurveyItemGroupCheckBox.Delete stops right after removing an item.
        /// </summary>
        public IEnumerator<SurveyItemGroupCheckBox> GetEnumerator()
        {
            return _innerList.GetEnumerator();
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

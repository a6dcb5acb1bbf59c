/*
 * Holds survey items in order as a serializable list, passing each list operation straight to an
 * inner List without adding checks. The attributes let the data-contract serializer write and read
 * it as a plain collection whose elements may be any of the listed survey item subtypes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Visitor
{
    /// <summary>
    /// The serializer accepts only the SurveyItemBase subtypes declared here; an item of any other
    /// derived type fails to serialize until it is listed.
    /// </summary>
    [KnownType(typeof(SurveyItemTextBox))]
    [KnownType(typeof(SurveyItemTextArea))]
    [KnownType(typeof(SurveyItemGroupCheckBox))]
    [KnownType(typeof(SurveyItemIndividualCheckBox))]
    [KnownType(typeof(SurveyItemCheckBoxGroup))]
    [KnownType(typeof(SurveyItemCheckBoxChildCollection))]
    [KnownType(typeof(SurveyItemRadioButton))]
    [KnownType(typeof(SurveyItemRadioButtonGroup))]
    [KnownType(typeof(SurveyItemRadioButtonCollection))]
    [KnownType(typeof(SurveyItemVisitorName))]
    [KnownType(typeof(SurveyItemVisitorEmailAddress))]
    [KnownType(typeof(SurveyItemLabel))]
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [Serializable]
    public class SurveyItemCollection : IList<SurveyItemBase>
    {
        private List<SurveyItemBase> _innerList;

        public SurveyItemCollection() 
		{
			_innerList = new List<SurveyItemBase>();
		}

        #region IList<SurveyItemBase> Members

        /// <summary>
        /// IndexOf, Contains and Remove compare items by their default equality, which is reference
        /// equality unless the item types override Equals.
        /// </summary>
        public int IndexOf(SurveyItemBase item)
        {
            return _innerList.IndexOf(item);
        }

        /// <summary>
        /// Accepts an index from 0 to Count inclusive, where Count appends; anything else throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, SurveyItemBase item)
        {
            _innerList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _innerList.RemoveAt(index);
        }

        /// <summary>
        /// Valid indexes run from 0 to Count - 1; any other throws ArgumentOutOfRangeException.
        /// </summary>
        public SurveyItemBase this[int index]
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

        #region ICollection<SurveyItemBase> Members

        public void Add(SurveyItemBase item)
        {
            _innerList.Add(item);
        }

        public void Clear()
        {
            _innerList.Clear();
        }

        public bool Contains(SurveyItemBase item)
        {
            return _innerList.Contains(item);
        }

        public void CopyTo(SurveyItemBase[] array, int arrayIndex)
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
        /// Removes only the first equal item and returns false when none matched.
        /// </summary>
        public bool Remove(SurveyItemBase item)
        {
            return _innerList.Remove(item);
        }

        #endregion

        #region IEnumerable<SurveyItemBase> Members

        public IEnumerator<SurveyItemBase> GetEnumerator()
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

/*
 * Holds an account's canned responses in a dictionary keyed by each response's DatabaseID. It
 * answers ordering questions from ResponseSequence, where a lower sequence counts as higher up.
 * Every Add overload, the IDictionary ones included, goes through Add(CannedResponseSharedData),
 * which gives runtime items a fresh negative ID before storing them. The indexer setter stores
 * under the given key directly. The move checks, the adjacency test and the
 * Next...ResponseSequence properties scan all values on each call. The sorted arrays are built
 * fresh from a filtered copy of the values.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat
{
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat")]
    [Serializable]
    public class CannedResponseSharedDataCollection : IDictionary<int, CannedResponseSharedData>
    {
        #region Fields

        /// <summary>
        /// Set only by the int constructor and exposed as AccountID. It stays 0 when the
        /// parameterless constructor is used.
        /// </summary>
        private int _accountID;

        /// <summary>
        /// The key is the response's DatabaseID at the moment it was added. A later change to that
        /// DatabaseID does not move the entry.
        /// </summary>
        private Dictionary<int, CannedResponseSharedData> _inner = new Dictionary<int, CannedResponseSharedData>();

        #endregion

        #region Constructors

        public CannedResponseSharedDataCollection(int accountID)
        {
            _accountID = accountID;
        }
        public CannedResponseSharedDataCollection()
        {
        }

        #endregion

        #region operator[]

        /// <summary>
        /// True when both responses are stored and no other stored response has a sequence in the
        /// closed range between theirs. For sequences 1, 3 and 5, the responses at 1 and 3 are next
        /// to each other, but 1 and 5 are not, because 3 lies between them. The same instance
        /// twice, equal sequences, or an ID that is not in the collection all give false.
        /// </summary>
        public bool AreResponsesNextToEachOther(CannedResponseSharedData r1, CannedResponseSharedData r2)
        {
            CannedResponseSharedData upper, lower;
            if(r1 == r2
                || r1.ResponseSequence == r2.ResponseSequence
                || !_inner.ContainsKey(r1.DatabaseID)
                || !_inner.ContainsKey(r2.DatabaseID))
                return false;

            if(r1.ResponseSequence < r2.ResponseSequence)
            {
                upper = r1;
                lower = r2;
            }
            else
            {
                upper = r2;
                lower = r1;
            }

            foreach(CannedResponseSharedData response in _inner.Values)
            {
                // The two responses are skipped by reference. Another object that shares one of
                // their sequence numbers still counts as lying between them and makes the result
                // false.
                if(response == upper || response == lower)
                    continue;
                if(response.ResponseSequence <= lower.ResponseSequence && response.ResponseSequence >= upper.ResponseSequence)
                   return false;
            }
            return true;
        }
    
        public CannedResponseSharedData[] GetSequencedUrlCannedResponses()
        {
            return GetSequencedCannedResponses(true);
        }

        /// <summary>
        /// True when some other stored response has a smaller sequence. The membership check runs
        /// only when more than one entry is stored. With a single entry, a response outside the
        /// collection is still compared against that entry, and an empty collection gives false.
        /// </summary>
        public bool CanMoveUpInSequence(CannedResponseSharedData response)
        {
            if(_inner.Count > 1 && !_inner.ContainsKey(response.DatabaseID))
                return false;
            foreach(CannedResponseSharedData lowerResponse in _inner.Values)
            {
                if(lowerResponse == response)
                    continue;
                if(lowerResponse.ResponseSequence < response.ResponseSequence)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of CanMoveUpInSequence: true when some other stored response has a larger
        /// sequence.
        /// </summary>
        public bool CanMoveDownInSequence(CannedResponseSharedData response)
        {
            if(_inner.Count > 1 && !_inner.ContainsKey(response.DatabaseID))
                return false;
            foreach(CannedResponseSharedData upperResponse in _inner.Values)
            {
                if(upperResponse == response)
                    continue;
                if(upperResponse.ResponseSequence > response.ResponseSequence)
                    return true;
            }
            return false;
        }

        public CannedResponseSharedData[] GetSequencedCannedResponses()
        {
            return GetSequencedCannedResponses(false);
        }

        //
        // This assumes the response already has a valid id assigned or will not mind getting a new one.
        //
        public int Add(CannedResponseSharedData response)
        {
            if(response == null)
                throw new ArgumentNullException("response", "Op must be a valid instance of an CannedResponseSharedData");

            // Runtime items get the first unused ID counting down from -1. With -1 and -2 already
            // taken, the response becomes -3. The new ID is written onto the caller's object.
            if (response.IsRuntimeItem)
            {
                // We loop because we want to make sure the CR is never in the dictionary with a new ID.
                int lowestIDValue = -1;
                while (ContainsKey(lowestIDValue))
                {
                    lowestIDValue -= 1;
                }
                response.DatabaseID = lowestIDValue;
            }

            // Dictionary.Add throws ArgumentException when a non-runtime response's ID is already
            // stored, so a duplicate is refused rather than replacing the existing entry.
            _inner.Add(response.DatabaseID, response);
            return response.DatabaseID;
        }

        public bool Remove(CannedResponseSharedData response)
        {
            if(response == null)
                throw new ArgumentNullException("response", "Op must be a valid instance of an CannedResponseSharedData");
            // Removal is by ID, so a different object with the same DatabaseID is removed as well.
            return _inner.Remove(response.DatabaseID);
        }

        public bool Remove(int id)
        {
            return _inner.Remove(id);
        }

        public bool ContainsKey(int keyToFind)
        {
            return _inner.ContainsKey(keyToFind);
        }

        public bool ContainsValue(CannedResponseSharedData response)
        {
            if(response == null)
                throw new ArgumentNullException("response", "Op must be a valid instance of an CannedResponseSharedData");
            // Membership is tested by DatabaseID, not by object identity.
            return Contains(response.DatabaseID);
        }

        public bool Contains(int responseDataBaseID)
        {
            return ContainsKey(responseDataBaseID);
        }

        /// <summary>
        /// A linear scan that stops at the first match. String.Compare is culture-sensitive and
        /// treats two nulls as equal.
        /// </summary>
        public bool Contains(string text, bool ignoreCase)
        {
            foreach (CannedResponseSharedData response in _inner.Values)
            {
                if (String.Compare(response.Text, text, ignoreCase) == 0)
                    return true;
            }
            return false;
        }

        #endregion
        #region Properties

        public int AccountID { get { return _accountID; } }

        /// <summary>
        /// Smallest stored sequence minus one, or 0 when the collection is empty. For sequences 2,
        /// 5 and 9 it gives 1. The result can be negative: -1 when the smallest is 0.
        /// </summary>
        public int NextLowestResponseSequence
        {
            get
            {
                if (_inner.Values.Count == 0)
                    return 0;
                CannedResponseSharedData lowestResponse = null;
                foreach (CannedResponseSharedData response in _inner.Values)
                {
                    if (lowestResponse == null || response.ResponseSequence < lowestResponse.ResponseSequence)
                    {
                        lowestResponse = response;
                    }
                }
                return lowestResponse.ResponseSequence - 1;
            }
        }

        /// <summary>
        /// Largest stored sequence plus one, or 0 when the collection is empty. For sequences 2, 5
        /// and 9 it gives 10. The loop variable ends up holding the entry with the largest
        /// sequence.
        /// </summary>
        public int NextHighestResponseSequence
        {
            get
            {
                if (_inner.Values.Count == 0)
                    return 0;
                CannedResponseSharedData lowestResponse = null;
                foreach (CannedResponseSharedData response in _inner.Values)
                {
                    if (lowestResponse == null || response.ResponseSequence > lowestResponse.ResponseSequence)
                    {
                        lowestResponse = response;
                    }
                }
                return lowestResponse.ResponseSequence + 1;
            }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Collects all responses, or only those with IsUrl set, then calls List.Sort, so the order
        /// comes from CannedResponseSharedData's own default comparison. Each call returns a new
        /// array that holds the same response instances.
        /// </summary>
        private CannedResponseSharedData[] GetSequencedCannedResponses(bool bOnlyUrls)
        {
            List<CannedResponseSharedData> cannedResponseArrayList = new List<CannedResponseSharedData>();
            foreach (CannedResponseSharedData cr in _inner.Values)
            {
                if (!bOnlyUrls || cr.IsUrl)
                    cannedResponseArrayList.Add(cr);
            }
            CannedResponseSharedData[] crArray = new CannedResponseSharedData[cannedResponseArrayList.Count];
            cannedResponseArrayList.Sort();
            Array.Copy(cannedResponseArrayList.ToArray(), crArray, cannedResponseArrayList.Count);
            return crArray;
        }

        #endregion

        #region IDictionary<int,CannedResponseSharedData> Members

        /// <summary>
        /// The key is ignored. The value is stored under its own DatabaseID, reassigned first if it
        /// is a runtime item. For example, Add(5, r) with r.DatabaseID 9 stores r under 9.
        /// </summary>
        public void Add(int key, CannedResponseSharedData value)
        {
            this.Add(value);
        }

        public ICollection<int> Keys
        {
            get { return _inner.Keys; }
        }

        public bool TryGetValue(int key, out CannedResponseSharedData value)
        {
            return _inner.TryGetValue(key, out value);
        }

        public CannedResponseSharedData this[int key]
        {
            // A missing key yields null instead of the KeyNotFoundException a plain Dictionary
            // would throw.
            get
            {
                if (_inner.ContainsKey(key))
                    return _inner[key];
                else
                    return null;
            }
            // Stores under the given key as is and replaces any existing entry. It skips the ID
            // assignment and the duplicate check that Add performs.
            set
            {
                _inner[key] = value;
            }
        }

        #endregion

        #region ICollection<KeyValuePair<int,CannedResponseSharedData>> Members

        public void Add(KeyValuePair<int, CannedResponseSharedData> item)
        {
            this.Add(item.Value);
        }

        public void Clear()
        {
            _inner.Clear();
        }

        public bool Contains(KeyValuePair<int, CannedResponseSharedData> item)
        {
            // True only when both the key and the stored value match.
            return ((ICollection<KeyValuePair<int, CannedResponseSharedData>>)_inner).Contains(item);
        }

        public void CopyTo(KeyValuePair<int, CannedResponseSharedData>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<int, CannedResponseSharedData>>)_inner).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _inner.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyValuePair<int, CannedResponseSharedData> item)
        {
            return ((ICollection<KeyValuePair<int, CannedResponseSharedData>>)_inner).Remove(item);
        }

        #endregion

        #region IEnumerable<KeyValuePair<int,CannedResponseSharedData>> Members

        /// <summary>
        /// Enumerates the live dictionary. Adding or removing entries during enumeration makes the
        /// enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerator<KeyValuePair<int, CannedResponseSharedData>> GetEnumerator()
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

        #region IDictionary<int,CannedResponseSharedData> Members


        public ICollection<CannedResponseSharedData> Values
        {
            get { return _inner.Values; }
        }

        #endregion
    }
}

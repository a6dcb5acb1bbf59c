/*
 * Keeps two maps of chat participants keyed by operator agent ID: the current participants, which
 * every dictionary member reads and changes, and a history of everyone who has joined. Adding
 * through Add or the indexer records a key in both maps, while Remove and Clear touch only the
 * current map, so departed operators remain in CurrentAndFormerParticipants. Participant sequence
 * numbers give join order: the lowest current one is treated as the chat owner, and new joiners
 * take one more than the highest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace FenvaLio.SightMax.Chat.Operator
{
    [CollectionDataContract(Namespace = "FenvaLio.SightMax.Chat.Operator")]
    [Serializable]
    public class ParticipatingOperatorAgentCollectionBase : IDictionary<int, ParticipatingOperatorAgentSharedData>
    {
        /// <summary>
        /// Only these pairs are enumerated, counted and, through the collection data contract,
        /// serialized.
        /// </summary>
        private Dictionary<int, ParticipatingOperatorAgentSharedData> _currentParticipants;
        /// <summary>
        /// Keeps the first value stored for each key; later values for the same key never replace
        /// it.
        /// </summary>
        private Dictionary<int, ParticipatingOperatorAgentSharedData> _currentAndFormerParticipants;

        public ParticipatingOperatorAgentCollectionBase()
        {
            _currentParticipants = new Dictionary<int, ParticipatingOperatorAgentSharedData>();
            _currentAndFormerParticipants = new Dictionary<int, ParticipatingOperatorAgentSharedData>();
        }

        /// <summary>
        /// True as soon as one current participant has IsCoach false; false for an empty collection
        /// or one holding only coaches.
        /// </summary>
        public bool HasNonCoachParticipants
        {
            get
            {
                foreach (ParticipatingOperatorAgentSharedData participant in _currentParticipants.Values)
                {
                    if (!participant.IsCoach)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Copies the current participants into a new array sorted by the participant type's own
        /// comparison, so callers can change the result without affecting the collection.
        /// </summary>
        public ParticipatingOperatorAgentSharedData[] SequencedParticipants
        {
            get
            {
                List<ParticipatingOperatorAgentSharedData> participants = new List<ParticipatingOperatorAgentSharedData>();
                foreach (ParticipatingOperatorAgentSharedData participant in _currentParticipants.Values)
                {
                    participants.Add(participant);
                }
                participants.Sort();
                return participants.ToArray();
            }
        }

        /// <summary>
        /// Returns the highest current sequence plus one, or 0 when nobody is present; with
        /// sequences 0, 2 and 5 it returns 6. Gaps left by departures are not refilled.
        /// </summary>
        public int NextParticipantSequence
        {
            get
            {
                ParticipatingOperatorAgentSharedData maxParticipant = null;
                foreach (ParticipatingOperatorAgentSharedData participant in _currentParticipants.Values)
                {
                    if (maxParticipant == null ||
                        maxParticipant.ParticipantSequence < participant.ParticipantSequence)
                    {
                        maxParticipant = participant;
                    }
                }
                if (maxParticipant != null)
                {
                    return maxParticipant.ParticipantSequence + 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Picks the current participant with the lowest sequence, so when the owner leaves the
        /// next-lowest takes over; returns null when empty. With equal sequences the first one
        /// enumerated wins.
        /// </summary>
        public ParticipatingOperatorAgentSharedData ChatOwnerParticipant
        {
            get
            {
                ParticipatingOperatorAgentSharedData lowestParticipant = null;
                foreach (ParticipatingOperatorAgentSharedData participant in _currentParticipants.Values)
                {
                    if (lowestParticipant == null ||
                        lowestParticipant.ParticipantSequence > participant.ParticipantSequence)
                    {
                        lowestParticipant = participant;
                    }
                }
                return lowestParticipant;
            }
        }

        /// <summary>
        /// Exposes the history map itself, not a copy; the setter replaces it outright, and later
        /// adds then record into the replacement.
        /// </summary>
        public Dictionary<int, ParticipatingOperatorAgentSharedData> CurrentAndFormerParticipants
        {
            get { return _currentAndFormerParticipants; }
            set { _currentAndFormerParticipants = value; }
        }

        /// <summary>
        /// One line per current participant in dictionary enumeration order, each ending in CRLF;
        /// an empty string when no one is present.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            foreach (ParticipatingOperatorAgentSharedData participant in _currentParticipants.Values)
            {
                result.Append(string.Format("{0} - {1} ({2}), Coach: {3}, Typing: {4}\r\n",
                    participant.ParticipantSequence,
                    participant.Name,
                    participant.OperatorAgentID,
                    participant.IsCoach,
                    participant.IsTyping));
            }
            return result.ToString();
        }

        #region IDictionary<int,ParticipatingOperatorAgentSharedData> Members

        /// <summary>
        /// Rejects a null participant with ArgumentNullException and, through Dictionary.Add, a key
        /// already current with ArgumentException. A key seen before keeps its earlier history
        /// entry even when the operator rejoins with a new object.
        /// </summary>
        public void Add(int key, ParticipatingOperatorAgentSharedData value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("participant");
            }

            _currentParticipants.Add(key, value);
            if (!_currentAndFormerParticipants.ContainsKey(key))
            {
                _currentAndFormerParticipants.Add(key, value);
            }
        }

        public bool ContainsKey(int key)
        {
            return _currentParticipants.ContainsKey(key);
        }

        public ICollection<int> Keys
        {
            get { return _currentParticipants.Keys; }
        }

        /// <summary>
        /// Removes from the current map only; the history entry stays.
        /// </summary>
        public bool Remove(int key)
        {
            return _currentParticipants.Remove(key);
        }

        public bool TryGetValue(int key, out ParticipatingOperatorAgentSharedData value)
        {
            return _currentParticipants.TryGetValue(key, out value);
        }

        public ICollection<ParticipatingOperatorAgentSharedData> Values
        {
            get { return _currentParticipants.Values; }
        }

        /// <summary>
        /// Unlike Dictionary, reading a missing key returns null rather than throwing.
        /// </summary>
        public ParticipatingOperatorAgentSharedData this[int key]
        {
            get
            {
                if (_currentParticipants.ContainsKey(key))
                {
                    return _currentParticipants[key];
                }
                return null;
            }
            set
            {
                // Setting overwrites any current value and, unlike Add, accepts null; the history
                // gets the value only for a key it has never held.
                _currentParticipants[key] = value;
                if (!_currentAndFormerParticipants.ContainsKey(key))
                {
                    _currentAndFormerParticipants.Add(key, value);
                }
            }
        }

        #endregion

        #region ICollection<KeyValuePair<int,ParticipatingOperatorAgentSharedData>> Members

        public void Add(KeyValuePair<int, ParticipatingOperatorAgentSharedData> item)
        {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Empties the current map only, leaving the history intact.
        /// </summary>
        public void Clear()
        {
            _currentParticipants.Clear();
        }

        /// <summary>
        /// Viewed as a pair collection, the match needs both key and value, with the value compared
        /// by its default equality.
        /// </summary>
        public bool Contains(KeyValuePair<int, ParticipatingOperatorAgentSharedData> item)
        {
            ICollection<KeyValuePair<int, ParticipatingOperatorAgentSharedData>> pairs = _currentParticipants;
            return pairs.Contains(item);
        }

        public void CopyTo(KeyValuePair<int, ParticipatingOperatorAgentSharedData>[] array, int arrayIndex)
        {
            ICollection<KeyValuePair<int, ParticipatingOperatorAgentSharedData>> pairs = _currentParticipants;
            pairs.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _currentParticipants.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(KeyValuePair<int, ParticipatingOperatorAgentSharedData> item)
        {
            ICollection<KeyValuePair<int, ParticipatingOperatorAgentSharedData>> pairs = _currentParticipants;
            return pairs.Remove(item);
        }

        #endregion

        #region IEnumerable<KeyValuePair<int,ParticipatingOperatorAgentSharedData>> Members

        public IEnumerator<KeyValuePair<int, ParticipatingOperatorAgentSharedData>> GetEnumerator()
        {
            return _currentParticipants.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _currentParticipants.GetEnumerator();
        }

        #endregion
    }
}

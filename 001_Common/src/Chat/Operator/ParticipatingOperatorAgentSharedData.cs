/*
 * Describes one operator taking part in a chat: agent ID, name, typing and coach flags, and a
 * participant sequence that CompareTo uses to order participants. Name and OperatorAgentID have
 * private setters. After construction, callers can change only IsTyping, IsCoach and
 * ParticipantSequence, while the data contract serializer can still fill all five members.
 */
using System;
using System.ComponentModel;

using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Operator
{
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Operator")]
    [Serializable]
    public class ParticipatingOperatorAgentSharedData : IComparable<ParticipatingOperatorAgentSharedData>, IExtensibleDataObject
	{
		private int _operatorAgentID;
		private bool _isTyping;
		private bool _isCoach;
        private int _participantSequence;
        private string _name;

        public ParticipatingOperatorAgentSharedData(int operatorAgentID, bool isTyping, bool isCoach, int participantSequence, string name)
        {
            _operatorAgentID = operatorAgentID;
            _isTyping = isTyping;
            _isCoach = isCoach;
            _participantSequence = participantSequence;
            _name = name;
        }

        [DataMember(IsRequired = true)]
        public string Name
        {
            get
            {
                return _name;
            }
            private set
            {
                _name = value;
            }
        }

        [DataMember(IsRequired = true)]
        public int OperatorAgentID
        {
            get
            {
                return _operatorAgentID;
            }
            private set
            {
                _operatorAgentID = value;
            }
        }

        [DataMember(IsRequired = true)]
		public bool IsTyping
		{
			get
			{
				return _isTyping;
			}
            set
            {
                _isTyping = value;
            }
		}

        [DataMember(IsRequired = true)]
        public bool IsCoach
		{
			get
			{
				return _isCoach;
			}
            set
            {
                _isCoach = value;
            }
		}

        [DataMember(IsRequired = true)]
        public int ParticipantSequence
        {
            get
            {
                return _participantSequence;
            }
            set
            {
                _participantSequence = value;
            }
        }

        /// <summary>
        /// Orders by ParticipantSequence, ascending. Equal sequences compare as 0 with no
        /// tie-break, and a null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(ParticipatingOperatorAgentSharedData other)
        {
            return _participantSequence.CompareTo(other.ParticipantSequence);
        }

        #region IExtensibleDataObject Members
        [NonSerialized]
        ExtensionDataObject _extenisonDataObject;
        /// <summary>
        /// Keeps undeclared contract members so they survive a round trip. NonSerialized excludes
        /// them from binary serialization, and Browsable(false) hides the property from property
        /// grids.
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return _extenisonDataObject;
            }
            set
            {
                _extenisonDataObject = value;
            }
        }
        #endregion
    }
}

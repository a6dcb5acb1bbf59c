/*
 * Carries one instant-message segment between operators as a data contract: the recipient and
 * sender IDs, the action, the text and a UTC server timestamp. Either constructor fills every
 * field. The private setters let the serializer write members back on read, and ExtensionData
 * keeps members it does not recognise so they survive a round trip.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace FenvaLio.SightMax.Agent.Operator.IM
{
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator.IM")]
    [Serializable]
    public class IMSegmentSharedData : IExtensibleDataObject
    {
        private int _toOperatorID;
        private int _fromOperatorID;
        private IMSegmentAction _actionType;
        private string _text;
        private DateTime _serverTimestamp;

        /// <summary>
        /// Stamps the segment with the current UTC time, so this overload suits the moment a
        /// segment is created.
        /// </summary>
        public IMSegmentSharedData(int toOperatorID, int fromOperatorID,
            IMSegmentAction actionType, string text)
        {
            this._toOperatorID = toOperatorID;
            this._fromOperatorID = fromOperatorID;
            this._actionType = actionType;
            this._text = text;
            this._serverTimestamp = DateTime.UtcNow;
        }

        /// <summary>
        /// Keeps a timestamp supplied by the caller, for rebuilding a segment whose time is already
        /// known.
        /// </summary>
        public IMSegmentSharedData(int toOperatorID, int fromOperatorID,
            IMSegmentAction actionType, string text, DateTime serverTimestamp)
        {
            this._toOperatorID = toOperatorID;
            this._fromOperatorID = fromOperatorID;
            this._actionType = actionType;
            this._text = text;
            this._serverTimestamp = serverTimestamp;
        }

        [DataMember(IsRequired = true)]
        public int ToOperatorID
        {
            get { return _toOperatorID; }
            private set { _toOperatorID = value; }
        }

        [DataMember(IsRequired = true)]
        public int FromOperatorID
        {
            get { return _fromOperatorID; }
            private set { _fromOperatorID = value; }
        }

        [DataMember(IsRequired = true)]
        public IMSegmentAction ActionType
        {
            get { return _actionType; }
            private set { _actionType = value; }
        }

        [DataMember(IsRequired = true)]
        public string Text
        {
            get { return _text; }
            private set { _text = value; }
        }

        /// <summary>
        /// Not required, so payloads lacking it still read; the value is then default(DateTime),
        /// because the serializer does not run these constructors.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime ServerTimestamp
        {
            get { return _serverTimestamp; }
            private set { _serverTimestamp = value; }
        }

        [Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}

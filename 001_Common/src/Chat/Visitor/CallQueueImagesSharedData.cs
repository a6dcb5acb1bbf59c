/*
 * Carries a call queue's database ID together with four status images as byte arrays and a text
 * description for each image. It is a data contract where every member is required, so
 * deserialization fails if any one is missing from the incoming data. Unknown members are kept in
 * ExtensionData so they survive a round trip.
 */
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Visitor
{
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    public class CallQueueImagesSharedData : IExtensibleDataObject
    {
        private int _dataBaseID;
        private byte[] _imageOnline;
        private byte[] _imageAway;
        private byte[] _imageBackIn5;
        private byte[] _imageLunch;
        private string _onlineImageDescription;
        private string _awayImageDescription;
        private string _backIn5ImageDescription;
        private string _lunchImageDescription;

        /// <summary>
        /// The parameter backIn5Description fills _backIn5ImageDescription; the descriptions are
        /// matched to their images by argument position, so a swapped argument pairs text with the
        /// wrong image.
        /// </summary>
        public CallQueueImagesSharedData(int dataBaseID, byte[] imageOnline, byte[] imageAway, byte[] imageBackIn5, byte[] imageLunch, string onlineImageDescription, string awayImageDescription, string backIn5Description, string lunchImageDescription)
        {
            _dataBaseID = dataBaseID;

            // The arrays are stored by reference, so later changes to a caller's array show up
            // here.
            _imageOnline = imageOnline;
                    _imageAway = imageAway;
                    _imageBackIn5 = imageBackIn5;
                    _imageLunch = imageLunch;

                    _onlineImageDescription = onlineImageDescription;
                    _awayImageDescription = awayImageDescription;
                    _backIn5ImageDescription = backIn5Description;
                    _lunchImageDescription = lunchImageDescription;
        }

        /// <summary>
        /// Gets the DataBaseID.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int DataBaseID
        {
            // DataBaseID is the only member with a public setter; the others can be changed only
            // by this class or by the serializer.
            get { return _dataBaseID; }
            set { _dataBaseID = value; }
        }

        /// <summary>
        /// Gets the ImageOnline.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] ImageOnline
        {
            get { return _imageOnline; }
            // The private setters let DataContractSerializer assign values during deserialization,
            // which does not run this constructor.
            private set { _imageOnline = value; }
        }

        /// <summary>
        /// Gets the ImageAway.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] ImageAway
        {
            get { return _imageAway; }
            private set { _imageAway = value; }
        }

        /// <summary>
        /// Gets the ImageBackIn5.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] ImageBackIn5
        {
            get { return _imageBackIn5; }
            private set { _imageBackIn5 = value; }
        }

        /// <summary>
        /// Gets the ImageLunch.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] ImageLunch
        {
            get { return _imageLunch; }
            private set { _imageLunch = value; }
        }

        /// <summary>
        /// Gets the OnlineImageDescription.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string OnlineImageDescription
        {
            get { return _onlineImageDescription; }
            private set { _onlineImageDescription = value; }
        }

        /// <summary>
        /// Gets the AwayImageDescription.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string AwayImageDescription
        {
            get { return _awayImageDescription; }
            private set { _awayImageDescription = value; }
        }

        /// <summary>
        /// Gets the BackIn5ImageDescription.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BackIn5ImageDescription
        {
            get { return _backIn5ImageDescription; }
            private set { _backIn5ImageDescription = value; }
        }

        /// <summary>
        /// Gets the LunchImageDescription.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string LunchImageDescription
        {
            get { return _lunchImageDescription; }
            private set { _lunchImageDescription = value; }
        }

        /// <summary>
        /// IExtensibleDataObject stores members this type does not declare, so a newer sender's
        /// extra data is written back unchanged.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}

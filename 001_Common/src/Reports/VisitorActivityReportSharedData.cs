using System;
using FenvaLio.SightMax.Utility;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenvaLio.SightMax.Reports
{
    #region VisitorActivityReportSharedData
    /// <summary>
    /// Report containing summary statistics for a given visitor.  This serves as a data
    /// container for the data contained in the visitor activity report.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Reports")]
    public class VisitorActivityReportSharedData : IComparable<VisitorActivityReportSharedData>, IExtensibleDataObject
    {
        private int m_VisitorID;
        private int m_WebsiteID;
        private string m_HostName;
        private string m_WebsiteName;
        private string m_IpAddress;
        private int m_TotalSessions;
        private int m_PagesVisited;
        private int m_TotalChats;
        private TimeSpan m_TotalTimeOnSite;
        private TimeSpan m_AvgTimeOnSite;
        private VisitorActivityReportSharedDataCollection m_ParentCollection;

        /// <summary>
        /// Takes the visitor database identification number,
        /// the host name, and the collection to which this report stat data belongs.
        /// </summary>
        /// <param name="visitorDatabaseID">Visitor database identification number.</param>
        /// <param name="hostName">Visitor host name.</param>
        /// <param name="parent">Collection that holds the report stat data.</param>
        public VisitorActivityReportSharedData(int visitorDatabaseID, string hostName,
            VisitorActivityReportSharedDataCollection parent)
        {
            // Parent must not be null. Deserialization skips this constructor, so a deserialized
            // row has no parent, and its sort key comes from the serialized SortParameter.
            this.m_VisitorID = visitorDatabaseID;
            this.m_HostName = hostName;
            this.m_ParentCollection = parent;
            this.SortParameter = parent.SortingParameter;
        }

        /// <summary>
        /// Parent collection that holds the report stat data.
        /// </summary>
        public VisitorActivityReportSharedDataCollection Parent
        {
            // The getter is private, so callers can set the parent but only this class can read
            // it. Parent is not a data member and does not survive serialization.
            private get
            {
                return this.m_ParentCollection;
            }
            set
            {
                this.m_ParentCollection = value;
            }
        }

        /// <summary>
        /// Not required: when it is absent, it deserializes as HostName (0).
        /// </summary>
        [DataMember]
        public VisitorReportSortingParameters SortParameter { get; internal set; }

        /// <summary>
        /// Visitor database identification number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int VisitorDatabaseID
        {
            get
            {
                return this.m_VisitorID;
            }
            // The private setter stops callers from changing the ID, whose string form is this
            // row's key in its collection. Deserialization can still set it.
            private set
            {
                this.m_VisitorID = value;
            }
        }

        /// <summary>
        /// Website database identification number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int WebsiteID
        {
            get
            {
                return this.m_WebsiteID;
            }
            set
            {
                this.m_WebsiteID = value;
            }
        }

        /// <summary>
        /// Name of the visitor's host machine.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string VisitorHostName
        {
            get
            {
                return this.m_HostName;
            }
            set
            {
                this.m_HostName = value;
            }
        }

        [DataMember(IsRequired = true)]
        public string WebsiteName
        {
            get
            {
                return this.m_WebsiteName;
            }
            set
            {
                this.m_WebsiteName = value;
            }
        }

        /// <summary>
        /// Total number of sessions in which the visitor has been a part.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TotalSessions
        {
            get
            {
                return this.m_TotalSessions;
            }
            set
            {
                this.m_TotalSessions = value;
            }
        }

        /// <summary>
        /// Number of pages that the visitor has visited.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PagesVisited
        {
            get
            {
                return this.m_PagesVisited;
            }
            set
            {
                this.m_PagesVisited = value;
            }
        }

        /// <summary>
        /// Average amount of time that the visitor has been on the site.
        /// </summary>
        [DataMember(IsRequired = true)]
        public TimeSpan AvgTimeOnSite
        {
            // This value, not TotalTimeOnSite, is what the AvgTime and TotalTime sort keys
            // compare.
            get
            {
                return this.m_AvgTimeOnSite;
            }
            set
            {
                this.m_AvgTimeOnSite = value;
            }
        }

        /// <summary>
        /// Total number of chats that the visitor has participated in.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int TotalChats
        {
            get
            {
                return this.m_TotalChats;
            }
            set
            {
                this.m_TotalChats = value;
            }
        }

        /// <summary>
        /// Visitor IP address.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string IpAddress
        {
            get
            {
                return this.m_IpAddress;
            }
            set
            {
                this.m_IpAddress = value;
            }
        }

        /// <summary>
        /// Total amount of time that the visitor has been on the site.
        /// </summary>
        [DataMember(IsRequired = true)]
        public TimeSpan TotalTimeOnSite
        {
            get
            {
                return this.m_TotalTimeOnSite;
            }
            set
            {
                this.m_TotalTimeOnSite = value;
            }
        }

        /// <summary>
        /// Sorts ascending by this row's SortParameter. The argument must not be null, and for a
        /// string key neither may this row's field. Equal values return 0, with no tie-break.
        /// </summary>
        public int CompareTo(VisitorActivityReportSharedData visitorReportData)
        {
            int result = 0;
            // There is no default branch: a value outside the listed members leaves result at 0,
            // so every pair of rows compares equal.
            switch (this.SortParameter)
            {
                case VisitorReportSortingParameters.HostName:
                    // String keys use culture-sensitive CompareTo, and a null on the other side
                    // sorts first.
                    result = this.m_HostName.CompareTo(visitorReportData.VisitorHostName);
                    break;
                case VisitorReportSortingParameters.IpAddress:
                    result = this.m_IpAddress.CompareTo(visitorReportData.IpAddress);
                    break;
                case VisitorReportSortingParameters.WebsiteName:
                    result = this.m_WebsiteName.CompareTo(visitorReportData.WebsiteName);
                    break;
                case VisitorReportSortingParameters.TotalVisits:
                    result = this.m_TotalSessions.CompareTo(visitorReportData.TotalSessions);
                    break;
                case VisitorReportSortingParameters.TotalPages:
                    result = this.m_PagesVisited.CompareTo(visitorReportData.PagesVisited);
                    break;
                case VisitorReportSortingParameters.TotalChats:
                    result = this.m_TotalChats.CompareTo(visitorReportData.TotalChats);
                    break;
                case VisitorReportSortingParameters.AvgTime:
                    // TimeSpan compares by ticks, so 00:02:30 sorts before 00:03:00.
                    result = this.m_AvgTimeOnSite.CompareTo(visitorReportData.AvgTimeOnSite);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Holds members from newer contract versions so they survive a round trip. It is hidden
        /// from property grids.
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get; set; }
    }
    #endregion
}

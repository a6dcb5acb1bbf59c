/*
 * Holds one referrer row of the keyword details report, pairing a search phrase, referral URL and
 * domain with a website, target page and click count. Rows are ordered by the column named in the
 * owning collection's sorting parameter, which the constructor copies into SortParameter.
 */
using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Reports
{
	[DataContract(Namespace = "FenvaLio.SightMax.Reports")]
	public class KeywordDetailsReportSharedData : IComparable<KeywordDetailsReportSharedData>, IExtensibleDataObject
	{
		private int	m_ReferrerID;
		private string	m_Domain;
		private string	m_SearchKeywords;
		private string	m_WebsiteName;
		private string	m_ReferrelURL;
		private string	m_TargetPage;
		private int		m_TotalClicks;
		private KeywordReportSharedDataCollection m_ParentCollection;
		
		public KeywordDetailsReportSharedData(int referrerID, string keywords, string referrelURL, string domain, KeywordReportSharedDataCollection parent)
		{
			m_ReferrerID = referrerID;
			m_Domain = domain;
			m_SearchKeywords = keywords;
			m_ReferrelURL = referrelURL;
			m_ParentCollection = parent;
			// parent must be non-null. WebsiteName, TargetPage and TotalClicks are not set here
			// and stay null or zero until their setters are called.
			SortParameter = parent.SortingParameter;
		}

		public KeywordReportSharedDataCollection Parent 
		{
			// Only this class can read the parent back, and it is not serialized.
			private get
			{
				return m_ParentCollection;
			}
			set
			{
				m_ParentCollection = value;
			}
		}

		[DataMember]
		public KeywordReportSortingParameters SortParameter { get; internal set; }

		[DataMember(IsRequired=true)]
		public int ID
		{
			get { return m_ReferrerID; }
			// Private setters fix these values after construction but remain usable by the data
			// contract serializer.
			private set { m_ReferrerID = value; }
		}
		
		[DataMember(IsRequired=true)]
		public string Domain
		{
			get { return m_Domain; }
			private set { m_Domain = value; }
		}
		
		[DataMember(IsRequired=true)]
		public string ReferrelURL
		{
			get { return m_ReferrelURL; }
			private set { m_ReferrelURL = value; }
		}
		
		[DataMember(IsRequired=true)]
		public string WebsiteName
		{
			get { return m_WebsiteName; }
			set { m_WebsiteName = value; }
		}

		[DataMember(IsRequired=true)]
		public string TargetPage
		{
			get { return m_TargetPage; }
			set { m_TargetPage = value; }
		}

		[DataMember(IsRequired=true)]
		public string SearchKeywords
		{
			get { return m_SearchKeywords; }
			private set { m_SearchKeywords = value; }
		}

		[DataMember(IsRequired=true)]
		public int TotalClicks
		{
			get { return m_TotalClicks; }
			set { m_TotalClicks = value; }
		}

		public int CompareTo(KeywordDetailsReportSharedData data)
		{
			int res = 0;
			// Sorts ascending by this row's SortParameter; for TotalClicks 3 against 10 the result
			// is -1. Unlisted parameters return 0, and a null string field on this row, such as
			// TargetPage, throws.
			switch(SortParameter)
			{
				case KeywordReportSortingParameters.Domain:
					res = m_Domain.CompareTo(data.Domain);
					break;
				case KeywordReportSortingParameters.Keyword:
					res = m_SearchKeywords.CompareTo(data.SearchKeywords);
					break;
				case KeywordReportSortingParameters.ReferrelURL:
					res = m_ReferrelURL.CompareTo(data.ReferrelURL);
					break;
				case KeywordReportSortingParameters.TargetPage:
					res = m_TargetPage.CompareTo(data.TargetPage);
					break;
				case KeywordReportSortingParameters.TotalClicks:
					res = m_TotalClicks.CompareTo(data.TotalClicks);
					break;	
			}
			return res;
		}

        [System.ComponentModel.Browsable(false)]
        public ExtensionDataObject ExtensionData { get; set; }
	}
}

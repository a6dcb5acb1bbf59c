/*
 * Holds one chat's row in the chat activity report and orders rows by whichever column the owning
 * collection names. The constructor copies the collection's sorting parameter into SortParameter,
 * and CompareTo switches on it, so a list of rows can be sorted with the default comparer.
 * Identity and name fields are fixed at construction, while counts and times are set afterwards.
 */
using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Reports
{
	[DataContract(Namespace = "FenvaLio.SightMax.Reports")]
	public class ChatActivityReportSharedData : IComparable<ChatActivityReportSharedData>, IExtensibleDataObject
	{
		private int m_ChatID, m_WebsiteID;
		private string m_ChatName, m_OperatorName, m_WebsiteName, m_QueueName;
		private int m_TotalVisitorSegments, m_TotalOperatorSegments;
		private DateTime m_StartTime;
		private TimeSpan m_WaitingTime, m_AvgOperatorResponseTime, m_TotalOperatorResponseTime,
			m_AvgVisitorResponseTime, m_TotalVisitorResponseTime, m_ChatTime;
		/// <summary>
		/// Not a data member, so deserialized rows have no parent until Parent is set.
		/// </summary>
		private ChatActivityReportSharedDataCollection m_ParentCollection;
		
		public ChatActivityReportSharedData(int chatID, int websiteID, string chatName, string operatorName, string websiteName, string callQueueName, ChatActivityReportSharedDataCollection parent)
		{
			m_ChatID = chatID;
			m_WebsiteID = websiteID;
			m_ChatName = chatName;
			m_OperatorName = operatorName;
			m_WebsiteName = websiteName;
			m_QueueName = callQueueName;
			m_ParentCollection = parent;
			// Parent must be non-null here. The sort key is copied once, so a later change to the
			// collection's setting or to Parent does not reach this row.
			SortParameter = parent.SortingParameter;
		}

		public ChatActivityReportSharedDataCollection Parent 
		{
			// The getter is private, so callers can assign the parent but only this class can read
			// it back.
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
		public ChatReportSortingParameters SortParameter { get; internal set; }

		
		[DataMember(IsRequired=true)]
		public int ChatID
		{
			get { return m_ChatID; }
			// Private setters keep these values fixed after construction while still letting the
			// data contract serializer assign them.
			private set { m_ChatID = value; }
		}
		
		[DataMember(IsRequired=true)]
		public int WebsiteID
		{
			get { return m_WebsiteID; }
			private set { m_WebsiteID = value; }
		}
		
		[DataMember(IsRequired=true)]
		public string ChatName
		{
			get { return m_ChatName; }
			private set { m_ChatName = value; }
		}
		
		[DataMember(IsRequired=true)]
		public string OperatorName
		{
			get { return m_OperatorName; }
			private set { m_OperatorName = value; }
		}
		
		[DataMember(IsRequired=true)]
		public string WebsiteName
		{
			get { return m_WebsiteName; }
			private set { m_WebsiteName = value; }
		}
		
		[DataMember(IsRequired=true)]
		public string CallQueueName
		{
			get { return m_QueueName; }
			private set { m_QueueName = value; }
		}
		
		[DataMember(IsRequired=true)]
		public int TotalVisitorSegments
		{
			get { return m_TotalVisitorSegments; }
			set { m_TotalVisitorSegments = value; }
		}
		
		[DataMember(IsRequired=true)]
		public int TotalOperatorSegments
		{
			get { return m_TotalOperatorSegments; }
			set { m_TotalOperatorSegments = value; }
		}

		[DataMember(IsRequired=true)]
		public DateTime StartTime
		{
			get { return m_StartTime; }
			set { m_StartTime = value; }
		}
		
		[DataMember(IsRequired=true)]
		public TimeSpan WaitingTime
		{
			get { return m_WaitingTime; }
			set { m_WaitingTime = value; }
		}

		[DataMember(IsRequired=true)]
		public TimeSpan AvgOperatorResponseTime
		{
			get { return m_AvgOperatorResponseTime; }
			set { m_AvgOperatorResponseTime = value; }
		}
		
		[DataMember(IsRequired=true)]
		public TimeSpan TotalOperatorResponseTime
		{
			get { return m_TotalOperatorResponseTime; }
			set { m_TotalOperatorResponseTime = value; }
		}
		
		[DataMember(IsRequired=true)]
		public TimeSpan AvgVisitorResponseTime
		{
			get { return m_AvgVisitorResponseTime; }
			set { m_AvgVisitorResponseTime = value; }
		}
		
		[DataMember(IsRequired=true)]
		public TimeSpan TotalVisitorResponseTime
		{
			get { return m_TotalVisitorResponseTime; }
			set { m_TotalVisitorResponseTime = value; }
		}

		[DataMember(IsRequired=true)]
		public TimeSpan ChatTime
		{
			get { return m_ChatTime; }
			set { m_ChatTime = value; }
		}

		public int CompareTo(ChatActivityReportSharedData data)
		{
			int res = 0;
			// Uses this row's SortParameter, not the other row's, and always sorts ascending; for
			// ChatTime 5 minutes against 8 minutes the result is -1. Any parameter not listed
			// leaves res at 0, so all rows compare equal.
			switch(SortParameter)
			{
				case ChatReportSortingParameters.AvgOperatorResponseTime:
					res = m_AvgOperatorResponseTime.CompareTo(data.AvgOperatorResponseTime);
					break;
				case ChatReportSortingParameters.AvgVisitorResponseTime:
					res = m_AvgVisitorResponseTime.CompareTo(data.AvgVisitorResponseTime);
					break;
				case ChatReportSortingParameters.CallQueueName:
					// String comparisons here are culture-sensitive and throw
					// NullReferenceException when this row's field is null.
					res = m_QueueName.CompareTo(data.CallQueueName);
					break;
				case ChatReportSortingParameters.ChatName:
					res = m_ChatName.CompareTo(data.ChatName);
					break;
				case ChatReportSortingParameters.ChatTime:
					res = m_ChatTime.CompareTo(data.ChatTime);
					break;
				case ChatReportSortingParameters.ChatWaitingTime:
					res = m_WaitingTime.CompareTo(data.WaitingTime);
					break;
				case ChatReportSortingParameters.OperatorName:
					res = m_OperatorName.CompareTo(data.OperatorName);
					break;
				case ChatReportSortingParameters.OperatorSegments:
					res = m_TotalOperatorSegments.CompareTo(data.TotalOperatorSegments);
					break;
				case ChatReportSortingParameters.StartTime:
					res = m_StartTime.CompareTo(data.StartTime);
					break;
				case ChatReportSortingParameters.VisitorSegments:
					res = m_TotalVisitorSegments.CompareTo(data.TotalVisitorSegments);
					break;
				case ChatReportSortingParameters.WebsiteName:
					res = m_WebsiteName.CompareTo(data.WebsiteName);
					break;
			}
			return res;
		}

        /// <summary>
        /// Receives data members this class does not declare during deserialization, so they are
        /// written back out again.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}

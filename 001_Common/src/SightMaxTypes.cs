/*
 * Declares shared enums, a serializable queue-membership struct, and get-only interfaces for a
 * site session and its pages. Members without explicit values count up from 0, or from the
 * previous explicit value.
 */
using System;
using System.Collections;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace FenvaLio.SightMax
{
	[Serializable]
	[XmlRootAttribute(ElementName="site", Namespace="", IsNullable=true)]
	public enum ChatSurveyFieldType
	{
		/// <summary>
		/// Implicit numbering makes NullItem 0, TextBox 1 and RadioButton 12, so inserting a member
		/// shifts every later value.
		/// </summary>
		NullItem,
		TextBox,
		CheckBoxGroup,
		RadioButtonGroup,
		TextArea,
		Label,
		CheckBox,
		DropDownList,
		SingleSelectListBox,
		MultiSelectListBox,
		VisitorName,
		VisitorEmailAddress,
		RadioButton
	}

	public enum ChatSurveyType
	{
		/// <summary>
		/// Starting at 1 gives PostChat 2 through OfflinePreview 5, and the default value 0 matches
		/// no member.
		/// </summary>
		PreChat = 1,
		PostChat,
		Offline,
		PreChatPreview,
		OfflinePreview
	}

	public enum OperatorAvailability
	{
		NewOperator = 0,
		Initializing, 
		Online,
		BackInFive,
		OutForLunch,
		Away,
		Offline,
		Deleted
	}

	public enum SessionStateType
	{
		Connected = 0,
		Disconnected,
		Killed
	}

	[Serializable]
	public struct OperatorQueueInfo 
	{
		public int SiteID;
		public int QueueID;
		public bool ActiveInQueue;
	}

	public interface ISiteSession
	{
		ArrayList Pages { get; }
		string CurrentPage { get; }
		int PageCount { get; }
		int SiteID { get; }
        Guid SessionGuid { get; }
        Guid BrowserGuid { get; }
        string ClientIP { get; }
        string UserAgent { get; }
        DateTime StartTime { get; }
        string ClientHostName { get; }
        string ScreenRes { get; }
        DateTime LastActivity { get; }
	}

	public interface ISiteSessionPage
	{
		string Target { get; } 
		string Referrer { get; }
		string PageTitle { get; }
	}

	public enum SightMaxLicenseMode : int
	{
		/// <summary>
		/// The grace variants (5–7) and the expiring-license variants (8–10) repeat Unlimited,
		/// SiteLimit and OperatorLimit (2–4) in the same order.
		/// </summary>
		Initial,
		DemoMode,
		Unlimited,
		SiteLimit,
		OperatorLimit,
        UnlimitedInGrace,
        SiteLimitInGrace,
        OperatorLimitInGrace,
        UnlimitedExpiringLic,
        SiteLimitExpiringLic,
        OperatorLimitExpiringLic,
    }
}

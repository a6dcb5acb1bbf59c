/*
 * Records one page view as a data contract. The two session Guids are required and the four
 * strings are optional; all six are set only by the constructor, while the activity tick count
 * stays writable.
 */
using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Visitor
{
	/// <summary>
	/// A page that a visitor's session has viewed.
	/// </summary>
	[DataContract(Namespace = "FenvaLio.SightMax.Agent.Visitor")]
	[Serializable]
	public class PageSharedData : IExtensibleDataObject
	{
		public PageSharedData( Guid browserSessionID, Guid parentSessionID, string title, string target, string referrer, string queryString )
		{
			BrowserSessionID = browserSessionID;
			ParentSessionID = parentSessionID;
			Title = title;
			Target = target;
			Referrer = referrer;
			QueryString = queryString;
		}

		#region Public Properties

		/// <summary>
		/// The browser ID of the visitor that viewed the page.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid BrowserSessionID { get; private set; }

		[DataMember(IsRequired = true)]
		public Guid ParentSessionID { get; private set; }

		[DataMember]
		public string Title { get; private set; }

		[DataMember]
		public string Target { get; private set; }

		[DataMember]
		public string Referrer { get; private set; }

		[DataMember]
		public string QueryString { get; private set; }

		/// <summary>
		/// The constructor does not set this, so it starts at 0 and is assigned afterwards, unlike
		/// the constructor-set members above.
		/// </summary>
		[DataMember]
		public long TicksSinceLastWebActivity { get; set; }

		[System.ComponentModel.Browsable(false)]
		[field: NonSerialized]
		public ExtensionDataObject ExtensionData { get; set; }
		#endregion
	}
}

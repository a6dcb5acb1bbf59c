/*
 * Pairs a website's server snapshot with its own call-queue collection and a back reference to the
 * owning account data. The account data gives access to sibling websites and operators.
 */
using FenvaLio.SightMax.Website;

namespace FenvaLio.SightMax.OperatorGUIv3.Website
{
	internal class GuiWebsite
	{
		private FenvaLio.SightMax.Website.WebsiteSharedData m_SharedData;
		private GuiCallQueueCollection m_CallQueues;
		private GuiAccountData m_AccountData;
		
		internal GuiWebsite(FenvaLio.SightMax.Website.WebsiteSharedData data, GuiAccountData accountData)
		{
			m_SharedData = data;
			// Starts with no call queues; they are added to this collection from outside.
			m_CallQueues = new GuiCallQueueCollection();
			m_AccountData = accountData;
		}

		internal GuiAccountData AccountData
		{
			get {return m_AccountData;}
		}

		internal FenvaLio.SightMax.Website.WebsiteSharedData SharedData
		{
			get {return m_SharedData;}
			// Replaceable, so refreshed snapshots update the existing object and keep its call
			// queues.
			set {m_SharedData = value;}
		}

		internal GuiCallQueueCollection CallQueues
		{
			get
			{
				return m_CallQueues;
			}
		}

		public override string ToString()
		{
			return m_SharedData.Name;
		}
	}
}

using FenvaLio.SightMax.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Utility;

namespace FenvaLio.SightMax.OperatorGUIv3
{
	public partial class MainForm
	{
		/// <summary>
		/// How a visitor session reads in the visitor grid.
		/// </summary>
		private static class UIFormatting
		{
			internal enum SQS
			{
				Pending,
				Ended
			}

			internal static string DisplayedHostName(GuiVisitorAgentSession session)
			{
				return DisplayedHostName(session, null);
			}

			// the visitor's name from an earlier chat (else the host name), and the inviting operator if given
			internal static string DisplayedHostName(GuiVisitorAgentSession session, string sOperatorName)
			{
				string sName = session.Visitor.HostName;
				return (null == sOperatorName) ? sName : sName + " by " + sOperatorName;
			}

			// the host name column, prefixed with the visitor's ban or the state of the last invite
			internal static void SessionsListViewHostname(XDataRow row, GuiVisitorAgentSession session)
			{
				string sPrefix = "";
				if (session.Visitor.SharedData.IsBannedVisitor)
					sPrefix = S_sInviteBanned;
				else if (VisitorAgentSessionSharedData.ChatInviteStatus.Invited == session.SharedData.InviteStatus)
					sPrefix = S_sInviting;
				else if (VisitorAgentSessionSharedData.ChatInviteStatus.Accepted == session.SharedData.InviteStatus)
					sPrefix = S_sInviteAccepted;
				else if (VisitorAgentSessionSharedData.ChatInviteStatus.Declined == session.SharedData.InviteStatus)
					sPrefix = S_sInviteDeclined;
				row[S_HOST_NAME] = sPrefix + DisplayedHostName(session);
			}

			// flags the row while the session's chat has visitor segments waiting for a response
			internal static void SessionQueueSegments(int nState, XDataRow row)
			{
				row[S_PendingSegs] = (int)SQS.Ended != nState;
			}
		}
	}
}

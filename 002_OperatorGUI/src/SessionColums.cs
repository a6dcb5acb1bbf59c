namespace FenvaLio.SightMax.OperatorGUIv3
{
	public partial class MainForm
	{
		/// <summary>
		/// Columns of the visitor grid by the names the spool handlers use (State is the browser, Visits the ended chats; the grid has no resolution column, so Resolution is the pending-segments flag a new row starts without).
		/// </summary>
		private enum SessionColums
		{
			Site = S_SITE_NAME,
			Host = S_HOST_NAME,
			State = S_BROWSER,
			Visits = S_NUM_PREV_CHATS,
			Resolution = S_PendingSegs
		}
	}
}

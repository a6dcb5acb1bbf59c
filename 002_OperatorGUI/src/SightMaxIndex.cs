namespace FenvaLio.SightMax.OperatorGUIv3
{
	public partial class MainForm
	{
		/// <summary>
		/// Columns of the visitor grid that carry messages: invites, bans and rules show in the host name column.
		/// </summary>
		private enum SightMaxIndex
		{
			Message = S_HOST_NAME
		}
	}
}

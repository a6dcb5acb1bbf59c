namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
	/// <summary>
	/// Kinds of URL segment GuiData.SendUrlSegment sends (0 pastes a link, 1 pushes the page; Data carries a queue transfer).
	/// </summary>
	internal class ChatSS
	{
		internal enum TypeID
		{
			/// <summary>
			/// Values 0 and 1 are passed as plain integers; only 2 has a name here.
			/// </summary>
			Data = 2
		}
	}
}

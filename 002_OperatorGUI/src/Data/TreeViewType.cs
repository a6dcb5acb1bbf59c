namespace FenvaLio.SightMax.OperatorGUIv3.Data
{
	/// <summary>
	/// The tree views that show operators, each with its own icons (the call queue tree's are the chat tree's).
	/// </summary>
	internal enum TreeViewType
	{
		Operators,
		Chats,
		/// <summary>
		/// Same value as Chats, so code cannot tell the two apart; both take the chat tree's icons.
		/// </summary>
		CallQueues = Chats
	}
}

namespace FenvaLio.SightMax.OperatorGUIv3.Data
{
	/// <summary>
	/// The tree views that show operators, each with its own icons.
	/// </summary>
	internal enum TreeViewType
	{
		Operators,
		CallQueues,
		Chats
	}
}

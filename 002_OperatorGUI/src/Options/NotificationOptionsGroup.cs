namespace FenvaLio.SightMax.OperatorGUIv3.Options
{
	/// <summary>
	/// The events an operator can be notified of, in the order of GuiOptions' notification list.
	/// </summary>
	internal enum NotificationOptionsGroup
	{
		/// <summary>
		/// The values are row indexes into GuiOptionsDlg's 13-row checkbox array, so keep them
		/// contiguous from zero.
		/// </summary>
		NewVisitor = 0,
		NewChatRequest,
		ChatRequestAccepted,
		ChatSegments,
		OperatorJoinChat,
		CoachJoinChat,
		OperatorLeavesChat,
		ChatEnded,
		ChatTransfersToOrFromMe,
		ChatTransfersToOrFromOthers,
		OperatorStatus,
		OperatorIM,
		CallQueueStatus
	}
}

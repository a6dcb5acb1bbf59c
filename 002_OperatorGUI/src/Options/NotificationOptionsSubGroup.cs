namespace FenvaLio.SightMax.OperatorGUIv3.Options
{
	/// <summary>
	/// How an operator is notified.
	/// </summary>
	internal enum NotificationOptionsSubGroup
	{
		/// <summary>
		/// GuiOptionsDlg casts column indexes 0-2 to these, so the order matters.
		/// </summary>
		Sound,
		NotifyWnd,
		Flash
	}
}

namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor
{
	/// <summary>
	/// Where a visitor session stands with respect to chat.
	/// </summary>
	public enum GenericSessionState
	{
		/// <summary>
		/// The zero value of the enum, so a field of this type that was never assigned reads as
		/// None.
		/// </summary>
		None,
		Request,
		Active,
		Transfer,
		Ended
	}
}

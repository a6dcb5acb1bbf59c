/*
 * Defines the byte-backed availability states an operator can report as five data-contract
 * members, plus alias names that reuse those five values.
 */
using System.Runtime.Serialization; // for DataContractAttribute & EnumMember attributes


namespace FenvaLio.SightMax.Agent.Operator
{
	[DataContractAttribute(Namespace = "FenvaLio.SightMax.Agent.Operator")]
	public enum OperatorAgentAvailability : byte
	{
		[EnumMember] Online = 0,
		[EnumMember] BackIn5 = 1,
		[EnumMember] OutForLunch = 2,
		[EnumMember] Away = 3,
		[EnumMember] Offline = 4,
		/// <summary>
		/// Aliases carry no EnumMember, so they only share values; Busy (1) travels on the wire as
		/// BackIn5.
		/// </summary>
		ONLINE = Online, Available = Online,
		BACK_IN_FIVE = BackIn5, BackInFive = BackIn5, Break = BackIn5, Busy = BackIn5,
		OUT_FOR_LUNCH = OutForLunch, Lunch = OutForLunch,
		AWAY = Away,
		OFFLINE = Offline, SignedOut = Offline, LoggedOffOperator = Offline, Unknown = Offline

	} 
}

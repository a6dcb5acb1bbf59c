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
		[EnumMember] Offline = 4

	} 
}

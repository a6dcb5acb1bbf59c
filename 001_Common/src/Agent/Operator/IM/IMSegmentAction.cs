/*
 * Lists the byte-coded actions an instant-message segment can carry, numbered 13 to 18, plus
 * unserialized alias names for the same values.
 */
using System.ServiceModel;
using System.Runtime.Serialization; // for DataContractAttribute & EnumMember attributes

namespace FenvaLio.SightMax.Agent.Operator.IM
{
	[DataContractAttribute(Namespace = "FenvaLio.SightMax.Agent.Operator.IM")]
	public enum IMSegmentAction : byte
	{
		[EnumMember] Initiate = 13,
		[EnumMember] SendSegment = 14,
		[EnumMember] Leave = 15,
		[EnumMember] Join = 16,
		[EnumMember] StartedTyping = 17,
		[EnumMember] StoppedTyping = 18,
		/// <summary>
		/// Each alias equals a marked member, so LastOperatorLeft and sessionEnd both mean Leave
		/// (15) and serialize as Leave.
		/// </summary>
		StartIMConversation = Initiate, Connect = Initiate, IMMessageSent = SendSegment, NormalMessage = SendSegment,
		AnOperatorTyped = StartedTyping, AnOperatorStoppedTyping = StoppedTyping, LastOperatorLeft = Leave, sessionEnd = Leave,
	} 
}

/*
 * Numbers the chat actions and message formats with explicit integers, so the values don't depend
 * on member order.
 */
namespace FenvaLio.SightMax 
{
    public enum SegmentAction : int 
    {
		InitChat = 0,
		RequestChat = 1,
		AcceptChat = 2,
		JoinChat = 3, 
		ChatFinished = 4,
		LeaveChat = 5,

		SendSegment = 6, 

		/// <summary>
		/// Xfr and Conf actions come in request/accept/decline triples, 7–9 and 10–12.
		/// </summary>
		XfrRequest = 7,
		XfrAccept = 8,
		XfrDecline = 9,

		ConfRequest = 10,
		ConfAccept = 11,
		ConfDecline = 12,

		StartIM = 13,
		SendIM = 14,
		StopIM = 15,
        SendNag = 16
    }

    public enum SegmentFormat : int 
    {
        Operator = 0,
        OperatorPrivate = 1,
        Visitor = 2,
        SystemMessage = 3
    }

}

/*
 * Enumerates the four ways a chat can start, with explicit values 0–3.
 */
namespace FenvaLio.SightMax
{
    public enum ChatType
    {
        IM = 0,
        VisitorInitiated = 1,
        OperatorInvite = 2,
        OperatorForce = 3
    }
}

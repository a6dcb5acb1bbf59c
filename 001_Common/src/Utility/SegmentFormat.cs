/*
 * Byte-sized segment display formats, numbered from 0 (Operator) to 6 (QueueTransfer).
 */
namespace FenvaLio.SightMax.Utility
{
    public enum SegmentFormat : byte
    {
        Operator,
        OperatorPrivate,
        Visitor,
        SystemMessage,
        Push,
        Link,
        QueueTransfer
    }
}

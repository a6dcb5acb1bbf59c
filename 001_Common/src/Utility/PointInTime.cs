/*
 * Records a moment as the system tick count in milliseconds, held as an unsigned 32-bit value that
 * wraps to zero after uint.MaxValue milliseconds. Instances come only from TickCount; subtracting
 * two of them gives the elapsed time across at most one wrap, and the other operators shift a
 * moment by a span with the same wraparound.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Utility
{
    /// <summary>
    /// Represents an instant in time.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Utility")]
    [Serializable]
    public class PointInTime : IExtensibleDataObject
    {
        private uint _tickCount;
        private static TimeSpan _maxTimeSpan;
        private static PointInTime _tickCountTemp;

        //This is private since we want to use TickCount when we get one of these objects.
        private PointInTime(uint tickCount)
        {
            _tickCount = tickCount;
        }

        [DataMember(IsRequired=true)]
        public uint MillisecondsSystemHasRun
        {
            get { return _tickCount; }
            private set { _tickCount = value; }
        }

        /// <summary>
        /// Converts the 32-bit unsigned integer to a TimeSpan instasnce.
        /// </summary>
        public TimeSpan ToTimeSpan()
        {
            return TimeSpan.FromMilliseconds(_tickCount);
        }

        [DataMember(IsRequired = true)]
        public static TimeSpan MaxTimeSpan
        {
            get { return TimeSpan.FromMilliseconds(uint.MaxValue); }
            private set { _maxTimeSpan = value; }
        }

        [DataMember(IsRequired = true)]
        public static PointInTime TickCount
        {
            // Casting Environment.TickCount to uint keeps its bits, so once the signed count turns
            // negative the unsigned value keeps rising instead of jumping.
            get { return new PointInTime((uint)Environment.TickCount); }
            private set { _tickCountTemp = value; }
        }

        public static TimeSpan operator -(PointInTime pointInTime1, PointInTime pointInTime2)
        {
            uint differenceInMilliseconds = 0;

            // The first value is smaller only when the counter wrapped between the two readings:
            // with p1 = 5 and p2 = uint.MaxValue - 4 the result is 5 + 4 + 1 = 10 ms.
            if (pointInTime1._tickCount < pointInTime2._tickCount)
            {
                differenceInMilliseconds = (pointInTime1._tickCount + (uint.MaxValue - pointInTime2._tickCount) + 1);
            }
            else
            {
                differenceInMilliseconds = pointInTime1._tickCount - pointInTime2._tickCount;
            }

            return TimeSpan.FromMilliseconds((double)differenceInMilliseconds);
        }

        public static PointInTime operator -(PointInTime pointInTime, TimeSpan spanToSubtract)
        {
            // In the default unchecked context the unsigned arithmetic wraps modulo 2^32, and the
            // span is truncated to whole milliseconds before use.
            return new PointInTime((uint)(pointInTime._tickCount - (uint)spanToSubtract.TotalMilliseconds));
        }

        public static PointInTime operator +(PointInTime pointInTime, TimeSpan spanToAdd)
        {
            uint newTickCount = 0;
            newTickCount = (uint)(pointInTime._tickCount + (uint)spanToAdd.TotalMilliseconds);

            return new PointInTime(newTickCount);
        }

        [Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}

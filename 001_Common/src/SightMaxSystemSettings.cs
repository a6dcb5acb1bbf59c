/*
 * Defines the chat audio choices and the ACDType strategy options as integer-backed enums.
 */
using System.Xml.Serialization;

namespace FenvaLio.SightMax {
    public enum ChatAudio {
        None = 0,
        Ring = 1,
    }

    public enum ACDType {
        RingAll = 0,
        TopDown = 1,
        RoundRobin = 2,
        LongestIdle = 3
    }
}

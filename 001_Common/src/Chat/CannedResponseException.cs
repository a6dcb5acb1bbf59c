/*
 * An application exception whose ExceptionType names one of two cases, a shortcut limit or a
 * sequence swap, so callers can branch on it.
 */
using System;

namespace FenvaLio.SightMax.Chat
{
    public class CannedResponseException : ApplicationException
    {
        public enum CannedResponseExceptionType
        {
            MaximumShortcutsUsed,
            InvalidSequenceSwap
        }

        public CannedResponseException(string message, CannedResponseExceptionType type)
            : base(message)
        {
            ExceptionType = type;
        }

        public CannedResponseExceptionType ExceptionType { get; private set; }
    }
}

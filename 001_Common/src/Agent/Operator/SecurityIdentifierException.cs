/*
 * An application exception whose ExceptionType tells callers which of two cases occurred, so they
 * can branch on the enum rather than parse the message.
 */
using System;

namespace FenvaLio.SightMax.Agent.Operator
{
    public class SecurityIdentifierException : ApplicationException
    {
        public enum SecurityIdentifierExceptionType
        {
            OperatorNotFound,
            OperatorTimedOut
        }

        public SecurityIdentifierException(string message, SecurityIdentifierExceptionType type)
            : base(message)
        {
            ExceptionType = type;
        }

        public SecurityIdentifierExceptionType ExceptionType { get; private set; }
    }
}

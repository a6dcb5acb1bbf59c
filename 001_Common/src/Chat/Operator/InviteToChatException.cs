/*
 * A message-only application exception with no type code or extra data.
 */
using System;

namespace FenvaLio.SightMax.Chat.Operator
{
    public class InviteToChatException : ApplicationException
    {
        public InviteToChatException(string message)
            : base(message)
        {
        }
    }
}

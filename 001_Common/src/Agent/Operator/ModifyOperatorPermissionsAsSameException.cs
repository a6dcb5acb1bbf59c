/*
 * Message-only application exception; the protected constructor is the one binary serialization
 * calls to rebuild it on the receiving side.
 */
using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Operator
{
    [Serializable]
    public class ModifyOperatorPermissionsAsSameException : ApplicationException
    {
        #region Constructors

        public ModifyOperatorPermissionsAsSameException(string message)
            : base(message)
        {
        }

        protected ModifyOperatorPermissionsAsSameException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}

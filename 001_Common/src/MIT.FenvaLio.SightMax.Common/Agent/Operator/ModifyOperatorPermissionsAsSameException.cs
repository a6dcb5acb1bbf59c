using System;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Agent.Operator
{
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
    public class ModifyOperatorPermissionsAsSameException : ApplicationException
    {
        #region Constructors

        public ModifyOperatorPermissionsAsSameException(string message)
            : base(message)
        {
        }
        #endregion
    }
}

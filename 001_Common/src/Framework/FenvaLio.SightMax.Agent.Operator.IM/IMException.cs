using System;
using System.Runtime.Serialization;
namespace FenvaLio.SightMax.Agent.Operator.IM
{
    /// <summary>
    /// Exponse this type over the add in service
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator.IM")]
    public class IMException : ApplicationException
    {
        /// <summary>
        /// The type of exception that has occured - in our case this is the reason why we could not create an IM,
        /// </summary>
        [DataMember(IsRequired = true)]
        public IMExceptionType ExceptionType { get; private set;}

        /// <summary>
        /// Cosntructor
        /// </summary>
        /// <param name="message">A useful human as to what went wrong</param>
        /// <param name="type">An enum reprsenting the IM exception type</param>
        public IMException(string message, IMExceptionType type) : base(message)
        {
            ExceptionType = type;
        }

        /// <summary>
        /// Reasons why an exception might have occured while attempting to establish a session with the operator.
        /// </summary>
        [DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator.IM")]
        public enum IMExceptionType
        {
            /// <summary>
            /// Operator was not found in the database
            /// </summary>
            [EnumMember]
            OperatorNotFound,

            /// <summary>
            /// The operator is not enabled for the current website level.
            /// </summary>
            [EnumMember]
            OperatorNotPermittedToView,

            /// <summary>
            /// The IM sessino does not exist
            /// </summary>
            [EnumMember]
            NoIMSessionFound,

            /// <summary>
            /// IM could not be persisted to the database
            /// </summary>
            [EnumMember]
            PersistError,

            [EnumMember]
            Unknown

        }
    }
}

using System;
using System.Runtime.Serialization;
namespace FenvaLio.SightMax.Agent.Operator.IM
{
    /// <summary>
    /// Exponse this type over the add in service
    /// </summary>
    [Serializable]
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
        /// Serialization constructor
        /// </summary>
        protected IMException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The key "ExceptionType" must match the one written in GetObjectData, or
            // deserialization throws SerializationException.
            ExceptionType = (IMExceptionType)info.GetValue("ExceptionType", typeof(IMExceptionType));
        }

        /// <summary>
        /// Adds the exception type to the serialized data
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Call the base first so the message and stack trace are stored along with the type.
            base.GetObjectData(info, context);
            info.AddValue("ExceptionType", ExceptionType);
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

            /// <summary>
            /// The values are implicit, from OperatorNotFound = 0 to Unknown = 4. Inserting a
            /// member shifts the numbers that binary serialization stores.
            /// </summary>
            [EnumMember]
            Unknown

        }
    }
}

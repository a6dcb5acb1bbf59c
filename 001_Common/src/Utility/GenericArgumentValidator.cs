using System;
namespace FenvaLio.SightMax.Utility
{
    /// <summary>
    /// Records methods that can be used to valdiate the state of generic function arguments.
    /// 
    /// </summary>
    class GenericArgumentValidator
    {
        // this class cannot be created.
        private GenericArgumentValidator()
        {
        }

        /// <summary>
        /// Ensures that an argument is not null.
        /// </summary>
        /// <param name="argument">The object to test.</param>
        /// <param name="name">The name of the object, i.e. the name of the parameter being passed to the generic method.</param>
        /// <param name="type">The type that the argument should be instance of.</param>
        internal static void ArgumentIsNotNull(object argument, string name, Type type)
        {
            if (argument == null)
            {
                // A null type formats as an empty slot in the message.
                string message = string.Format("Parameter {0} must be a valid instance of {1}", name, type);
                // ArgumentNullException takes the parameter name first and the message second, the
                // reverse of ArgumentException's order.
                throw new ArgumentNullException(name, message);
            }
        }
    }
}

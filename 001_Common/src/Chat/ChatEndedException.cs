using System.Runtime.Serialization;
using System;
namespace FenvaLio.SightMax.Chat
{
	/// <summary>
	/// The exception that is thrown when the chat ends.
	/// </summary>
	[Serializable]
	public class ChatEndedException : ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the ChatEndedException class with a specified error message.
		/// </summary>
		/// <param name="message">A message that describes the error. </param>
		public ChatEndedException(string message) : base(message)
		{
	
		}

		/// <summary>
		/// Serialization constructor
		/// </summary>
		protected ChatEndedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}

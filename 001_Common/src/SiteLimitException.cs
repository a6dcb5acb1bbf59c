using System;

namespace FenvaLio.SightMax
{
	/// <summary>
	/// A message-only application exception with no type code or extra data.
	/// </summary>
	public class SiteLimitException : ApplicationException
	{
		public SiteLimitException(string message)
			: base(message)
		{
		}
	}
}

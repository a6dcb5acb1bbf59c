/*
 * A message-only application exception with no type code or extra data.
 */
using System;

namespace FenvaLio.SightMax
{
	public class ModeErrorException : ApplicationException
	{
		public ModeErrorException(string message)
			: base(message)
		{
		}
	}
}

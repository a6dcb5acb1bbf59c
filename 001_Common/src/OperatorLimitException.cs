/*
 * A message-only application exception with no type code or extra data.
 */
using System;

namespace FenvaLio.SightMax
{
	public class OperatorLimitException : ApplicationException
	{
		public OperatorLimitException(string message)
			: base(message)
		{
		}
	}
}

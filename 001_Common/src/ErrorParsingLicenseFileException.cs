/*
 * A message-only exception; for example, a license date field that is not exactly eight bytes
 * raises it.
 */
using System;

namespace FenvaLio.SightMax
{
	public class ErrorParsingLicenseFileException : ApplicationException
	{
		public ErrorParsingLicenseFileException(string message)
			: base(message)
		{
		}
	}
}

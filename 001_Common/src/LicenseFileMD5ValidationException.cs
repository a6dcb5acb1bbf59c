/*
 * A message-only application exception with no type code or extra data.
 */
using System;

namespace FenvaLio.SightMax
{
	public class LicenseFileMD5ValidationException : ApplicationException
	{
		public LicenseFileMD5ValidationException(string message)
			: base(message)
		{
		}
	}
}

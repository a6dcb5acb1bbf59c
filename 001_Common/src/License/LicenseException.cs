/*
 * An application exception whose ExceptionType says which of two license cases occurred, an
 * invalid file or an expiry too far ahead, so callers can branch on it.
 */
using System;

namespace FenvaLio.SightMax.License
{
    public class LicenseException : ApplicationException
    {
        public enum LicenseExceptionType
        {
            InvalidLicenseFile,
            TimeTillLicenseExpiresTooGreat
        }

        public LicenseException(string message, LicenseExceptionType type)
            : base(message)
        {
            ExceptionType = type;
        }

        public LicenseExceptionType ExceptionType { get; private set; }
    }
}

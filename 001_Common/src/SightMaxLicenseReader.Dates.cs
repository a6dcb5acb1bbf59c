using System;

namespace FenvaLio.SightMax
{
	public partial class SightMaxLicenseReader
	{
		/// <summary>
		/// Reads a date stored as its ticks. Returns false (and DateTime.MinValue) when the file holds no date.
		/// </summary>
		public static bool GetDateFromByteArray(byte[] ba, out DateTime dt)
		{
			dt = DateTime.MinValue;
			if (null == ba || ba.Length != 8)
				throw new ErrorParsingLicenseFileException("Error loading license. The license could possibly be corrupted.");
			long ticks = BitConverter.ToInt64(ba, 0);
			// Zero or negative ticks, or ticks past DateTime.MaxValue, count as no date; only a
			// length other than eight bytes throws.
			if (ticks <= 0 || ticks > DateTime.MaxValue.Ticks)
				return false;
			dt = new DateTime(ticks);
			return true;
		}
	}
}

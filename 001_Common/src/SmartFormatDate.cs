using System;

namespace FenvaLio.SightMax
{
	/// <summary>
	/// Summary description for SmartFormatDate.
	/// </summary>
	public class SmartFormatDate
	{
		public SmartFormatDate()
		{
		}

		/// <summary>
		/// The result's Kind is Unspecified, whatever dt's Kind was.
		/// </summary>
		public static DateTime RoundToDay( DateTime dt)
		{
			// The default annoyingly includes hours & minutes in with the date.
			//  This constructor simply truncates them off.
			return new DateTime( dt.Year, dt.Month, dt.Day);
		}
	}
}

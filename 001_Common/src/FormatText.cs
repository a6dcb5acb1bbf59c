/*
 * Turns a duration into text, either as zero-padded "HH:MM:SS" or as one unit with one decimal
 * place, such as "1.7 Hours". The int, TimeSpan and DateTime overloads all turn their input into
 * ticks (10,000,000 per second) and pass it to the long overload, which does the work.
 */
using System;

namespace FenvaLio.SightMax
{
	/// <summary>
	/// Summary description for Format.
	/// </summary>
	public class FormatText
	{
		public FormatText()
		{
		}

		public static string FormatTimeSpan( int nSeconds, bool bHHMMSS)
		{
			// The multiplication uses a long literal, so a large second count does not overflow
			// int.
			return FormatTimeSpan( nSeconds * 10000000L, bHHMMSS);
		}

		public static string FormatTimeSpan( TimeSpan ts, bool bHHMMSS)
		{
			return FormatTimeSpan( ts.Ticks, bHHMMSS);
		}

		public static string FormatTimeSpan( DateTime dtStart, DateTime dtEnd, bool bHHMMSS)
		{
			// If dtEnd is earlier than dtStart, the ticks are negative, every unit stays 0, and
			// the result is "00:00:00" or "0 Second".
			return FormatTimeSpan( dtEnd.Ticks - dtStart.Ticks, bHHMMSS);
		}

		public static string FormatTimeSpan( long lTicks, bool bHHMMSS)
		{
			String sFormattedTime = "";

			try
			{
				long lHours = 0;
				long lMins	= 0;
				long lSecs	= 0;

				// 60 secs * 60 mins * 10 million ticks
				lHours	= (lTicks >= 60*60*10000000L) ? lTicks / (60*60*10000000L) : 0;
				// Removing the whole hours leaves only the remainder for the minutes step. For
				// example, 3725 s gives 1 hour and leaves 125 s, which is 2 minutes and 5 seconds.
				lTicks	-= (lHours * 60 * 60 * 10000000L);

				lMins	= lTicks >= 60 * 10000000L? lTicks / (60*10000000L) : 0;
				lTicks	-= (lMins * 60 * 10000000L);

				lSecs	= lTicks >= 10000000L? lTicks / 10000000L : 0;

				System.Text.StringBuilder sbFormattedTime = new System.Text.StringBuilder();

				if(bHHMMSS)
				{
					sbFormattedTime.Append( lHours.ToString( "00"));
					sbFormattedTime.Append( ":");
					sbFormattedTime.Append( lMins.ToString( "00"));
					sbFormattedTime.Append( ":");
					sbFormattedTime.Append( lSecs.ToString( "00"));
				}
				else
				{
					int nDecimalVal;

					if(lHours > 0)
					{
						sbFormattedTime.Append( lHours.ToString());
						sbFormattedTime.Append( ".");
						// Tenths of an hour come from the minutes, truncated. For 1 h 45 m, 450 /
						// 60 gives 7, so the text is "1.7 Hours".
						nDecimalVal = (int) (lMins*10) /60;
						sbFormattedTime.Append( nDecimalVal.ToString());
						sbFormattedTime.Append( (lHours == 1 && 0 == nDecimalVal) ? " Hour" : " Hours");
					}
					else if(lMins > 0)
					{
						sbFormattedTime.Append( lMins.ToString());
						sbFormattedTime.Append( ".");
						nDecimalVal = (int) (lSecs*10) /60;
						sbFormattedTime.Append( nDecimalVal.ToString());
						sbFormattedTime.Append( (lMins == 1 && 0 == nDecimalVal) ? " Minute" : " Minutes");
					}
					else
					{
						sbFormattedTime.Append( lSecs.ToString());
						// Both 0 and 1 take the singular "Second".
						sbFormattedTime.Append( (lSecs < 2) ? " Second" : " Seconds");
					}
				}

				sFormattedTime = sbFormattedTime.ToString();
			}
			catch(Exception e)
			{
				// After an exception the method returns an empty string.
				System.Diagnostics.Trace.WriteLine( "FormatTimeSpan()" + e.ToString());
			}

			return sFormattedTime;
		}
	}
}

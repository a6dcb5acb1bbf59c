/*
 * Static text helpers. One shortens a string to a maximum length with a trailing ellipsis. The
 * FormatTimeSpan overloads turn seconds, a TimeSpan or two dates into ticks and share one
 * formatter, which prints either hh:mm:ss or a short phrase in the largest whole unit.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace FenvaLio.SightMax.Utility
{
    /// <summary>
    /// Text formatting functions.
    /// </summary>
    public class FormatText
    {
        public static string EliipseIfNeeded(string s, int nMaxChars)
        {
            // The three dots take three characters, so at least four are needed to keep one
            // original character. For length 10 and a maximum of 8, the result is the first 5
            // characters plus the dots.
            if (nMaxChars < 4)
            {
                throw new ArgumentException("nMaxChars must be greater than 3", "nMaxChars");
            }

            if (s.Length > nMaxChars)
            {
                return s.Substring(0, nMaxChars-3) + "...";
            }
            return s;
        }

        public static string FormatTimeSpan(int nSeconds, bool bHHMMSS)
        {
            return FormatTimeSpan(nSeconds * TimeSpan.TicksPerSecond, bHHMMSS);
        }
        public static string FormatTimeSpan(TimeSpan ts, bool bHHMMSS)
        {
            return FormatTimeSpan(ts.Ticks, bHHMMSS);
        }
        public static string FormatTimeSpan(DateTime dtStart, DateTime dtEnd, bool bHHMMSS)
        {
            // An end earlier than the start gives negative ticks, which the formatter prints as
            // zero.
            long lTicks = dtEnd.Ticks-dtStart.Ticks;
            return FormatTimeSpan(lTicks, bHHMMSS);
        }
        public static string FormatTimeSpan(long lTicks, bool bHHMMSS)
        {
            string  sLenghOfVisit = "";

            try
            {
                long lTotalHours = 0, lTotalMins = 0, lTotalSecs = 0;

                // Each unit takes the whole count left after the larger units, and fractions of a
                // second are dropped. 5430 seconds give 1 hour, 30 minutes and 30 seconds, printed
                // as 01:30:30.
                lTotalHours = (lTicks >= TimeSpan.TicksPerHour) ? lTicks/TimeSpan.TicksPerHour : 0;
                lTicks -= lTotalHours * TimeSpan.TicksPerHour;

                lTotalMins = (lTicks >= TimeSpan.TicksPerMinute) ? lTicks/TimeSpan.TicksPerMinute : 0;
                lTicks -= lTotalMins * TimeSpan.TicksPerMinute;

                lTotalSecs = (lTicks >= TimeSpan.TicksPerSecond) ? lTicks/TimeSpan.TicksPerSecond : 0;

                StringBuilder sb = new StringBuilder();
                if (bHHMMSS)
                {
                    sb.Append(lTotalHours.ToString("00"));
                    sb.Append(":");
                    sb.Append(lTotalMins.ToString("00"));
                    sb.Append(":");
                    sb.Append(lTotalSecs.ToString("00"));
                }
                else
                {
                    if (lTotalHours > 0)
                    {
                        sb.Append(lTotalHours.ToString());
                        sb.Append(".");
                        // The tenths digit is truncated, not rounded. 30 minutes give 300/60 = 5,
                        // so 1.5 Hours, while 59 minutes give 1.9. Minutes under an hour use the
                        // seconds the same way.
                        int nDecimal = ((int)(lTotalMins*10))/60;
                        sb.Append(nDecimal.ToString());
                        sb.Append((lTotalHours == 1 && nDecimal == 0) ? " Hour" : " Hours");
                    }
                    else if (lTotalMins > 0)
                    {
                        sb.Append(lTotalMins.ToString());
                        sb.Append(".");
                        int nDecimal = ((int)(lTotalSecs*10))/60;
                        sb.Append(nDecimal.ToString());
                        sb.Append((lTotalMins == 1 && nDecimal == 0) ? " Minute" : " Minutes");
                    }
                    else
                    {
                        // Both 0 and 1 use the singular Second.
                        sb.Append(lTotalSecs.ToString());
                        sb.Append(lTotalSecs < 2 ? " Second" : " Seconds");
                    }
                }
                sLenghOfVisit = sb.ToString();
            }
            catch (Exception exc)
            {
                Trace.WriteLine("FormatTimeSpan()" + exc.ToString());
            }
            return sLenghOfVisit;
        }
    }

}

/*
 * Measures elapsed milliseconds against a stored Windows tick count. The constructors and
 * ResetWithOffset set the starting tick, GetTimeSpan reads the elapsed time, and ResetTimeSpan
 * reads it and restarts from now.
 */
using System.Runtime.InteropServices;
using System;

namespace FenvaLio.SightMax.Utility
{
	/// <summary>
	/// Measures elapsed time based on the system tick count.
	/// </summary>
	public class SmartTimeSpan
	{
		[DllImport("Kernel32", CharSet=CharSet.Unicode)]  
		private static extern UInt32 GetTickCount(); 

		private UInt32 m_nLastTickCount;

		public SmartTimeSpan()
		{
			m_nLastTickCount = GetTickCount();
		}

		public SmartTimeSpan(UInt32 nMilliseconds)
		{
			m_nLastTickCount = GetTickCount() - nMilliseconds;
		}

		private TimeSpan TimeSpan(bool bReset)
		{
			UInt32 nNewTick = GetTickCount();
			// GetTickCount wraps around to zero. For example, with last = MaxValue - 10 and new =
			// 5, the span is 5 + 10 = 15.
			UInt32 nSpan = (nNewTick < m_nLastTickCount) ?
				(nNewTick + (UInt32.MaxValue - m_nLastTickCount)) :
				(nNewTick - m_nLastTickCount);
			if(bReset)
				m_nLastTickCount = nNewTick;
			TimeSpan timeSpan = System.TimeSpan.FromMilliseconds(nSpan);
			return timeSpan;
		}

		public TimeSpan GetTimeSpan()
		{
			return TimeSpan(false);
		}

		public TimeSpan ResetTimeSpan()
		{
			return TimeSpan(true);
		}

		public void ResetWithOffset(UInt32 nMilliseconds)
		{
			m_nLastTickCount = GetTickCount() - nMilliseconds;
		}

		public static TimeSpan MaxTimeSpan
		{
			get
			{
				return System.TimeSpan.FromMilliseconds(UInt32.MaxValue);
			}
		}
	}
}

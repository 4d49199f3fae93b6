// Stand-in for NinjaTrader 8's bars and trading hours: a chart's bars in memory, each session ending at SessionEnd.
// Not NinjaTrader's code; only what the scripts in src/ call.
#region Using declarations
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace NinjaTrader.Data
{
	public class Bars : List<(DateTime Time, double Open, double Close, double Volume)>
	{
		public TimeSpan SessionEnd { get; set; } = new TimeSpan(16, 0, 0);
		public int CurrentBar { get; set; }

		// Intraday when two bars share a date.
		public BarsType BarsType
		{
			get { return new BarsType { IsIntraday = this.Select(bar => bar.Time.Date).Distinct().Count() < Count }; }
		}

		public bool IsLastBarOfSession
		{
			get { return this[CurrentBar].Time.TimeOfDay == SessionEnd; }
		}

		public int GetBar(DateTime time)
		{
			return FindIndex(bar => bar.Time >= time);
		}
	}

	public class BarsType
	{
		public bool IsIntraday { get; set; }
	}

	public class SessionIterator
	{
		readonly Bars bars;

		public SessionIterator(Bars bars)
		{
			this.bars = bars;
		}

		public DateTime ActualSessionEnd { get; private set; }

		// Finds the end of the session that holds the time given.
		public void GetNextSession(DateTime time, bool includesEndTimeStamp)
		{
			ActualSessionEnd = time.Date + bars.SessionEnd;
			if (time > ActualSessionEnd || (time == ActualSessionEnd && !includesEndTimeStamp))
				ActualSessionEnd = ActualSessionEnd.AddDays(1);
		}
	}
}

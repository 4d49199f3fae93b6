/*
 * Reads bars from a CSV file, runs the RelativeVolume indicator over them as a chart would, and
 * prints the indicator's series for the last session, then every text it drew. Main first checks
 * the state the indicator reached when it was constructed: a terminated one has its log lines
 * written to standard error and exits with 1. Otherwise Show takes the file path from the first
 * argument.
 */
#region Using declarations
using System;
using System.Globalization;
using System.IO;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators.GalveVan;
#endregion

// Does NinjaTrader's part for RelativeVolume: a chart of the bars in a CSV file, one bar a line:
// yyyy-MM-dd HH:mm,open,high,low,close,volume
namespace NinjaTrader.Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			RelativeVolume indicator = new RelativeVolume();
			if (indicator.State == State.Terminated)
			{
				foreach (string log in indicator.Logs)
					Console.Error.WriteLine(log);
				return 1;
			}
			Show(indicator, args[0]);
			return 0;
		}

		// Past the licence check: what a chart does with the indicator.
		public static void Show(RelativeVolume indicator, string path)
		{
			Bars bars = new Bars();
			foreach (string line in File.ReadAllLines(path))
			{
				string[] fields = line.Split(',');
				// Fields 1, 4 and 5 are open, close and volume; high and low are skipped because
				// each bar holds only time, open, close and volume.
				bars.Add((DateTime.ParseExact(fields[0], "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture), Number(fields[1]), Number(fields[4]), Number(fields[5])));
			}
			// Run begins at Configure, so SetDefaults has to be set first.
			indicator.SetState(State.SetDefaults);
			indicator.Run(bars, new Instrument(), new ChartControl());

			SessionIterator sessionIterator = new SessionIterator(bars);
			// Passing true keeps a last bar stamped exactly at the session end in its own session:
			// a last bar at 16:00 gives that same day's 16:00.
			sessionIterator.GetNextSession(bars[bars.Count - 1].Time, true);
			Console.WriteLine("time,volume,UpVolume,DownVolume,RelativeVol,FactorBar,FactorDay");
			for (int bar = 0; bar < bars.Count; bar++)
			{
				// Series count back from the current bar, which stays on the last bar after Run:
				// with 10 bars, bar 7 is 2 bars ago.
				int barsAgo = bars.Count - 1 - bar;
				// Only bars after the previous day's session end are printed, which for daily
				// sessions is the last session.
				if (bars[bar].Time > sessionIterator.ActualSessionEnd.AddDays(-1))
					Console.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm},{1},{2},{3},{4},{5},{6}", bars[bar].Time, bars[bar].Volume, indicator.UpVolume[barsAgo], indicator.DownVolume[barsAgo]
						, indicator.RelativeVol[barsAgo], indicator.FactorBar[barsAgo], indicator.FactorDay[barsAgo]));
			}
			// A fixed text reports its Position, and any other text reports its bar time and
			// price.
			foreach (var drawn in indicator.DrawObjects)
				Console.WriteLine("{0} at {1}: {2}", drawn.Key, drawn.Value.Position?.ToString() ?? drawn.Value.Time + " " + drawn.Value.Y, drawn.Value.DisplayText);
		}

		static double Number(string field)
		{
			return double.Parse(field, CultureInfo.InvariantCulture);
		}
	}
}

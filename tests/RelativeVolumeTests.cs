/*
 * Runs RelativeVolume over made-up sessions and checks its volume split, its relative volume and
 * factors, the texts it draws, its set-up errors and its licence refusal. Sessions builds the
 * bars. Run does the host's steps in the same order as the chart.
 */
#region Using declarations
using System;
using NinjaTrader.Cbi;
using NinjaTrader.Custom;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators.GalveVan;
using Xunit;
#endregion

namespace NinjaTrader.Tests
{
	public class RelativeVolumeTests
	{
		// Sessions ending yesterday, each ending at 16:00 with bars half an hour apart; the second bar of a day falls.
		// A day's volumes are 100 x days ago, plus 10 a bar: yesterday 100, 110, 120.
		static Bars Sessions(int days, int barsPerDay = 3)
		{
			Bars bars = new Bars();
			// With three bars a day the times are 15:00, 15:30 and 16:00, so each day's last bar
			// lands on SessionEnd. Two days back gives volumes 200, 210 and 220.
			for (int day = days; day >= 1; day--)
				for (int bar = 0; bar < barsPerDay; bar++)
					bars.Add((DateTime.Today.AddDays(-day).AddHours(16).AddMinutes(30 * (bar - barsPerDay + 1)), 10, bar == 1 ? 9 : 11, 100 * day + 10 * bar));
			return bars;
		}

		// Behind the licence check: the chart's part, as NinjaTrader does it.
		static RelativeVolume Run(Bars bars, Action<RelativeVolume> settings, InstrumentType instrumentType = InstrumentType.Stock)
		{
			RelativeVolume indicator = new RelativeVolume();
			// The settings go in after SetDefaults so that the defaults do not overwrite them.
			indicator.SetState(State.SetDefaults);
			settings(indicator);
			Instrument instrument = new Instrument();
			instrument.MasterInstrument.InstrumentType = instrumentType;
			indicator.Run(bars, instrument, new ChartControl());
			return indicator;
		}

		[Theory]
		[InlineData(InstrumentType.Stock, 120, 110)]
		[InlineData(InstrumentType.CryptoCurrency, 0.0000012, 0.0000011)]
		public void SplitsVolumeByBarDirection(InstrumentType instrumentType, double upVolume, double downVolume)
		{
			// Yesterday's last bar rises with 120 and its middle bar falls with 110. The crypto
			// cases are those volumes divided by 100000000, compared to 12 decimal places.
			RelativeVolume indicator = Run(Sessions(1), rv => { }, instrumentType);

			Assert.Equal(upVolume, indicator.UpVolume[0], 12);
			Assert.Equal(0, indicator.DownVolume[0]);
			Assert.Equal(0, indicator.UpVolume[1]);
			Assert.Equal(downVolume, indicator.DownVolume[1], 12);
		}

		[Fact]
		public void RelativeVolumeIsTheMeanAtTheSameTimeOfDay()
		{
			RelativeVolume indicator = Run(Sessions(4), rv => rv.LookBackDays = 2);

			// The 16:00 bars two and three days back have volumes 220 and 320, which gives a mean
			// of 270.
			Assert.Equal((220 + 320) / 2.0, indicator.RelativeVol[0]);
			// With LookBackDays 1 the start date is yesterday: the day before is not computed.
			indicator = Run(Sessions(4), rv => rv.LookBackDays = 1);
			Assert.Equal(220, indicator.RelativeVol[0]);
			// Three bars ago is the 16:00 bar of the day before yesterday.
			Assert.Equal(0, indicator.RelativeVol[3]);
			// No session has ended yet when they end at 17:00.
			Bars unended = Sessions(4);
			// Bars at 16:00 never match 17:00, so no bar is the last bar of its session.
			unended.SessionEnd = new TimeSpan(17, 0, 0);
			Assert.Equal(0, Run(unended, rv => rv.LookBackDays = 2).RelativeVol[0]);
		}

		[Theory]
		[InlineData(true, true, "Bar: 0.44\nDay: 0.42")]
		[InlineData(true, false, "Bar: 0.44")]
		[InlineData(false, true, "Day: 0.42")]
		public void FactorsAreShownAtTopRight(bool factorCurrentBar, bool factorCurrentDay, string text)
		{
			RelativeVolume indicator = Run(Sessions(4), rv => { rv.LookBackDays = 2; rv.FactorCurrentBar = factorCurrentBar; rv.FactorCurrentDay = factorCurrentDay; });

			// Bar is 120 / 270 ≈ 0.44. Day is 330 / 780 ≈ 0.42, with 780 being the per-bar means
			// 250, 260 and 270 added up. The two parts are joined by a newline.
			Assert.Equal(text, indicator.DrawObjects["rvolFactor"].DisplayText);
			Assert.Equal(TextPosition.TopRight, indicator.DrawObjects["rvolFactor"].Position);
			if (factorCurrentBar)
				Assert.Equal(120 / 270.0, indicator.FactorBar[0], 12);
			if (factorCurrentDay)
				Assert.Equal((100 + 110 + 120) / (250 + 260 + 270.0), indicator.FactorDay[0], 12);
		}

		[Fact]
		public void PriorDaysShowTheDayFactorAtTheDaysHighestVolume()
		{
			RelativeVolume indicator = Run(Sessions(4), rv => { rv.LookBackDays = 2; rv.FactorPriorDays = true; });
			DateTime sessionEnd = DateTime.Today.AddDays(-1).AddHours(16);

			// The tag adds the session end's default string form, and the text sits at the day's
			// highest volume, 120, on its 16:00 bar.
			Text text = indicator.DrawObjects["historicalFactor" + sessionEnd];
			Assert.Equal("Day: 0.42", text.DisplayText);
			Assert.Equal(sessionEnd, text.Time);
			Assert.Equal(120, text.Y);
		}

		[Theory]
		[InlineData(Calculate.OnBarClose, 5, true)]
		[InlineData(Calculate.OnBarClose, 2, false)]
		[InlineData(Calculate.OnEachTick, 4, true)]
		[InlineData(Calculate.OnEachTick, 2, false)]
		public void TooFewSessionsAskForMoreDays(Calculate calculate, int lookBackDays, bool insufficient)
		{
			// All cases use four sessions, and the drawn text stays empty when the data is enough.
			RelativeVolume indicator = Run(Sessions(4), rv => { rv.Calculate = calculate; rv.LookBackDays = lookBackDays; });

			Text text = indicator.DrawObjects["NinjaScriptInfo"];
			Assert.Equal(TextPosition.TopLeft, text.Position);
			Assert.Equal(insufficient, text.DisplayText.StartsWith("Insufficient Data"));
			Assert.Equal(insufficient, text.DisplayText != "");
		}

		[Theory]
		[InlineData(Calculate.OnPriceChange, 3, Resource.NinjaScriptOnPriceChangeError, Resource.NinjaScriptOnPriceChangeError)]
		[InlineData(Calculate.OnBarClose, 1, Resource.CurrentDayOHLError, "RelativeVolumeError")]
		public void WrongSetUpIsShownAndLogged(Calculate calculate, int barsPerDay, string text, string log)
		{
			// Three sessions with LookBackDays 2 leave the last bar's check silent, so the set-up text stays.
			RelativeVolume indicator = Run(Sessions(3, barsPerDay), rv => { rv.Calculate = calculate; rv.LookBackDays = 2; });

			// Only the price-change message has a {0} for the name. One bar a day gives every bar
			// its own date, so the bars do not count as intraday.
			Assert.Equal(String.Format(text, "RelativeVolume"), indicator.DrawObjects["NinjaScriptInfo"].DisplayText);
			Assert.Equal(TextPosition.BottomRight, indicator.DrawObjects["NinjaScriptInfo"].Position);
			// Log adds the level and a colon before each message.
			Assert.Contains("Error: " + String.Format(log, "RelativeVolume"), indicator.Logs);
		}

		[Fact]
		public void TheLicenceServerRefusesTheVendorLicence()
		{
			RelativeVolume indicator = new RelativeVolume();

			// Constructing the indicator is enough here, with no SetDefaults and no Run.
			Assert.Equal(State.Terminated, indicator.State);
			Assert.Contains("Error: GalveVan RelativeVolume: the licence server refused the licence", indicator.Logs);
		}
	}
}

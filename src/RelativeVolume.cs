/*
 * Plots each bar's volume as an up or down bar and, once enough sessions exist, a line with the
 * average volume of same-time bars over the prior LookBackDays sessions. OnStateChange sets
 * defaults, fixes a start date from today and creates the session iterator and two factor series
 * once data loads. OnBarUpdate fills the plots, counts finished sessions, derives bar and day
 * factors from the average line and writes them as fixed chart text. Warnings about too little
 * data are drawn and cleared near the last bar.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using NinjaTrader.Cbi;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript;
using NinjaTrader.Data;
using System.Windows.Media.Animation;
using NinjaTrader.Core;
using NinjaTrader.Gui.Chart;
using System.Windows.Shapes;
#region Custom added using references
using NinjaTrader.NinjaScript.DrawingTools;
#endregion
#endregion
//This namespace holds Indicators in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.Indicators.GalveVan
{
	public class RelativeVolume : Indicator
	{
		/// <summary>
		/// Count of session-closing bars seen so far; the calculations wait until it reaches
		/// LookBackDays.
		/// </summary>
		int 	daysOnChart;
		/// <summary>
		/// Bars at or before this date are never averaged; it is set once in Configure.
		/// </summary>
		DateTime startDateRelativeVolume;

		SessionIterator sessionIterator;
		/// <summary>
		/// Per-bar outputs that are not plotted; they are exposed through FactorBar and FactorDay.
		/// </summary>
		Series<double> factorBar;
		Series<double> factorDay;
		
		public RelativeVolume():base()
		{
			VendorLicense("GalveVan", "RelativeVolume", "www.vendor.example", "support@vendor.example");
		}
		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description								= @"Evaluate current volume against the average volume for that specific timeframe in prior sessions";
				Name									= "RelativeVolume";
				Calculate								= Calculate.OnBarClose;
				DrawOnPricePanel						= false;
				IsOverlay								= false;
				IsSuspendedWhileInactive				= true;
				ScaleJustification						= ScaleJustification.Left;

				LookBackDays			= 20;
				FactorCurrentBar		= true;
				FactorCurrentDay		= true;
				FactorPriorDays 		= false;

				FactorCurrentBarText		= "Bar: ";
				FactorCurrentDayText		= "Day: ";

				// Plot order fixes the Values indexes: 0 is up volume, 1 is down volume and 2 is
				// the average that RelativeVol reads.
				AddPlot(new Stroke(Brushes.DarkCyan, 2), PlotStyle.Bar, Custom.Resource.VolumeUp);
				AddPlot(new Stroke(Brushes.Crimson, 2), PlotStyle.Bar, Custom.Resource.VolumeDown);
				AddPlot(new Stroke(Brushes.Goldenrod, 1), PlotStyle.Line, "Relative Volume");
				AddLine(Brushes.DarkGray, 0, Custom.Resource.NinjaScriptIndicatorZeroLine);
				
			} else if (State == State.Configure)
				{
				// The indicator still runs under OnPriceChange; it only shows and logs an error.
				if(Calculate == Calculate.OnPriceChange)
			 	{
					Draw.TextFixed(this, "NinjaScriptInfo", String.Format(Custom.Resource.NinjaScriptOnPriceChangeError, Name), TextPosition.BottomRight);
					Log(String.Format(Custom.Resource.NinjaScriptOnPriceChangeError, Name), LogLevel.Error);
			 	} 
			 	// Integer division adds two days per whole week to cover weekends, so 20 lookback
			 	// days reach back 20 + 2*2 = 24 calendar days.
			 	startDateRelativeVolume	= DateTime.Today.AddDays(-LookBackDays-LookBackDays/7*2);
			} else if(State == State.DataLoaded)
			{
				daysOnChart = 0;
				sessionIterator = new SessionIterator(Bars);
				factorBar 	= new Series<double>(this);
				factorDay 	= new Series<double>(this);
			} else if (State == State.Historical)
				{
				// Same-time-of-day matching needs intraday bars, so other bar types get an
				// on-chart error but keep running.
				if(Bars.BarsType.IsIntraday == false)
				{
					Draw.TextFixed(this, "NinjaScriptInfo",  Custom.Resource.CurrentDayOHLError, TextPosition.BottomRight);
					Log("RelativeVolumeError", LogLevel.Error);
				}
			return;
			}
		}
		protected override void OnBarUpdate()
		{
			// A bar closing at or above its open counts as up, and the other plot is reset so only
			// one bar is drawn; crypto volume goes through the platform conversion first.
			if (Close[0] >= Open[0])
			{
				UpVolume[0] = Instrument.MasterInstrument.InstrumentType == InstrumentType.CryptoCurrency ? Globals.ToCryptocurrencyVolume((long)Volume[0]) : Volume[0];
				DownVolume.Reset();
			}
			else
			{
				UpVolume.Reset();
				DownVolume[0] = Instrument.MasterInstrument.InstrumentType == InstrumentType.CryptoCurrency ? Globals.ToCryptocurrencyVolume((long)Volume[0]) : Volume[0];
			}
			if (Bars.IsLastBarOfSession)
			{
				daysOnChart++;
			}
			// Calculate volumes once lookBackDays (typically 20 days ) exist.
			if (Time[0] > startDateRelativeVolume && daysOnChart >= LookBackDays)
			{
				double volumeSum 	= 0;
				String factorBarTxt = "";
				String factorDayTxt = "";
				int nDays = 1;
				int dayAdded = 0;

				// If no average volume has been calculated, look back through prior bars
				// at the same time of day
				if(RelativeVol[0] == 0)
				{
					// Scans every earlier bar and sums the first LookBackDays whose clock time
					// equals this bar's, e.g. on 5-minute bars at 10:05 with 20 days, the twenty
					// most recent prior 10:05 bars. If fewer match, the average stays 0 and no
					// factor is shown.
					for (nDays = 1; nDays < CurrentBar; nDays++)
					{
						if(Time[0].TimeOfDay == Time[nDays].TimeOfDay  && dayAdded < LookBackDays)
						{
							volumeSum = volumeSum + Volume[nDays];
							dayAdded++;
						}
						// Divides by the fixed count rather than the matches found, so it is
						// written only once that count is reached.
						if(dayAdded == LookBackDays)
						{
							RelativeVol[0] = volumeSum/LookBackDays;
						}
					}
				}

			if(RelativeVol[0] != 0)
			{
				if (FactorCurrentBar){
					// Bar factor, e.g. volume 300 against an average of 150 gives 2; "0.##" keeps
					// at most two decimals.
					factorBar[0] = Volume[0]/RelativeVol[0];
					factorBarTxt = String.Format("{0:0.##}",factorBar[0]);
				}

				double maxVol = 0;
				if (FactorCurrentDay){
					int addBack			= 0;
					double volSum		= 0;
					double avgVol		= 0;
					
					// Walks back through bars sharing this bar's day of year, summing actual
					// volume and each bar's average; volumes 100, 200, 300 against averages of 150
					// give 600/450 = 1.33. maxVol keeps the day's largest bar volume for the label
					// height.
					while(Time[0].Date.DayOfYear == Time[addBack].Date.DayOfYear){
						volSum			= volSum + Volume[addBack];
						avgVol			= avgVol + RelativeVol[addBack];
						if(Volume[addBack] > maxVol){
							maxVol = Volume[addBack];
						}
						addBack++;
					}

					factorDay[0] 		= volSum / avgVol;
					factorDayTxt 		= String.Format("{0:0.##}",factorDay[0]);
				}

				// At most one of these three branches matches; all use the same tag, so each call
				// replaces the previous text.
				if(FactorCurrentBar && FactorCurrentDay){
						Draw.TextFixed(this, "rvolFactor", FactorCurrentBarText+factorBarTxt+"\n"+FactorCurrentDayText+factorDayTxt
								, TextPosition.TopRight, ChartControl.Properties.ChartText, ChartControl.Properties.LabelFont, Brushes.Transparent, Brushes.Transparent, 0);
				}

				if(FactorCurrentBar && !FactorCurrentDay){
						Draw.TextFixed(this, "rvolFactor", FactorCurrentBarText+factorBarTxt
								, TextPosition.TopRight, ChartControl.Properties.ChartText, ChartControl.Properties.LabelFont, Brushes.Transparent, Brushes.Transparent, 0);
				}

				if(!FactorCurrentBar && FactorCurrentDay){
						Draw.TextFixed(this, "rvolFactor", FactorCurrentDayText+factorDayTxt
								, TextPosition.TopRight, ChartControl.Properties.ChartText, ChartControl.Properties.LabelFont, Brushes.Transparent, Brushes.Transparent, 0);
				}

				if(FactorPriorDays)
				{
					// Positions the iterator on the session holding this bar so its actual end can
					// be compared with the bar time.
					sessionIterator.GetNextSession(Time[0], true);

					if(Time[0] == sessionIterator.ActualSessionEnd)
					{
						// The tag includes the bar time, so each finished session keeps its own
						// label; maxVol and factorDayTxt come from the day block, so with
						// FactorCurrentDay off the label is empty and sits at zero.
						Draw.Text(this, "historicalFactor" + Time[0], true, FactorCurrentDayText + factorDayTxt
							, CurrentBar - Bars.GetBar(Time[0]), maxVol, 0
							, ChartControl.Properties.ChartText, ChartControl.Properties.LabelFont, TextAlignment.Right, Brushes.Transparent, ChartControl.Properties.ChartText, 30);
					}
				}
				nDays = CurrentBar;
			}
		}

		// Drawn only when CurrentBar is one bar before the end under OnEachTick, or on the final
		// bar otherwise; the day thresholds also differ by one between the modes.
		if (Calculate == Calculate.OnEachTick && Bars.Count - 2 == CurrentBar && daysOnChart < LookBackDays)
			{
				Draw.TextFixed(this, "NinjaScriptInfo", "Insufficient Data to calculate Relative Volume, increase Days to Load in Chart > Data Series or decrease Lookback days in Relative Volume indicator config", TextPosition.TopLeft,  ChartControl.Properties.ChartText, ChartControl.Properties.LabelFont, Brushes.Transparent, Brushes.Transparent, 0);
			}
		
		if (Calculate == Calculate.OnEachTick && Bars.Count - 2 == CurrentBar && daysOnChart > LookBackDays)
			{
				// Redraws the shared warning tag with no text, replacing the warning once enough
				// sessions exist.
				Draw.TextFixed(this, "NinjaScriptInfo", "", TextPosition.TopLeft,  ChartControl.Properties.ChartText, ChartControl.Properties.LabelFont, Brushes.Transparent, Brushes.Transparent, 0);
			}
		
		if (Calculate != Calculate.OnEachTick && Bars.Count - 1 == CurrentBar && daysOnChart < LookBackDays + 1)
			{
				Draw.TextFixed(this, "NinjaScriptInfo", "Insufficient Data to calculate Relative Volume, increase Days to Load in Chart > Data Series or decrease Lookback days in Relative Volume indicator config", TextPosition.TopLeft,  ChartControl.Properties.ChartText, ChartControl.Properties.LabelFont, Brushes.Transparent, Brushes.Transparent, 0);
			}
			if (Calculate != Calculate.OnEachTick && Bars.Count - 1 == CurrentBar && daysOnChart > LookBackDays +1)
			{
				Draw.TextFixed(this, "NinjaScriptInfo", "", TextPosition.TopLeft,  ChartControl.Properties.ChartText, ChartControl.Properties.LabelFont, Brushes.Transparent, Brushes.Transparent, 0);
			}
		
		}
		#region Properties

		/// <summary>
		/// The Values index must match the AddPlot order in SetDefaults.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public Series<double> DownVolume
		{
			get { return Values[1]; }
		}

		[Browsable(false), XmlIgnore]
		public Series<double> UpVolume
		{
			get { return Values[0]; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public Series<double> RelativeVol
		{
			get { return Values[2]; }
		}

		/// <summary>
		/// Gives public access to the unplotted factor series; bars where no factor was computed
		/// are never set.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public Series<double> FactorDay
		{
			get { return factorDay; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public Series<double> FactorBar
		{
			get { return factorBar; }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Lookback Days", GroupName = "NinjaScriptParameters", Order = 1)]
		public int LookBackDays
		{ get; set; }

		//Factors config
		[Display(ResourceType = typeof(Custom.Resource), Name = "Factor - Bar", GroupName = "NinjaScriptParameters", Order = 10)]
		public bool FactorCurrentBar
		{ get; set; }

		[Display(ResourceType = typeof(Custom.Resource), Name = "Factor - Bar Text Prefix", GroupName = "NinjaScriptParameters", Order = 11)]
		public string FactorCurrentBarText
		{ get; set; }

		[Display(ResourceType = typeof(Custom.Resource), Name = "Factor - Day", GroupName = "NinjaScriptParameters", Order = 20)]
		public bool FactorCurrentDay
		{ get; set; }

		[Display(ResourceType = typeof(Custom.Resource), Name = "Factor - Day Text Prefix", GroupName = "NinjaScriptParameters", Order = 21)]
		public string FactorCurrentDayText
		{ get; set; }

		[Display(ResourceType = typeof(Custom.Resource), Name = "Factor - Prior Days", GroupName = "NinjaScriptParameters", Order = 30)]
		public bool FactorPriorDays
		{ get; set; }

		#endregion
	}
}

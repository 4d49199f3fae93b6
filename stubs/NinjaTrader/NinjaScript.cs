// Stand-in for NinjaTrader 8, the host that loads NinjaScript: the script's base and the host's part of running it.
// Not NinjaTrader's code; only what the scripts in src/ call, and nothing is rendered.
#region Using declarations
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Gui.Tools;
using NinjaTrader.NinjaScript.DrawingTools;
#endregion

namespace NinjaTrader.NinjaScript
{
	public enum State { SetDefaults, Configure, DataLoaded, Historical, Terminated }

	public enum Calculate { OnBarClose, OnEachTick, OnPriceChange }

	public abstract class NinjaScriptBase
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public Calculate Calculate { get; set; }
		public State State { get; private set; }
		public Bars Bars { get; private set; }
		public int CurrentBar { get { return Bars.CurrentBar; } }
		public Instrument Instrument { get; private set; }
		public ChartControl ChartControl { get; private set; }
		public Series<DateTime> Time { get; private set; }
		public Series<double> Open { get; private set; }
		public Series<double> Close { get; private set; }
		public Series<double> Volume { get; private set; }
		public List<Series<double>> Values { get; } = new List<Series<double>>();
		public Dictionary<string, Text> DrawObjects { get; } = new Dictionary<string, Text>();
		public List<string> Logs { get; } = new List<string>();

		protected virtual void OnStateChange()
		{
		}

		protected virtual void OnBarUpdate()
		{
		}

		protected void AddPlot(Stroke stroke, PlotStyle plotStyle, string name)
		{
			Values.Add(new Series<double>(this));
		}

		/// <summary>
		/// The line is not kept in this stub, unlike NinjaTrader, which adds it to the indicator's
		/// lines.
		/// </summary>
		protected void AddLine(Brush brush, double value, string name)
		{
		}

		protected void Log(string message, LogLevel logLevel)
		{
			Logs.Add(logLevel + ": " + message);
		}

		// The licence server stands in here too, and it always refuses.
		protected void VendorLicense(string vendor, string product, string url, string email)
		{
			Log(String.Format("{0} {1}: the licence server refused the licence", vendor, product), LogLevel.Error);
			State = State.Terminated;
		}

		public void SetState(State state)
		{
			State = state;
			OnStateChange();
		}

		// Does the host's part: the states that lead to the chart, then each bar, oldest first. The bars load after Configure.
		public void Run(Bars bars, Instrument instrument, ChartControl chartControl)
		{
			Instrument		= instrument;
			ChartControl	= chartControl;
			Time			= new Series<DateTime>(this);
			Open			= new Series<double>(this);
			Close			= new Series<double>(this);
			Volume			= new Series<double>(this);
			SetState(State.Configure);
			Bars			= bars;
			SetState(State.DataLoaded);
			// This stub stops after the historical bars, unlike NinjaTrader, which goes on to
			// Transition and Realtime.
			SetState(State.Historical);
			for (int bar = 0; bar < bars.Count; bar++)
			{
				bars.CurrentBar	= bar;
				Time[0]			= bars[bar].Time;
				Open[0]			= bars[bar].Open;
				Close[0]		= bars[bar].Close;
				Volume[0]		= bars[bar].Volume;
				OnBarUpdate();
			}
		}
	}

	// A value by bars ago from its owner's current bar; one never set, or reset, reads as default.
	public class Series<T>
	{
		readonly NinjaScriptBase owner;
		readonly Dictionary<int, T> values = new Dictionary<int, T>();

		public Series(NinjaScriptBase owner)
		{
			this.owner = owner;
		}

		public T this[int barsAgo]
		{
			get
			{
				T value;
				values.TryGetValue(owner.CurrentBar - barsAgo, out value);
				return value;
			}
			set { values[owner.CurrentBar - barsAgo] = value; }
		}

		public void Reset()
		{
			values.Remove(owner.CurrentBar);
		}
	}
}

namespace NinjaTrader.NinjaScript.Indicators
{
	public class Indicator : NinjaScriptBase
	{
		public bool IsOverlay { get; set; }
		public bool DrawOnPricePanel { get; set; }
		public bool IsSuspendedWhileInactive { get; set; }
		public ScaleJustification ScaleJustification { get; set; }
	}
}

namespace NinjaTrader.NinjaScript.DrawingTools
{
	// A drawn text as the chart would show it: at a fixed Position, or at a bar's Time and a price Y.
	public class Text
	{
		public string DisplayText { get; set; }
		public TextPosition? Position { get; set; }
		public DateTime Time { get; set; }
		public double Y { get; set; }
	}

	public class PriceLevel
	{
	}

	public static class Draw
	{
		public static void TextFixed(NinjaScriptBase owner, string tag, string text, TextPosition textPosition)
		{
			owner.DrawObjects[tag] = new Text { DisplayText = text, Position = textPosition };
		}

		public static void TextFixed(NinjaScriptBase owner, string tag, string text, TextPosition textPosition, Brush textBrush, SimpleFont font, Brush outlineBrush, Brush areaBrush, int areaOpacity)
		{
			TextFixed(owner, tag, text, textPosition);
		}

		/// <summary>
		/// Brushes, font, alignment and pixel offset are ignored in this stub, while NinjaTrader
		/// draws with them.
		/// </summary>
		public static void Text(NinjaScriptBase owner, string tag, bool isAutoScale, string text, int barsAgo, double y, int yPixelOffset, Brush textBrush, SimpleFont font, TextAlignment alignment, Brush outlineBrush, Brush areaBrush, int areaOpacity)
		{
			owner.DrawObjects[tag] = new Text { DisplayText = text, Time = owner.Time[barsAgo], Y = y };
		}
	}
}

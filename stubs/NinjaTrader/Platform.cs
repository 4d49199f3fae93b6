// Stand-in for NinjaTrader 8's platform types and the few WPF types that the scripts in src/ pass along.
// Not NinjaTrader's or WPF's code; only what the scripts call, and nothing is rendered.
namespace NinjaTrader.Cbi
{
	public enum InstrumentType { Stock, CryptoCurrency }

	public enum LogLevel { Error }

	public class Instrument
	{
		public MasterInstrument MasterInstrument { get; } = new MasterInstrument();
	}

	public class MasterInstrument
	{
		public InstrumentType InstrumentType { get; set; }
	}
}

namespace NinjaTrader.Core
{
	public static class Globals
	{
		// A cryptocurrency's volume travels as a whole count of hundred-millionths of a coin.
		public static double ToCryptocurrencyVolume(long volume)
		{
			return volume / 100000000.0;
		}
	}
}

namespace NinjaTrader.Custom
{
	public static class Resource
	{
		public const string VolumeUp						= "Up volume";
		public const string VolumeDown						= "Down volume";
		public const string NinjaScriptIndicatorZeroLine	= "Zero line";
		public const string NinjaScriptOnPriceChangeError	= "{0} does not work with Calculate on price change: use on bar close or on each tick";
		public const string CurrentDayOHLError				= "This indicator works only on intraday bars";
	}
}

namespace NinjaTrader.Gui
{
	public enum PlotStyle { Bar, Line }

	/// <summary>
	/// The brush and width are dropped in this stub, unlike NinjaTrader's Stroke, which keeps them.
	/// </summary>
	public class Stroke
	{
		public Stroke(System.Windows.Media.Brush brush, float width)
		{
		}
	}
}

namespace NinjaTrader.Gui.Chart
{
	public enum ScaleJustification { Left }

	public class ChartControl
	{
		public ChartControlProperties Properties { get; } = new ChartControlProperties();
	}

	public class ChartControlProperties
	{
		public System.Windows.Media.Brush ChartText { get; set; }
		public Tools.SimpleFont LabelFont { get; set; }
	}
}

namespace NinjaTrader.Gui.Tools
{
	public class SimpleFont
	{
	}
}

namespace NinjaTrader.Gui.NinjaScript
{
}

namespace System.Windows
{
	public enum TextAlignment { Right }
}

namespace System.Windows.Media
{
	public class Brush
	{
	}

	public static class Brushes
	{
		public static readonly Brush DarkCyan = new Brush(), Crimson = new Brush(), Goldenrod = new Brush(), DarkGray = new Brush(), Transparent = new Brush();
	}
}

namespace System.Windows.Media.Animation
{
}

namespace System.Windows.Shapes
{
}

namespace System.Windows.Threading
{
}

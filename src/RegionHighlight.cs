#region Using declarations
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
#endregion

//This namespace holds Drawing tools in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.DrawingTools
{
	/// <summary>
	/// Internal, so only code in this assembly can use these two modes.
	/// </summary>
	internal enum RegionHighlightMode { Time, Price }
}

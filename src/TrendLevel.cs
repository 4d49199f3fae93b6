/*
 * Reuses everything from PriceLevel unchanged under its own type name, adding no members of its
 * own.
 */
#region Using declarations
using NinjaTrader.Cbi;
using NinjaTrader.Gui;
using NinjaTrader.Gui.NinjaScript;
using NinjaTrader.Gui.Tools;
using NinjaTrader.NinjaScript;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
#endregion
namespace NinjaTrader.NinjaScript.DrawingTools
{
	public class TrendLevel : PriceLevel
	{
	}
}

#region Using declarations
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Gui.Chart;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using NinjaTrader.Gui.Tools;

#endregion

// This namespace holds Drawing tools in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.DrawingTools
{
	/// <summary>
	/// Display names come from the resource converter named here. Reordering members changes their
	/// numeric values.
	/// </summary>
	[TypeConverter("NinjaTrader.Custom.ResourceEnumConverter")]
	public enum TextPosition { BottomLeft, BottomRight, Center, TopLeft, TopRight }

}

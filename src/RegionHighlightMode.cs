/*
 * Defines two region highlight modes, Time and Price, backed by the integers 0 and 1.
 */
#region Using declarations
using System.ComponentModel.DataAnnotations;
using MessageBox = NinjaTrader.Gui.Tools.MessageBox;
#endregion

namespace NinjaTrader.NinjaScript.DrawingTools {
    internal enum RegionHighlightMode: int {
        Time = 0,
        Price = 1,
    }
}

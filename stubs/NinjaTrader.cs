// Stand-in for NinjaTrader 8, the host program that loads GarteTia (Windows and WPF only, served by no registry).
// Not NinjaTrader's code: written from what src/ calls, it holds those members and does the host's part.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.Cbi {
	// Stand-in for the vendor licence server: it always refuses.
	internal static class LicenseServer {
		public static bool IsLicensed(string vendor, string product) {
			return false;
		}
	}
}

namespace NinjaTrader.Custom {
	public class Resource {}
}

namespace NinjaTrader.Gui {
	/// <summary>
	/// Only Solid; NinjaTrader also has Dash, Dot and other styles.
	/// </summary>
	public enum DashStyleHelper { Solid }

	public static class Serialize {
		public static string BrushToString(Brush brush) {
			return brush.Color;
		}

		public static Brush StringToBrush(string color) {
			return new Brush(color);
		}
	}
}

namespace NinjaTrader.Gui.Chart {
	public enum ScaleJustification { Right }
}

namespace NinjaTrader.Gui.SuperDom {
	// Holds the namespace that GarteTia.cs names in a using; nothing in it is called.
	internal class Placeholder {}
}

namespace NinjaTrader.Gui.Tools {
	public static class MessageBox {}
}

namespace NinjaTrader.Data {
	public class Bars {
		private DateTime? tLastTime;

		// A session is a calendar day here.
		public bool IsFirstBarOfSession { get; private set; }

		internal void Add(DateTime time) {
			IsFirstBarOfSession = tLastTime == null || tLastTime.Value.Date != time.Date;
			tLastTime = time;
		}
	}
}

namespace NinjaTrader.NinjaScript {
	/// <summary>
	/// Only the states this program sets; NinjaTrader's enum also has Active, DataLoaded,
	/// Historical, Realtime and more.
	/// </summary>
	public enum State { SetDefaults, Configure, Terminated }

	/// <summary>
	/// Only OnBarClose; NinjaTrader also offers OnEachTick and OnPriceChange.
	/// </summary>
	public enum Calculate { OnBarClose }

	public class Series {
		private readonly List<double> values = new List<double>();

		public double this[int barsAgo] {
			get { return values[values.Count - 1 - barsAgo]; }
		}

		internal void Add(double value) {
			values.Add(value);
		}
	}

	public abstract class NinjaScriptBase {
		private readonly Data.Bars bars = new Data.Bars();
		private readonly Series close = new Series();
		private readonly Dictionary<string, DrawingTool> drawings = new Dictionary<string, DrawingTool>();

		public string Description { get; set; }
		public string Name { get; set; }
		public Calculate Calculate { get; set; }
		public bool IsOverlay { get; set; }
		public ScaleJustification ScaleJustification { get; set; }
		public bool IsSuspendedWhileInactive { get; set; }
		public State State { get; private set; }
		public Data.Bars Bars { get { return bars; } }
		public Series Close { get { return close; } }

		// The drawings on the chart, by tag.
		public Dictionary<string, DrawingTool> Drawings { get { return drawings; } }

		protected abstract void OnStateChange();
		protected abstract void OnBarUpdate();

		public void VendorLicense(string vendor, string product, string webLink, string mail, object unused) {
			if (!Cbi.LicenseServer.IsLicensed(vendor, product)) {
				throw new LicenseException(GetType(), this, string.Format("{0} by {1} is not licensed here; see {2} or write to {3}", product, vendor, webLink, mail));
			}
		}

		// The host's part: it sets a state, then lets the script act on it. A refused script stops for good.
		public void SetState(State state) {
			if (State == State.Terminated) return;
			State = state;
			try {
				OnStateChange();
			} catch {
				State = State.Terminated;
				throw;
			}
		}

		// The host's part: one bar more, then OnBarUpdate.
		public void AddBar(DateTime time, double close) {
			if (State == State.Terminated) return;
			bars.Add(time);
			this.close.Add(close);
			// Bars arrive in Configure here; NinjaTrader calls OnBarUpdate only in Historical or
			// Realtime.
			OnBarUpdate();
		}
	}

	public abstract class Indicator : NinjaScriptBase {}
}

namespace NinjaTrader.NinjaScript.DrawingTools {
	public class PriceLevel {}

	public abstract class DrawingTool {
		public string Tag { get; internal set; }
	}

	public class HorizontalLine : DrawingTool {
		public double Y { get; internal set; }
		public Brush Brush { get; internal set; }
		public Gui.DashStyleHelper DashStyle { get; internal set; }
		public int Width { get; internal set; }

		public override string ToString() {
			return string.Format("HorizontalLine {0} y={1} brush={2} style={3} width={4}", Tag, Y, Brush, DashStyle, Width);
		}
	}

	public class RegionHighlightY : DrawingTool {
		public bool IsAutoScale { get; internal set; }
		public double StartY { get; internal set; }
		public double EndY { get; internal set; }
		public Brush Brush { get; internal set; }
		public Brush AreaBrush { get; internal set; }
		public int AreaOpacity { get; internal set; }

		public override string ToString() {
			return string.Format("RegionHighlightY {0} y={1}..{2} brush={3} area={4} opacity={5}", Tag, StartY, EndY, Brush, AreaBrush, AreaOpacity);
		}
	}

	public static class Draw {
		public static HorizontalLine HorizontalLine(NinjaScriptBase owner, string tag, double y, Brush brush, Gui.DashStyleHelper dashStyle, int width) {
			return Place(owner, tag, new HorizontalLine { Y = y, Brush = brush, DashStyle = dashStyle, Width = width });
		}

		public static RegionHighlightY RegionHighlightY(NinjaScriptBase owner, string tag, bool isAutoScale, double startY, double endY, Brush brush, Brush areaBrush, int areaOpacity) {
			return Place(owner, tag, new RegionHighlightY { IsAutoScale = isAutoScale, StartY = startY, EndY = endY, Brush = brush, AreaBrush = areaBrush, AreaOpacity = areaOpacity });
		}

		// As on a chart, drawing again under a tag replaces the drawing.
		private static T Place<T>(NinjaScriptBase owner, string tag, T drawing) where T : DrawingTool {
			drawing.Tag = tag;
			owner.Drawings[tag] = drawing;
			return drawing;
		}
	}
}

/*
 * Runs GarteTia through the host's state calls and bars, then checks the lines and highlighted
 * regions it leaves in Drawings, looked up by tag. Most tests build the indicator with Start,
 * which applies settings, goes straight to Configure and feeds one bar. Expected values are worked
 * from a key distance of 10, two levels each side and an entry spread of 1, so a close of 101 puts
 * lines at 90 through 130. Other tests cover the licence refusal, the once-a-day redraw, and
 * setter clamping with colours carried through the serialize properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;
using Xunit;

public class GarteTiaTests {
	private static readonly DateTime Monday = new DateTime(2026, 12, 7, 9, 30, 0);

	// Starts a GarteTia behind the licence check, from Configure on, and feeds it one bar.
	private static GarteTia Start(double close, Action<GarteTia> settings = null) {
		var indicator = new GarteTia { KeyDistance = 10, NumberOfLevels = 2, EntrySpread = 1 };
		// Settings are applied before Configure and the first bar, so they are in place when the
		// grid is drawn.
		if (settings != null) settings(indicator);
		indicator.SetState(State.Configure);
		indicator.AddBar(Monday, close);
		return indicator;
	}

	/// <summary>
	/// A tag never drawn throws on the lookup, and a tag holding the other drawing kind throws on
	/// the cast, so a missing drawing fails the test right there.
	/// </summary>
	private static HorizontalLine Line(GarteTia indicator, string tag) {
		return (HorizontalLine)indicator.Drawings[tag];
	}

	private static RegionHighlightY Region(GarteTia indicator, string tag) {
		return (RegionHighlightY)indicator.Drawings[tag];
	}

	[Fact]
	public void LicenceIsRefusedAndTheIndicatorGoesNoFurther() {
		var indicator = new GarteTia();
		Assert.Throws<LicenseException>(() => indicator.SetState(State.SetDefaults));
		// The refused SetDefaults has already left the state Terminated, so this Configure and the
		// AddBar return at once and nothing is drawn.
		indicator.SetState(State.Configure);
		indicator.AddBar(Monday, 101);
		Assert.Equal(State.Terminated, indicator.State);
		Assert.Empty(indicator.Drawings);
	}

	[Fact]
	public void FirstBarDrawsTheLevelGridAroundTheClose() {
		var indicator = Start(101, x => x.MainLineWidth = 2);
		// Tags are listed lowest to highest: 101 rounds up to 110, so i=0..4 gives 90, 100, 110,
		// 120, 130, and each region spans its line plus and minus 1, e.g. 111 down to 109 around
		// Base.
		string[] lines = { "BaseDown1", "BaseDown0", "Base", "BaseUp0", "BaseUp1" };
		string[] regions = { "bdup1", "bdup0", "BaseReg", "bup0", "bup1" };
		for (int i = 0; i < lines.Length; i++) {
			var line = Line(indicator, lines[i]);
			var region = Region(indicator, regions[i]);
			Assert.Equal(90 + 10 * i, line.Y);
			Assert.Same(Brushes.White, line.Brush);
			Assert.Equal(DashStyleHelper.Solid, line.DashStyle);
			Assert.Equal(2, line.Width);
			Assert.Equal(new[] { line.Y + 1, line.Y - 1 }, new[] { region.StartY, region.EndY });
			Assert.Same(Brushes.Transparent, region.Brush);
			Assert.Same(Brushes.White, region.AreaBrush);
		}
	}

	[Fact]
	public void BaseRoundsUpAndRegionsFollowTheirSwitches() {
		// 110 already sits on a multiple of 10 and stays; a key distance of 0 puts Base at 0.
		Assert.Equal(110, Line(Start(110), "Base").Y);
		Assert.Equal(0, Line(Start(101, x => x.KeyDistance = 0), "Base").Y);
		Assert.Same(Brushes.White, Region(Start(101, x => x.DisplayMainLineSpread = true), "bdup1").Brush);
		// Without main regions: the five lines and their ten zones only.
		Assert.Equal(15, Start(101, x => x.DisplayMainSpreadRegion = false).Drawings.Count);
	}

	[Fact]
	public void ZonesStandAtEachLineFromTheLowestUp() {
		// At the 90 line the lower zone runs from 90-4=86 to 86+1=87, and the upper zone from
		// 90+3=93 down to 93-2=91.
		var indicator = Start(101, x => {
			x.DemandDistance = 4; x.DemandWidth = 1; x.DemandRegionOpacity = 20;
			x.SupplyDistance = 3; x.SupplyWidth = 2; x.SupplyRegionOpacity = 30;
		});
		for (int i = 0; i < 5; i++) {
			double line = 90 + 10 * i;
			var lower = Region(indicator, "Lower" + i);
			var upper = Region(indicator, "Upper" + i);
			Assert.Equal(new[] { line - 4, line - 3 }, new[] { lower.StartY, lower.EndY });
			Assert.Equal(new[] { line + 3, line + 1 }, new[] { upper.StartY, upper.EndY });
			Assert.Equal(new[] { Brushes.Chartreuse, Brushes.Chartreuse, Brushes.Red, Brushes.Red }, new[] { lower.Brush, lower.AreaBrush, upper.Brush, upper.AreaBrush });
			Assert.Equal(new[] { 20, 30 }, new[] { lower.AreaOpacity, upper.AreaOpacity });
		}
		// Two levels give five lines, so zone indexes stop at 4.
		Assert.DoesNotContain("Lower5", indicator.Drawings.Keys);
		Assert.DoesNotContain("Upper5", indicator.Drawings.Keys);
	}

	[Fact]
	public void ZoneOutlinesHideWithTheirSwitches() {
		var indicator = Start(101, x => { x.DisplayDemandRegionLine = false; x.DisplaySupplyRegionLine = false; });
		Assert.Equal(new[] { Brushes.Transparent, Brushes.Chartreuse }, new[] { Region(indicator, "Lower2").Brush, Region(indicator, "Lower2").AreaBrush });
		Assert.Equal(new[] { Brushes.Transparent, Brushes.Red }, new[] { Region(indicator, "Upper2").Brush, Region(indicator, "Upper2").AreaBrush });
	}

	[Fact]
	public void OnlyTheFirstBarOfEachDayRedrawsTheGrid() {
		var indicator = Start(101);
		var first = new Dictionary<string, DrawingTool>(indicator.Drawings);
		// An hour later is the same day, so no redraw happens and the very same drawing objects
		// remain, compared by reference.
		indicator.AddBar(Monday.AddHours(1), 155);
		Assert.Equal(first, indicator.Drawings);
		// The next day's close of 151 rounds up to 160, putting the lowest line at 140 and Lower0
		// 50 below it; the same tags are reused, so drawings are replaced, not added.
		indicator.AddBar(Monday.AddDays(1), 151);
		Assert.Equal(first.Keys, indicator.Drawings.Keys);
		Assert.Equal(160, Line(indicator, "Base").Y);
		Assert.Equal(140 - 50, Region(indicator, "Lower0").StartY);
	}

	[Fact]
	public void SettersClampAndColoursCarryOverThroughSerialize() {
		var indicator = new GarteTia {
			KeyDistance = -5, DemandDistance = -1, DemandWidth = -1, SupplyDistance = -1, SupplyWidth = -1,
			NumberOfLevels = 0, MainLineWidth = 0, EntrySpread = 0, DemandRegionOpacity = 0, SupplyRegionOpacity = 0,
			MainLineColor = Brushes.Red, DemandColor = Brushes.White, SupplyColor = Brushes.Chartreuse
		};
		// Negative distances and widths clamp to 0, EntrySpread to 0.01, and level count, line
		// width and opacities to 1.
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 0.01 }, new[] { indicator.KeyDistance, indicator.DemandDistance, indicator.DemandWidth, indicator.SupplyDistance, indicator.SupplyWidth, indicator.EntrySpread });
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { indicator.NumberOfLevels, indicator.MainLineWidth, indicator.DemandRegionOpacity, indicator.SupplyRegionOpacity });
		// A fresh instance given only the serialize strings must rebuild the same colours.
		var copy = new GarteTia { pMainLineColorSerialize = indicator.pMainLineColorSerialize, DemandColorSerialize = indicator.DemandColorSerialize, SupplyColorSerialize = indicator.SupplyColorSerialize };
		Assert.Equal(new[] { "Red", "White", "Chartreuse" }, new[] { copy.MainLineColor.Color, copy.DemandColor.Color, copy.SupplyColor.Color });
	}
}

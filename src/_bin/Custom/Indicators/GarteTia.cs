/*
 * Draws a price grid on the chart once per trading session. On the first bar of each session the
 * indicator rounds the close up to the next multiple of the key distance and draws that base line.
 * It then draws a set number of evenly spaced lines above and below the base, and it can shade a
 * band around each line. Every grid line also gets a demand zone below it and a supply zone above
 * it. Settings are held in private fields behind public properties that clamp their values, and
 * each brush is saved through a string property because the Brush properties are excluded from
 * XML. The file also declares TrendLevel, an empty subclass of PriceLevel.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Gui.SuperDom;
using NinjaTrader.Gui.Tools;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
#endregion

namespace NinjaTrader.NinjaScript.DrawingTools {
	/// <summary>
	/// Adds no members to PriceLevel; its only constructor is public, takes no arguments and does
	/// nothing.
	/// </summary>
	public class TrendLevel : PriceLevel {
	    public TrendLevel() {}
	}
}
namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN {
    public class GarteTia: NinjaTrader.NinjaScript.Indicator {
        /// <summary>
        /// In the defaults phase the indicator is set to run once per closed bar, draw over the
        /// price panel, use the right-hand scale and pause while inactive.
        /// </summary>
        protected override void OnStateChange() {
        	if (base.State == State.SetDefaults) 	{
        		Description									= @"Enter the description for your new custom Indicator here.";
    			base.Name									= "GarteTia";
    			base.Calculate								= Calculate.OnBarClose;
    			base.IsOverlay								= true;
    			ScaleJustification							= ScaleJustification.Right;
    			base.IsSuspendedWhileInactive				= true;
    
    			// These four identifiers are passed to VendorLicense at the end of the defaults
    			// phase.
    			var LicenseName								= "ABC123SingleIndicator";
            	var SupplierName							= "ABC123Trader";
            	var LicenseMail								= "licensing@vendor.example";
            	var SupplierWebLink							= "https://vendor.example";
            	this.VendorLicense(SupplierName, LicenseName, SupplierWebLink, LicenseMail, null);

                
        	} else if (base.State == State.Configure) {
    			base.Name									= "";
            	
        	}
        }

        /// <summary>
        /// All work happens on the first bar of a session, and every other bar does nothing. Each
        /// session redraws with the same tags, so the existing drawing objects are replaced rather
        /// than duplicated, and the grid follows the latest session.
        /// </summary>
        protected override void OnBarUpdate() {
        	if(base.Bars.IsFirstBarOfSession) {
        	    	    		
        		dFirstClose			= this.Close[0];
        		
        		// The base starts at zero and climbs in key-distance steps to the first multiple
        		// at or above the close, so a close of 4130 with a key of 200 stops at 4200. The
        		// guard dKeyDistance > 0 prevents an endless loop when the key is 0, which leaves
        		// the base at 0. A close at or below 0 also leaves the base at 0.
        		var BaseMainLineValue											= 0.0;
				while(dKeyDistance > 0 && BaseMainLineValue < this.Close[0]) BaseMainLineValue	+= dKeyDistance;
				
				// Both values start on the base and move outward one key distance per pass in the
				// loop below.
				var TopLossLineValue											= BaseMainLineValue;
				var BottomLossLineValue											= BaseMainLineValue;
				
				NinjaTrader.NinjaScript.DrawingTools.Draw.HorizontalLine(this, "Base", BaseMainLineValue, pMainLineColor, eMainLineStyle , nMainLineWidth);
				
				// The band spans the line plus and minus the entry spread, so a base of 4200 gives
				// 4192 to 4208. The spread-line switch only decides whether the outline uses the
				// line colour or is transparent, because the fill always uses the line colour. The
				// opacity comes from the supply setting.
				if(bDisplayMainSpreadRegion) {
    			if(bDisplayMainLineSpread) {
    				NinjaTrader.NinjaScript.DrawingTools.Draw.RegionHighlightY(this, "BaseReg", false, BaseMainLineValue + dEntrySpread, BaseMainLineValue - dEntrySpread, pMainLineColor, pMainLineColor, nSupplyRegionOpacity);
    			} else {
    				NinjaTrader.NinjaScript.DrawingTools.Draw.RegionHighlightY(this, "BaseReg", false, BaseMainLineValue + dEntrySpread, BaseMainLineValue - dEntrySpread, Brushes.Transparent, pMainLineColor, nSupplyRegionOpacity);
    			}
    			}
				
				// Each pass moves one line up and one line down by the key distance. With 5
				// levels, a base of 4200 and a key of 200, the upper lines run from 4400 to 5200
				// and the lower lines from 4000 to 3200. Each tag carries the loop index, so every
				// level is a separate object.
				for(int i = 0; i < nNumberOfLevels; i++) {
				
					TopLossLineValue												    += dKeyDistance;
					BottomLossLineValue													-= dKeyDistance;
					
					NinjaTrader.NinjaScript.DrawingTools.Draw.HorizontalLine(this, "BaseUp" + i.ToString(), TopLossLineValue, pMainLineColor, eMainLineStyle , nMainLineWidth);
					NinjaTrader.NinjaScript.DrawingTools.Draw.HorizontalLine(this, "BaseDown" + i.ToString(), BottomLossLineValue, pMainLineColor, eMainLineStyle , nMainLineWidth);
					
					if(bDisplayMainSpreadRegion) {
    					if(bDisplayMainLineSpread) {
    						NinjaTrader.NinjaScript.DrawingTools.Draw.RegionHighlightY(this, "bup" + i.ToString(), false, TopLossLineValue + dEntrySpread, TopLossLineValue - dEntrySpread, pMainLineColor, pMainLineColor, nSupplyRegionOpacity);
    					} else {
    						NinjaTrader.NinjaScript.DrawingTools.Draw.RegionHighlightY(this, "bup" + i.ToString(), false, TopLossLineValue + dEntrySpread, TopLossLineValue - dEntrySpread, Brushes.Transparent, pMainLineColor, nSupplyRegionOpacity);
    					}
					}
					
					// This is the same band as the one above, drawn around the lower line, and its
					// different tag prefix keeps the upper and lower bands from replacing each
					// other.
					if(bDisplayMainSpreadRegion) {
    					if(bDisplayMainLineSpread) {
    						NinjaTrader.NinjaScript.DrawingTools.Draw.RegionHighlightY(this, "bdup" + i.ToString(), false, BottomLossLineValue + dEntrySpread, BottomLossLineValue - dEntrySpread, pMainLineColor, pMainLineColor, nSupplyRegionOpacity);
    					} else {
    						NinjaTrader.NinjaScript.DrawingTools.Draw.RegionHighlightY(this, "bdup" + i.ToString(), false, BottomLossLineValue + dEntrySpread, BottomLossLineValue - dEntrySpread, Brushes.Transparent, pMainLineColor, nSupplyRegionOpacity);
    					}
					}
				}
		
				// After the loop the bottom value sits on the lowest line, which is the base minus
				// the levels times the key. Twice the levels plus one covers every grid line from
				// there upward, so 5 levels gives 11 lines, running from 3200 to 5200 in the
				// example.
				var LoopEnd													= nNumberOfLevels * 2 + 1;
				
				
				
				// Each grid line gets a demand zone below it, starting at the line minus the
				// demand distance and rising by the demand width, so with the defaults 3200 gives
				// 3150 to 3160. It also gets a supply zone above it, starting at the line plus the
				// supply distance and falling by the supply width, which gives 3230 down to 3220.
				// Each display switch only turns the outline on or off.
				for(int i = 0; i < LoopEnd; i++) {
					if(bDisplayDemandRegionLine) {
						NinjaTrader.NinjaScript.DrawingTools.Draw.RegionHighlightY(this, "Lower" + i.ToString(), false, BottomLossLineValue - dDemandDistance, BottomLossLineValue - (dDemandDistance - dDemandWidth), pDemandColor, pDemandColor, nDemandRegionOpacity);
					} else 	{
						NinjaTrader.NinjaScript.DrawingTools.Draw.RegionHighlightY(this, "Lower" + i.ToString(), false, BottomLossLineValue - dDemandDistance, BottomLossLineValue - (dDemandDistance - dDemandWidth), Brushes.Transparent, pDemandColor, nDemandRegionOpacity);
					}
					
					
					if(bDisplaySupplyRegionLine) {
						NinjaTrader.NinjaScript.DrawingTools.Draw.RegionHighlightY(this, "Upper" + i.ToString(), false, BottomLossLineValue + dSupplyDistance, BottomLossLineValue + (dSupplyDistance - dSupplyWidth), pSupplyColor, pSupplyColor, nSupplyRegionOpacity);
					} else {
						NinjaTrader.NinjaScript.DrawingTools.Draw.RegionHighlightY(this, "Upper" + i.ToString(), false, BottomLossLineValue + dSupplyDistance, BottomLossLineValue + (dSupplyDistance - dSupplyWidth), Brushes.Transparent, pSupplyColor, nSupplyRegionOpacity);
					}
					
					// BottomLossLineValue is reused here as the cursor that climbs through the
					// grid lines, one key distance per pass.
					BottomLossLineValue													+= dKeyDistance;
				}
        	}
        }
        /// <summary>
        /// This is the spacing between grid lines in price units and also the step used to round
        /// the close up to the base.
        /// </summary>
        private double dKeyDistance = 200;
		/// <summary>
		/// This is the number of lines on each side of the base, so the grid holds twice this
		/// number plus one lines.
		/// </summary>
		private int nNumberOfLevels = 5;
		private Brush pMainLineColor = Brushes.White;
		private int nMainLineWidth = 1;
		/// <summary>
		/// This is the half-height of the band drawn around each grid line.
		/// </summary>
		private double dEntrySpread = 8;
		private bool bDisplayMainSpreadRegion = true;

		/// <summary>
		/// These set how far below each line the demand zone starts and how tall it is.
		/// </summary>
		private double dDemandDistance = 50;
		private double dDemandWidth = 10;
		private int nDemandRegionOpacity = 10;
		private Brush pDemandColor = Brushes.Chartreuse;
		private bool bDisplayDemandRegionLine = true;
		
		/// <summary>
		/// These set how far above each line the supply zone starts and how tall it is.
		/// </summary>
		private double dSupplyDistance = 30;
		private double dSupplyWidth = 10;
		private int nSupplyRegionOpacity = 10;
		private Brush pSupplyColor = Brushes.Red;
		private bool bDisplaySupplyRegionLine = true;
		

		[Display(ResourceType = typeof(Custom.Resource), Name = "Key Distance", GroupName = "Entry", Order = 1)]
		public double KeyDistance {
			get { return dKeyDistance; }
			// Negative values are clamped to 0, and a key of 0 puts the base and every level at 0.
			set { dKeyDistance = Math.Max(0, value); }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Levels Per Side", GroupName = "Entry", Order = 3)]
		public int NumberOfLevels {
			get { return nNumberOfLevels; }
			// The minimum is one level per side, so the grid always has at least three lines.
			set { nNumberOfLevels = Math.Max(1, value); }
		}

		
		[XmlIgnore()]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Main Line Color", GroupName = "Entry", Order = 16)]
		public Brush MainLineColor { get { return pMainLineColor; } set { pMainLineColor = value; }}
		/// <summary>
		/// The brush property is excluded from XML, so this string form carries the colour through
		/// serialization.
		/// </summary>
		[Browsable(false)]
		public string pMainLineColorSerialize { get { return Serialize.BrushToString(pMainLineColor); } set { pMainLineColor = Serialize.StringToBrush(value); } }
		
		[Display(Name = "Main Line Width", Order = 17, GroupName = "Entry")]
		public int MainLineWidth {
			get { return nMainLineWidth; }
			set { nMainLineWidth = Math.Max(1, value); }
		}
		
		/// <summary>
		/// This field has no initialiser, so the style keeps the enum's default value until it is
		/// set.
		/// </summary>
		private Gui.DashStyleHelper	eMainLineStyle;
		[Display(ResourceType = typeof(Custom.Resource), Name = "Main Line Style", GroupName = "Entry", Order = 18)]
		public Gui.DashStyleHelper MainLineStyle {
			get { return eMainLineStyle; }
			set { eMainLineStyle = value; }
		}
		
		[Display(Name = "Main Spread", Order = 17, GroupName = "Entry")]
		public double EntrySpread {
			get { return dEntrySpread; }
			// The floor of 0.01 keeps the main bands from shrinking to zero height.
			set { dEntrySpread = Math.Max(0.01, value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Display Main Region", GroupName = "Entry", Order = 9)]
		public bool DisplayMainSpreadRegion {
    		get { return bDisplayMainSpreadRegion; }
    		set { bDisplayMainSpreadRegion = value; }
    	}
    	
    	/// <summary>
    	/// This is off by default, so the main bands are drawn with a transparent outline.
    	/// </summary>
    	private bool bDisplayMainLineSpread = false;
    	[Display(ResourceType = typeof(Custom.Resource), Name = "Display Main Region Spread Line", GroupName = "Entry", Order = 9)]
		public bool DisplayMainLineSpread {
    		get { return bDisplayMainLineSpread; }
    		set { bDisplayMainLineSpread = value; }
    	}
    	
        [Display(ResourceType = typeof(Custom.Resource), Name = "Demand Distance", GroupName = "Demand Zone", Order = 1)]
		public double DemandDistance {
			get { return dDemandDistance; }
			set { dDemandDistance = Math.Max(0, value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Demand Width", GroupName = "Demand Zone", Order = 1)]
		public double DemandWidth {
			get { return dDemandWidth; }
			// If the width is larger than the distance, the demand zone reaches past its grid
			// line.
			set { dDemandWidth = Math.Max(0, value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Demand Opacity", GroupName = "Demand Zone", Order = 3)]
		public int DemandRegionOpacity {
			get { return nDemandRegionOpacity; }
			// Opacity has a floor of 1, and this setter applies no upper limit.
			set { nDemandRegionOpacity = Math.Max(1, value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Demand Color", GroupName = "Demand Zone", Order = 4)]
		[XmlIgnore()]
		public Brush DemandColor { get { return pDemandColor; } set { pDemandColor = value; }}
		[Browsable(false)]
		public string DemandColorSerialize { get { return Serialize.BrushToString(pDemandColor); } set { pDemandColor = Serialize.StringToBrush(value); } }
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Display Demand Region Line", GroupName = "Demand Zone", Order = 9)]
		public bool DisplayDemandRegionLine {
    		get { return bDisplayDemandRegionLine; }
    		set { bDisplayDemandRegionLine = value; }
    	}
    	
    	[Display(ResourceType = typeof(Custom.Resource), Name = "Supply Distance", GroupName = "Supply Zone", Order = 1)]
		public double SupplyDistance {
			get { return dSupplyDistance; }
			set { dSupplyDistance = Math.Max(0, value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Supply Width", GroupName = "Supply Zone", Order = 1)]
		public double SupplyWidth {
			get { return dSupplyWidth; }
			// If the width is larger than the distance, the supply zone reaches below its grid
			// line.
			set { dSupplyWidth = Math.Max(0, value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Supply Opacity", GroupName = "Supply Zone", Order = 3)]
		public int SupplyRegionOpacity {
			get { return nSupplyRegionOpacity; }
			set { nSupplyRegionOpacity = Math.Max(1, value); }
		}
		
		[XmlIgnore()]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Supply Color", GroupName = "Supply Zone", Order = 4)]
		public Brush SupplyColor { get { return pSupplyColor; } set { pSupplyColor = value; }}
		[Browsable(false)]
		public string SupplyColorSerialize { get { return Serialize.BrushToString(pSupplyColor); } set { pSupplyColor = Serialize.StringToBrush(value); } }
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Display Supply Region Line", GroupName = "Supply Zone", Order = 9)]
		public bool DisplaySupplyRegionLine {
    		get { return bDisplaySupplyRegionLine; }
    		set { bDisplaySupplyRegionLine = value; }
    	}
    	
		/// <summary>
		/// Holds the close of the first bar of the latest session and is set in OnBarUpdate.
		/// </summary>
		private double dFirstClose;
		
    }
}

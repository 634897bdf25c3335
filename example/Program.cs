// The start: does NinjaTrader's part for GarteTia on the bars of a file, one `yyyy-MM-dd HH:mm,close` a line.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;

class Program {
	static int Main(string[] args) {
		var indicator = new GarteTia();
		try {
			indicator.SetState(State.SetDefaults);
		} catch (LicenseException e) {
			Console.Error.WriteLine("Licence refused: " + e.Message);
			return 1;
		}
		// Past the check, as a licensed NinjaTrader would.
		indicator.SetState(State.Configure);
		// The bar file is args[0]; run with no argument, this throws.
		foreach (var line in File.ReadAllLines(args[0])) {
			var fields = line.Split(',');
			// InvariantCulture keeps the decimal point a dot whatever the machine's locale; a
			// malformed line throws.
			indicator.AddBar(DateTime.ParseExact(fields[0], "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture), double.Parse(fields[1], CultureInfo.InvariantCulture));
		}
		foreach (var drawing in indicator.Drawings.Values) {
			Console.WriteLine(drawing);
		}
		return 0;
	}
}

// Stand-in for WPF's brushes (System.Windows.Media), which do not run here; not WPF's code. A brush is only its colour.
namespace System.Windows.Media {
	public class Brush {
		public Brush(string color) {
			Color = color;
		}

		public string Color { get; private set; }

		/// <summary>
		/// Names the colour; WPF gives #AARRGGBB text.
		/// </summary>
		public override string ToString() {
			return Color;
		}
	}

	public static class Brushes {
		public static readonly Brush White = new Brush("White");
		public static readonly Brush Chartreuse = new Brush("Chartreuse");
		public static readonly Brush Red = new Brush("Red");
		public static readonly Brush Transparent = new Brush("Transparent");
	}
}

namespace System.Windows.Media.Animation {
	// Holds the namespace that GarteTia.cs names in a using; nothing in it is called.
	internal class Placeholder {}
}

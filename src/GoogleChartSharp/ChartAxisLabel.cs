namespace GoogleChartSharp
{
	///<summary>Represents a position and text to display for a label on an axis</summary>
	///
	public class ChartAxisLabel {

		///<summary>Initializes and instance of the ChartAxisLabel class with a given text value</summary>
		///<param name="text">Text that should be displayed for this label</param>
		public ChartAxisLabel(string text) : this(text, -1) {
		}

		///<summary>Initializes and instance of the ChartAxisLabel class with a given position</summary>
		///<param name="position">The position for this label.  Position on the axis is a percent position of the axis</param>
		public ChartAxisLabel(float position) : this(null, position) {
		}

		///<summary>Initializes and instance of the ChartAxisLabel class with a given text value and position</summary>
		///<param name="text">Text that should be displayed for this label</param>
		///<param name="position">The position for this label.  Position on the axis is a percent position of the axis</param>
		public ChartAxisLabel(string text, float position) {
			// Nothing is checked: text may be null when only a position is given, and position is
			// stored as passed.
			this.Text = text;
			// Text-only labels carry position -1, which no percent position along the axis takes.
			this.Position = position;
		}

		///<summary>The position for this label, as a percent position of the axis</summary>
		///
		public float Position;
		///<summary>The text to be displayed for this label</summary>
		///
		public string Text;
	}
}

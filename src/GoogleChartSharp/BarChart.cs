// Small replacement of the chart-URL library, written for this project: bar charts.
namespace GoogleChartSharp
{
	public enum BarChartOrientation {
		Vertical
	}

	public enum BarChartStyle {
		Grouped
	}

	///<summary>Vertical bars, the data sets side by side.</summary>
	public class BarChart : Chart {
		public BarChart(int width, int height, BarChartOrientation orientation, BarChartStyle style) : base(width, height) {
		}

		protected override string ChartType {
			get { return "bvg"; }
		}
	}
}

// Small replacement of the chart-URL library, written for this project: line charts.
namespace GoogleChartSharp
{
	public enum LineChartType {
		SingleDataSet
	}

	///<summary>Lines through the values of each data set, evenly spaced.</summary>
	public class LineChart : Chart {
		public LineChart(int width, int height, LineChartType type) : base(width, height) {
		}

		protected override string ChartType {
			get { return "lc"; }
		}
	}
}

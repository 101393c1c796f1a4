// Small replacement of the chart-URL library, written for this project: scatter plots.
namespace GoogleChartSharp
{
	///<summary>Points: the first data set gives the x values, the second the y values.</summary>
	public class ScatterPlot : Chart {
		public ScatterPlot(int width, int height) : base(width, height) {
		}

		protected override string ChartType {
			get { return "s"; }
		}
	}
}

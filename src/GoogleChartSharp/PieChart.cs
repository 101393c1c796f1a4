// Small replacement of the chart-URL library, written for this project: pie charts.
namespace GoogleChartSharp
{
	public enum PieChartType {
		TwoD,
		ThreeD
	}

	///<summary>A pie of one data set, flat or in perspective, with a label per slice.</summary>
	public class PieChart : Chart {
		private readonly PieChartType _type;
		private string[] _labels;

		public PieChart(int width, int height, PieChartType type) : base(width, height) {
			_type = type;
		}

		protected override string ChartType {
			get { return _type == PieChartType.ThreeD ? "p3" : "p"; }
		}

		protected override bool HasAxes {
			get { return false; }
		}

		public void SetPieChartLabels(string[] labels) {
			_labels = labels;
		}

		protected override string ExtraParameters() {
			return _labels != null && _labels.Length > 0 ? "&chl=" + Join(_labels) : string.Empty;
		}
	}
}

// Small replacement of the chart-URL library, written for this project: Venn diagrams.
namespace GoogleChartSharp
{
	///<summary>Circles sized by the values of one data set: A, B, C, then the overlaps.</summary>
	public class VennDiagram : Chart {
		public VennDiagram(int width, int height) : base(width, height) {
		}

		protected override string ChartType {
			get { return "v"; }
		}

		protected override bool HasAxes {
			get { return false; }
		}
	}
}

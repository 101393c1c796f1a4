// Small replacement of the chart-URL library, written for this project: the base of every chart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GoogleChartSharp
{
	///<summary>A chart of the chart image service: collects its settings and writes them as
	///the query of the image URL.</summary>
	public abstract class Chart {
		private const string BaseUrl = "http://chart.apis.google.com/chart?";

		private readonly int _width;
		private readonly int _height;
		private readonly List<float[]> _data = new List<float[]>();
		private readonly List<ChartAxis> _axes = new List<ChartAxis>();
		private readonly List<SolidFill> _fills = new List<SolidFill>();
		private string[] _colors;
		private string[] _legend;
		private string _title;
		private string _grid;

		protected Chart(int width, int height) {
			_width = width;
			_height = height;
		}

		///<summary>Value of the cht parameter.</summary>
		protected abstract string ChartType { get; }

		///<summary>Whether the chart has a grid and axes (pies and Venn diagrams don't).</summary>
		protected virtual bool HasAxes {
			get { return true; }
		}

		///<summary>Extra parameters of a chart type, each starting with '&amp;'.</summary>
		protected virtual string ExtraParameters() {
			return string.Empty;
		}

		///<summary>One data set.</summary>
		public void SetData(float[] data) {
			_data.Clear();
			_data.Add(data);
		}

		///<summary>Several data sets, in order.</summary>
		public void SetData(ICollection<float[]> data) {
			_data.Clear();
			_data.AddRange(data);
		}

		///<summary>Colours of the data sets, as RRGGBB.</summary>
		public void SetDatasetColors(string[] colors) {
			_colors = colors;
		}

		public void SetTitle(string title) {
			_title = title;
		}

		///<summary>Grid lines every xStep and yStep percent of the axes.</summary>
		public void SetGrid(float xStep, float yStep) {
			if (!HasAxes)
				throw new InvalidFeatureForChartTypeException();
			_grid = Number(xStep) + "," + Number(yStep);
		}

		public void AddAxis(ChartAxis axis) {
			if (!HasAxes)
				throw new InvalidFeatureForChartTypeException();
			_axes.Add(axis);
		}

		///<summary>One legend text per data set.</summary>
		public void SetLegend(string[] labels) {
			_legend = labels;
		}

		public void AddSolidFill(SolidFill fill) {
			_fills.Add(fill);
		}

		///<summary>URL of the chart's image.</summary>
		public string GetUrl() {
			var url = new StringBuilder(BaseUrl);
			url.Append("cht=").Append(ChartType);
			url.Append("&chs=").Append(_width).Append('x').Append(_height);

			var sets = new List<string>();
			foreach (float[] set in _data) {
				var values = new List<string>();
				foreach (float value in set)
					values.Add(Number(value));
				sets.Add(string.Join(",", values.ToArray()));
			}
			url.Append("&chd=t:").Append(string.Join("|", sets.ToArray()));
			// Text encoding draws 0-100; other values are scaled by the range of the data (chds).
			float min = 0, max = 100;
			foreach (float[] set in _data)
				foreach (float value in set) {
					min = Math.Min(min, value);
					max = Math.Max(max, value);
				}
			if (min < 0 || max > 100)
				url.Append("&chds=").Append(Number(min)).Append(',').Append(Number(max));

			if (_colors != null && _colors.Length > 0)
				url.Append("&chco=").Append(string.Join(",", _colors));
			if (!string.IsNullOrEmpty(_title))
				url.Append("&chtt=").Append(Uri.EscapeDataString(_title));
			if (_grid != null)
				url.Append("&chg=").Append(_grid);
			if (_axes.Count > 0) {
				var types = new List<string>();
				foreach (ChartAxis axis in _axes)
					types.Add(axis.Code);
				url.Append("&chxt=").Append(string.Join(",", types.ToArray()));
			}
			if (_legend != null && _legend.Length > 0)
				url.Append("&chdl=").Append(Join(_legend));
			url.Append(ExtraParameters());
			if (_fills.Count > 0) {
				var fills = new List<string>();
				foreach (SolidFill fill in _fills)
					fills.Add(fill.Code);
				url.Append("&chf=").Append(string.Join("|", fills.ToArray()));
			}
			return url.ToString();
		}

		///<summary>Texts joined with '|', each escaped for the query.</summary>
		protected static string Join(string[] texts) {
			var escaped = new string[texts.Length];
			for (int i = 0; i < texts.Length; i++)
				escaped[i] = Uri.EscapeDataString(texts[i] ?? string.Empty);
			return string.Join("|", escaped);
		}

		private static string Number(float value) {
			return value.ToString("0.##", CultureInfo.InvariantCulture);
		}
	}

	public enum ChartAxisType {
		Bottom,
		Left
	}

	///<summary>An axis shown beside the chart.</summary>
	public class ChartAxis {
		private readonly ChartAxisType _type;

		public ChartAxis(ChartAxisType type) {
			_type = type;
		}

		internal string Code {
			get { return _type == ChartAxisType.Bottom ? "x" : "y"; }
		}
	}

	public enum ChartFillTarget {
		Background
	}

	///<summary>A fill of one colour (RRGGBB) over a part of the chart.</summary>
	public class SolidFill {
		private readonly ChartFillTarget _target;
		private readonly string _color;

		public SolidFill(ChartFillTarget target, string color) {
			_target = target;
			_color = color;
		}

		internal string Code {
			get { return (_target == ChartFillTarget.Background ? "bg" : "c") + ",s," + _color; }
		}
	}
}

/*
 * A dialog that turns a table of rows into a chart. Each row holds a label, comma-separated
 * numbers and a colour. The dialog builds a chart-service URL from that table and its settings,
 * previews the image, and on accept inserts the URL as an image into the workspace's current
 * editor. Settings and cell edits restart a 500 ms timer, and its tick runs UpdateChart.
 * UpdateChart rebuilds _chart from scratch each time; bad data leaves _chart null, which blocks
 * accepting.
 */
#region References

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Chuletas.Properties;
using ComponentFactory.Krypton.Toolkit;
using GoogleChartSharp;
using MultiLang;

#endregion

namespace Chuletas.UI
{
	internal class Chart: BaseForm
	{
		private readonly DocumentWorkspace _workspace;
		/// <summary>
		/// Replaced on every UpdateChart; null after a row fails to parse, which bAccept_Click
		/// checks.
		/// </summary>
		private GoogleChartSharp.Chart _chart;

		private IContainer components;
		private PictureBox pictureBox;
		private KryptonComboBox cChartType;
		private KryptonColorButton bBackColor;
		private KryptonCheckBox cShowLegend;
		private KryptonTextBox title;
		private KryptonCheckBox cShowGrid;
		private ListViewEx data;
		private KryptonButton bAddRow;
		private KryptonButton bRemoveRow;
		private KryptonTextBox textEditor;
		private KryptonNumericUpDown chartWidth;
		private KryptonNumericUpDown chartHeight;
		private KryptonButton bCancel;
		private KryptonButton bAccept;
		private KryptonCheckBox cShowAxis;
		private KryptonColorButton colorEditor;
		private KryptonPanel kryptonPanel;
		private Timer updateChartTimer;
		private KryptonUrlLinkLabel chartUrl;

		public Chart(DocumentWorkspace workspace)
		{
			InitializeComponent();
			_workspace = workspace;
			cChartType.SelectedIndex = 0;
			UpdateChart();
		}

		private void UpdateChart()
		{
			int width = (int) chartWidth.Value;
			int height = (int) chartHeight.Value;

			// Create a chart
			switch (cChartType.SelectedIndex)
			{
				// Indexes follow the order of cChartType's items; index 0 and any unmatched index
				// fall to the line chart.
				case 1:
					_chart = new BarChart(width, height, BarChartOrientation.Vertical, BarChartStyle.Grouped);
					break;
				case 2:
					_chart = new PieChart(width, height, PieChartType.TwoD);
					break;
				case 3:
					_chart = new PieChart(width, height, PieChartType.ThreeD);
					break;
				case 4:
					_chart = new ScatterPlot(width, height);
					break;
				case 5:
					_chart = new VennDiagram(width, height);
					break;
				default:
					_chart = new LineChart(width, height, LineChartType.SingleDataSet);
					break;
			}

			// Get data from editor
			List<float[]> values = new List<float[]>();

			foreach (ListViewItem row in data.Items)
			{
				try
				{
					// The values column is split on commas, dropping empty pieces, and parsed with
					// the invariant culture, so '.' is the decimal point: "3, 4.5,,7" gives [3,
					// 4.5, 7].
					string[] rawValues = row.SubItems[1].Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					float[] numValues = new float[rawValues.Length];
					for (int i = 0; i < rawValues.Length; i++)
						numValues[i] = float.Parse(rawValues[i], NumberFormatInfo.InvariantInfo);
					values.Add(numValues);
				}
				catch (FormatException)
				{
					// The first bad row clears the preview, drops the chart and opens that row's
					// values cell for editing before anything else is built.
					pictureBox.Image = null;
					_chart = null;
					ShowErrorMessage(ml.ml_string(874, "Los datos introducidos no son correctos, por favor, asegúrate de que todos los valores son números."));
					data.StartEditing(textEditor, row, 1);
					return;
				}
			}

			// Set chart data
			if (_chart is PieChart || _chart is VennDiagram)
			{
				// Pie chars take all values in the same dataset
				float[] pieData = new float[values.Count];
				// Only the first number of each row is used; a row with no numbers gives 0. For
				// example, rows "5,2" and "" give [5, 0].
				for (int i = 0; i < values.Count; ++i)
				{
					if (values[i].Length > 0)
						pieData[i] = values[i][0];
				}

				_chart.SetData(pieData);
			}
			else
				_chart.SetData(values);

			// Set colors

			List<string> colors = new List<string>();

			foreach (ListViewItem row in data.Items)
			{
				// One colour per row, taken from the colour cell's background, whatever the chart
				// type.
				colors.Add(ColorToRGB(row.SubItems[2].BackColor));
			}

			_chart.SetDatasetColors(colors.ToArray());

			// Set title
			if (!string.IsNullOrEmpty(title.Text))
				_chart.SetTitle(title.Text);

			// Show grid
			try
			{
				// Chart types without grid or axis support throw, and the exception is swallowed
				// so the option is just ignored.
				if (cShowGrid.Checked)
					_chart.SetGrid(20, 50);
			}
			catch (InvalidFeatureForChartTypeException) { }

			// Show axis
			try
			{
				if (cShowAxis.Checked)
				{
					_chart.AddAxis(new ChartAxis(ChartAxisType.Bottom));
					_chart.AddAxis(new ChartAxis(ChartAxisType.Left));
				}
			}
			catch (InvalidFeatureForChartTypeException) { }

			// Show legend
			if (cShowLegend.Checked)
			{
				List<string> labels = new List<string>();

				foreach (ListViewItem row in data.Items)
				{
					labels.Add(row.Text);
				}

				// Pie charts label their slices; every other type gets a legend.
				if (_chart is PieChart)
					((PieChart) _chart).SetPieChartLabels(labels.ToArray());
				else
					_chart.SetLegend(labels.ToArray());
			}

			// Background
			if (bBackColor.SelectedColor.A > 0)
				_chart.AddSolidFill(new SolidFill(ChartFillTarget.Background, ColorToRGB(bBackColor.SelectedColor)));

			// Show the image
			chartUrl.Url = _chart.GetUrl();
			pictureBox.Image = null;
			try
			{
				pictureBox.LoadAsync(chartUrl.Url);
			}
			catch (NotSupportedException)
			{
				// Mono's PictureBox refuses a load while another runs: the chart is drawn again
				// after the next pause.
				updateChartTimer.Enabled = true;
			}
		}

		private void UpdateChartEventHandler(object sender, EventArgs e)
		{
			// Disabling then enabling restarts the interval, so the tick comes 500 ms after the
			// last change and a burst of edits draws once.
			updateChartTimer.Enabled = false;
			updateChartTimer.Enabled = true;
		}

		private void updateChartTimer_Tick(object sender, EventArgs e)
		{
			// Stopped first so one pause causes one redraw.
			updateChartTimer.Enabled = false;
			UpdateChart();
		}

		private void StartEditing(object sender, SubItemEventArgs e)
		{
			// Column 2 is the colour column and uses the colour button as its editor; the name and
			// values columns use the text box.
			if (e.SubItem == 2)
			{
				// Start color editor
				colorEditor.SelectedColor = e.Item.SubItems[e.SubItem].BackColor;
				data.StartEditing(colorEditor, e.Item, e.SubItem);
			}
			else
				data.StartEditing(textEditor, e.Item, e.SubItem);
		}

		private void EndDataEditing(object sender, SubItemEndEditingEventArgs e)
		{
			if (e.SubItem == 2)
			{
				// Update color
				e.DisplayText = string.Empty;
				e.Item.SubItems[e.SubItem].BackColor = colorEditor.SelectedColor;
			}
		}

		private void InsertNewRow(object sender, EventArgs e)
		{
			// UseItemStyleForSubItems must be false or the colour sub-item's BackColor would not
			// show; the empty values cell parses to an empty array.
			ListViewItem newItem = new ListViewItem(ml.ml_string(37, "Nombre")) { UseItemStyleForSubItems = false };
			newItem.SubItems.Add(new ListViewItem.ListViewSubItem());
			newItem.SubItems.Add(new ListViewItem.ListViewSubItem { BackColor = Color.DarkOrange });
			data.Items.Add(newItem);
			UpdateChart();
		}

		private void UpdateEditButtons(object sender, EventArgs e)
		{
			bRemoveRow.Enabled = (data.SelectedItems.Count > 0);
		}

		private void DeleteRow(object sender, EventArgs e)
		{
			// The remove button is enabled only while a row is selected (see UpdateEditButtons),
			// so index 0 exists.
			data.Items.RemoveAt(data.SelectedIndices[0]);
			UpdateChart();
		}

		private void bCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void bAccept_Click(object sender, EventArgs e)
		{
			// Edits still waiting for the timer are drawn first, so the inserted chart has them.
			if (updateChartTimer.Enabled)
				updateChartTimer_Tick(this, EventArgs.Empty);
			// Wrong data leave no chart to insert; the cell to mend is already open.
			if (_chart == null)
				return;
			// The caption joins the chosen chart type's text and the title.
			_workspace.CurrentEditor.InsertImage(_chart.GetUrl(), string.Format(ml.ml_string(472, "Gráfico {0}: {1}"), cChartType.SelectedItem, title.Text), null, false);
			Close();
		}

		private static string ColorToRGB(Color c)
		{
			// ToArgb formatted as eight hex digits is AARRGGBB; dropping two digits removes alpha,
			// e.g. DarkOrange gives FFFF8C00, then "FF8C00".
			return c.ToArgb().ToString("X8").Substring(2);
		}

		private void pictureBox_SizeChanged(object sender, EventArgs e)
		{
			// Centres the picture in the panel; when the picture is larger the offsets go
			// negative, and AutoScrollMinSize lets the panel scroll over it.
			int offsetX = kryptonPanel.Width/2 - pictureBox.Width/2;
			int offsetY = kryptonPanel.Height/2 - pictureBox.Height/2;
			pictureBox.Location = new Point(offsetX, offsetY);
			kryptonPanel.AutoScrollMinSize = pictureBox.Size;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each settings control's change event goes to UpdateChartEventHandler, as does the data
		/// list's SubItemEdited, so changes redraw through the timer.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Chart));
			kryptonPanel = new KryptonPanel();
			pictureBox = new PictureBox();
			cChartType = new KryptonComboBox();
			bBackColor = new KryptonColorButton();
			cShowLegend = new KryptonCheckBox();
			title = new KryptonTextBox();
			cShowGrid = new KryptonCheckBox();
			data = new ListViewEx();
			bAddRow = new KryptonButton();
			bRemoveRow = new KryptonButton();
			textEditor = new KryptonTextBox();
			chartWidth = new KryptonNumericUpDown();
			chartHeight = new KryptonNumericUpDown();
			bCancel = new KryptonButton();
			bAccept = new KryptonButton();
			cShowAxis = new KryptonCheckBox();
			colorEditor = new KryptonColorButton();
			updateChartTimer = new Timer(components);
			chartUrl = new KryptonUrlLinkLabel();
			ColumnHeader columnName = new ColumnHeader();
			ColumnHeader columnValue = new ColumnHeader();
			ColumnHeader columnColor = new ColumnHeader();
			KryptonLabel labelSettings = new KryptonLabel();
			KryptonLabel labelData = new KryptonLabel();
			KryptonLabel labelType = new KryptonLabel();
			KryptonLabel labelTitle = new KryptonLabel();
			KryptonLabel labelWidth = new KryptonLabel();
			KryptonLabel labelHeight = new KryptonLabel();
			((ISupportInitialize) kryptonPanel).BeginInit();
			kryptonPanel.SuspendLayout();
			((ISupportInitialize) pictureBox).BeginInit();
			((ISupportInitialize) cChartType).BeginInit();
			SuspendLayout();
			// 
			// columnName
			// 
			resources.ApplyResources(columnName, "columnName");
			// 
			// columnValue
			// 
			resources.ApplyResources(columnValue, "columnValue");
			// 
			// columnColor
			// 
			resources.ApplyResources(columnColor, "columnColor");
			// 
			// labelSettings
			// 
			resources.ApplyResources(labelSettings, "labelSettings");
			labelSettings.LabelStyle = LabelStyle.BoldPanel;
			labelSettings.Name = "labelSettings";
			labelSettings.Values.ExtraText = resources.GetString("labelSettings.Values.ExtraText");
			labelSettings.Values.ImageTransparentColor = (Color) resources.GetObject("labelSettings.Values.ImageTransparentColor");
			labelSettings.Values.Text = resources.GetString("labelSettings.Values.Text");
			// 
			// labelData
			// 
			resources.ApplyResources(labelData, "labelData");
			labelData.LabelStyle = LabelStyle.BoldPanel;
			labelData.Name = "labelData";
			labelData.Values.ExtraText = resources.GetString("labelData.Values.ExtraText");
			labelData.Values.ImageTransparentColor = (Color) resources.GetObject("labelData.Values.ImageTransparentColor");
			labelData.Values.Text = resources.GetString("labelData.Values.Text");
			// 
			// labelType
			// 
			resources.ApplyResources(labelType, "labelType");
			labelType.Name = "labelType";
			labelType.Values.ExtraText = resources.GetString("labelType.Values.ExtraText");
			labelType.Values.ImageTransparentColor = (Color) resources.GetObject("labelType.Values.ImageTransparentColor");
			labelType.Values.Text = resources.GetString("labelType.Values.Text");
			// 
			// labelTitle
			// 
			resources.ApplyResources(labelTitle, "labelTitle");
			labelTitle.Name = "labelTitle";
			labelTitle.Values.ExtraText = resources.GetString("labelTitle.Values.ExtraText");
			labelTitle.Values.ImageTransparentColor = (Color) resources.GetObject("labelTitle.Values.ImageTransparentColor");
			labelTitle.Values.Text = resources.GetString("labelTitle.Values.Text");
			// 
			// labelWidth
			// 
			resources.ApplyResources(labelWidth, "labelWidth");
			labelWidth.Name = "labelWidth";
			labelWidth.Values.ExtraText = resources.GetString("labelWidth.Values.ExtraText");
			labelWidth.Values.Image = Resources.size_width;
			labelWidth.Values.ImageTransparentColor = (Color) resources.GetObject("labelWidth.Values.ImageTransparentColor");
			labelWidth.Values.Text = resources.GetString("labelWidth.Values.Text");
			// 
			// labelHeight
			// 
			resources.ApplyResources(labelHeight, "labelHeight");
			labelHeight.Name = "labelHeight";
			labelHeight.Values.ExtraText = resources.GetString("labelHeight.Values.ExtraText");
			labelHeight.Values.Image = Resources.size_height;
			labelHeight.Values.ImageTransparentColor = (Color) resources.GetObject("labelHeight.Values.ImageTransparentColor");
			labelHeight.Values.Text = resources.GetString("labelHeight.Values.Text");
			// 
			// kryptonPanel
			// 
			resources.ApplyResources(kryptonPanel, "kryptonPanel");
			kryptonPanel.Controls.Add(pictureBox);
			kryptonPanel.Name = "kryptonPanel";
			// 
			// pictureBox
			// 
			resources.ApplyResources(pictureBox, "pictureBox");
			pictureBox.BackColor = Color.Transparent;
			pictureBox.InitialImage = Resources.web_wait;
			pictureBox.Name = "pictureBox";
			pictureBox.TabStop = false;
			pictureBox.SizeChanged += new EventHandler(pictureBox_SizeChanged);
			// 
			// cChartType
			// 
			resources.ApplyResources(cChartType, "cChartType");
			cChartType.DropDownStyle = ComboBoxStyle.DropDownList;
			cChartType.DropDownWidth = 121;
			cChartType.Items.AddRange(new object[]
			{
				resources.GetString("cChartType.Items"),
				resources.GetString("cChartType.Items1"),
				resources.GetString("cChartType.Items2"),
				resources.GetString("cChartType.Items3"),
				resources.GetString("cChartType.Items4"),
				resources.GetString("cChartType.Items5")
			});
			cChartType.Name = "cChartType";
			cChartType.SelectedIndexChanged += new EventHandler(UpdateChartEventHandler);
			// 
			// bBackColor
			// 
			resources.ApplyResources(bBackColor, "bBackColor");
			bBackColor.Name = "bBackColor";
			bBackColor.SelectedColor = Color.White;
			bBackColor.Splitter = false;
			bBackColor.Strings.MoreColors = resources.GetString("bBackColor.Strings.MoreColors");
			bBackColor.Strings.NoColor = resources.GetString("bBackColor.Strings.NoColor");
			bBackColor.Strings.RecentColors = resources.GetString("bBackColor.Strings.RecentColors");
			bBackColor.Strings.StandardColors = resources.GetString("bBackColor.Strings.StandardColors");
			bBackColor.Strings.ThemeColors = resources.GetString("bBackColor.Strings.ThemeColors");
			bBackColor.Values.ExtraText = resources.GetString("bBackColor.Values.ExtraText");
			bBackColor.Values.ImageTransparentColor = (Color) resources.GetObject("bBackColor.Values.ImageTransparentColor");
			bBackColor.Values.Text = resources.GetString("bBackColor.Values.Text");
			bBackColor.SelectedColorChanged += new EventHandler<ColorEventArgs>(UpdateChartEventHandler);
			// 
			// cShowLegend
			// 
			resources.ApplyResources(cShowLegend, "cShowLegend");
			cShowLegend.Checked = true;
			cShowLegend.CheckState = CheckState.Checked;
			cShowLegend.Name = "cShowLegend";
			cShowLegend.Values.ExtraText = resources.GetString("cShowLegend.Values.ExtraText");
			cShowLegend.Values.ImageTransparentColor = (Color) resources.GetObject("cShowLegend.Values.ImageTransparentColor");
			cShowLegend.Values.Text = resources.GetString("cShowLegend.Values.Text");
			cShowLegend.CheckedChanged += new EventHandler(UpdateChartEventHandler);
			// 
			// title
			// 
			resources.ApplyResources(title, "title");
			title.Name = "title";
			title.TextChanged += new EventHandler(UpdateChartEventHandler);
			// 
			// cShowGrid
			// 
			resources.ApplyResources(cShowGrid, "cShowGrid");
			cShowGrid.Name = "cShowGrid";
			cShowGrid.Values.ExtraText = resources.GetString("cShowGrid.Values.ExtraText");
			cShowGrid.Values.ImageTransparentColor = (Color) resources.GetObject("cShowGrid.Values.ImageTransparentColor");
			cShowGrid.Values.Text = resources.GetString("cShowGrid.Values.Text");
			cShowGrid.CheckedChanged += new EventHandler(UpdateChartEventHandler);
			// 
			// data
			// 
			resources.ApplyResources(data, "data");
			data.AllowColumnReorder = true;
			data.Columns.AddRange(new[] { columnName, columnValue, columnColor });
			data.DoubleClickActivation = false;
			data.FullRowSelect = true;
			data.GridLines = true;
			data.Items.AddRange(new[]
			{
				(ListViewItem) resources.GetObject("data.Items"),
				(ListViewItem) resources.GetObject("data.Items1")
			});
			data.MultiSelect = false;
			data.Name = "data";
			data.UseCompatibleStateImageBehavior = false;
			data.View = View.Details;
			data.SubItemClicked += new SubItemEventHandler(StartEditing);
			data.SubItemEndEditing += new SubItemEndEditingEventHandler(EndDataEditing);
			data.SubItemEdited += new SubItemEndEditingEventHandler(UpdateChartEventHandler);
			data.SelectedIndexChanged += new EventHandler(UpdateEditButtons);
			// 
			// bAddRow
			// 
			resources.ApplyResources(bAddRow, "bAddRow");
			bAddRow.Name = "bAddRow";
			bAddRow.Values.ExtraText = resources.GetString("bAddRow.Values.ExtraText");
			bAddRow.Values.ImageTransparentColor = (Color) resources.GetObject("bAddRow.Values.ImageTransparentColor");
			bAddRow.Values.Text = resources.GetString("bAddRow.Values.Text");
			bAddRow.Click += new EventHandler(InsertNewRow);
			// 
			// bRemoveRow
			// 
			resources.ApplyResources(bRemoveRow, "bRemoveRow");
			bRemoveRow.Name = "bRemoveRow";
			bRemoveRow.Values.ExtraText = resources.GetString("bRemoveRow.Values.ExtraText");
			bRemoveRow.Values.ImageTransparentColor = (Color) resources.GetObject("bRemoveRow.Values.ImageTransparentColor");
			bRemoveRow.Values.Text = resources.GetString("bRemoveRow.Values.Text");
			bRemoveRow.Click += new EventHandler(DeleteRow);
			// 
			// textEditor
			// 
			resources.ApplyResources(textEditor, "textEditor");
			textEditor.Name = "textEditor";
			// 
			// chartWidth
			// 
			resources.ApplyResources(chartWidth, "chartWidth");
			chartWidth.Maximum = new decimal(new[] { 1000, 0, 0, 0 });
			chartWidth.Minimum = new decimal(new[] { 1, 0, 0, 0 });
			chartWidth.Name = "chartWidth";
			chartWidth.Value = new decimal(new[] { 250, 0, 0, 0 });
			chartWidth.ValueChanged += new EventHandler(UpdateChartEventHandler);
			// 
			// chartHeight
			// 
			resources.ApplyResources(chartHeight, "chartHeight");
			chartHeight.Maximum = new decimal(new[] { 1000, 0, 0, 0 });
			chartHeight.Minimum = new decimal(new[] { 1, 0, 0, 0 });
			chartHeight.Name = "chartHeight";
			chartHeight.Value = new decimal(new[] { 150, 0, 0, 0 });
			chartHeight.ValueChanged += new EventHandler(UpdateChartEventHandler);
			// 
			// bCancel
			// 
			resources.ApplyResources(bCancel, "bCancel");
			bCancel.DialogResult = DialogResult.Cancel;
			bCancel.Name = "bCancel";
			bCancel.Values.ExtraText = resources.GetString("bCancel.Values.ExtraText");
			bCancel.Values.ImageTransparentColor = (Color) resources.GetObject("bCancel.Values.ImageTransparentColor");
			bCancel.Values.Text = resources.GetString("bCancel.Values.Text");
			bCancel.Click += new EventHandler(bCancel_Click);
			// 
			// bAccept
			// 
			resources.ApplyResources(bAccept, "bAccept");
			bAccept.DialogResult = DialogResult.Cancel;
			bAccept.Name = "bAccept";
			bAccept.Values.ExtraText = resources.GetString("bAccept.Values.ExtraText");
			bAccept.Values.ImageTransparentColor = (Color) resources.GetObject("bAccept.Values.ImageTransparentColor");
			bAccept.Values.Text = resources.GetString("bAccept.Values.Text");
			bAccept.Click += new EventHandler(bAccept_Click);
			// 
			// cShowAxis
			// 
			resources.ApplyResources(cShowAxis, "cShowAxis");
			cShowAxis.Name = "cShowAxis";
			cShowAxis.Values.ExtraText = resources.GetString("cShowAxis.Values.ExtraText");
			cShowAxis.Values.ImageTransparentColor = (Color) resources.GetObject("cShowAxis.Values.ImageTransparentColor");
			cShowAxis.Values.Text = resources.GetString("cShowAxis.Values.Text");
			cShowAxis.CheckedChanged += new EventHandler(UpdateChartEventHandler);
			// 
			// colorEditor
			// 
			resources.ApplyResources(colorEditor, "colorEditor");
			colorEditor.Name = "colorEditor";
			colorEditor.SelectedColor = Color.RosyBrown;
			colorEditor.SelectedRect = new Rectangle(0, 0, 15, 20);
			colorEditor.Splitter = false;
			colorEditor.Strings.MoreColors = resources.GetString("colorEditor.Strings.MoreColors");
			colorEditor.Strings.NoColor = resources.GetString("colorEditor.Strings.NoColor");
			colorEditor.Strings.RecentColors = resources.GetString("colorEditor.Strings.RecentColors");
			colorEditor.Strings.StandardColors = resources.GetString("colorEditor.Strings.StandardColors");
			colorEditor.Strings.ThemeColors = resources.GetString("colorEditor.Strings.ThemeColors");
			colorEditor.Values.ExtraText = resources.GetString("colorEditor.Values.ExtraText");
			colorEditor.Values.Image = Resources.text_color;
			colorEditor.Values.ImageTransparentColor = (Color) resources.GetObject("colorEditor.Values.ImageTransparentColor");
			colorEditor.Values.Text = resources.GetString("colorEditor.Values.Text");
			// 
			// updateChartTimer
			// 
			updateChartTimer.Interval = 500;
			updateChartTimer.Tick += new EventHandler(updateChartTimer_Tick);
			// 
			// chartUrl
			// 
			resources.ApplyResources(chartUrl, "chartUrl");
			chartUrl.Name = "chartUrl";
			chartUrl.ShowIcon = true;
			chartUrl.Url = null;
			// 
			// Chart
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(chartUrl);
			Controls.Add(colorEditor);
			Controls.Add(cShowAxis);
			Controls.Add(bCancel);
			Controls.Add(bAccept);
			Controls.Add(kryptonPanel);
			Controls.Add(chartHeight);
			Controls.Add(chartWidth);
			Controls.Add(labelHeight);
			Controls.Add(labelWidth);
			Controls.Add(textEditor);
			Controls.Add(bRemoveRow);
			Controls.Add(bAddRow);
			Controls.Add(data);
			Controls.Add(cShowGrid);
			Controls.Add(title);
			Controls.Add(labelTitle);
			Controls.Add(cShowLegend);
			Controls.Add(bBackColor);
			Controls.Add(cChartType);
			Controls.Add(labelType);
			Controls.Add(labelData);
			Controls.Add(labelSettings);
			Name = "Chart";
			TitleImage = Resources.insert_chart;
			UseGlass = true;
			((ISupportInitialize) kryptonPanel).EndInit();
			kryptonPanel.ResumeLayout(false);
			kryptonPanel.PerformLayout();
			((ISupportInitialize) pictureBox).EndInit();
			((ISupportInitialize) cChartType).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

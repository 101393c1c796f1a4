/*
 * Dialog that collects a table size, title, header option and border color, and on accept passes
 * them to the current editor's InsertTable before closing. Cancel closes without inserting
 * anything.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Chuletas.Properties;
using ComponentFactory.Krypton.Toolkit;

#endregion

namespace Chuletas.UI {
	internal class Table : BaseForm {
		private readonly DocumentWorkspace _workspace;
		private IContainer components;
		private KryptonCheckBox cCreateHeader;
		private KryptonColorButton bBorderColor;
		private TableSize tableSize;
		private KryptonLabel labelTableSize;
		private KryptonTextBox tableTitle;

		public Table(DocumentWorkspace workspace) {
			InitializeComponent();
			_workspace = workspace;
			// Runs after InitializeComponent, which left the selection at (-1, -1) with a 10x10
			// maximum, so the dialog opens with a 5x5 default.
			tableSize.SelectedSize = new Size(5, 5);
		}

		private void TableSizeChanged(object sender, EventArgs e) {
			// Width comes first, so a selection of Width 3 and Height 4 shows "3x4".
			labelTableSize.Text = tableSize.SelectedSize.Width + "x" + tableSize.SelectedSize.Height;
		}

		private void bAccept_Click(object sender, EventArgs e) {
			_workspace.CurrentEditor.InsertTable(tableSize.SelectedSize, tableTitle.Text, cCreateHeader.Checked, bBorderColor.SelectedColor, false);
			Close();
		}

		private void bCancel_Click(object sender, EventArgs e) {
			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			var resources = new ComponentResourceManager(typeof(Table));
			cCreateHeader = new KryptonCheckBox();
			bBorderColor = new KryptonColorButton();
			tableSize = new TableSize();
			labelTableSize = new KryptonLabel();
			tableTitle = new KryptonTextBox();
			var bCancel = new KryptonButton();
			var bAccept = new KryptonButton();
			var labelSize = new KryptonLabel();
			var labelFormat = new KryptonLabel();
			var labelTitle = new KryptonLabel();
			SuspendLayout();

			resources.ApplyResources(bCancel, "bCancel");
			bCancel.DialogResult = DialogResult.Cancel;
			bCancel.Name = "bCancel";
			bCancel.Values.ExtraText = resources.GetString("bCancel.Values.ExtraText");
			bCancel.Values.ImageTransparentColor = (Color)resources.GetObject("bCancel.Values.ImageTransparentColor");
			bCancel.Values.Text = resources.GetString("bCancel.Values.Text");
			bCancel.Click += bCancel_Click;

			resources.ApplyResources(bAccept, "bAccept");
			bAccept.Name = "bAccept";
			bAccept.Values.ExtraText = resources.GetString("bAccept.Values.ExtraText");
			bAccept.Values.ImageTransparentColor = (Color)resources.GetObject("bAccept.Values.ImageTransparentColor");
			bAccept.Values.Text = resources.GetString("bAccept.Values.Text");
			bAccept.Click += bAccept_Click;

			resources.ApplyResources(labelSize, "labelSize");
			labelSize.LabelStyle = LabelStyle.ItalicPanel;
			labelSize.Name = "labelSize";
			labelSize.Values.ExtraText = resources.GetString("labelSize.Values.ExtraText");
			labelSize.Values.ImageTransparentColor = (Color)resources.GetObject("labelSize.Values.ImageTransparentColor");
			labelSize.Values.Text = resources.GetString("labelSize.Values.Text");

			resources.ApplyResources(labelFormat, "labelFormat");
			labelFormat.LabelStyle = LabelStyle.ItalicPanel;
			labelFormat.Name = "labelFormat";
			labelFormat.Values.ExtraText = resources.GetString("labelFormat.Values.ExtraText");
			labelFormat.Values.ImageTransparentColor = (Color)resources.GetObject("labelFormat.Values.ImageTransparentColor");
			labelFormat.Values.Text = resources.GetString("labelFormat.Values.Text");

			resources.ApplyResources(labelTitle, "kryptonLabel1");
			labelTitle.LabelStyle = LabelStyle.ItalicPanel;
			labelTitle.Name = "kryptonLabel1";
			labelTitle.Values.ExtraText = resources.GetString("kryptonLabel1.Values.ExtraText");
			labelTitle.Values.ImageTransparentColor = (Color)resources.GetObject("kryptonLabel1.Values.ImageTransparentColor");
			labelTitle.Values.Text = resources.GetString("kryptonLabel1.Values.Text");

			resources.ApplyResources(cCreateHeader, "cCreateHeader");
			cCreateHeader.Checked = true;
			cCreateHeader.CheckState = CheckState.Checked;
			cCreateHeader.Name = "cCreateHeader";
			cCreateHeader.Values.ExtraText = resources.GetString("cCreateHeader.Values.ExtraText");
			cCreateHeader.Values.ImageTransparentColor = (Color)resources.GetObject("cCreateHeader.Values.ImageTransparentColor");
			cCreateHeader.Values.Text = resources.GetString("cCreateHeader.Values.Text");

			resources.ApplyResources(bBorderColor, "bBorderColor");
			bBorderColor.Name = "bBorderColor";
			bBorderColor.SelectedColor = Color.Black;
			bBorderColor.Strings.MoreColors = resources.GetString("bBorderColor.Strings.MoreColors");
			bBorderColor.Strings.NoColor = resources.GetString("bBorderColor.Strings.NoColor");
			bBorderColor.Strings.RecentColors = resources.GetString("bBorderColor.Strings.RecentColors");
			bBorderColor.Strings.StandardColors = resources.GetString("bBorderColor.Strings.StandardColors");
			bBorderColor.Strings.ThemeColors = resources.GetString("bBorderColor.Strings.ThemeColors");
			bBorderColor.Values.ExtraText = resources.GetString("bBorderColor.Values.ExtraText");
			bBorderColor.Values.ImageTransparentColor = (Color)resources.GetObject("bBorderColor.Values.ImageTransparentColor");
			bBorderColor.Values.Text = resources.GetString("bBorderColor.Values.Text");

			resources.ApplyResources(tableSize, "tableSize");
			tableSize.BackColor = Color.Transparent;
			tableSize.MaxSize = new Size(10, 10);
			tableSize.Name = "tableSize";
			tableSize.SelectedSize = new Size(-1, -1);
			tableSize.SelectedSizeChanged += TableSizeChanged;

			resources.ApplyResources(labelTableSize, "labelTableSize");
			labelTableSize.LabelStyle = LabelStyle.BoldPanel;
			labelTableSize.Name = "labelTableSize";
			labelTableSize.Values.ExtraText = resources.GetString("labelTableSize.Values.ExtraText");
			labelTableSize.Values.ImageTransparentColor = (Color)resources.GetObject("labelTableSize.Values.ImageTransparentColor");
			labelTableSize.Values.Text = resources.GetString("labelTableSize.Values.Text");

			resources.ApplyResources(tableTitle, "tableTitle");
			tableTitle.Name = "tableTitle";

			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = bCancel;
			Controls.Add(tableTitle);
			Controls.Add(labelTitle);
			Controls.Add(labelTableSize);
			Controls.Add(tableSize);
			Controls.Add(labelFormat);
			Controls.Add(labelSize);
			Controls.Add(bBorderColor);
			Controls.Add(cCreateHeader);
			Controls.Add(bAccept);
			Controls.Add(bCancel);
			Name = "Table";
			TitleImage = Resources.insert_table;
			UseGlass = true;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

/*
 * Binds the ribbon controls to an HtmlTable. Setting Object stores the table. UpdateControls
 * copies the table's caption, headings flag, size and border into the controls, and each control's
 * change handler writes its new value back into the table. The _disableUpdates flag is raised
 * while UpdateControls fills the controls, so the change events this fires don't write the values
 * straight back. The insert and delete buttons call the table's row, column and delete methods
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Workspace;

namespace Chuletas.UI
{
	partial class TableDesigner : ContextualDesigner
	{
		/// <summary>
		/// True only while UpdateControls is filling the controls. Every change handler checks it
		/// and skips writing to the table while it is set.
		/// </summary>
		bool _disableUpdates;
		/// <summary>
		/// The same object as base.Object, cast to HtmlTable. It is set in the Object setter, so
		/// assigning an object that is not an HtmlTable throws InvalidCastException there.
		/// </summary>
		HtmlTable _table;
		
		public TableDesigner()
		{
			InitializeComponent();

			// first, get the Enums values
			Array borderTypeNumbers = Enum.GetValues(typeof(BorderType));
			object[] borderTypeItems = new object[borderTypeNumbers.Length];

			// then put them in a usable list
			borderTypeNumbers.CopyTo(borderTypeItems, 0);
			// The combo items are the BorderType values themselves. This lets UpdateControls
			// select _table.Border.Type directly and lets the change handler cast SelectedItem
			// back to BorderType.
			borderType.Items.AddRange(borderTypeItems);
		}
		
		public override HtmlObject Object
		{
			get
			{
				return base.Object;
			}
			set
			{
				_table = (HtmlTable)value;
				base.Object = value;
			}
		}

		protected override void UpdateControls()
		{
			_disableUpdates = true;
			try
			{
				tableTitle.Text = _table.Caption;
				showHeadings.Checked = _table.ShowHeadings;
				// Clamped to the up-down's Maximum of 100000, because setting Value above it
				// throws; for example, a table height of 150000 is shown as 100000.
				tableHeight.Value = Math.Min(tableHeight.Maximum, _table.Size.Height);
				tableWidth.Value = Math.Min(tableWidth.Maximum, _table.Size.Width);
				bBorderColor.SelectedColor = _table.Border.Color;
				borderSize.Value = _table.Border.Size;
				borderType.SelectedItem = _table.Border.Type;
			}
			finally
			{
				_disableUpdates = false;
			}
		}

		private void showHeadings_CheckedChanged(object sender, EventArgs e)
		{
			if (!_disableUpdates)
				_table.ShowHeadings = showHeadings.Checked;
		}

		private void tableTitle_TextChanged(object sender, EventArgs e)
		{
			if (!_disableUpdates)
				_table.Caption = tableTitle.Text;
		}

		private void ChangeTableSize(object sender, EventArgs e)
		{
			if (!_disableUpdates)
				_table.Size = new Size((int)tableWidth.Value, (int)tableHeight.Value);
		}

		private void bAutomaticSize_Click(object sender, EventArgs e)
		{
			// An empty size is assigned first, then the controls are refreshed so the width and
			// height boxes show the table's size after the reset.
			_table.Size = Size.Empty;
			UpdateControls();
		}

		private void bBorderColor_SelectedColorChanged(object sender, ColorEventArgs e)
		{
			if (!_disableUpdates)
				_table.Border.Color = bBorderColor.SelectedColor;
		}

		private void borderSize_ValueChanged(object sender, EventArgs e)
		{
			if (!_disableUpdates)
				_table.Border.Size = (int)borderSize.Value;
		}

		private void borderType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected; SelectedItem is then null, and casting
			// it to BorderType would throw.
			if (!_disableUpdates && borderType.SelectedIndex >= 0)
				_table.Border.Type = (BorderType)borderType.SelectedItem;
		}

		private void bInsertRowEnd_Click(object sender, EventArgs e)
		{
			// Add at the end
			_table.InsertRow(-1);
		}

		private void bInsertRowBegin_Click(object sender, EventArgs e)
		{
			// Add at the beginning
			_table.InsertRow(0);
		}

		private void bInsertColumnLeft_Click(object sender, EventArgs e)
		{
			// Add to the left
			_table.InsertColumn(0);
		}

		private void bInsertColumnRight_Click(object sender, EventArgs e)
		{
			// Add to the right
			_table.InsertColumn(-1);
		}

		private void menuDeleteRow_Click(object sender, EventArgs e)
		{
			string rawIndex = KryptonInputBox.Show(MultiLang.ml.ml_string(748, "Por favor, indica el índice de la fila que quieres borrar."), MultiLang.ml.ml_string(747, "Borrar fila"));
			int index;
			// The user types a 1-based index, and text that doesn't parse, zero or a negative
			// number is rejected. Otherwise the index is shifted to 0-based, so typing 3 deletes
			// row index 2.
			if (!int.TryParse(rawIndex, out index) || index < 1) {
				KryptonMessageBox.Show(MultiLang.ml.ml_string(744, "El valor introducido no es un número válido."));
				return;
			}
			_table.DeleteRow(index - 1);
		}

		private void menuDeleteColumn_Click(object sender, EventArgs e)
		{
			string rawIndex = KryptonInputBox.Show(MultiLang.ml.ml_string(746, "Por favor, indica el índice de la columna que quieres borrar."), MultiLang.ml.ml_string(745, "Borrar columna"));
			int index;
			// Same check and 1-based to 0-based shift as for rows.
			if (!int.TryParse(rawIndex, out index) || index < 1) {
				KryptonMessageBox.Show(MultiLang.ml.ml_string(744, "El valor introducido no es un número válido."));
				return;
			}
			_table.DeleteColumn(index - 1);
		}

		private void menuDeleteTable_Click(object sender, EventArgs e)
		{
			_table.Delete();
		}

		private void menuDeleteTableWithoutContent_Click(object sender, EventArgs e)
		{
			_table.DeleteWithoutContent();
		}
	}
}

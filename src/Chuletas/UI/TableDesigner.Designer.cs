using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Ribbon;

namespace Chuletas.UI
{
	partial class TableDesigner
	{
		private IContainer components = null;
		private KryptonRibbonGroupCheckBox showHeadings;
		private KryptonRibbonGroupTextBox tableTitle;
		private KryptonRibbonGroupColorButton bBorderColor;
		private KryptonRibbonGroupNumericUpDown tableHeight;
		private KryptonRibbonGroupNumericUpDown tableWidth;
		private KryptonRibbonGroupNumericUpDown borderSize;
		private KryptonRibbonGroupComboBox borderType;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableDesigner));
			this.tableTitle = new KryptonRibbonGroupTextBox();
			this.showHeadings = new KryptonRibbonGroupCheckBox();
			this.tableHeight = new KryptonRibbonGroupNumericUpDown();
			this.tableWidth = new KryptonRibbonGroupNumericUpDown();
			this.borderSize = new KryptonRibbonGroupNumericUpDown();
			this.borderType = new KryptonRibbonGroupComboBox();
			this.bBorderColor = new KryptonRibbonGroupColorButton();
			KryptonRibbonGroup kryptonRibbonGroup1 = new KryptonRibbonGroup();
			KryptonRibbonGroupLines kryptonRibbonGroupLines1 = new KryptonRibbonGroupLines();
			KryptonRibbonGroupLabel kryptonRibbonGroupLabel2 = new KryptonRibbonGroupLabel();
			KryptonRibbonGroup kryptonRibbonGroup2 = new KryptonRibbonGroup();
			KryptonRibbonGroupLines kryptonRibbonGroupLines2 = new KryptonRibbonGroupLines();
			KryptonRibbonGroupLabel kryptonRibbonGroupLabel3 = new KryptonRibbonGroupLabel();
			KryptonRibbonGroupLabel kryptonRibbonGroupLabel4 = new KryptonRibbonGroupLabel();
			KryptonRibbonGroupTriple kryptonRibbonGroupTriple1 = new KryptonRibbonGroupTriple();
			KryptonRibbonGroupButton kryptonRibbonGroupButton3 = new KryptonRibbonGroupButton();
			KryptonRibbonGroup kryptonRibbonGroup3 = new KryptonRibbonGroup();
			KryptonRibbonGroupLines kryptonRibbonGroupLines3 = new KryptonRibbonGroupLines();
			KryptonRibbonGroupLabel kryptonRibbonGroupLabel5 = new KryptonRibbonGroupLabel();
			KryptonRibbonGroupLabel kryptonRibbonGroupLabel6 = new KryptonRibbonGroupLabel();
			KryptonRibbonGroupTriple kryptonRibbonGroupTriple2 = new KryptonRibbonGroupTriple();
			KryptonRibbonGroupButton bInsertRowBegin = new KryptonRibbonGroupButton();
			KryptonRibbonGroupButton bInsertRowEnd = new KryptonRibbonGroupButton();
			KryptonRibbonGroupButtonEx bDelete = new KryptonRibbonGroupButtonEx();
			KryptonContextMenu kryptonContextMenu1 = new KryptonContextMenu();
			KryptonContextMenuItems kryptonContextMenuItems1 = new KryptonContextMenuItems();
			KryptonContextMenuItem kryptonContextMenuItem1 = new KryptonContextMenuItem();
			KryptonContextMenuItem kryptonContextMenuItem2 = new KryptonContextMenuItem();
			KryptonContextMenuItem kryptonContextMenuItem3 = new KryptonContextMenuItem();
			KryptonContextMenuItem kryptonContextMenuItem4 = new KryptonContextMenuItem();
			KryptonRibbonGroupButton bInsertColumnLeft = new KryptonRibbonGroupButton();
			KryptonRibbonGroupButton bInsertColumnRight = new KryptonRibbonGroupButton();
			KryptonRibbonGroup kryptonRibbonGroup4 = new KryptonRibbonGroup();
			KryptonRibbonGroupTriple kryptonRibbonGroupTriple3 = new KryptonRibbonGroupTriple();
			KryptonRibbonGroupTriple kryptonRibbonGroupTriple4 = new KryptonRibbonGroupTriple();
			KryptonRibbonGroupTriple kryptonRibbonGroupTriple5 = new KryptonRibbonGroupTriple();
			((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
			this.SuspendLayout();
			// 
			// contextualTab
			// 
			this.contextualTab.Groups.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup[] {
            kryptonRibbonGroup1,
            kryptonRibbonGroup2,
            kryptonRibbonGroup4,
            kryptonRibbonGroup3});
			resources.ApplyResources(this.contextualTab, "contextualTab");
			// 
			// ribbon
			// 
			this.ribbon.InDesignHelperMode = false;
			this.ribbon.RibbonAppButton.AppButtonVisible = false;
			resources.ApplyResources(this.ribbon, "ribbon");
			// 
			// kryptonRibbonGroup1
			// 
			kryptonRibbonGroup1.DialogBoxLauncher = false;
			kryptonRibbonGroup1.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            kryptonRibbonGroupLines1});
			resources.ApplyResources(kryptonRibbonGroup1, "groupSettings");
			// 
			// kryptonRibbonGroupLines1
			// 
			kryptonRibbonGroupLines1.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            kryptonRibbonGroupLabel2,
            this.tableTitle,
            this.showHeadings});
			// 
			// kryptonRibbonGroupLabel2
			// 
			resources.ApplyResources(kryptonRibbonGroupLabel2, "tableTitleLabel");
			// 
			// tableTitle
			// 
			resources.ApplyResources(this.tableTitle, "tableTitle");
			this.tableTitle.Text = "";
			this.tableTitle.TextChanged += new System.EventHandler(this.tableTitle_TextChanged);
			// 
			// showHeadings
			// 
			resources.ApplyResources(this.showHeadings, "showHeadings");
			this.showHeadings.CheckedChanged += new System.EventHandler(this.showHeadings_CheckedChanged);
			// 
			// kryptonRibbonGroup2
			// 
			kryptonRibbonGroup2.DialogBoxLauncher = false;
			kryptonRibbonGroup2.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            kryptonRibbonGroupLines2,
            kryptonRibbonGroupTriple1});
			resources.ApplyResources(kryptonRibbonGroup2, "groupSize");
			// 
			// kryptonRibbonGroupLines2
			// 
			kryptonRibbonGroupLines2.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            kryptonRibbonGroupLabel3,
            this.tableHeight,
            kryptonRibbonGroupLabel4,
            this.tableWidth});
			// 
			// kryptonRibbonGroupLabel3
			// 
			kryptonRibbonGroupLabel3.ImageSmall = global::Chuletas.Properties.Resources.size_height;
			resources.ApplyResources(kryptonRibbonGroupLabel3, "tableHeightLabel");
			// 
			// tableHeight
			// 
			resources.ApplyResources(this.tableHeight, "tableHeight");
			this.tableHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.tableHeight.MaximumSize = new System.Drawing.Size(50, 0);
			this.tableHeight.MinimumSize = new System.Drawing.Size(50, 0);
			this.tableHeight.ValueChanged += new System.EventHandler(this.ChangeTableSize);
			// 
			// kryptonRibbonGroupLabel4
			// 
			kryptonRibbonGroupLabel4.ImageSmall = global::Chuletas.Properties.Resources.size_width;
			resources.ApplyResources(kryptonRibbonGroupLabel4, "tableWidthLabel");
			// 
			// tableWidth
			// 
			resources.ApplyResources(this.tableWidth, "tableWidth");
			this.tableWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.tableWidth.MaximumSize = new System.Drawing.Size(50, 0);
			this.tableWidth.MinimumSize = new System.Drawing.Size(50, 0);
			this.tableWidth.ValueChanged += new System.EventHandler(this.ChangeTableSize);
			// 
			// kryptonRibbonGroupTriple1
			// 
			kryptonRibbonGroupTriple1.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            kryptonRibbonGroupButton3});
			// 
			// kryptonRibbonGroupButton3
			// 
			kryptonRibbonGroupButton3.ImageLarge = global::Chuletas.Properties.Resources.table_automatic_size;
			kryptonRibbonGroupButton3.ImageSmall = global::Chuletas.Properties.Resources.table_automatic_size;
			resources.ApplyResources(kryptonRibbonGroupButton3, "bAutomaticSize");
			kryptonRibbonGroupButton3.Click += new System.EventHandler(this.bAutomaticSize_Click);
			// 
			// kryptonRibbonGroup3
			// 
			kryptonRibbonGroup3.DialogBoxLauncher = false;
			kryptonRibbonGroup3.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            kryptonRibbonGroupLines3,
            kryptonRibbonGroupTriple2});
			resources.ApplyResources(kryptonRibbonGroup3, "groupBorder");
			// 
			// kryptonRibbonGroupLines3
			// 
			kryptonRibbonGroupLines3.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            kryptonRibbonGroupLabel5,
            this.borderSize,
            kryptonRibbonGroupLabel6,
            this.borderType});
			// 
			// kryptonRibbonGroupLabel5
			// 
			resources.ApplyResources(kryptonRibbonGroupLabel5, "labelBorderSize");
			// 
			// borderSize
			// 
			resources.ApplyResources(this.borderSize, "borderSize");
			this.borderSize.MaximumSize = new System.Drawing.Size(75, 0);
			this.borderSize.MinimumSize = new System.Drawing.Size(50, 0);
			this.borderSize.ValueChanged += new System.EventHandler(this.borderSize_ValueChanged);
			// 
			// kryptonRibbonGroupLabel6
			// 
			resources.ApplyResources(kryptonRibbonGroupLabel6, "labelBorderType");
			// 
			// borderType
			// 
			this.borderType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.borderType.DropDownWidth = 75;
			this.borderType.FormattingEnabled = false;
			resources.ApplyResources(this.borderType, "borderType");
			this.borderType.MaximumSize = new System.Drawing.Size(75, 0);
			this.borderType.MinimumSize = new System.Drawing.Size(50, 0);
			this.borderType.Text = "";
			this.borderType.SelectedIndexChanged += new System.EventHandler(this.borderType_SelectedIndexChanged);
			// 
			// kryptonRibbonGroupTriple2
			// 
			kryptonRibbonGroupTriple2.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.bBorderColor});
			// 
			// bBorderColor
			// 
			this.bBorderColor.ButtonType = GroupButtonType.DropDown;
			this.bBorderColor.ImageLarge = global::Chuletas.Properties.Resources.table_border_color;
			this.bBorderColor.ImageSmall = global::Chuletas.Properties.Resources.table_border_color;
			resources.ApplyResources(this.bBorderColor, "bBorderColor");
			this.bBorderColor.RecentColors = new Color[0];
			this.bBorderColor.SelectedRectLarge = new Rectangle(0, 0, 0, 0);
			this.bBorderColor.SelectedRectSmall = new Rectangle(0, 0, 0, 0);
			this.bBorderColor.SelectedColorChanged += new System.EventHandler<ColorEventArgs>(this.bBorderColor_SelectedColorChanged);
			// 
			// bInsertRowBegin
			// 
			bInsertRowBegin.ImageLarge = global::Chuletas.Properties.Resources.table_insert_row_begin;
			bInsertRowBegin.ImageSmall = global::Chuletas.Properties.Resources.table_insert_row_begin;
			resources.ApplyResources(bInsertRowBegin, "bInsertRowBegin");
			bInsertRowBegin.Click += new System.EventHandler(this.bInsertRowBegin_Click);
			// 
			// bInsertRowEnd
			// 
			bInsertRowEnd.ImageLarge = global::Chuletas.Properties.Resources.table_insert_row_end;
			bInsertRowEnd.ImageSmall = global::Chuletas.Properties.Resources.table_insert_row_end;
			resources.ApplyResources(bInsertRowEnd, "bInsertRowEnd");
			bInsertRowEnd.Click += new System.EventHandler(this.bInsertRowEnd_Click);
			// 
			// bDelete
			// 
			bDelete.ButtonType = GroupButtonType.DropDown;
			bDelete.ImageLarge = global::Chuletas.Properties.Resources.table_delete;
			bDelete.ImageSmall = global::Chuletas.Properties.Resources.table_delete;
			resources.ApplyResources(bDelete, "bDelete");
			bDelete.KryptonContextMenu = kryptonContextMenu1;
			// 
			// kryptonContextMenu1
			// 
			kryptonContextMenu1.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            kryptonContextMenuItems1});
			// 
			// kryptonContextMenuItems1
			// 
			kryptonContextMenuItems1.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            kryptonContextMenuItem1,
            kryptonContextMenuItem2,
            kryptonContextMenuItem3,
            kryptonContextMenuItem4});
			// 
			// kryptonContextMenuItem1
			// 
			kryptonContextMenuItem1.Image = global::Chuletas.Properties.Resources.table_delete_row;
			resources.ApplyResources(kryptonContextMenuItem1, "menuDeleteRow");
			kryptonContextMenuItem1.Click += new System.EventHandler(this.menuDeleteRow_Click);
			// 
			// kryptonContextMenuItem2
			// 
			kryptonContextMenuItem2.Image = global::Chuletas.Properties.Resources.table_delete_column;
			resources.ApplyResources(kryptonContextMenuItem2, "menuDeleteColumn");
			kryptonContextMenuItem2.Click += new System.EventHandler(this.menuDeleteColumn_Click);
			// 
			// kryptonContextMenuItem3
			// 
			kryptonContextMenuItem3.Image = global::Chuletas.Properties.Resources.table_delete_table;
			resources.ApplyResources(kryptonContextMenuItem3, "menuDeleteTable");
			kryptonContextMenuItem3.Click += new System.EventHandler(this.menuDeleteTable_Click);
			// 
			// kryptonContextMenuItem4
			// 
			kryptonContextMenuItem4.Image = global::Chuletas.Properties.Resources.table_delete_table_nocontent;
			resources.ApplyResources(kryptonContextMenuItem4, "menuDeleteTableWithoutContent");
			kryptonContextMenuItem4.Click += new System.EventHandler(this.menuDeleteTableWithoutContent_Click);
			// 
			// bInsertColumnLeft
			// 
			bInsertColumnLeft.ImageLarge = global::Chuletas.Properties.Resources.table_insert_column_left;
			bInsertColumnLeft.ImageSmall = global::Chuletas.Properties.Resources.table_insert_column_left;
			resources.ApplyResources(bInsertColumnLeft, "bInsertColumnLeft");
			bInsertColumnLeft.Click += new System.EventHandler(this.bInsertColumnLeft_Click);
			// 
			// bInsertColumnRight
			// 
			bInsertColumnRight.ImageLarge = global::Chuletas.Properties.Resources.table_insert_column_right;
			bInsertColumnRight.ImageSmall = global::Chuletas.Properties.Resources.table_insert_column_right;
			resources.ApplyResources(bInsertColumnRight, "bInsertColumnRight");
			bInsertColumnRight.Click += new System.EventHandler(this.bInsertColumnRight_Click);
			// 
			// kryptonRibbonGroup4
			// 
			kryptonRibbonGroup4.DialogBoxLauncher = false;
			kryptonRibbonGroup4.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            kryptonRibbonGroupTriple3,
            kryptonRibbonGroupTriple4,
            kryptonRibbonGroupTriple5});
			resources.ApplyResources(kryptonRibbonGroup4, "groupRows");
			// 
			// kryptonRibbonGroupTriple3
			// 
			kryptonRibbonGroupTriple3.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            bDelete});
			// 
			// kryptonRibbonGroupTriple4
			// 
			kryptonRibbonGroupTriple4.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            bInsertRowBegin,
            bInsertRowEnd});
			// 
			// kryptonRibbonGroupTriple5
			// 
			kryptonRibbonGroupTriple5.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            bInsertColumnLeft,
            bInsertColumnRight});
			// 
			// TableDesigner
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name = "TableDesigner";
			((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

using System;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;
using System.Collections.Generic;

namespace Chuletas.UI
{
    partial class Preview
    {
        /// <summary> 
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Preview));
            ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading kryptonContextMenuHeading;
            ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems;
            ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator kryptonContextMenuSeparator;
            this.bContour = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.bFixedSize = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.bZoom = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.bSpacing = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.bSize = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.bBackColor = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.bBackColorSelector = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuColorColumns();
            this.bTemplate = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.previewContextMenu = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this._webBrowser = new ComponentFactory.Krypton.Toolkit.KryptonWebBrowserEx();
            kryptonContextMenuHeading = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading();
            kryptonContextMenuItems = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            kryptonContextMenuSeparator = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.backPanel)).BeginInit();
            this.backPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backPanel
            // 
            this.backPanel.Controls.Add(this._webBrowser);
            resources.ApplyResources(this.backPanel, "backPanel");
            // 
            // kryptonContextMenuHeading
            // 
            resources.ApplyResources(kryptonContextMenuHeading, "kryptonContextMenuHeading");
            kryptonContextMenuItems.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.bContour,
            this.bFixedSize,
            kryptonContextMenuSeparator,
            this.bZoom,
            this.bSpacing,
            this.bSize,
            this.bBackColor,
            this.bTemplate});
            // 
            // bContour
            // 
            this.bContour.CheckOnClick = true;
            resources.ApplyResources(this.bContour, "bContour");
            this.bContour.Click += new System.EventHandler(this.bContour_Click);
            // 
            // bFixedSize
            // 
            this.bFixedSize.CheckOnClick = true;
            resources.ApplyResources(this.bFixedSize, "bFixedSize");
            this.bFixedSize.Click += new System.EventHandler(this.bFixedSize_Click);
            // 
            // bZoom
            // 
            resources.ApplyResources(this.bZoom, "bZoom");
            // 
            // bSpacing
            // 
            resources.ApplyResources(this.bSpacing, "bSpacing");
            // 
            // bSize
            // 
            resources.ApplyResources(this.bSize, "bSize");
            // 
            // bBackColor
            // 
            this.bBackColor.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.bBackColorSelector});
            resources.ApplyResources(this.bBackColor, "bBackColor");
            // 
            // bBackColorSelector
            // 
            this.bBackColorSelector.SelectedColorChanged += new System.EventHandler<ComponentFactory.Krypton.Toolkit.ColorEventArgs>(this.bBackColorSelector_SelectedColorChanged);
            // 
            // bTemplate
            // 
            resources.ApplyResources(this.bTemplate, "bTemplate");
            // 
            // previewContextMenu
            // 
            this.previewContextMenu.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            kryptonContextMenuHeading,
            kryptonContextMenuItems});
            this.previewContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.LoadContextMenuItems);
            // 
            // _webBrowser
            // 
            this._webBrowser.AllowNavigation = false;
            this._webBrowser.AllowWebBrowserDrop = false;
            this._webBrowser.BodyHTML = null;
            resources.ApplyResources(this._webBrowser, "_webBrowser");
            this._webBrowser.KryptonContextMenu = this.previewContextMenu;
            this._webBrowser.Name = "_webBrowser";
            this._webBrowser.ScriptErrorsSuppressed = true;
            this._webBrowser.ScrollBarsEnabled = false;
            this._webBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // Preview
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DockIcon = global::Chuletas.Properties.Resources.doc_preview;
            this.Name = "Preview";
            this.SizeChanged += new System.EventHandler(this.ControlSizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.backPanel)).EndInit();
            this.backPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private KryptonWebBrowserEx _webBrowser;
        private KryptonContextMenuItem bZoom;
        private KryptonContextMenuItem bSpacing;
        private KryptonContextMenuItem bContour;
        private KryptonContextMenuItem bFixedSize;        
        private KryptonContextMenuItem bSize;        
        private KryptonContextMenuItem bBackColor;
        private KryptonContextMenuColorColumns bBackColorSelector;
        private KryptonContextMenuItem bTemplate;
        private KryptonContextMenu previewContextMenu;
    }
}

using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;

namespace Chuletas.ErrorHandling
{
	partial class ErrorReport
	{
		private System.ComponentModel.IContainer components = null;

		#region Código generado por el Diseñador

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorReport));
			this.cSendReport = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.bContinue = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.lblDescription = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.sendProgresBar = new ComponentFactory.Krypton.Toolkit.Windows7ProgressBar();
			this.reflectionPicture1 = new System.Windows.Forms.ReflectionPicture();
			this.mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cSendReport
			// 
			resources.ApplyResources(this.cSendReport, "cSendReport");
			this.cSendReport.Checked = true;
			this.cSendReport.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cSendReport.Name = "cSendReport";
			this.cSendReport.Values.Text = resources.GetString("cSendReport.Values.Text");
			// 
			// bContinue
			// 
			resources.ApplyResources(this.bContinue, "bContinue");
			this.bContinue.Name = "bContinue";
			this.bContinue.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right;
			this.bContinue.Values.Text = resources.GetString("bContinue.Values.Text");
			this.bContinue.Click += new System.EventHandler(this.bContinue_Click);
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
			this.lblDescription.Name = "lblDescription";
			// 
			// mainPanel
			// 
			resources.ApplyResources(this.mainPanel, "mainPanel");
			this.mainPanel.BackColor = System.Drawing.Color.Transparent;
			this.mainPanel.Controls.Add(this.lblDescription);
			this.mainPanel.Controls.Add(this.bContinue);
			this.mainPanel.Controls.Add(this.cSendReport);
			this.mainPanel.Name = "mainPanel";
			// 
			// sendProgresBar
			// 
			resources.ApplyResources(this.sendProgresBar, "sendProgresBar");
			this.sendProgresBar.ContainerControl = this;
			this.sendProgresBar.Name = "sendProgresBar";
			this.sendProgresBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// reflectionPicture1
			// 
			resources.ApplyResources(this.reflectionPicture1, "reflectionPicture1");
			this.reflectionPicture1.BackColor = System.Drawing.Color.Transparent;
			this.reflectionPicture1.Image = global::Chuletas.Properties.Resources.program_logo;
			this.reflectionPicture1.Name = "reflectionPicture1";
			this.reflectionPicture1.Opacity = ((byte)(200));
			this.reflectionPicture1.ShowReflection = false;
			// 
			// ErrorReport
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.sendProgresBar);
			this.Controls.Add(this.reflectionPicture1);
			this.GlassMargin = new System.Windows.Forms.Padding(150, 35, 5, 5);
			this.Name = "ErrorReport";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.UseGlass = true;
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private KryptonCheckBox cSendReport;
		private KryptonButton bContinue;
		private KryptonWrapLabel lblDescription;
		private Panel mainPanel;
		private ComponentFactory.Krypton.Toolkit.Windows7ProgressBar sendProgresBar;
		private ReflectionPicture reflectionPicture1;
	}
}

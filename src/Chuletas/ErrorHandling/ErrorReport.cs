/*
 * Dialog that shows an ErrorInfo: Load sets the message, the painted title and the button text,
 * and must run before the button is used. Continue either closes the form or, when the send box is
 * checked, switches to a progress view and closes after a background send finishes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Chuletas.UI;

namespace Chuletas.ErrorHandling
{
	partial class ErrorReport : BaseForm
	{
		private ErrorInfo _errorInfo;
		private string _title;

		public ErrorReport()
		{
			InitializeComponent();
		}

		string TitleText
		{
			get { return _title; }
			// Refresh repaints the form, so OnPaint draws the new title.
			set { _title = value; Refresh(); }
		}

		public void Load(ErrorInfo info)
		{
			this._errorInfo = info;
			this.lblDescription.Text = _errorInfo.Exception.Message;
			this._title = _errorInfo.Exception.GetType().Name;

			this.bContinue.Text = info.Fatal ? global::MultiLang.ml.ml_string(314, "Salir") : global::MultiLang.ml.ml_string(108, "Continuar");
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			DrawTitle(e.Graphics, _title, new Rectangle(155, 5, Width - 175, 25), TextFormatFlags.Default);
		}

		void bContinue_Click(object sender, EventArgs e)
		{
			var finish = new Func(this.Close);

			if (cSendReport.Checked)
			{
				TitleText = "Enviando informe...";
				sendProgresBar.Visible = true;
				sendProgresBar.ShowInTaskbar = true;
				mainPanel.Visible = false;
				// A padding of -1 extends the glass over the whole form.
				this.GlassMargin = new Padding(-1);
				SendReportAsync(finish);
			}
			else
				finish();
		}

		void SendReportAsync(Func finishHandler)
		{
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += delegate
			{
				try
				{
					// Errors from sending are swallowed, so the form still closes.
					ErrorHandler.SendReport(_errorInfo);
				}
				catch { }
			};

			worker.RunWorkerCompleted += delegate
			{
				// The completion handler runs after DoWork ends, whether the send succeeded or
				// not.
				finishHandler();
			};

			worker.RunWorkerAsync();
		}

		 protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}

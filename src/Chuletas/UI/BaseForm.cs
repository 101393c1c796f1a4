/*
 * Base window class that sets the icon and window defaults, draws an optional title image and
 * text, and runs one background job at a time behind a loading animation. DoBackgroundOperation
 * shows the animation, starts the job and, on completion, calls the caller's handler before it
 * removes the animation and disposes the worker. Closing the form cancels a job that is still
 * running.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ComponentFactory.Krypton.Toolkit;

namespace Chuletas.UI
{
	class BaseForm : KryptonGlassForm
	{
		/// <summary>
		/// The job started last; a second DoBackgroundOperation throws while this one is busy.
		/// </summary>
		private ICancelableOperation _worker;

		public BaseForm() : 
			base()
		{
			// Icono
			ShellUtils.LoadWindowIcon(this);

			// Parámetros por defecto de los formularios de ventana
			ShowInTaskbar = false;
			MaximizeBox = false;
			MinimizeBox = false;
			FormClosed += FormClosedHandler;
		}

		#region Propiedades base

		[Localizable(true)]
		public string Title
		{
			get; 
			set;
		}
		
		public Image TitleImage
		{
			get; set;
		}
		
		#endregion
		
		#region Realización de tareas asíncronas
		
		public void DoBackgroundOperation(string title, DoOperationEventHandler<object, object> workerHandler, EventHandler<OperationCompletedEventArgs<object>> jobCompletedHandler)
		{
			DoBackgroundOperation(title, null, workerHandler, jobCompletedHandler);
		}
		
		public void DoBackgroundOperation(string title, Image image, DoOperationEventHandler<object, object> workerHandler, EventHandler<OperationCompletedEventArgs<object>> jobCompletedHandler)
		{
			DoBackgroundOperation<object>(title, image, workerHandler, jobCompletedHandler);
		}
		
		public void DoBackgroundOperation<TResult>(string title, Image image, DoOperationEventHandler<object, TResult> workerHandler, EventHandler<OperationCompletedEventArgs<TResult>> jobCompletedHandler)
		{
			if (_worker != null && _worker.IsBusy)
				throw new InvalidOperationException("Another worker is running");
			
			var animation = new KryptonLoadingAnimation(title, image)
			{
				BackStyle = ClientAreaBackStyle
			};
			// The animation covers ClientArea until the completion delegate removes it.
			animation.Show(this, ClientArea);
			
			var worker = new BackgroundOperation<TResult>();
			_worker = worker;
			worker.DoWork += workerHandler;
			worker.OperationCompleted += delegate(object sender, OperationCompletedEventArgs<TResult> e)
			{
				// The callback runs before the animation is removed and the worker disposed, so it
				// can still read the worker. A job it starts has its own worker, which stays.
				jobCompletedHandler(worker, e);

				animation.Remove();
				worker.Dispose();
				// Cleared only when the field still refers to this job, so a job started from
				// jobCompletedHandler keeps its place here and can still be cancelled when the
				// form closes.
				if (_worker == worker)
					_worker = null;
			};
			worker.Run(null, true);
		}

		private void FormClosedHandler(object sender, EventArgs e)
		{
			if (_worker != null && _worker.IsBusy)
			{
				_worker.Cancel();
			}
		}
		
		#endregion
	
		#region Manejo de mensajes
		protected void ShowErrorMessage(string message)
		{
			ShowErrorMessage("Error", message);
		}

		protected void ShowErrorMessage(string caption, string message)
		{
			KryptonMessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (TitleImage != null)
				e.Graphics.DrawImage(TitleImage, 10, 5, 32, 32);
			
			if (!string.IsNullOrEmpty(Title))
			{
				e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
				// The text starts at x=55 when a 32-pixel-wide image has been drawn at x=10, which
				// leaves a gap after the image; without an image it starts at x=10.
				DrawTitle(e.Graphics, Title, new Rectangle(TitleImage != null ? 55 : 10, 8, this.Width, 32), TextFormatFlags.Default);
			}
		}

		#region Windows Forms Designer generated code

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));
			this.SuspendLayout();
			//
			// BaseForm
			//
			resources.ApplyResources(this, "$this");
			this.Name = "BaseForm";
			this.ResumeLayout(false);
		}
		#endregion
	}
}

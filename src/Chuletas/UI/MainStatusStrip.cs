/*
 * A status strip with three items: a springing status label, a progress bar and an extra label.
 * Every setter goes through DoGuiOperation, which calls Invoke when off the UI thread. It drops
 * the change when the strip is disposed, its handle is missing, or one of two caught exceptions
 * occurs. Getters read through ControlInvokeSupport.SafeControlInvoke. Each label's Tag holds an
 * optional link, and StatusLinkClicked opens it with ShellUtils.OpenWebBrowser.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Chuletas.UI
{
	internal class MainStatusStrip : StatusStrip
	{
		public MainStatusStrip()
		{
			this.RenderMode = ToolStripRenderMode.ManagerRenderMode;
			_statusLabel = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft};
			_progressBar = new ToolStripProgressBar();
			_extraLabel = new ToolStripStatusLabel { TextAlign = System.Drawing.ContentAlignment.MiddleCenter };

			_statusLabel.Click += this.StatusLinkClicked;
			_extraLabel.Click += this.StatusLinkClicked;

			// -1 means no progress, so the bar starts hidden.
			this.Progress = -1;
			Items.AddRange(new ToolStripItem[] { _statusLabel, _progressBar, _extraLabel });
		}

		/// <summary>
		/// Performs some necessary validations before changing the GUI.
		/// </summary>
		/// <param name="func"></param>
		private void DoGuiOperation(Func func)
		{
			try
			{
				if (this.IsDisposed) return; // This will throw an exception if the object has been disposed
				if (this.InvokeRequired) // This modifies a control that was created in other thread
				{
					// When the handle is not yet created, the change is silently lost.
					if (this.IsHandleCreated)
						Invoke(func);
				}
				else 
				{
					func();
				}
			}
			catch (InvalidAsynchronousStateException) { }
			catch (InvalidOperationException) { }
		}

		private readonly ToolStripStatusLabel _extraLabel;
		private readonly ToolStripProgressBar _progressBar;
		private readonly ToolStripStatusLabel _statusLabel;

		#region Public Properties

		public string StatusText
		{
			get { return ControlInvokeSupport.SafeControlInvoke(this, control => _statusLabel.Text); }
			set
			{
				DoGuiOperation(() =>
				{
					_statusLabel.Text = value;
					// Null or empty text hides the label.
					_statusLabel.Visible = !string.IsNullOrEmpty(value);
				});
			}
		}

		[DefaultValue(null)]
		public string StatusTextLink
		{
			get { return ControlInvokeSupport.SafeControlInvoke(this, control => _statusLabel.Tag as string); }
			set
			{
				DoGuiOperation(() =>
				{
					_statusLabel.Tag = value;
					// Tag holds the link target that StatusLinkClicked opens. The label looks
					// like a link only while a target is set.
					_statusLabel.IsLink = string.IsNullOrEmpty(value) != true;
				});
			}
		}

		public string ExtraText
		{
			get { return ControlInvokeSupport.SafeControlInvoke(this, control => _extraLabel.Text); }
			set
			{
				DoGuiOperation(() =>
				{
					_extraLabel.Text = value;
					_extraLabel.Visible = !string.IsNullOrEmpty(value);
				});
			}
		}

		[DefaultValue(null)]
		public string ExtraTextLink
		{
			get { return ControlInvokeSupport.SafeControlInvoke(this, control => _extraLabel.Tag as string); }
			set
			{
				DoGuiOperation(() =>
				{
					_extraLabel.Tag = value;
					_extraLabel.IsLink = string.IsNullOrEmpty(value) != true;
				});
			}
		}

		[DefaultValue(false)]
		public bool HighlightExtraTextLink
		{
			// The highlight state is read back from the colour: true only while ForeColor is
			// DarkRed.
			get { return ControlInvokeSupport.SafeControlInvoke(this, control => _extraLabel.ForeColor == System.Drawing.Color.DarkRed); }
			set
			{
				DoGuiOperation(() =>
				{
					_extraLabel.ForeColor = _extraLabel.LinkColor = _extraLabel.ActiveLinkColor = _extraLabel.VisitedLinkColor = value ? System.Drawing.Color.DarkRed : System.Drawing.Color.DarkBlue;
				});
			}
		}

		[DefaultValue(-1)]
		public int Progress
		{
			// A hidden bar reads as -1 whatever its last Value was.
			get { return ControlInvokeSupport.SafeControlInvoke(this, control => _progressBar.Visible ? _progressBar.Value : -1); }
			set
			{
				DoGuiOperation(() =>
				{
					// Zero and negative values both hide the bar. A positive value must lie within
					// the bar's range, by default 0 to 100.
					if (value > 0)
					{
						_progressBar.Visible = true;
						_progressBar.Value = value;
					}
					else
					{
						_progressBar.Visible = false;
					}
				});
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Also resets progress to -1, so a plain message hides the bar. The default null link
		/// removes link styling.
		/// </summary>
		public void UpdateStatusText(string text, string link = null)
		{
			StatusText = text;
			StatusTextLink = link;
			Progress = -1;
		}

		/// <summary>
		/// Clears any link, so a progress message is never clickable.
		/// </summary>
		public void UpdateStatusText(string text, int progress)
		{
			StatusText = text;
			StatusTextLink = null;
			Progress = progress;
		}

		private void StatusLinkClicked(object sender, EventArgs e)
		{
			// The sender is whichever of the two labels was clicked. A label without a link does
			// nothing.
			var link = ((ToolStripStatusLabel)sender).Tag as string;
			if (!string.IsNullOrEmpty(link))
				ShellUtils.OpenWebBrowser(link);
		}

		#endregion
	}
}

/*
 * Builds a template from an image: the user opens a picture, drags a rectangle on it with the left
 * mouse button, then saves a name, the image bytes as base64, the image size and that rectangle to
 * an XML file. The mouse handlers share three fields. _initialPoint marks a drag in progress,
 * _currentArea is the rectangle being dragged, and _textArea is the last completed selection.
 * Paint draws the fields after each Refresh. Save is enabled only once a drag has been completed.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Chuletas.Properties;
using ComponentFactory.Krypton.Toolkit;
using MultiLang;

#endregion

namespace Chuletas.UI {
	internal class TemplateEditor : BaseForm {
		private Rectangle _currentArea;
		/// <summary>
		/// Set on a left-button press over a loaded image and cleared on release. MouseMove and
		/// MouseUp do nothing while it is null.
		/// </summary>
		private Point? _initialPoint;
		/// <summary>
		/// Stored in picture-box coordinates. It stays Rectangle.Empty until the first drag
		/// completes, and Paint skips it while empty.
		/// </summary>
		private Rectangle _textArea;
		private byte[] _imageBytes;
		private IContainer components;
		private PictureBox templateImage;
		private KryptonTextBox templateName;
		private OpenFileDialog openFileDialog;
		private KryptonButton bSave;
		private SaveFileDialog saveFileDialog;
		private KryptonWrapLabel labelInfo;

		public TemplateEditor() {
			InitializeComponent();

			_currentArea = _textArea = Rectangle.Empty;
		}

		private void bOpenImage_Click(object sender, EventArgs e) {
			openFileDialog.Filter = FileDialogHelper.GetImageFilter();

			if (openFileDialog.ShowDialog() == DialogResult.OK) {
				// The file bytes are read here so Save can embed the file contents, while the
				// displayed image loads asynchronously from a file URI.
				_imageBytes = File.ReadAllBytes(openFileDialog.FileName);
				templateImage.LoadAsync(new Uri(openFileDialog.FileName).AbsoluteUri);
				labelInfo.Visible = true;

				if (templateName.TextLength == 0) {
					templateName.Text = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
				}
			}
		}

		private void templateImage_MouseDown(object sender, MouseEventArgs e) {
			// Image stays null until loading finishes, so a drag cannot start on an empty box.
			if (templateImage.Image == null || e.Button != MouseButtons.Left) return;
			
			_initialPoint = e.Location;
			_currentArea = new Rectangle(e.X, e.Y, 0, 0);
			templateImage.Refresh();
		}

		private void templateImage_MouseMove(object sender, MouseEventArgs e) {
			if (_initialPoint == null) return;

			var currentPoint = e.Location;
			// Normalizes the rectangle for any drag direction. For example, a press at (50,40) and
			// a move to (20,60) give X=20, Y=40, Width=30, Height=20.
			_currentArea = new Rectangle(Math.Min(_initialPoint.Value.X, currentPoint.X),
			                                Math.Min(_initialPoint.Value.Y, currentPoint.Y),
			                                Math.Abs(_initialPoint.Value.X - currentPoint.X),
			                                Math.Abs(_initialPoint.Value.Y - currentPoint.Y));
			templateImage.Refresh();
		}

		private void templateImage_MouseUp(object sender, MouseEventArgs e) {
			if (_initialPoint == null || e.Button != MouseButtons.Left) return;

			// A click without movement commits a zero-size rectangle at the press point.
			_textArea = _currentArea;
			_initialPoint = null;
			_currentArea = Rectangle.Empty;
			templateImage.Refresh();

			bSave.Enabled = true;
		}

		private void templateImage_Paint(object sender, PaintEventArgs e) {
			if (_textArea != Rectangle.Empty) {
				using (var pen = new Pen(Color.DarkBlue, 1))
					e.Graphics.DrawRectangle(pen, _textArea);
				using (var brush = new SolidBrush(Color.FromArgb(150, Color.DarkGray)))
					e.Graphics.FillRectangle(brush, _textArea);
			}

			// The red outline appears only while a drag is in progress.
			if (_initialPoint != null && _currentArea != Rectangle.Empty) {
				using (var pen = new Pen(Color.DarkRed, 1))
					e.Graphics.DrawRectangle(pen, _currentArea);
			}
		}

		private void bCancel_Click(object sender, EventArgs e) {
			Close();
		}

		private void bSave_Click(object sender, EventArgs e) {
			saveFileDialog.Filter = FileDialogHelper.GetSaveFilter(new Dictionary<string, string> {
				{ String.Format(MultiLang.ml.ml_string(857, "Plantillas de {0}"), "Cribr"), "*.xml" }
			});

			if (saveFileDialog.ShowDialog() == DialogResult.OK) {
				// The image bytes are the ones read when the image was opened.
				var template = new Template {
					Name = templateName.Text,
					Image = Convert.ToBase64String(_imageBytes),
					ImageSize = templateImage.Image.Size
				};
				// Converts the selection into percentages of the picture box's Width and Height,
				// not the image's pixel size, rounded to two decimals. For example, in a 400-wide
				// box an X of 100 becomes 25.
				template.TextArea =
					new RectangleF((float)Math.Round((100f / templateImage.Width) * _textArea.X, 2),
					               (float)Math.Round((100f / templateImage.Height) * _textArea.Y, 2),
					               (float)Math.Round((100f / templateImage.Width) * _textArea.Width, 2),
					               (float)Math.Round((100f / templateImage.Height) * _textArea.Height, 2));
				template.Save(saveFileDialog.FileName);
				Close();
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			var resources = new ComponentResourceManager(typeof(TemplateEditor));
			templateImage = new PictureBox();
			labelInfo = new KryptonWrapLabel();
			bSave = new KryptonButton();
			templateName = new KryptonTextBox();
			openFileDialog = new OpenFileDialog();
			saveFileDialog = new SaveFileDialog();
			var nameLabel = new KryptonLabel();
			var kryptonGroup = new KryptonGroup();
			var imageLabel = new KryptonLabel();
			var bOpenImage = new KryptonButton();
			var bCancel = new KryptonButton();
			((ISupportInitialize)kryptonGroup).BeginInit();
			kryptonGroup.Panel.SuspendLayout();
			kryptonGroup.SuspendLayout();
			((ISupportInitialize)templateImage).BeginInit();
			SuspendLayout();

			resources.ApplyResources(nameLabel, "nameLabel");
			nameLabel.LabelStyle = LabelStyle.ItalicPanel;
			nameLabel.Name = "nameLabel";
			nameLabel.Values.ExtraText = resources.GetString("nameLabel.Values.ExtraText");
			nameLabel.Values.ImageTransparentColor = (Color)resources.GetObject("nameLabel.Values.ImageTransparentColor");
			nameLabel.Values.Text = resources.GetString("nameLabel.Values.Text");

			resources.ApplyResources(kryptonGroup, "kryptonGroup");
			kryptonGroup.Name = "kryptonGroup";
			resources.ApplyResources(kryptonGroup.Panel, "kryptonGroup.Panel");
			kryptonGroup.Panel.Controls.Add(templateImage);

			resources.ApplyResources(templateImage, "templateImage");
			templateImage.Name = "templateImage";
			templateImage.TabStop = false;
			templateImage.Paint += templateImage_Paint;
			templateImage.MouseDown += templateImage_MouseDown;
			templateImage.MouseMove += templateImage_MouseMove;
			templateImage.MouseUp += templateImage_MouseUp;

			resources.ApplyResources(imageLabel, "imageLabel");
			imageLabel.LabelStyle = LabelStyle.ItalicPanel;
			imageLabel.Name = "imageLabel";
			imageLabel.Values.ExtraText = resources.GetString("imageLabel.Values.ExtraText");
			imageLabel.Values.ImageTransparentColor = (Color)resources.GetObject("imageLabel.Values.ImageTransparentColor");
			imageLabel.Values.Text = resources.GetString("imageLabel.Values.Text");

			resources.ApplyResources(bOpenImage, "bOpenImage");
			bOpenImage.Name = "bOpenImage";
			bOpenImage.Values.ExtraText = resources.GetString("bOpenImage.Values.ExtraText");
			bOpenImage.Values.ImageTransparentColor = (Color)resources.GetObject("bOpenImage.Values.ImageTransparentColor");
			bOpenImage.Values.Text = resources.GetString("bOpenImage.Values.Text");
			bOpenImage.Click += bOpenImage_Click;

			resources.ApplyResources(bCancel, "bCancel");
			bCancel.Name = "bCancel";
			bCancel.Values.ExtraText = resources.GetString("bCancel.Values.ExtraText");
			bCancel.Values.ImageTransparentColor = (Color)resources.GetObject("bCancel.Values.ImageTransparentColor");
			bCancel.Values.Text = resources.GetString("bCancel.Values.Text");
			bCancel.Click += bCancel_Click;

			resources.ApplyResources(labelInfo, "labelInfo");
			labelInfo.ForeColor = Color.FromArgb(76, 76, 76);
			labelInfo.LabelStyle = LabelStyle.BoldPanel;
			labelInfo.Name = "labelInfo";

			resources.ApplyResources(bSave, "bSave");
			bSave.Name = "bSave";
			bSave.Values.ExtraText = resources.GetString("bSave.Values.ExtraText");
			bSave.Values.ImageTransparentColor = (Color)resources.GetObject("bSave.Values.ImageTransparentColor");
			bSave.Values.Text = resources.GetString("bSave.Values.Text");
			bSave.Click += bSave_Click;

			resources.ApplyResources(templateName, "templateName");
			templateName.Name = "templateName";

			resources.ApplyResources(openFileDialog, "openFileDialog");
			resources.ApplyResources(saveFileDialog, "saveFileDialog");

			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(kryptonGroup);
			Controls.Add(labelInfo);
			Controls.Add(bCancel);
			Controls.Add(bSave);
			Controls.Add(templateName);
			Controls.Add(bOpenImage);
			Controls.Add(nameLabel);
			Controls.Add(imageLabel);
			Name = "TemplateEditor";
			TitleImage = Resources.doc_template;
			UseGlass = true;
			kryptonGroup.Panel.ResumeLayout(false);
			((ISupportInitialize)kryptonGroup).EndInit();
			kryptonGroup.ResumeLayout(false);
			((ISupportInitialize)templateImage).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

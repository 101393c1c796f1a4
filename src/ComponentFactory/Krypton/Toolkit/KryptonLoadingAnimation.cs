/*
 * Overlay control that shows a title, a marquee progress bar that also appears in the taskbar, and
 * an optional picture. It is placed over a parent with one of the Show overloads or with
 * ShowAnimation. Remove takes it off the parent and disposes it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Toolkit
{
    internal class KryptonLoadingAnimation : UserControl
    {
        private IContainer components;
        private Windows7ProgressBar loadProgress;
        private ReflectionPicture reflectionPicture;
        private KryptonLabel labelTitle;
        private KryptonPanel backPanel;

        public KryptonLoadingAnimation(string text, Image image = null)
        {
            InitializeComponent();

            labelTitle.Text = text;
            if (image != null)
            {
                reflectionPicture.Image = image;
            }
            else
            {
                // With no image, the picture's space goes to the label and the progress bar. Both
                // shift left by the picture's width, the bar is widened by the same amount, and
                // the unused picture is disposed.
                labelTitle.Left -= reflectionPicture.Width;

                loadProgress.Left -= reflectionPicture.Width;
                loadProgress.Width += reflectionPicture.Width;

                reflectionPicture.Dispose();
            }
        }

        public PaletteBackStyle BackStyle
        {
            get { return backPanel.PanelBackStyle; }
            set { backPanel.PanelBackStyle = value; }
        }

        public void Show(Control parent)
        {
            Dock = DockStyle.Fill;
            parent.Controls.Add(this);
            // Brought to the front so it covers the parent's other controls.
            BringToFront();
        }

        public void Show(Control parent, Rectangle position)
        {
            Location = position.Location;
            Size = position.Size;
            // Anchored on all sides so it stretches with the parent from the given rectangle.
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            parent.Controls.Add(this);
            BringToFront();
        }

        public void Remove()
        {
            // Taskbar progress is switched off first. Each step is guarded so that a step already
            // done is skipped.
            if (!loadProgress.IsDisposed)
            {
                loadProgress.ShowInTaskbar = false;
            }
            if (Parent != null)
            {
                Parent.Controls.Remove(this);
            }
            if (!IsDisposed)
            {
                Dispose();
            }
        }

        public static KryptonLoadingAnimation ShowAnimation(Control parent, string text, Image image = null)
        {
            var loadingAnimation = new KryptonLoadingAnimation(text, image);
            loadingAnimation.Show(parent);
            return loadingAnimation;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes and positions are loaded from resources through ApplyResources, so the
        /// constructor's shifts act on those loaded values.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(KryptonLoadingAnimation));
            backPanel = new KryptonPanel();
            loadProgress = new Windows7ProgressBar();
            reflectionPicture = new ReflectionPicture();
            labelTitle = new KryptonLabel();
            ((ISupportInitialize)backPanel).BeginInit();
            backPanel.SuspendLayout();
            SuspendLayout();
            // 
            // backPanel
            // 
            backPanel.Controls.Add(loadProgress);
            backPanel.Controls.Add(reflectionPicture);
            backPanel.Controls.Add(labelTitle);
            resources.ApplyResources(backPanel, "backPanel");
            backPanel.Name = "backPanel";
            backPanel.PanelBackStyle = (PaletteBackStyle)61;
            // 
            // loadProgress
            // 
            resources.ApplyResources(loadProgress, "loadProgress");
            loadProgress.ContainerControl = this;
            loadProgress.Name = "loadProgress";
            loadProgress.ShowInTaskbar = true;
            loadProgress.Style = ProgressBarStyle.Marquee;
            // 
            // reflectionPicture
            // 
            resources.ApplyResources(reflectionPicture, "reflectionPicture");
            reflectionPicture.BackColor = Color.Transparent;
            reflectionPicture.Name = "reflectionPicture";
            reflectionPicture.Opacity = 120;
            reflectionPicture.ReflectionDistance = 0;
            // 
            // labelTitle
            // 
            resources.ApplyResources(labelTitle, "labelTitle");
            labelTitle.LabelStyle = LabelStyle.TitleControl;
            labelTitle.Name = "labelTitle";
            labelTitle.Values.Text = resources.GetString("labelTitle.Values.Text");
            // 
            // KryptonLoadingAnimation
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(backPanel);
            Name = "KryptonLoadingAnimation";
            ((ISupportInitialize)backPanel).EndInit();
            backPanel.ResumeLayout(false);
            backPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}

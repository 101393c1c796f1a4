using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Dialog form with a "glass" band around its client area (GlassMargin). There is no desktop
    /// glass here, so the band is painted as a light gradient and the client area with the panel
    /// colour.
    /// </summary>
    public class KryptonGlassForm : KryptonForm
    {
        private bool _useGlass;
        private Padding _glassMargin;

        public KryptonGlassForm()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public bool UseGlass
        {
            get { return _useGlass; }
            set
            {
                _useGlass = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Width of the glass band on each side; -1 on any side makes the whole window glass.
        /// </summary>
        public Padding GlassMargin
        {
            get { return _glassMargin; }
            set
            {
                _glassMargin = value;
                Invalidate();
            }
        }

        private bool AllGlass
        {
            get { return _glassMargin.Left < 0 || _glassMargin.Top < 0 || _glassMargin.Right < 0 || _glassMargin.Bottom < 0; }
        }

        /// <summary>
        /// The part of the client rectangle inside the glass margin.
        /// </summary>
        public Rectangle ClientArea
        {
            get
            {
                Rectangle area = ClientRectangle;
                if (!_useGlass || AllGlass)
                    return area;

                return new Rectangle(area.Left + _glassMargin.Left, area.Top + _glassMargin.Top,
                                     area.Width - _glassMargin.Horizontal, area.Height - _glassMargin.Vertical);
            }
        }

        public PaletteBackStyle ClientAreaBackStyle
        {
            get { return PaletteBackStyle.PanelClient; }
        }

        protected void DrawTitle(Graphics g, string text, Rectangle r, TextFormatFlags f)
        {
            using (var font = new Font(Font.FontFamily, 13f, FontStyle.Regular))
            {
                TextRenderer.DrawText(g, text, font, r, Color.FromArgb(30, 57, 91), f);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!_useGlass)
            {
                base.OnPaintBackground(e);
                return;
            }

            Rectangle all = ClientRectangle;
            if (all.Width <= 0 || all.Height <= 0)
                return;

            using (var glass = new LinearGradientBrush(all, Color.FromArgb(226, 236, 248), Color.FromArgb(196, 214, 238), LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(glass, all);
            }
            if (!AllGlass)
            {
                using (var back = new SolidBrush(BackColor))
                {
                    e.Graphics.FillRectangle(back, ClientArea);
                }
            }
        }
    }
}

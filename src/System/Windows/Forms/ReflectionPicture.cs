using System.Drawing;
using System.Drawing.Imaging;

namespace System.Windows.Forms
{
    /// <summary>
    /// Picture drawn at a given opacity, optionally with a fading mirror image below it.
    /// </summary>
    public class ReflectionPicture : Control
    {
        private Image _image;
        private byte _opacity = 255;
        private bool _showReflection = true;
        private int _reflectionDistance;

        public ReflectionPicture()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Opacity of the picture, 0 (invisible) to 255 (opaque).
        /// </summary>
        public byte Opacity
        {
            get { return _opacity; }
            set
            {
                _opacity = value;
                Invalidate();
            }
        }

        public bool ShowReflection
        {
            get { return _showReflection; }
            set
            {
                _showReflection = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gap in pixels between the picture and its reflection.
        /// </summary>
        public int ReflectionDistance
        {
            get { return _reflectionDistance; }
            set
            {
                _reflectionDistance = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_image == null)
                return;

            // The picture keeps its proportions and takes the upper part of the control; the
            // reflection, when shown, gets up to a third of the height below it.
            int room = _showReflection ? (Height - _reflectionDistance) * 3 / 4 : Height;
            float scale = Math.Min(1f, Math.Min((float)Width / _image.Width, (float)room / _image.Height));
            var size = new Size((int)(_image.Width * scale), (int)(_image.Height * scale));
            var picture = new Rectangle((Width - size.Width) / 2, 0, size.Width, size.Height);

            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = _opacity / 255f });
                e.Graphics.DrawImage(_image, picture, 0, 0, _image.Width, _image.Height, GraphicsUnit.Pixel, attributes);
            }

            if (!_showReflection || size.Height <= 0)
                return;

            int reflectionHeight = Math.Min(size.Height / 2, Height - picture.Bottom - _reflectionDistance);
            if (reflectionHeight <= 0)
                return;

            using (var mirror = new Bitmap(size.Width, size.Height))
            {
                using (Graphics g = Graphics.FromImage(mirror))
                {
                    g.DrawImage(_image, new Rectangle(0, 0, size.Width, size.Height));
                }
                mirror.RotateFlip(RotateFlipType.RotateNoneFlipY);

                // The mirror image fades from a third of the opacity to nothing.
                var area = new Rectangle(picture.Left, picture.Bottom + _reflectionDistance, size.Width, reflectionHeight);
                using (var faded = new Bitmap(area.Width, area.Height))
                {
                    using (Graphics g = Graphics.FromImage(faded))
                    using (var attributes = new ImageAttributes())
                    {
                        attributes.SetColorMatrix(new ColorMatrix { Matrix33 = _opacity / 255f / 3f });
                        g.DrawImage(mirror, new Rectangle(0, 0, area.Width, area.Height), 0, 0, area.Width, area.Height, GraphicsUnit.Pixel, attributes);
                    }
                    FadeOut(faded);
                    e.Graphics.DrawImage(faded, area);
                }
            }
        }

        /// <summary>
        /// Scales each row's alpha down linearly, from unchanged at the top to zero at the bottom.
        /// </summary>
        private static void FadeOut(Bitmap bitmap)
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                float factor = 1f - (float)y / bitmap.Height;
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    bitmap.SetPixel(x, y, Color.FromArgb((int)(c.A * factor), c.R, c.G, c.B));
                }
            }
        }
    }
}

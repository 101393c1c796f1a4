/*
 * Draws a grid of cells from which the user picks a table size by pointing and clicking. Each
 * mouse move stores the pointer location and repaints. Painting outlines every cell, highlights
 * the block from the top-left corner to the cell under the pointer, and records that block's size
 * in _hoverSize. A click copies _hoverSize into SelectedSize and raises SelectedSizeChanged, so a
 * click depends on the most recent paint.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Chuletas.UI
{
    class TableSize : Control
    {
        public TableSize()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            _mouseLocation = null;
            _maxSize = new Size(10, 10);
            _hoverSize = _selectedSize = new Size(-1, -1);
        }

        #region Propiedades

        private Size _hoverSize;
        private Size _maxSize;
        private Point? _mouseLocation;
        private Size _selectedSize;

        public Size MaxSize
        {
            get { return _maxSize; }
            set
            {
                _maxSize = value;
                Refresh();
            }
        }

        public Size SelectedSize
        {
            get { return _selectedSize; }
            set
            {
                _selectedSize = value;
                Refresh();
            }
        }
        #endregion

        #region Eventos
        public event EventHandler SelectedSizeChanged;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _mouseLocation = e.Location;
            Refresh();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseLocation = null;
            Refresh();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // A width below 1 means the last paint found no cell at or before the pointer, for
            // example after the pointer left the control, so the click is ignored.
            if (_hoverSize.Width < 1) return;
            // Only clicks raise SelectedSizeChanged; assigning SelectedSize from code only
            // repaints.
            SelectedSize = _hoverSize;
            if (SelectedSizeChanged != null)
            {
                SelectedSizeChanged(this, EventArgs.Empty);
            }
        } 
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var normalPen = new Pen(Color.Black, 1.5f))
            using (var highlightedPen = new Pen(Color.FromArgb(239, 72, 16), 1.5f))
            using (var selectedPen = new Pen(Color.FromArgb(242, 148, 54), 1.5f))
            {

                _hoverSize = new Size(-1, -1);
                Size size = ClientSize;
                // Example: a 200 by 100 client area with a 10 by 10 MaxSize places cells 20 by 10
                // pixels apart, gives normalOffset min(2, 1) = 1, and draws rectangles 18 by 8.
                float dxNormal = ((float)size.Width) / _maxSize.Width;
                float dyNormal = ((float)size.Height) / _maxSize.Height;
                float normalOffset = Math.Min(dxNormal/10, dyNormal/10);
                int dx = (int)Math.Round(dxNormal - (normalOffset * 2));
                int dy = (int)Math.Round(dyNormal - (normalOffset * 2));

                for (int x = 0; x < _maxSize.Width; x++)
                {
                    for (int y = 0; y < _maxSize.Height; y++)
                    {
                        int iX = (int)Math.Round((dxNormal * x) + normalOffset);
                        int iY = (int)Math.Round((dyNormal * y) + normalOffset);
                        
                        Pen pen;
                        // A cell counts as hovered when its top-left corner is at or above and to
                        // the left of the pointer. The loops run upward, so the last match is the
                        // furthest cell. With the example sizes, a pointer at (50, 35) reaches
                        // corners at 41 and 31, giving a hover size of 3 by 4.
                        if (_mouseLocation != null && iX <= _mouseLocation.Value.X && iY <= _mouseLocation.Value.Y)
                        {
                            pen = highlightedPen;
                            _hoverSize.Width = x+1;
                            _hoverSize.Height = y+1;
                        }
                        else if (x < SelectedSize.Width && y < SelectedSize.Height)
                        {
                            pen = selectedPen;
                        }
                        else
                        {
                            pen = normalPen;
                        }

                        e.Graphics.DrawRectangle(pen, iX, iY, dx, dy);
                    }
                }
            }
        }
    }
}

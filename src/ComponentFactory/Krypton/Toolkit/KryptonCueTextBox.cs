/*
 * Paints a grey hint over the box after each of its paint messages while the box is empty,
 * unfocused and has hint text, and asks for a repaint whenever the hint or the focus changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Text box that shows a grey hint (CueText) while it is empty and not focused.
    /// </summary>
    public class KryptonCueTextBox : KryptonTextBox
    {
        private string _cueText;

        public KryptonCueTextBox()
        {
            StateCommon = new PaletteState(this);
        }

        public PaletteState StateCommon { get; private set; }

        public string CueText
        {
            get { return _cueText; }
            set
            {
                _cueText = value;
                // Repaints at once so the new hint replaces the old one without waiting for
                // another paint.
                Invalidate();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The base paints first, so the hint lands on top of the box's own drawing.
            base.WndProc(ref m);
            // WM_PAINT: the hint is drawn over the empty box.
            if (m.Msg == 0x000F && TextLength == 0 && !Focused && !string.IsNullOrEmpty(_cueText))
            {
                using (Graphics g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, _cueText, Font, new Point(Padding.Left, 1), Color.Gray);
                }
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus decides whether the hint shows, so each focus change repaints.
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}

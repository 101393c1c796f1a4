/*
 * Offers a fixed set of characters in a ribbon group in two ways: a scrolling grid of flat buttons
 * and a 12-column drop-down menu. Either one raises SymbolSelected with the chosen character. The
 * grid is filled lazily by Load, which the drop button also calls. The drop-down is built once on
 * first use and kept in _dropDown. Both lists come from GetSymbols, so they hold the same
 * characters in the same order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;

namespace Chuletas.UI
{
    /// <summary>
    /// The symbol arrives as a one-character string.
    /// </summary>
    public delegate void SymbolSelectedHandler(string symbol);

    /// <summary>
    /// Ribbon gallery of symbols: a scrolling grid of characters and a drop button that shows
    /// them all. A click on a symbol raises SymbolSelected with it.
    /// </summary>
    public class SymbolGallery : KryptonRibbonGroupContainer
    {
        /// <summary>
        /// GetSymbols splits this per UTF-16 char, so each entry here must be a single-unit
        /// character.
        /// </summary>
        private const string Symbols =
            "αβγδεζηθικλμνξοπρστυφχψωΓΔΘΛΞΠΣΦΨΩ" +
            "±×÷·∙√∛∞∝≈≠≡≤≥≪≫∑∏∫∮∂∇∆∀∃∄∈∉⊂⊃⊆⊇∪∩∅∧∨¬⊕⊗" +
            "→←↑↓↔⇒⇐⇔↦∠⊥∥°′″‰%ℕℤℚℝℂℵ½⅓¼¾²³¹€£¥©®™§¶•…";

        private readonly Panel _panel = new Panel { Height = 72, Width = 250, Margin = new Padding(2), BackColor = Color.White };
        private readonly FlowLayoutPanel _grid = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Padding = Padding.Empty };
        private readonly Button _dropButton = new Button { Dock = DockStyle.Right, Text = "▾", FlatStyle = FlatStyle.Flat, TabStop = false };
        private readonly ToolTip _toolTip = new ToolTip();
        private ContextMenuStrip _dropDown;
        /// <summary>
        /// Backing value of DropButtonItemWidth; the button itself is 6 pixels wider.
        /// </summary>
        private int _dropButtonItemWidth;

        public SymbolGallery()
        {
            _dropButton.FlatAppearance.BorderSize = 0;
            _dropButton.Click += ShowDropDown;
            _panel.Controls.Add(_grid);
            _panel.Controls.Add(_dropButton);
            // Makes the drop button 18 pixels wide.
            DropButtonItemWidth = 12;
        }

        public event SymbolSelectedHandler SymbolSelected;

        /// <summary>
        /// The container's control is the panel that holds the grid and the drop button.
        /// </summary>
        protected override Control Control
        {
            get { return _panel; }
        }

        public int DropButtonItemWidth
        {
            get { return _dropButtonItemWidth; }
            set
            {
                _dropButtonItemWidth = value;
                _dropButton.Width = value + 6;
            }
        }

        public bool DropDownVisible
        {
            get { return _dropDown != null && _dropDown.Visible; }
            // true builds the drop-down if needed and shows it; false closes it only if it has
            // ever been created.
            set
            {
                if (value)
                    ShowDropDown(this, EventArgs.Empty);
                else if (_dropDown != null)
                    _dropDown.Close();
            }
        }

        public ImageList ImageList { get; set; }

        public int TooltipTimerDelay
        {
            get { return _toolTip.InitialDelay; }
            set { _toolTip.InitialDelay = value; }
        }

        /// <summary>
        /// Fills the grid; later calls do nothing.
        /// </summary>
        public void Load()
        {
            // A filled grid marks a finished load, so the calls from ShowDropDown add no duplicate
            // buttons.
            if (_grid.Controls.Count > 0)
                return;

            _grid.SuspendLayout();
            foreach (string symbol in GetSymbols())
            {
                Button button = new Button
                {
                    Text = symbol,
                    Size = new Size(24, 24),
                    Margin = Padding.Empty,
                    FlatStyle = FlatStyle.Flat,
                    TabStop = false,
                    Font = new Font(FontFamily.GenericSansSerif, 9f)
                };
                button.FlatAppearance.BorderSize = 0;
                // Each handler captures its own symbol, so a click reports the character on that
                // button.
                button.Click += delegate { OnSymbolSelected(symbol); };
                // The tooltip shows the character and its code as four hex digits, for example "π
                // (U+03C0)".
                _toolTip.SetToolTip(button, string.Format("{0}  (U+{1:X4})", symbol, (int)symbol[0]));
                _grid.Controls.Add(button);
            }
            _grid.ResumeLayout(true);
        }

        private static string[] GetSymbols()
        {
            string[] symbols = new string[Symbols.Length];
            for (int i = 0; i < Symbols.Length; i++)
                symbols[i] = Symbols[i].ToString();
            return symbols;
        }

        private void ShowDropDown(object sender, EventArgs e)
        {
            // Filling the grid here covers the case where the drop-down is opened before Load was
            // ever called.
            Load();
            if (_dropDown == null)
            {
                _dropDown = new ContextMenuStrip { LayoutStyle = ToolStripLayoutStyle.Table };
                ((TableLayoutSettings)_dropDown.LayoutSettings).ColumnCount = 12;
                foreach (string symbol in GetSymbols())
                {
                    // Fixed 28×22 items in the 12-column table layout give rows of 12 symbols.
                    _dropDown.Items.Add(new ToolStripMenuItem(symbol, null, delegate { OnSymbolSelected(symbol); }) { AutoSize = false, Size = new Size(28, 22) });
                }
            }
            // Without a window handle the menu is built but not shown. When it is shown, it opens
            // under the panel's bottom-left corner.
            if (_panel.IsHandleCreated)
                _dropDown.Show(_panel, 0, _panel.Height);
        }

        protected virtual void OnSymbolSelected(string symbol)
        {
            // With no subscribers, a selection is dropped.
            if (SymbolSelected != null)
                SymbolSelected(symbol);
        }
    }
}

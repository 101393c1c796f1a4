// Stand-in replacement for the Krypton toolkit written for this project: a workspace of page cells laid out in a grid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Workspace
{
    /// <summary>
    /// Imitates a workspace by placing navigator cells in a TableLayoutPanel grid and keeping a
    /// flat list of cells in grid order. Arrange rebuilds both the grid and that list. The layout
    /// methods gather every page, make new cells and move the pages in. While pages move, the
    /// _moving flag stops the cells' selection handlers from changing the active cell. Root is
    /// created but never drives the layout, unlike Krypton, whose workspace lays out its cells from
    /// the sequence tree under Root.
    /// </summary>
    [Flags]
    public enum CompactFlags
    {
        None = 0,
        RemoveEmptyCells = 1,
        RemoveEmptySequences = 2,
        PromoteLeafs = 4
    }

    public class WorkspaceContextMenus
    {
        public string TextClose { get; set; }
        public string TextCloseAllButThis { get; set; }
        public string TextMaximize { get; set; }
        public string TextMoveNext { get; set; }
        public string TextMovePrevious { get; set; }
        public string TextRebalance { get; set; }
        public string TextRestore { get; set; }
        public string TextSplitHorizontal { get; set; }
        public string TextSplitVertical { get; set; }
    }

    public class KryptonWorkspaceSequence
    {
        public string UniqueName { get; set; }
        public KryptonWorkspace WorkspaceControl { get; set; }
    }

    public class KryptonWorkspaceCell : KryptonNavigator
    {
    }

    public class WorkspaceCellEventArgs : EventArgs
    {
        public WorkspaceCellEventArgs(KryptonWorkspaceCell cell)
        {
            Cell = cell;
        }

        public KryptonWorkspaceCell Cell { get; private set; }
    }

    /// <summary>
    /// Pages spread over cells; each cell is a navigator, and the cells fill a grid.
    /// </summary>
    public class KryptonWorkspace : Panel
    {
        private readonly TableLayoutPanel _grid = new TableLayoutPanel { Dock = DockStyle.Fill, Margin = Padding.Empty };
        private readonly List<KryptonWorkspaceCell> _cells = new List<KryptonWorkspaceCell>();
        private KryptonWorkspaceCell _activeCell;
        private bool _closeButtons;
        private bool _moving;

        public KryptonWorkspace()
        {
            Controls.Add(_grid);
            ContextMenus = new WorkspaceContextMenus();
            Root = new KryptonWorkspaceSequence();
            StateCommon = new PaletteState(this);
            CompactFlags = CompactFlags.RemoveEmptyCells | CompactFlags.RemoveEmptySequences | CompactFlags.PromoteLeafs;
        }

        public event EventHandler<WorkspaceCellEventArgs> WorkspaceCellAdding;

        public CompactFlags CompactFlags { get; set; }
        public WorkspaceContextMenus ContextMenus { get; private set; }
        public KryptonWorkspaceSequence Root { get; private set; }
        public PaletteState StateCommon { get; private set; }

        public int PageCount
        {
            get { return _cells.Sum(cell => cell.Pages.Count); }
        }

        /// <summary>
        /// Every page, cell after cell.
        /// </summary>
        protected IEnumerable<KryptonPage> AllPages
        {
            get { return _cells.SelectMany(cell => cell.Pages).ToList(); }
        }

        /// <summary>
        /// The selected page of the cell last used.
        /// </summary>
        protected KryptonPage ActivePage
        {
            get { return _activeCell != null ? _activeCell.SelectedPage : null; }
        }

        /// <summary>
        /// Whether each page tab has a close box.
        /// </summary>
        protected bool CloseButtons
        {
            get { return _closeButtons; }
            set
            {
                _closeButtons = value;
                foreach (KryptonWorkspaceCell cell in _cells) cell.CloseButtons = value;
            }
        }

        /// <summary>
        /// Adds a page to the active cell and selects it.
        /// </summary>
        protected void AddPage(KryptonPage page)
        {
            KryptonWorkspaceCell cell = _activeCell ?? (_cells.Count > 0 ? _cells[0] : null);
            if (cell == null)
            {
                cell = NewCell();
                Arrange(new List<KryptonWorkspaceCell> { cell }, 1, 1);
            }
            _activeCell = cell;
            cell.Pages.Add(page);
            cell.SelectedPage = page;
        }

        protected void RemovePage(KryptonPage page)
        {
            KryptonWorkspaceCell cell = _cells.FirstOrDefault(c => c.Pages.Contains(page));
            if (cell == null) return;
            cell.Pages.Remove(page);
            // Of the compact flags, this stub acts only on RemoveEmptyCells, and it keeps the last
            // cell even when that cell is empty. RemoveEmptySequences and PromoteLeafs change
            // nothing here, though Krypton uses both when it compacts its tree.
            if (cell.Pages.Count == 0 && (CompactFlags & CompactFlags.RemoveEmptyCells) != 0 && _cells.Count > 1)
            {
                List<KryptonWorkspaceCell> rest = _cells.Where(c => c != cell).ToList();
                ArrangeGrid(rest);
                if (_activeCell == cell) _activeCell = rest[0];
                cell.Dispose();
            }
            if (_activeCell != null && _activeCell.SelectedPage != null) OnActivePageChanged(_activeCell.SelectedPage);
        }

        /// <summary>
        /// Called when the page shown in the cell being used changes.
        /// </summary>
        protected virtual void OnActivePageChanged(KryptonPage page)
        {
        }

        /// <summary>
        /// Called when the close box of a page's tab is clicked; removes the page.
        /// </summary>
        protected virtual void OnPageCloseClicked(KryptonPage page)
        {
            RemovePage(page);
        }

        /// <summary>
        /// One cell per page, in a grid as square as possible.
        /// </summary>
        public void ApplyGridPages()
        {
            List<KryptonPage> pages = AllPages.ToList();
            int columns = (int)Math.Ceiling(Math.Sqrt(pages.Count));
            SpreadPages(pages, Math.Max(1, columns));
        }

        /// <summary>
        /// One cell per page, lined up along the orientation in at most maxCells lines.
        /// </summary>
        public void ApplyGridPages(bool compress, Orientation orientation, int maxCells)
        {
            List<KryptonPage> pages = AllPages.ToList();
            int lines = Math.Max(1, Math.Min(maxCells, pages.Count));
            int perLine = (pages.Count + lines - 1) / lines;
            SpreadPages(pages, orientation == Orientation.Horizontal ? Math.Max(1, perLine) : lines);
        }

        /// <summary>
        /// All the pages in a single cell.
        /// </summary>
        public void ApplySingleCell()
        {
            KryptonPage active = ActivePage;
            List<KryptonPage> pages = AllPages.ToList();
            KryptonWorkspaceCell cell = NewCell();
            MovePages(pages, new List<KryptonWorkspaceCell> { cell }, p => cell, 1, 1);
            if (active != null) cell.SelectedPage = active;
            _activeCell = cell;
            if (ActivePage != null) OnActivePageChanged(ActivePage);
        }

        /// <summary>
        /// Gives every cell the same share of the space.
        /// </summary>
        public void ApplyRebalance()
        {
            // Rebalancing here only gives the grid's current columns and rows equal percentages.
            // It keeps the cells' order and positions and ignores any sequence sizes.
            Arrange(_cells.ToList(), _grid.ColumnCount, _grid.RowCount);
        }

        private void SpreadPages(List<KryptonPage> pages, int columns)
        {
            if (pages.Count == 0) return;
            KryptonPage active = ActivePage;
            var cells = pages.Select(p => NewCell()).ToList();
            MovePages(pages, cells, p => cells[pages.IndexOf(p)], columns, (cells.Count + columns - 1) / columns);
            _activeCell = cells.FirstOrDefault(c => c.Pages.Contains(active)) ?? cells[0];
            if (ActivePage != null) OnActivePageChanged(ActivePage);
        }

        private void ArrangeGrid(List<KryptonWorkspaceCell> cells)
        {
            int columns = Math.Max(1, Math.Min(_grid.ColumnCount, cells.Count));
            Arrange(cells, columns, (cells.Count + columns - 1) / columns);
        }

        private void MovePages(List<KryptonPage> pages, List<KryptonWorkspaceCell> newCells, Func<KryptonPage, KryptonWorkspaceCell> target, int columns, int rows)
        {
            List<KryptonWorkspaceCell> oldCells = _cells.ToList();
            _moving = true;
            foreach (KryptonWorkspaceCell cell in oldCells)
            {
                cell.Pages.Clear();
            }
            // The new cells join the grid before the pages move in: under Mono, a page moved while
            // hidden into a cell outside the grid stays blank when it is shown later.
            Arrange(newCells, columns, rows);
            foreach (KryptonPage page in pages)
            {
                page.Visible = true;
                target(page).Pages.Add(page);
            }
            foreach (KryptonWorkspaceCell cell in oldCells.Where(c => !newCells.Contains(c)))
            {
                cell.Dispose();
            }
            _moving = false;
        }

        private KryptonWorkspaceCell NewCell()
        {
            var cell = new KryptonWorkspaceCell { Dock = DockStyle.Fill, Margin = new Padding(1), CloseButtons = _closeButtons };
            cell.SelectedPageChanged += (s, e) =>
            {
                if (_moving) return;
                _activeCell = cell;
                if (cell.SelectedPage != null) OnActivePageChanged(cell.SelectedPage);
            };
            cell.CloseClicked += (s, e) => OnPageCloseClicked(e.Page);
            if (WorkspaceCellAdding != null) WorkspaceCellAdding(this, new WorkspaceCellEventArgs(cell));
            return cell;
        }

        private void Arrange(List<KryptonWorkspaceCell> cells, int columns, int rows)
        {
            columns = Math.Max(1, columns);
            rows = Math.Max(1, rows);
            _grid.SuspendLayout();
            _grid.Controls.Clear();
            _grid.ColumnStyles.Clear();
            _grid.RowStyles.Clear();
            _grid.ColumnCount = columns;
            _grid.RowCount = rows;
            for (int i = 0; i < columns; i++) _grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / columns));
            for (int i = 0; i < rows; i++) _grid.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / rows));
            for (int i = 0; i < cells.Count; i++)
            {
                _grid.Controls.Add(cells[i], i % columns, i / columns);
            }
            _grid.ResumeLayout(true);
            _cells.Clear();
            _cells.AddRange(cells);
        }
    }
}

// Stands in for Syncfusion's WinForms Spreadsheet control: a workbook shown one sheet a tab, each sheet in
// a cell grid; edits go straight into the workbook, which opens and saves .xlsx and .csv files.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;

namespace Syncfusion.Windows.Forms.Spreadsheet
{
    /// <summary>
    /// These options are only stored: the paste in this stub does not read them and always writes
    /// the clipboard text as plain values, whereas Syncfusion's control pastes according to the
    /// chosen option.
    /// </summary>
    public enum PasteOptions { None, Default, Paste, PasteAll, All, AllCells, AutomaticallySelect, UseDestinationStyling }

    public class Spreadsheet : UserControl
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill, Alignment = TabAlignment.Bottom };
        private readonly Dictionary<string, SfCellGrid> grids = new Dictionary<string, SfCellGrid>();
        private SpreadsheetCopyPaste copyPaste;
        private bool loading;

        public Spreadsheet()
        {
            Controls.Add(tabs);
            CopyPaste = new SpreadsheetCopyPaste();
            tabs.SelectedIndexChanged += (s, e) => { if (!loading && tabs.SelectedTab != null) ActiveSheet = ((SfCellGrid)tabs.SelectedTab.Tag).Worksheet; };
        }

        /// <summary>
        /// These settings (filtering, zooming, formula bar, themes, tab menus, busy indicator and
        /// the like) are only stored and nothing in this stub reads them, unlike Syncfusion's
        /// control, which changes what it shows and allows by them.
        /// </summary>
        public bool AllowCellContextMenu { get; set; } = true;
        public bool AllowExtendRowColumnCount { get; set; } = true;
        public bool AllowFiltering { get; set; }
        public bool AllowFormulaRangeSelection { get; set; }
        public bool AllowTabItemContextMenu { get; set; }
        public bool AllowZooming { get; set; }
        public string BaseThemeName { get; set; }
        public string ThemeName { get; set; }
        public int DefaultColumnCount { get; set; } = 101;
        public int DefaultRowCount { get; set; } = 1001;
        public bool DisplayAlerts { get; set; } = true;
        public string FileName { get; set; }
        public bool FormulaBarVisibility { get; set; }
        public FormulaRangeSelectionController FormulaRangeSelectionController { get; set; }
        public bool IsCustomTabItemContextMenuEnabled { get; set; }
        public object SelectedTabItem { get; set; }
        public bool ShowBusyIndicator { get; set; }
        public ContextMenuStrip TabItemContextMenu { get; set; }
        public HistoryManager HistoryManager { get; } = new HistoryManager();

        public int SelectedTabIndex
        {
            get => tabs.SelectedIndex;
            set { if (value >= 0 && value < tabs.TabCount) tabs.SelectedIndex = value; }
        }

        public SpreadsheetCopyPaste CopyPaste
        {
            get => copyPaste;
            set { copyPaste = value; if (value != null) value.Owner = this; }
        }

        public IWorkbook Workbook { get; private set; }
        public SfCellGrid ActiveGrid { get; private set; }
        public event WorkbookLoadedEventHandler WorkbookLoaded;

        /// <summary>A grid for each sheet of the workbook, hidden sheets included, by sheet name.</summary>
        public Dictionary<string, SfCellGrid> GridCollection => grids;

        public IWorksheet ActiveSheet
        {
            get => ActiveGrid?.Worksheet;
            set
            {
                var grid = grids.Values.FirstOrDefault(g => g.Worksheet == value);
                if (grid == null) return;
                ActiveGrid = grid;
                var page = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == grid);
                if (page != null && tabs.SelectedTab != page) tabs.SelectedTab = page;
            }
        }

        public void SetActiveSheet(string sheetName) => ActiveSheet = Workbook?.Worksheets[sheetName];

        public new void Invalidate() => base.Invalidate(true);

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Workbook == null) Show(new ExcelEngine().Excel.Workbooks.Add(), false);
        }

        public void Open(string fileName)
        {
            FileName = Path.GetFileNameWithoutExtension(fileName);
            Show(new ExcelEngine().Excel.Workbooks.Add(fileName));
        }

        /// <summary>Saves the workbook as xlsx whatever the name ends with (the screens name their input
        /// copies .csv and read them back with the Excel reader).</summary>
        public void SaveAs(string fileName)
        {
            using (var stream = new MemoryStream())
            {
                ((Syncfusion.XlsIO.Implementation.WorkbookImpl)Workbook).SaveAs(stream);
                File.WriteAllBytes(fileName, stream.ToArray());
            }
        }

        /// <summary>Builds a grid for each sheet (a tab for each visible one), then tells the listeners.</summary>
        private void Show(IWorkbook workbook, bool raise = true)
        {
            loading = true;
            try
            {
                Workbook = workbook;
                grids.Clear();
                foreach (TabPage page in tabs.TabPages.Cast<TabPage>().ToList()) page.Dispose();
                tabs.TabPages.Clear();
                ActiveGrid = null;
                foreach (IWorksheet sheet in workbook.Worksheets)
                {
                    var used = sheet.UsedRange;
                    var grid = new SfCellGrid(sheet, Math.Max(DefaultRowCount, used.LastRow + 1), Math.Max(DefaultColumnCount, used.LastColumn + 1)) { Dock = DockStyle.Fill };
                    grid.View.KeyDown += (s, e) => OnGridKeyDown(grid, e);
                    if (AllowCellContextMenu) grid.View.ContextMenuStrip = CellMenu(grid);
                    grids[sheet.Name] = grid;
                    if (sheet.Visibility != WorksheetVisibility.Visible) continue;
                    var tab = new TabPage(sheet.Name) { Tag = grid };
                    tab.Controls.Add(grid);
                    tabs.TabPages.Add(tab);
                    ActiveGrid = ActiveGrid ?? grid;
                }
            }
            finally
            {
                loading = false;
            }
            if (raise) WorkbookLoaded?.Invoke(this, new WorkbookLoadedEventArgs(grids));
        }

        private void OnGridKeyDown(SfCellGrid grid, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)
            {
                CopyPaste.Paste();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete && !grid.View.IsCurrentCellInEditMode)
            {
                var range = grid.Selection();
                grid.Worksheet.Range[range.Top, range.Left, range.Bottom, range.Right].Clear(ExcelClearOptions.ClearContent);
                grid.Invalidate();
                e.Handled = true;
            }
        }

        /// <summary>Insert and delete of rows and columns, changing the sheet and the grid together.</summary>
        private ContextMenuStrip CellMenu(SfCellGrid grid)
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add("Insert row", null, (s, e) => { int r = grid.CurrentCell.RowIndex; grid.Worksheet.InsertRow(r, 1); grid.Model.InsertRows(r, 1); });
            menu.Items.Add("Delete row", null, (s, e) => { int r = grid.CurrentCell.RowIndex; grid.Worksheet.DeleteRow(r, 1); grid.Model.RemoveRows(r, 1); });
            menu.Items.Add("Insert column", null, (s, e) => { int c = grid.CurrentCell.ColumnIndex; grid.Worksheet.InsertColumn(c); grid.Model.InsertColumns(c, 1); });
            menu.Items.Add("Delete column", null, (s, e) => { int c = grid.CurrentCell.ColumnIndex; grid.Worksheet.DeleteColumn(c); grid.Model.RemoveColumns(c, 1); });
            menu.Opening += (s, e) => e.Cancel = grid.CurrentCell.RowIndex < 1;
            return menu;
        }
    }

    /// <summary>
    /// Enabled is only stored and nothing records edits, so there is no undo or redo in this stub,
    /// unlike Syncfusion's history manager.
    /// </summary>
    public class HistoryManager
    {
        public bool Enabled { get; set; }
    }

    public class FormulaRangeSelectionController
    {
        public bool AllowMouseSelection { get; set; }
        public bool AllowSelectionOnEditing { get; set; }
    }

    /// <summary>Pastes tab-separated clipboard text into the active grid and reports the block pasted.</summary>
    public class SpreadsheetCopyPaste
    {
        public bool AllowPasteOptionPopup { get; set; }
        public PasteOptions DefaultPasteOption { get; set; } = PasteOptions.Paste;
        public event SpreadsheetPastedEventHandler Pasted;
        internal Spreadsheet Owner { get; set; }

        /// <summary>
        /// Only tab- and newline-separated text is pasted, with no styles or formulas, and
        /// DefaultPasteOption and AllowPasteOptionPopup are ignored; Syncfusion's control can also
        /// paste formatting and shows a paste-option popup when that is allowed.
        /// </summary>
        public void Paste()
        {
            var grid = Owner?.ActiveGrid;
            if (grid == null || !Clipboard.ContainsText()) return;
            var lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n').Select(l => l.Split('\t')).ToArray();
            var target = grid.Selection();
            bool fill = lines.Length == 1 && lines[0].Length == 1;
            int bottom = fill ? target.Bottom : target.Top + lines.Length - 1;
            int right = fill ? target.Right : target.Left + lines.Max(l => l.Length) - 1;
            if (bottom >= grid.RowCount) grid.RowCount = bottom + 1;
            if (right >= grid.ColumnCount) grid.ColumnCount = right + 1;
            for (int r = target.Top; r <= bottom; r++)
                for (int c = target.Left; c <= right; c++)
                {
                    var line = fill ? lines[0] : lines[r - target.Top];
                    int i = fill ? 0 : c - target.Left;
                    if (i < line.Length) grid.Worksheet.Range[r, c].Value = line[i];
                }
            grid.Invalidate();
            Pasted?.Invoke(this, new SpreadsheetPastedEventArgs(GridRangeInfo.Cells(target.Top, target.Left, bottom, right)));
        }
    }
}

namespace Syncfusion.Windows.Forms.Spreadsheet.Helpers
{
    public delegate void WorkbookLoadedEventHandler(object sender, WorkbookLoadedEventArgs args);
    public delegate void SpreadsheetPastedEventHandler(object sender, SpreadsheetPastedEventArgs e);

    public class WorkbookLoadedEventArgs : EventArgs
    {
        public WorkbookLoadedEventArgs(Dictionary<string, SfCellGrid> grids) { GridCollection = grids; }
        /// <summary>A grid for each sheet of the workbook, hidden sheets included, by sheet name.</summary>
        public Dictionary<string, SfCellGrid> GridCollection { get; }
    }

    public class SpreadsheetPastedEventArgs : EventArgs
    {
        public SpreadsheetPastedEventArgs(GridRangeInfo targetRange) { TargetRange = targetRange; }
        public GridRangeInfo TargetRange { get; }
    }
}

// Stands in for Syncfusion's cell grid (SfCellGrid) under the spreadsheet control: a DataGridView in
// virtual mode that shows and edits one worksheet. Row and column indexes are the sheet's own (from 1).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.CellGrid.ScrollAxis;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;

namespace Syncfusion.Windows.Forms
{
    /// <summary>A control with a vertical scroll bar whose moves can be watched.</summary>
    public class ScrollControl : UserControl
    {
        public ScrollBarWrapper VScrollBar { get; } = new ScrollBarWrapper();
    }

    public class ScrollBarWrapper
    {
        public int Value { get; internal set; }
        public event EventHandler ValueChanged;
        internal void Raise(int value) { Value = value; ValueChanged?.Invoke(this, EventArgs.Empty); }
    }
}

namespace Syncfusion.Windows.Forms.CellGrid
{
    public class SfCellGrid : ScrollControl
    {
        private readonly DataGridView view = new DataGridView();
        private int editRow = -1, editColumn = -1;

        public SfCellGrid(IWorksheet worksheet, int rowCount, int columnCount)
        {
            Worksheet = worksheet;
            CurrentCell = new GridCurrentCell(this);
            Model = new GridModel(this);
            ScrollRows = new LineScrollAxis(this);
            view.Dock = DockStyle.Fill;
            view.VirtualMode = true;
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.SelectionMode = DataGridViewSelectionMode.CellSelect;
            view.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            view.RowHeadersWidth = 60;
            view.ShowCellToolTips = true;
            view.CellValueNeeded += (s, e) => e.Value = e.RowIndex + 1 == editRow && e.ColumnIndex + 1 == editColumn
                ? Worksheet.Range[editRow, editColumn].Value : Worksheet.Range[e.RowIndex + 1, e.ColumnIndex + 1].DisplayText;
            view.CellValuePushed += (s, e) => Push(e.RowIndex + 1, e.ColumnIndex + 1, Convert.ToString(e.Value));
            view.CellBeginEdit += OnBeginEdit;
            view.CellEndEdit += (s, e) =>
            {
                editRow = editColumn = -1;
                CurrentCellEndEdit?.Invoke(this, new CurrentCellEndEditEventArgs(new RowColumnIndex(e.RowIndex + 1, e.ColumnIndex + 1)));
            };
            view.EditingControlShowing += OnEditingControlShowing;
            view.CellFormatting += OnCellFormatting;
            view.CellPainting += OnCellPainting;
            view.CellToolTipTextNeeded += (s, e) =>
            {
                if (ShowComment && e.RowIndex >= 0 && e.ColumnIndex >= 0) e.ToolTipText = Worksheet.Range[e.RowIndex + 1, e.ColumnIndex + 1].Comment?.Text;
            };
            view.RowPostPaint += (s, e) => TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                view.RowHeadersDefaultCellStyle.Font ?? Font, new Rectangle(e.RowBounds.X, e.RowBounds.Y, view.RowHeadersWidth, e.RowBounds.Height), ForeColor);
            view.Scroll += (s, e) => { if (e.ScrollOrientation == ScrollOrientation.VerticalScroll) VScrollBar.Raise(e.NewValue); };
            view.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            view.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(view);
            ColumnCount = columnCount;
            RowCount = rowCount;
        }

        public IWorksheet Worksheet { get; }
        public GridCurrentCell CurrentCell { get; }
        public GridModel Model { get; }
        public LineScrollAxis ScrollRows { get; }
        public bool ShowComment { get; set; } = true;
        public event CurrentCellBeginEditEventHandler CurrentCellBeginEdit;
        public event CurrentCellEndEditEventHandler CurrentCellEndEdit;
        internal DataGridView View => view;

        /// <summary>Rows shown, counting the header row 0 as the grid does.</summary>
        public int RowCount
        {
            get => view.RowCount + 1;
            set => view.RowCount = Math.Max(0, value - 1);
        }

        public int ColumnCount
        {
            get => view.ColumnCount + 1;
            set
            {
                int count = Math.Max(0, value - 1);
                while (view.ColumnCount > count) view.Columns.RemoveAt(view.ColumnCount - 1);
                while (view.ColumnCount < count)
                {
                    int index = view.ColumnCount + 1;
                    view.Columns.Add(new DataGridViewTextBoxColumn
                    {
                        HeaderText = RangeImpl.ColumnName(index), SortMode = DataGridViewColumnSortMode.NotSortable,
                        Width = ((WorksheetImpl)Worksheet).ColumnWidths.TryGetValue(index, out double w) ? (int)(w * 7 + 5) : 80
                    });
                }
            }
        }

        public void InvalidateCell(int rowIndex, int columnIndex)
        {
            if (rowIndex >= 1 && rowIndex <= view.RowCount && columnIndex >= 1 && columnIndex <= view.ColumnCount)
                view.InvalidateCell(columnIndex - 1, rowIndex - 1);
        }

        public new void Invalidate()
        {
            view.Invalidate();
            base.Invalidate();
        }

        private void OnBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var args = new CurrentCellBeginEditEventArgs(new RowColumnIndex(e.RowIndex + 1, e.ColumnIndex + 1));
            CurrentCellBeginEdit?.Invoke(this, args);
            e.Cancel = args.Cancel;
            if (!e.Cancel) { editRow = e.RowIndex + 1; editColumn = e.ColumnIndex + 1; }
        }

        /// <summary>Keeps typed text in the sheet unless the cell's data validation stops it.</summary>
        internal bool Push(int row, int column, string text)
        {
            var rule = Validation(row, column);
            if (rule != null && !rule.Accepts(text))
            {
                if (rule.ShowErrorBox)
                {
                    string message = string.IsNullOrEmpty(rule.ErrorBoxText) ? "The value you entered is not valid." : rule.ErrorBoxText;
                    if (rule.ErrorStyle == ExcelErrorStyle.Stop)
                    {
                        MessageBox.Show(this, message, rule.ErrorBoxTitle ?? string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }
                    if (MessageBox.Show(this, message + "\r\n\r\nContinue?", rule.ErrorBoxTitle ?? string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        return false;
                }
                else if (rule.ErrorStyle == ExcelErrorStyle.Stop && rule.AllowType != ExcelDataType.User) return false;
            }
            Worksheet.Range[row, column].Value = text;
            return true;
        }

        private DataValidationImpl Validation(int row, int column) =>
            ((WorksheetImpl)Worksheet).Validations.FirstOrDefault(v => v.Covers(row, column))?.Validation;

        /// <summary>Offers a list validation's values as suggestions while typing.</summary>
        private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (!(e.Control is TextBox box)) return;
            var rule = Validation(editRow, editColumn);
            var choices = rule?.Choices();
            if (choices != null && choices.Count > 0)
            {
                var source = new AutoCompleteStringCollection();
                source.AddRange(choices.ToArray());
                box.AutoCompleteCustomSource = source;
                box.AutoCompleteSource = AutoCompleteSource.CustomSource;
                box.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            }
            else box.AutoCompleteMode = AutoCompleteMode.None;
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var cell = ((WorksheetImpl)Worksheet).GetCell(e.RowIndex + 1, e.ColumnIndex + 1, false);
            if (cell == null) return;
            if (cell.Fill != null && cell.Pattern != ExcelPattern.None) e.CellStyle.BackColor = cell.Fill.Value;
            if (cell.FontColor != null) e.CellStyle.ForeColor = cell.FontColor.Value;
            if (cell.Bold) e.CellStyle.Font = new Font(e.CellStyle.Font ?? Font, FontStyle.Bold);
            if (cell.HAlign == ExcelHAlign.HAlignCenter) e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            else if (cell.HAlign == ExcelHAlign.HAlignRight || (cell.HAlign == ExcelHAlign.HAlignGeneral && cell.Value is double))
                e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        /// <summary>Marks cells that carry a comment with a small red corner, as spreadsheets do.</summary>
        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (!ShowComment || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (((WorksheetImpl)Worksheet).GetCell(e.RowIndex + 1, e.ColumnIndex + 1, false)?.Comment == null) return;
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
            var r = e.CellBounds;
            e.Graphics.FillPolygon(Brushes.Red, new[] { new Point(r.Right - 7, r.Top), new Point(r.Right - 1, r.Top), new Point(r.Right - 1, r.Top + 6) });
            e.Handled = true;
        }

        /// <summary>The selected block, in sheet rows and columns.</summary>
        internal GridRangeInfo Selection()
        {
            var cells = view.SelectedCells.Cast<DataGridViewCell>().ToList();
            if (cells.Count == 0) return GridRangeInfo.Cells(CurrentCell.RowIndex, CurrentCell.ColumnIndex, CurrentCell.RowIndex, CurrentCell.ColumnIndex);
            return GridRangeInfo.Cells(cells.Min(c => c.RowIndex) + 1, cells.Min(c => c.ColumnIndex) + 1, cells.Max(c => c.RowIndex) + 1, cells.Max(c => c.ColumnIndex) + 1);
        }
    }

    public class GridCurrentCell
    {
        private readonly SfCellGrid grid;

        internal GridCurrentCell(SfCellGrid grid) { this.grid = grid; }

        public int RowIndex => (grid.View.CurrentCell?.RowIndex ?? -1) + 1;
        public int ColumnIndex => (grid.View.CurrentCell?.ColumnIndex ?? -1) + 1;

        public void MoveCurrentCell(int rowIndex, int columnIndex)
        {
            if (rowIndex >= 1 && rowIndex <= grid.View.RowCount && columnIndex >= 1 && columnIndex <= grid.View.ColumnCount)
                grid.View.CurrentCell = grid.View[columnIndex - 1, rowIndex - 1];
        }
    }

    /// <summary>The grid's row and column counts; changing them tells the listeners.</summary>
    public class GridModel
    {
        private readonly SfCellGrid grid;

        internal GridModel(SfCellGrid grid) { this.grid = grid; }

        public event GridRangeInsertedEventHandler ColumnsInserted;
        public event GridRangeRemovedEventHandler ColumnsRemoved;

        /// <summary>
        /// insertAt is ignored in this stub: only the row count grows and the grid repaints from
        /// the worksheet, whereas Syncfusion's model inserts the rows at that index.
        /// </summary>
        public void InsertRows(int insertAt, int count)
        {
            grid.RowCount += count;
            grid.Invalidate();
        }

        /// <summary>
        /// removeAt is ignored in this stub: the row count just shrinks, to no fewer than 1,
        /// whereas Syncfusion's model removes the rows starting at that index.
        /// </summary>
        public void RemoveRows(int removeAt, int count)
        {
            grid.RowCount = Math.Max(1, grid.RowCount - count);
            grid.Invalidate();
        }

        /// <summary>
        /// The grid only gains columns at its right edge; insertAt is passed on to the event but is
        /// not used to place them, unlike Syncfusion's model, which inserts at that index.
        /// </summary>
        public void InsertColumns(int insertAt, int count)
        {
            grid.ColumnCount += count;
            grid.Invalidate();
            ColumnsInserted?.Invoke(this, new GridRangeInsertedEventArgs(insertAt, count));
        }

        public void RemoveColumns(int removeAt, int count)
        {
            grid.ColumnCount = Math.Max(1, grid.ColumnCount - count);
            grid.Invalidate();
            ColumnsRemoved?.Invoke(this, new GridRangeRemovedEventArgs(removeAt, count));
        }
    }

    /// <summary>A block of cells in sheet rows and columns.</summary>
    public class GridRangeInfo
    {
        public int Top { get; private set; }
        public int Left { get; private set; }
        public int Bottom { get; private set; }
        public int Right { get; private set; }
        /// <summary>
        /// This is always true in this stub, since only cell blocks are built; Syncfusion's
        /// GridRangeInfo can also stand for whole rows, whole columns or the whole table, and then
        /// IsCells is false.
        /// </summary>
        public bool IsCells => true;

        public static GridRangeInfo Cells(int top, int left, int bottom, int right) =>
            new GridRangeInfo { Top = top, Left = left, Bottom = bottom, Right = right };
    }
}

namespace Syncfusion.Windows.Forms.CellGrid.ScrollAxis
{
    public struct RowColumnIndex
    {
        public RowColumnIndex(int rowIndex, int columnIndex) { RowIndex = rowIndex; ColumnIndex = columnIndex; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
    }

    /// <summary>The grid's rows seen as scroll lines.</summary>
    public class LineScrollAxis
    {
        private readonly SfCellGrid grid;

        internal LineScrollAxis(SfCellGrid grid) { this.grid = grid; }

        /// <summary>The top row in view.</summary>
        public void GetScrollLineIndex(out int lineIndex, out double lineOffset)
        {
            lineIndex = Math.Max(0, grid.View.FirstDisplayedScrollingRowIndex) + 1;
            lineOffset = 0;
        }

        /// <summary>The first row below the rows in view when the view starts at lineIndex.</summary>
        public int GetNextScrollLineIndex(int lineIndex) => lineIndex + grid.View.DisplayedRowCount(false);
    }
}

namespace Syncfusion.Windows.Forms.CellGrid.Helpers
{
    public delegate void CurrentCellBeginEditEventHandler(object sender, CurrentCellBeginEditEventArgs e);
    public delegate void CurrentCellEndEditEventHandler(object sender, CurrentCellEndEditEventArgs e);
    public delegate void GridRangeInsertedEventHandler(object sender, GridRangeInsertedEventArgs e);
    public delegate void GridRangeRemovedEventHandler(object sender, GridRangeRemovedEventArgs e);

    public class CurrentCellBeginEditEventArgs : CancelEventArgs
    {
        public CurrentCellBeginEditEventArgs(RowColumnIndex index) { RowcolumnIndex = index; }
        public RowColumnIndex RowcolumnIndex { get; }
    }

    public class CurrentCellEndEditEventArgs : EventArgs
    {
        public CurrentCellEndEditEventArgs(RowColumnIndex index) { RowcolumnIndex = index; }
        public RowColumnIndex RowcolumnIndex { get; }
    }

    public class GridRangeInsertedEventArgs : EventArgs
    {
        public GridRangeInsertedEventArgs(int insertAt, int count) { InsertAt = insertAt; Count = count; }
        public int InsertAt { get; }
        public int Count { get; }
    }

    public class GridRangeRemovedEventArgs : EventArgs
    {
        public GridRangeRemovedEventArgs(int removeAt, int count) { RemoveAt = removeAt; Count = count; }
        public int RemoveAt { get; }
        public int Count { get; }
    }
}

// Stands in for Syncfusion's SfDataGrid (Syncfusion.WinForms.DataGrid): a DataGridView that shows the
// bound list through the columns added to Columns and raises the grid's style and validation events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Helpers;
using Syncfusion.WinForms.DataGrid.Interactivity;
using Syncfusion.WinForms.DataGrid.Styles;
using Syncfusion.WinForms.GridCommon.ScrollAxis;
using Syncfusion.WinForms.Input.Enums;
using Syncfusion.WinForms.ListView.Enums;

namespace Syncfusion.WinForms.DataGrid
{
    public interface IDataSourceSelector
    {
        IEnumerable GetDataSource(object record, object dataSource);
    }

    public abstract class GridColumn
    {
        private bool visible = true;
        internal DataGridViewColumn Column;
        public string MappingName { get; set; }
        public string HeaderText { get; set; }
        public double Width { get; set; } = double.NaN;
        public bool Visible { get => visible; set { visible = value; if (Column != null) Column.Visible = value; } }
        // Read by reflection in callers; columns here are always bound to a property.
        internal bool IsUnbound => false;
        internal abstract DataGridViewColumn CreateColumn();
    }

    public class GridTextColumn : GridColumn
    {
        internal override DataGridViewColumn CreateColumn() => new DataGridViewTextBoxColumn();
    }

    public class GridNumericColumn : GridColumn
    {
        public double MinValue { get; set; } = double.MinValue;
        public double MaxValue { get; set; } = double.MaxValue;
        public FormatMode FormatMode { get; set; } = FormatMode.Numeric;
        public NumberFormatInfo NumberFormatInfo { get; set; }

        internal override DataGridViewColumn CreateColumn()
        {
            var column = new DataGridViewTextBoxColumn();
            var info = NumberFormatInfo ?? CultureInfo.CurrentCulture.NumberFormat;
            column.DefaultCellStyle.FormatProvider = info;
            column.DefaultCellStyle.Format = FormatMode == FormatMode.Currency ? "C"
                : FormatMode == FormatMode.Percent ? "#,0." + new string('0', info.PercentDecimalDigits) + "'" + info.PercentSymbol + "'"
                : "N" + info.NumberDecimalDigits;
            return column;
        }
    }

    public class GridComboBoxColumn : GridColumn
    {
        public object DataSource { get; set; }
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
        public IDataSourceSelector IDataSourceSelector { get; set; }
        public DropDownStyle DropDownStyle { get; set; } = DropDownStyle.DropDownList;
        public AutoCompleteMode AutoCompleteMode { get; set; }
        public AutoCompleteSuggestMode AutoSuggestMode { get; set; }

        internal override DataGridViewColumn CreateColumn() => new DataGridViewColumn(new ComboCell());

        internal IEnumerable GetItems(object record) => IDataSourceSelector?.GetDataSource(record, DataSource) ?? DataSource as IEnumerable;

        internal static object Member(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member)) return item;
            var property = TypeDescriptor.GetProperties(item).Find(member, true);
            return property == null ? item : property.GetValue(item);
        }
    }

    /// <summary>Text cell whose editor is a combo box filled from the column's items.</summary>
    internal class ComboCell : DataGridViewTextBoxCell
    {
        public override Type EditType => typeof(ComboEditingControl);

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The text box base is not called: it would put Mono's own text editor in place of this one.
            var editor = (ComboEditingControl)DataGridView.EditingControl;
            var grid = (SfDataGrid)DataGridView;
            var column = grid.Columns.First(c => c.Column == OwningColumn) as GridComboBoxColumn;
            editor.Items.Clear();
            editor.DropDownStyle = column.DropDownStyle == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            var items = column.GetItems(SelectionHelper.GetRecordAtRowIndex(grid, rowIndex + 1));
            if (items != null)
                foreach (var item in items)
                    editor.Items.Add(new ComboEditingControl.Item(GridComboBoxColumn.Member(item, column.ValueMember), GridComboBoxColumn.Member(item, column.DisplayMember)));
            var text = Convert.ToString(initialFormattedValue);
            editor.SelectedIndex = editor.Items.Cast<ComboEditingControl.Item>().ToList().FindIndex(i => Convert.ToString(i.Value) == text);
            if (editor.SelectedIndex < 0 && editor.DropDownStyle == ComboBoxStyle.DropDown)
                editor.Text = text;
        }
    }

    internal class ComboEditingControl : ComboBox, IDataGridViewEditingControl
    {
        internal class Item
        {
            public readonly object Value, Display;
            public Item(object value, object display) { Value = value; Display = display; }
            public override string ToString() => Convert.ToString(Display);
        }

        public ComboEditingControl()
        {
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            AutoCompleteSource = AutoCompleteSource.ListItems;
        }

        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor => Cursors.Default;
        public bool RepositionEditingControlOnValueChange => false;

        public object EditingControlFormattedValue
        {
            get => SelectedItem is Item item ? Convert.ToString(item.Value) : Text;
            set => Text = Convert.ToString(value);
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => EditingControlFormattedValue;
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle) { Font = dataGridViewCellStyle.Font; }
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            var key = keyData & Keys.KeyCode;
            return key == Keys.Up || key == Keys.Down || key == Keys.Home || key == Keys.End || key == Keys.Left || key == Keys.Right
                || (DroppedDown && (key == Keys.Enter || key == Keys.Escape)) || !dataGridViewWantsInputKey;
        }
        public void PrepareEditingControlForEdit(bool selectAll) { if (selectAll && DropDownStyle == ComboBoxStyle.DropDown) SelectAll(); }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditingControlValueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly SfDataGrid grid;
        internal GridColumnCollection(SfDataGrid grid) { this.grid = grid; }

        public GridColumn this[string mappingName] => this.FirstOrDefault(c => c.MappingName == mappingName);

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            var column = item.CreateColumn();
            column.Name = item.MappingName;
            column.DataPropertyName = item.MappingName;
            column.HeaderText = item.HeaderText ?? item.MappingName;
            column.Visible = item.Visible;
            if (!double.IsNaN(item.Width)) column.Width = (int)item.Width;
            column.SortMode = grid.AllowSorting ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            item.Column = column;
            grid.BaseColumns.Insert(index, column);
            grid.ApplyLayout();
        }

        protected override void RemoveItem(int index)
        {
            grid.BaseColumns.Remove(this[index].Column);
            this[index].Column = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            grid.BaseColumns.Clear();
            foreach (var column in this) column.Column = null;
            base.ClearItems();
        }

        protected override void SetItem(int index, GridColumn item) { RemoveItem(index); InsertItem(index, item); }
    }

    public class DataGridCurrentCell
    {
        private readonly SfDataGrid grid;
        internal DataGridCurrentCell(SfDataGrid grid) { this.grid = grid; }
        public int RowIndex => grid.BaseCurrentCell == null ? -1 : grid.BaseCurrentCell.RowIndex + 1;
        public int ColumnIndex => grid.BaseCurrentCell == null ? -1 : grid.BaseCurrentCell.ColumnIndex;
    }

    public class GridCellInfo
    {
        public GridCellInfo(int rowIndex, int columnIndex) { RowIndex = rowIndex; ColumnIndex = columnIndex; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
    }

    public class SelectedCellsCollection
    {
        private readonly SfDataGrid grid;
        internal SelectedCellsCollection(SfDataGrid grid) { this.grid = grid; }
        public bool Contains(GridCellInfo cell) => grid.SelectedCells.Cast<DataGridViewCell>().Any(c => c.RowIndex + 1 == cell.RowIndex && c.ColumnIndex == cell.ColumnIndex);
    }

    public class SelectionController
    {
        private readonly SfDataGrid grid;
        internal SelectionController(SfDataGrid grid) { this.grid = grid; }

        // The top-left selected cell, where a paste begins. Read by reflection in callers.
        internal RowColumnIndex PressedRowColumnIndex
        {
            get
            {
                var cells = grid.SelectedCells.Cast<DataGridViewCell>().ToList();
                if (cells.Count == 0) return new RowColumnIndex(grid.CurrentCell.RowIndex, grid.CurrentCell.ColumnIndex);
                return new RowColumnIndex(cells.Min(c => c.RowIndex) + 1, cells.Min(c => c.ColumnIndex));
            }
        }

        internal SelectedCellsCollection SelectedCellsCollection => new SelectedCellsCollection(grid);
    }

    public class TableControl
    {
        internal TableControl(SfDataGrid grid) { RowHeights = new RowHeightsHost(grid); }
        public object RowHeights { get; }

        private class RowHeightsHost : ILineSizeHost
        {
            private readonly SfDataGrid grid;
            public RowHeightsHost(SfDataGrid grid) { this.grid = grid; }
            public bool GetHidden(int index, out int repeatValueCount)
            {
                repeatValueCount = 1;
                var row = index - 1;
                return row >= 0 && row < grid.Rows.Count && !grid.Rows[row].Visible;
            }
        }
    }

    public class SfDataGrid : DataGridView
    {
        private readonly BindingSource binding = new BindingSource();
        private object dataSource;
        private Enums.AutoSizeColumnsMode autoSizeColumnsMode = Enums.AutoSizeColumnsMode.None;
        private SelectionUnit selectionUnit = SelectionUnit.Row;
        private RowPosition addNewRowPosition = RowPosition.None;

        public SfDataGrid()
        {
            base.AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = SystemColors.Window;
            Columns = new GridColumnCollection(this);
            ClipboardController = new DataGridClipboardController(this);
            SelectionController = new SelectionController(this);
            TableControl = new TableControl(this);
            CurrentCell = new DataGridCurrentCell(this);
        }

        public event QueryCellStyleEventHandler QueryCellStyle;
        public event QueryRowStyleEventHandler QueryRowStyle;
        public event CurrentCellValidatingEventHandler CurrentCellValidating;

        internal DataGridViewColumnCollection BaseColumns => base.Columns;
        internal DataGridViewCell BaseCurrentCell => base.CurrentCell;

        public new GridColumnCollection Columns { get; }
        public new DataGridCurrentCell CurrentCell { get; }
        public SelectionController SelectionController { get; }
        public TableControl TableControl { get; }
        public DataGridClipboardController ClipboardController { get; set; }
        public SfDataGridStyleInfo Style { get; } = new SfDataGridStyleInfo();
        public new bool AutoGenerateColumns { get; set; } = true;
        public string AddNewRowText { get; set; }
        public bool AllowFiltering { get; set; }
        public bool AllowSorting { get; set; } = true;
        public bool AllowDeleting { get => AllowUserToDeleteRows; set => AllowUserToDeleteRows = value; }
        public bool AllowResizingColumns { get => AllowUserToResizeColumns; set => AllowUserToResizeColumns = value; }
        public EditorSelectionBehavior EditorSelectionBehavior { get; set; }
        public int FrozenColumnCount { get; set; }
        public RowPosition FilterRowPosition { get; set; }
        public PasteOptions PasteOption { get; set; } = PasteOptions.PasteData;
        public List<object> DetailsViewDefinitions { get; } = new List<object>();
        public CollectionView View => dataSource == null ? null : new CollectionView(binding);
        public object SelectedItem => SelectionHelper.GetRecordAtRowIndex(this, CurrentCell.RowIndex);
        public new int RowCount => 1 + binding.Count + (addNewRowPosition == RowPosition.None ? 0 : 1);

        public RowPosition AddNewRowPosition
        {
            get => addNewRowPosition;
            set { addNewRowPosition = value; AllowUserToAddRows = value != RowPosition.None; }
        }

        public SelectionUnit SelectionUnit
        {
            get => selectionUnit;
            set { selectionUnit = value; SelectionMode = value == SelectionUnit.Row ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect; }
        }

        public new Enums.AutoSizeColumnsMode AutoSizeColumnsMode
        {
            get => autoSizeColumnsMode;
            set { autoSizeColumnsMode = value; ApplyLayout(); }
        }

        public new object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                if (value != null && AutoGenerateColumns && Columns.Count == 0)
                    foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(value))
                        Columns.Add(new GridTextColumn { MappingName = property.Name, HeaderText = property.DisplayName });
                binding.DataSource = value;
                base.DataSource = value == null ? null : binding;
                ApplyLayout();
            }
        }

        public void DeleteSelectedRecords()
        {
            var rows = SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Where(r => r >= 0 && r < binding.Count).Distinct().OrderByDescending(r => r).ToList();
            foreach (var row in rows) binding.RemoveAt(row);
        }

        public override void Refresh()
        {
            binding.ResetBindings(false);
            base.Refresh();
        }

        internal void ApplyLayout()
        {
            var columns = Columns.Where(c => c.Column != null).Select(c => c.Column).ToList();
            for (int i = 0; i < columns.Count; i++)
            {
                var fill = autoSizeColumnsMode == Enums.AutoSizeColumnsMode.Fill || (autoSizeColumnsMode == Enums.AutoSizeColumnsMode.AllCellsWithLastColumnFill && i == columns.Count - 1);
                columns[i].AutoSizeMode = fill ? DataGridViewAutoSizeColumnMode.Fill
                    : autoSizeColumnsMode == Enums.AutoSizeColumnsMode.AllCellsWithLastColumnFill ? DataGridViewAutoSizeColumnMode.AllCells : DataGridViewAutoSizeColumnMode.NotSet;
                columns[i].Frozen = i < FrozenColumnCount;
            }
            var header = Style.HeaderStyle;
            EnableHeadersVisualStyles = header.BackColor.IsEmpty;
            if (!header.BackColor.IsEmpty) ColumnHeadersDefaultCellStyle.BackColor = header.BackColor;
            if (!header.TextColor.IsEmpty) ColumnHeadersDefaultCellStyle.ForeColor = header.TextColor;
            ColumnHeadersDefaultCellStyle.Font = header.Font.ToFont(Font);
            if (!Style.SelectionStyle.TextColor.IsEmpty) DefaultCellStyle.SelectionForeColor = Style.SelectionStyle.TextColor;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ApplyLayout();
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var rowType = e.RowIndex < binding.Count ? RowType.DefaultRow : RowType.AddNewRow;
            var rowArgs = new QueryRowStyleEventArgs(e.RowIndex + 1, rowType);
            QueryRowStyle?.Invoke(this, rowArgs);
            rowArgs.Style.ApplyTo(e.CellStyle);
            var column = Columns.FirstOrDefault(c => c.Column == base.Columns[e.ColumnIndex]);
            if (QueryCellStyle == null || column == null) return;
            var text = e.Value is string s ? s : e.Value is IFormattable f ? f.ToString(e.CellStyle.Format, e.CellStyle.FormatProvider) : Convert.ToString(e.Value);
            var cellArgs = new QueryCellStyleEventArgs(column, text, e.RowIndex + 1);
            QueryCellStyle(this, cellArgs);
            cellArgs.Style.ApplyTo(e.CellStyle);
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);
            var column = Columns.FirstOrDefault(c => c.Column == base.Columns[e.ColumnIndex]);
            if (CurrentCellValidating == null || column == null || !IsCurrentCellInEditMode) return;
            var args = new CurrentCellValidatingEventArgs(column, Rows[e.RowIndex].Cells[e.ColumnIndex].Value, e.FormattedValue);
            CurrentCellValidating(this, args);
            Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = args.IsValid ? string.Empty : args.ErrorMessage;
            e.Cancel = !args.IsValid;
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // A typed value that does not fit the column's type is marked on the cell instead of a dialog.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = e.Exception?.Message;
            e.ThrowException = false;
            base.OnDataError(false, e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.V) && !IsCurrentCellInEditMode && ClipboardController != null && dataSource != null)
            {
                ClipboardController.Paste();
                Refresh();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        // No paste events are offered, so callers that ask by reflection are told to skip raising them.
        private bool CanPasteContent() => false;
        private bool CanPasteCellContent() => false;
    }
}

namespace Syncfusion.WinForms.DataGrid.Enums
{
    public enum SelectionUnit { Row, Cell, Any }
    public enum AutoSizeColumnsMode { None, AllCells, AllCellsWithLastColumnFill, Fill }
    public enum RowPosition { None, Top, FixedTop, Bottom, FixedBottom }
    public enum RowType { DefaultRow, AddNewRow, HeaderRow }
    public enum EditorSelectionBehavior { Default, SelectAll, MoveLast }
    public enum VerticalPosition { Top, Bottom }
    public enum UnboundActions { QueryData, CommitChanges }
    [Flags] public enum PasteOptions { None = 0, PasteData = 1, ExcludeHeader = 2, IncludeHiddenColumn = 4 }
}

namespace Syncfusion.WinForms.DataGrid.Styles
{
    public class GridFontInfo
    {
        public bool Bold { get; set; }
        public string Facename { get; set; }
        public float Size { get; set; }

        internal Font ToFont(Font baseFont) => new Font(Facename ?? baseFont.FontFamily.Name, Size > 0 ? Size : baseFont.Size, Bold ? FontStyle.Bold : FontStyle.Regular);
    }

    public class CellStyleInfo
    {
        public Color BackColor { get; set; }
        public Color TextColor { get; set; }

        internal void ApplyTo(DataGridViewCellStyle style)
        {
            if (!BackColor.IsEmpty) style.BackColor = BackColor;
            if (!TextColor.IsEmpty) style.ForeColor = TextColor;
        }
    }

    public class HeaderStyleInfo : CellStyleInfo
    {
        public GridFontInfo Font { get; } = new GridFontInfo();
        public Color FilterIconColor { get; set; }
        public Color SortIconColor { get; set; }
        public Color HoverBackColor { get; set; }
        public Color HoverTextColor { get; set; }
        public Color HoverFilterIconColor { get; set; }
        public Color HoverSortIconColor { get; set; }
        public Color PressedBackColor { get; set; }
        public Color PressedTextColor { get; set; }
        public Color PressedFilterIconColor { get; set; }
        public Color PressedSortIconColor { get; set; }
    }

    public class SfDataGridStyleInfo
    {
        public HeaderStyleInfo HeaderStyle { get; } = new HeaderStyleInfo();
        public CellStyleInfo SelectionStyle { get; } = new CellStyleInfo();
    }
}

namespace Syncfusion.WinForms.DataGrid.Events
{
    public delegate void QueryCellStyleEventHandler(object sender, QueryCellStyleEventArgs e);
    public delegate void QueryRowStyleEventHandler(object sender, QueryRowStyleEventArgs e);
    public delegate void CurrentCellValidatingEventHandler(object sender, CurrentCellValidatingEventArgs e);

    public class QueryCellStyleEventArgs : EventArgs
    {
        public QueryCellStyleEventArgs(GridColumn column, string displayText, int rowIndex) { Column = column; DisplayText = displayText; RowIndex = rowIndex; }
        public GridColumn Column { get; }
        public string DisplayText { get; }
        public int RowIndex { get; }
        public CellStyleInfo Style { get; } = new CellStyleInfo();
    }

    public class QueryRowStyleEventArgs : EventArgs
    {
        public QueryRowStyleEventArgs(int rowIndex, RowType rowType) { RowIndex = rowIndex; RowType = rowType; }
        public int RowIndex { get; }
        public RowType RowType { get; }
        public CellStyleInfo Style { get; } = new CellStyleInfo();
    }

    public class CurrentCellValidatingEventArgs : EventArgs
    {
        public CurrentCellValidatingEventArgs(GridColumn column, object oldValue, object newValue) { Column = column; OldValue = oldValue; NewValue = newValue; }
        public GridColumn Column { get; }
        public object OldValue { get; }
        public object NewValue { get; }
        public bool IsValid { get; set; } = true;
        public string ErrorMessage { get; set; }
    }

    public class CutCopyPasteEventArgs : CancelEventArgs
    {
        public CutCopyPasteEventArgs(bool cancel, object originalSender) : base(cancel) { OriginalSender = originalSender; }
        public object OriginalSender { get; }
    }

    public class GridCellPasteEventArgs : CancelEventArgs
    {
        public GridCellPasteEventArgs(GridColumn column, object rowData, object clipboardValue) { Column = column; RowData = rowData; ClipboardValue = clipboardValue; }
        public GridColumn Column { get; }
        public object RowData { get; }
        public object ClipboardValue { get; set; }
    }
}

// Stands in for Syncfusion's data view types (Syncfusion.Data) and the SfDataGrid clipboard controller
// and helpers: pasting tab-separated clipboard text into the bound records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Helpers;
using Syncfusion.WinForms.GridCommon.ScrollAxis;

namespace Syncfusion.Data
{
    public class RecordEntry
    {
        public RecordEntry(object data) { Data = data; }
        public object Data { get; }
    }

    public class RecordsList : List<RecordEntry>
    {
        public RecordsList(IEnumerable<RecordEntry> records) : base(records) { }
    }

    public interface IPropertyAccessProvider
    {
        object GetValue(object record, string propertyName);
        void SetValue(object record, string propertyName, object value);
    }

    /// <summary>The records a grid shows, taken from its bound list when asked for.</summary>
    public class CollectionView : IPropertyAccessProvider
    {
        private readonly BindingSource source;
        internal CollectionView(BindingSource source) { this.source = source; }

        public RecordsList Records => new RecordsList(source.List.Cast<object>().Select(o => new RecordEntry(o)));
        public bool IsDynamicBound => false;
        public IPropertyAccessProvider GetPropertyAccessProvider() => this;
        public PropertyDescriptorCollection GetItemProperties() => source.GetItemProperties(null);

        public object GetValue(object record, string propertyName) => TypeDescriptor.GetProperties(record).Find(propertyName, false)?.GetValue(record);
        public void SetValue(object record, string propertyName, object value) => TypeDescriptor.GetProperties(record).Find(propertyName, false)?.SetValue(record, value);
    }
}

namespace Syncfusion.Data.Extensions
{
    public static class DataExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }

        public static object GetValue(this PropertyDescriptorCollection properties, object record, string propertyName) => properties.Find(propertyName, false)?.GetValue(record);
    }
}

namespace Syncfusion.WinForms.GridCommon.ScrollAxis
{
    public struct RowColumnIndex
    {
        public RowColumnIndex(int rowIndex, int columnIndex) { RowIndex = rowIndex; ColumnIndex = columnIndex; }
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
    }

    public interface ILineSizeHost
    {
        bool GetHidden(int index, out int repeatValueCount);
    }
}

namespace Syncfusion.WinForms.DataGrid.Helpers
{
    /// <summary>Row indexes count the header as row 0, so record i sits at row i + 1.</summary>
    public static class SelectionHelper
    {
        public static object GetRecordAtRowIndex(SfDataGrid dataGrid, int rowIndex)
        {
            var records = (IList)((BindingSource)((DataGridView)dataGrid).DataSource)?.List;
            return records != null && rowIndex >= 1 && rowIndex <= records.Count ? records[rowIndex - 1] : null;
        }

        public static GridCellInfo GetSelectedCellInfo(SfDataGrid dataGrid, RowColumnIndex rowColumnIndex) => new GridCellInfo(rowColumnIndex.RowIndex, rowColumnIndex.ColumnIndex);
    }

    /// <summary>The grid has no summary or unbound rows and no indent columns.</summary>
    public static class DataGridIndexResolver
    {
        public static int GetUnboundRowsCount(SfDataGrid dataGrid, VerticalPosition position, bool isFooter) => 0;
        public static int GetTableSummaryCount(TableControl tableControl, VerticalPosition position) => 0;
        public static int ResolveToGridVisibleColumnIndex(TableControl tableControl, int columnIndex) => columnIndex;
    }
}

namespace Syncfusion.WinForms.DataGrid.Interactivity
{
    /// <summary>Pastes clipboard lines into successive records from the current cell on, tab-separated values into successive columns.</summary>
    public class DataGridClipboardController
    {
        private readonly SfDataGrid grid;
        public DataGridClipboardController(SfDataGrid dataGrid) { grid = dataGrid; }

        internal void Paste()
        {
            if (grid.SelectionUnit == SelectionUnit.Row) PasteTextToRow();
            else PasteTextToCell();
        }

        private string[] ClipboardLines()
        {
            var text = Clipboard.GetText(TextDataFormat.UnicodeText);
            if (string.IsNullOrEmpty(text)) return null;
            var lines = Regex.Split(text, "\r\n");
            return string.IsNullOrEmpty(lines.Last()) ? lines.Take(lines.Length - 1).ToArray() : lines;
        }

        protected virtual void PasteTextToCell()
        {
            var lines = ClipboardLines();
            if (lines != null) PasteToCells(lines);
        }

        protected virtual void PasteTextToRow()
        {
            var lines = ClipboardLines();
            if (lines != null) PasteToRows(lines);
        }

        protected virtual void PasteToCells(object clipboardRows) => PasteToRows(clipboardRows);

        protected virtual void PasteToRows(object clipboardRows)
        {
            var rowIndex = grid.CurrentCell.RowIndex;
            foreach (var line in (string[])clipboardRows)
            {
                var record = SelectionHelper.GetRecordAtRowIndex(grid, rowIndex++);
                if (record == null) return;
                PasteToRow(line, record);
            }
        }

        protected virtual void PasteToRow(object clipboardContent, object selectedRecords)
        {
            var values = Regex.Split(clipboardContent.ToString(), "\t");
            var columns = grid.Columns.Skip(grid.SelectionUnit == SelectionUnit.Row ? 0 : Math.Max(0, grid.CurrentCell.ColumnIndex)).Where(c => c.Visible).ToList();
            for (int i = 0; i < values.Length && i < columns.Count; i++)
                PasteToCell(selectedRecords, columns[i], values[i]);
        }

        protected virtual void PasteToCell(object record, GridColumn column, object value) => CommitValue(record, column, grid.View.GetPropertyAccessProvider(), value);

        protected virtual void CommitValue(object rowData, GridColumn column, IPropertyAccessProvider provider, object changedValue)
        {
            var type = GetPropertyType(rowData, column);
            if (type == null) return;
            CanConvertToType(changedValue, ref type);
            provider.SetValue(rowData, column.MappingName, string.IsNullOrEmpty(changedValue?.ToString()) ? null : Convert.ChangeType(changedValue, type));
        }

        protected Type GetPropertyType(object rowData, GridColumn column) => TypeDescriptor.GetProperties(rowData).Find(column.MappingName, false)?.PropertyType;

        /// <summary>Turns a nullable type into its underlying type, which pasted text converts to.</summary>
        protected bool CanConvertToType(object value, ref Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return value is IConvertible;
        }

        protected CutCopyPasteEventArgs RaisePasteContentEvent(CutCopyPasteEventArgs args) => args;
        protected GridCellPasteEventArgs RaisePasteGridCellContentEvent(GridColumn column, object rowData, object clipboardValue) => new GridCellPasteEventArgs(column, rowData, clipboardValue);
    }
}

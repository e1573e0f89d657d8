/*
 * Overrides a Syncfusion WinForms SfDataGrid clipboard controller so that tab-separated,
 * CRLF-delimited clipboard text is pasted into grid records. PasteTextToCell and PasteTextToRow
 * read and split the clipboard text, then hand the lines to PasteToCells or PasteToRows. Those
 * find the records to fill, starting from the upper of the pressed row and the current-cell row.
 * PasteToRow splits each line on tabs and maps the values to columns. PasteToCell and CommitValue
 * write each value, converting it to the bound property's type. Several non-public grid and
 * selection members are reached through reflection, so they depend on the grid library's internal
 * member names.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Helpers;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Interactivity;
using Syncfusion.WinForms.GridCommon.ScrollAxis;
using Syncfusion.Data.Extensions;
using System.Collections;
using System.Reflection;

namespace JaldeTix.Helper.Grid
{
    public class ColumnWiseGridClipboardController : DataGridClipboardController
    {
        /// <summary>
        /// The grid passed to the base constructor, kept here so that every override can read its
        /// view, columns, selection and paste options.
        /// </summary>
        private SfDataGrid dataGrid;
        public ColumnWiseGridClipboardController(SfDataGrid dataGrid) : base(dataGrid)
        {
            this.dataGrid = dataGrid;
        }
        /// <summary>
        /// Finds the row index of the lowest visible data row, or -1 when the view has no records.
        /// RowCount is reduced by the bottom table summaries, the bottom unbound rows (footer and
        /// non-footer), and one to turn a count into an index. For example, 12 rows with one bottom
        /// summary gives 12 - (1 + 0 + 0 + 1) = 10. A bottom add-new row or filter row lowers it by
        /// one more each. Hidden rows are then skipped upward, and the computed index is returned
        /// if every row is hidden.
        /// </summary>
        int GetLastDataRowIndex(SfDataGrid dataGrid)
        {
            var footerUnboundRows = DataGridIndexResolver.GetUnboundRowsCount(dataGrid, VerticalPosition.Bottom, true);
            var bottomUnboundRows = DataGridIndexResolver.GetUnboundRowsCount(dataGrid, VerticalPosition.Bottom, false);
            if (dataGrid.View.Records.Count == 0)
                return -1;

            var hiddenCount = 0;
            var lastDataRowIndex = dataGrid.RowCount - (DataGridIndexResolver.GetTableSummaryCount(dataGrid.TableControl, VerticalPosition.Bottom) + bottomUnboundRows + footerUnboundRows + 1);
            if (dataGrid.AddNewRowPosition == RowPosition.Bottom || dataGrid.AddNewRowPosition == RowPosition.FixedBottom)
                lastDataRowIndex--;
            if (dataGrid.FilterRowPosition == RowPosition.Bottom || dataGrid.FilterRowPosition == RowPosition.FixedBottom)
                lastDataRowIndex--;

            // Walks upward from the computed index and returns the first row whose height entry is
            // not hidden.
            for (int rowIndex = lastDataRowIndex; rowIndex >= 0; rowIndex--)
            {
                if (!((ILineSizeHost)dataGrid.TableControl.RowHeights).GetHidden(rowIndex, out hiddenCount))
                    return rowIndex;
            }

            return lastDataRowIndex;

        }

        /// <summary>
        /// Pastes one clipboard line per record, moving down the grid. Rows that have no record are
        /// stepped over, and pasting stops at the last data row.
        /// </summary>
        protected override void PasteToRows(object clipboardRows)
        {
            int startIndex = 0;
            var content = clipboardRows as string[];
            int currentCellRowIndex = dataGrid.CurrentCell.RowIndex;
            // PressedRowColumnIndex is non-public, so it is read through reflection; the paste
            // starts at whichever of the pressed row and the current-cell row is higher in the
            // grid.
            RowColumnIndex pressedRowColumnIndex =(RowColumnIndex)dataGrid.SelectionController.GetType().GetProperty("PressedRowColumnIndex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dataGrid.SelectionController);
            int pressedRowIndex = pressedRowColumnIndex.RowIndex;
            int pasteRowIndex = pressedRowIndex < currentCellRowIndex ? pressedRowIndex : currentCellRowIndex;
            // When the starting row holds no record (for example a caption or summary row),
            // nothing is pasted.
            if (SelectionHelper.GetRecordAtRowIndex(dataGrid, pasteRowIndex) == null)
                return;
            content.ForEach((rec) =>
                   {
                       if ((pasteRowIndex + startIndex) <= GetLastDataRowIndex(dataGrid))
                       {
                           var row = SelectionHelper.GetRecordAtRowIndex(dataGrid, pasteRowIndex + startIndex);
                           if (row != null)
                               PasteToRow(rec, row);
                           // After a record is filled, the index moves past any rows without a
                           // record so that the next line lands on a record row. The return inside
                           // the loop only ends this lambda call; ForEach still goes on to the
                           // next line.
                           startIndex++;
                           while (SelectionHelper.GetRecordAtRowIndex(dataGrid, pasteRowIndex + startIndex) == null)
                           {
                               if ((pasteRowIndex + startIndex) >= GetLastDataRowIndex(dataGrid))
                                   return;
                               startIndex++;
                           }
                       }
                   }
            );
        }
        /// <summary>
        /// Takes the display text the user pasted for a combo box column and swaps it, through
        /// changedValue, for the value member of the first item whose display member has the same
        /// string form.
        /// </summary>
        void CommitComboBoxColumnValue(GridComboBoxColumn comboBoxColumn, ref object changedValue, Type type)
        {
            IEnumerable dataSource = comboBoxColumn.DataSource as IEnumerable;
            string displayMember = comboBoxColumn.DisplayMember;
            string valueMember = comboBoxColumn.ValueMember;
            if (dataSource == null)
                return;

            IEnumerator enumerator = dataSource.GetEnumerator();
            PropertyDescriptorCollection properties = null;
            // Pasted display text is mapped to the value of the matching item.
            if (!string.IsNullOrEmpty(displayMember) && !string.IsNullOrEmpty(valueMember))
            {
                // Both sides are compared as strings, and the property descriptors come from the
                // first item's type and are then reused for every later item.
                string pastedText = Convert.ToString(changedValue);
                while (enumerator.MoveNext())
                {
                    if (properties == null)
                        properties = TypeDescriptor.GetProperties(enumerator.Current.GetType());
                    if (Convert.ToString(properties.GetValue(enumerator.Current, displayMember)) == pastedText)
                    {
                        changedValue = properties.GetValue(enumerator.Current, valueMember);
                        return;
                    }
                }
                // When no display text matched, the enumerator is reset so that the scans below
                // start again from the first item.
                enumerator = dataSource.GetEnumerator();
            }

            object machedValue = Convert.ChangeType(changedValue, type);
            if (!string.IsNullOrEmpty(valueMember))
            {
                while (enumerator.MoveNext())
                {
                    if (properties == null)
                        properties = TypeDescriptor.GetProperties(enumerator.Current.GetType());
                    if (machedValue.Equals(properties.GetValue(enumerator.Current, valueMember)))
                        break;
                }
            }
            else if (string.IsNullOrEmpty(displayMember))
            {
                while (enumerator.MoveNext())
                {
                    if (machedValue.Equals(enumerator.Current))
                        break;
                }
            }

        }
        /// <summary>
        /// Pastes clipboard text in cell selection mode, but only when the paste event is not
        /// cancelled. The text is split on CRLF. With "a\tb\r\nc\td\r\n", the split gives three
        /// parts, and the trailing empty part is then dropped, leaving two rows.
        /// </summary>
        protected override void PasteTextToCell()
        {
            var args = this.RaisePasteContentEvent(new CutCopyPasteEventArgs(false, dataGrid));
            if (args.Cancel)
                return;
            IDataObject dataObject = Clipboard.GetDataObject();
            if (dataObject.GetDataPresent(DataFormats.UnicodeText))
            {
                var clipboardContent = Regex.Split(dataObject.GetData(DataFormats.UnicodeText) as string, "\r\n");
                if (string.IsNullOrEmpty(clipboardContent.Last()))
                    clipboardContent = clipboardContent.Take(clipboardContent.Length - 1).ToArray();
                // With ExcludeHeader set, the first line is treated as a header row and is not
                // pasted.
                if (dataGrid.PasteOption.HasFlag(PasteOptions.ExcludeHeader))
                    clipboardContent = clipboardContent.Skip(1).ToArray();
                PasteToCells(clipboardContent);
            }
        }
        /// <summary>
        /// Pastes clipboard text in row selection mode, and does nothing while no item is selected.
        /// </summary>
        protected override void PasteTextToRow()
        {
            if (dataGrid.SelectedItem == null)
                return;

            // The non-public CanPasteContent is invoked by reflection, and the paste event is
            // raised only when it returns true; a cancelled event stops the paste.
            if ((bool)dataGrid.GetType().GetMethod("CanPasteContent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dataGrid, null) && this.RaisePasteContentEvent(new CutCopyPasteEventArgs(false, dataGrid)).Cancel)
                return;

            IDataObject dataObject = null;
            dataObject = Clipboard.GetDataObject();

            if (dataObject.GetDataPresent(DataFormats.UnicodeText))
            {
                var str = dataObject.GetData(DataFormats.UnicodeText) as string;
                if (str == null)
                    return;

                // The text is prepared the same way as in PasteTextToCell: it is split on CRLF, a
                // trailing empty part is dropped, and with ExcludeHeader the first line is
                // skipped.
                var clipboardContent = Regex.Split(str.ToString(), "\r\n");
                if (string.IsNullOrEmpty(clipboardContent.Last()))
                    clipboardContent = clipboardContent.Take(clipboardContent.Length - 1).ToArray();
                if (dataGrid.PasteOption.HasFlag(PasteOptions.ExcludeHeader))
                    clipboardContent = clipboardContent.Skip(1).ToArray();

                this.PasteToRows(clipboardContent);
            }
        }

        /// <summary>
        /// Splits one clipboard line on tabs and writes the values into a single record. In row
        /// mode, values fill the columns from the first one; in cell mode, they fill from the left
        /// edge of the pressed or current cell.
        /// </summary>
        protected override void PasteToRow(object clipboardContent, Object selectedRecords)
        {
            if (dataGrid.Columns.Count == 0)
                return;
            clipboardContent = Regex.Split(clipboardContent.ToString(), "\t");
            var rowValues = clipboardContent as string[];

            if (dataGrid.SelectionUnit == SelectionUnit.Row)
            {
                int countValue = 0;
                foreach (var column in dataGrid.Columns)
                {
                    // With IncludeHiddenColumn, every column takes a value in order, and pasting
                    // stops once the values run out.
                    if (dataGrid.PasteOption.HasFlag(PasteOptions.IncludeHiddenColumn))
                    {
                        if (rowValues.Count() <= dataGrid.Columns.IndexOf(column))
                            return;
                        this.PasteToCell(selectedRecords, column, rowValues[countValue]);
                        countValue++;
                    }
                    else
                    {
                        // Without IncludeHiddenColumn, hidden columns are skipped, so the values
                        // go in order to the visible columns only.
                        if (rowValues.Count() <= countValue)
                            return;
                        if (dataGrid.Columns[dataGrid.Columns.IndexOf(column)].Visible)
                        {
                            this.PasteToCell(selectedRecords, column, rowValues[countValue]);
                            countValue++;
                        }
                    }
                }
            }
            else
            {
                // The start column is the left-most of the pressed column and the current-cell
                // column, resolved to a grid column index.
                int columnCount = rowValues.Count();
                int currentCellColumnIndex = dataGrid.CurrentCell.ColumnIndex;
                RowColumnIndex pressedRowColumnIndex = (RowColumnIndex)dataGrid.SelectionController.GetType().GetProperty("PressedRowColumnIndex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dataGrid.SelectionController);
                int pressedColumnIndex = pressedRowColumnIndex.ColumnIndex;
                int pasteColumnIndex = pressedColumnIndex < currentCellColumnIndex ? pressedColumnIndex : currentCellColumnIndex;
                int countValue = 0;
                var pasteIndex = DataGridIndexResolver.ResolveToGridVisibleColumnIndex(dataGrid.TableControl, pasteColumnIndex);
                for (int columnIndex = pasteIndex; columnIndex < columnCount + pasteIndex; columnIndex++)
                {
                    if (dataGrid.PasteOption.HasFlag(PasteOptions.IncludeHiddenColumn))
                    {
                        if (dataGrid.Columns.Count <= columnIndex)
                            break;
                        this.PasteToCell(selectedRecords, dataGrid.Columns[columnIndex], rowValues[countValue]);
                        countValue++;
                    }
                    else
                    {
                        // Stops at the last grid column, so any extra values on the line are
                        // dropped.
                        if (dataGrid.Columns.Count <= columnIndex)
                            break;
                        if (dataGrid.Columns[columnIndex].Visible)
                        {
                            this.PasteToCell(selectedRecords, dataGrid.Columns[columnIndex], rowValues[countValue]);
                            countValue++;
                        }
                        else
                        {
                            // A hidden column uses no value, so the loop is extended by one to
                            // keep the value count intact. For example, three values starting at
                            // column 2 with column 3 hidden go to columns 2, 4 and 5.
                            columnCount += 1;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes one value into one cell. It stops when there is no view or the view has no item
        /// properties.
        /// </summary>
        protected override void PasteToCell(Object record, GridColumn column, object value)
        {
            if (this.dataGrid.View == null)
                return;

            var provider = dataGrid.View.GetPropertyAccessProvider();
            var properties = dataGrid.View.GetItemProperties();
            if (properties == null)
                return;

            // Unbound columns are committed straight away, with no read-only check and no per-cell
            // paste event.
            if ((bool)column.GetType().GetProperty("IsUnbound", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(column))
            {
                this.CommitValue(record, column, provider, value);
                return;
            }
            else if (!this.dataGrid.View.IsDynamicBound && properties.Find(column.MappingName, false) != null && properties.Find(column.MappingName, false).IsReadOnly)
                return;

            var cancel = false;
            // The cell paste event is raised only when the non-public CanPasteCellContent returns
            // true; a handler may replace the value or cancel this cell.
            if ((bool)dataGrid.GetType().GetMethod("CanPasteCellContent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dataGrid, null))
            {
                var args = this.RaisePasteGridCellContentEvent(column, record, value);
                value = args.ClipboardValue;
                cancel = args.Cancel;
            }

            if (cancel)
                return;
            this.CommitValue(record, column, provider, value);
        }

        /// <summary>
        /// Converts a pasted value and stores it in the record's property. Unbound columns are
        /// instead handed to the grid's non-public RaiseQueryUnboundValue with CommitChanges, so
        /// the grid's unbound-value handling stores them.
        /// </summary>
        protected override void CommitValue(Object rowData, GridColumn column, Syncfusion.Data.IPropertyAccessProvider provider, Object changedValue)
        {
            if ((bool)column.GetType().GetProperty("IsUnbound", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(column))
            {
                object[] Param = new object[] { UnboundActions.CommitChanges, changedValue, column, rowData };
                dataGrid.GetType().GetMethod("RaiseQueryUnboundValue", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dataGrid, Param);
                return;
            }
            // When no property type can be found for the column, nothing is written.
            var type = this.GetPropertyType(rowData, column);
            if (type == null)
                return;

            // CanConvertToType takes the type by ref and may change it before the value is
            // converted.
            CanConvertToType(changedValue, ref type);
            var comboBoxColumn = column as GridComboBoxColumn;
            if (comboBoxColumn != null)
                this.CommitComboBoxColumnValue(comboBoxColumn, ref changedValue, type);
            else if (type == typeof(System.DateTimeOffset))
            {
                System.DateTimeOffset value = new System.DateTimeOffset();
                DateTimeOffset.TryParse(changedValue.ToString(),out value);
                provider.SetValue(rowData, column.MappingName, value);
                return;
            }
            // An empty string clears the property to null. Any other value goes through
            // Convert.ChangeType, which throws when the text cannot be converted to the type.
            var translatedValue = string.IsNullOrEmpty(changedValue.ToString()) ? null : Convert.ChangeType(changedValue, type);
            provider.SetValue(rowData, column.MappingName, translatedValue);
        }

        /// <summary>
        /// Pastes clipboard lines in cell selection mode. It first collects one record per line and
        /// then fills each record from the start column. It acts only when the pressed cell is part
        /// of the selected cells, which are read from a non-public collection by reflection.
        /// </summary>
        protected override void PasteToCells(Object clipboardRows)
        {
            int pasteRowIndex;
            int startIndex;
            List<object> selectedRecords;
            int currentCellRowIndex = dataGrid.CurrentCell.RowIndex;

            RowColumnIndex pressedRowColumnIndex = (RowColumnIndex)dataGrid.SelectionController.GetType().GetProperty("PressedRowColumnIndex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dataGrid.SelectionController);

            int pressedRowIndex = pressedRowColumnIndex.RowIndex;
            var cellInfo = SelectionHelper.GetSelectedCellInfo(dataGrid, pressedRowColumnIndex);

            SelectedCellsCollection selectedCells = dataGrid.SelectionController.GetType().GetProperty("SelectedCellsCollection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dataGrid.SelectionController) as SelectedCellsCollection;
            if (selectedCells.Contains(cellInfo))
            {
                pasteRowIndex = 0;
                // With no current cell (a negative row index), the pressed row is the start row;
                // otherwise the higher of the two rows is used.
                if (currentCellRowIndex < 0)
                    pasteRowIndex = pressedRowIndex;
                else
                    pasteRowIndex = pressedRowIndex < currentCellRowIndex ? pressedRowIndex : currentCellRowIndex; ;
                if (SelectionHelper.GetRecordAtRowIndex(dataGrid, pasteRowIndex) == null)
                    return;
                selectedRecords = new List<object>();
                startIndex = 0;
                var content = clipboardRows as string[];
                content.ForEach((rec) =>
                 {
                     if ((pasteRowIndex + startIndex) <= GetLastDataRowIndex(dataGrid))
                     {
                         var row = SelectionHelper.GetRecordAtRowIndex(dataGrid, pasteRowIndex + startIndex);

                         // Moves down past rows without a record. Once it goes past the last data
                         // row, this line gets no record.
                         while (row == null)
                         {
                             if ((pasteRowIndex + startIndex) > GetLastDataRowIndex(dataGrid))
                                 return;
                             startIndex++;
                             row = SelectionHelper.GetRecordAtRowIndex(dataGrid, pasteRowIndex + startIndex);
                         }

                         selectedRecords.Add(row);
                         // Each record row is followed by one row for each details view
                         // definition. For example, with two definitions the index moves by three
                         // to reach the next record.
                         startIndex = startIndex + ((this.dataGrid.DetailsViewDefinitions.Count) > 0 ? this.dataGrid.DetailsViewDefinitions.Count + 1 : 1);
                     }
                 }
            );
                // Line i goes into record i, and lines beyond the number of records collected are
                // not pasted.
                for (int i = 0; i < (content.Count()); i++)
                {
                    if (i < selectedRecords.Count())
                        PasteToRow(content[i], selectedRecords[i]);
                }
            }
        }

    }
}

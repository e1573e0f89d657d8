// Stands in for Syncfusion XlsIO's worksheet: cells kept in memory by row and column (both from 1).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Syncfusion.XlsIO.Implementation;

namespace Syncfusion.XlsIO
{
    public interface IWorksheet
    {
        string Name { get; set; }
        IWorkbook Workbook { get; }
        WorksheetVisibility Visibility { get; set; }
        IRange Range { get; }
        IRange UsedRange { get; }
        IRange[] Rows { get; }
        IRange[] Columns { get; }
        ICommentsCollection Comments { get; }
        CalcEngine CalcEngine { get; }
        event RangeImpl.CellValueChangedEventHandler CellValueChanged;
        void InsertRow(int rowIndex);
        void InsertRow(int rowIndex, int count);
        void DeleteRow(int rowIndex);
        void DeleteRow(int rowIndex, int count);
        void InsertColumn(int columnIndex);
        void InsertColumn(int columnIndex, int count);
        void DeleteColumn(int columnIndex);
        void DeleteColumn(int columnIndex, int count);
        void Clear();
        void EnableSheetCalculations();
    }

    public interface ICommentsCollection : IEnumerable<IComment>
    {
        int Count { get; }
        void Clear();
    }
}

namespace Syncfusion.XlsIO.Implementation
{
    /// <summary>One cell's content and look.</summary>
    public class Cell
    {
        public object Value;
        public string Formula;
        public string NumberFormat;
        public Color? Fill;
        public ExcelPattern Pattern;
        public Color? FontColor;
        public bool Bold;
        public ExcelHAlign HAlign;
        public string Comment;

        public bool IsEmpty => Value == null && Formula == null && NumberFormat == null && Fill == null && FontColor == null
            && !Bold && HAlign == ExcelHAlign.HAlignGeneral && Comment == null;
    }

    /// <summary>A data validation rule over one block of cells.</summary>
    public class ValidationRule
    {
        public int Row, Column, LastRow, LastColumn;
        public DataValidationImpl Validation;
        public bool Covers(int row, int col) => row >= Row && row <= LastRow && col >= Column && col <= LastColumn;
    }

    public class WorksheetImpl : IWorksheet
    {
        internal readonly Dictionary<long, Cell> Cells = new Dictionary<long, Cell>();
        internal readonly List<ValidationRule> Validations = new List<ValidationRule>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        private CalcEngine calcEngine;

        public WorksheetImpl(IWorkbook workbook, string name)
        {
            Workbook = workbook;
            Name = name;
        }

        public string Name { get; set; }
        public IWorkbook Workbook { get; }
        public WorksheetVisibility Visibility { get; set; }
        public IRange Range => new RangeImpl(this, 1, 1, MaxRow, MaxColumn);
        public CalcEngine CalcEngine => calcEngine ?? (calcEngine = new CalcEngine(this));
        public ICommentsCollection Comments => new CommentsImpl(this);
        public event RangeImpl.CellValueChangedEventHandler CellValueChanged;

        public const int MaxRow = 1048576, MaxColumn = 16384;

        internal static long Key(int row, int col) => ((long)row << 16) | (uint)col;
        internal static int RowOf(long key) => (int)(key >> 16);
        internal static int ColumnOf(long key) => (int)(key & 0xFFFF);

        internal Cell GetCell(int row, int col, bool create)
        {
            if (!Cells.TryGetValue(Key(row, col), out var cell) && create)
                Cells[Key(row, col)] = cell = new Cell();
            return cell;
        }

        internal void RaiseCellValueChanged(RangeImpl range, object oldValue, object newValue)
        {
            if (!Equals(oldValue, newValue))
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs { Range = range, OldValue = oldValue, NewValue = newValue });
        }

        /// <summary>Rows and columns that hold a value or formula; empty when nothing does.</summary>
        public IRange UsedRange
        {
            get
            {
                var used = Cells.Where(c => c.Value.Value != null || c.Value.Formula != null).Select(c => c.Key).ToList();
                if (used.Count == 0) return new RangeImpl(this, 1, 1, 0, 0);
                return new RangeImpl(this, used.Min(RowOf), used.Min(ColumnOf), used.Max(RowOf), used.Max(ColumnOf));
            }
        }

        public IRange[] Rows => UsedRange.Rows;
        public IRange[] Columns => UsedRange.Columns;

        public void InsertRow(int rowIndex) => InsertRow(rowIndex, 1);
        public void InsertRow(int rowIndex, int count) => Shift(rowIndex, count, true);
        public void DeleteRow(int rowIndex) => DeleteRow(rowIndex, 1);
        public void DeleteRow(int rowIndex, int count) => Shift(rowIndex, -count, true);
        public void InsertColumn(int columnIndex) => InsertColumn(columnIndex, 1);
        public void InsertColumn(int columnIndex, int count) => Shift(columnIndex, count, false);
        public void DeleteColumn(int columnIndex) => DeleteColumn(columnIndex, 1);
        public void DeleteColumn(int columnIndex, int count) => Shift(columnIndex, -count, false);

        /// <summary>Moves the cells at and after index by delta rows (or columns); a negative delta drops the cells in between.</summary>
        private void Shift(int index, int delta, bool rows)
        {
            var moved = new Dictionary<long, Cell>();
            foreach (var pair in Cells)
            {
                int r = RowOf(pair.Key), c = ColumnOf(pair.Key), at = rows ? r : c;
                if (at >= index && delta < 0 && at < index - delta) continue;
                if (at >= index) at += delta;
                moved[rows ? Key(at, c) : Key(r, at)] = pair.Value;
            }
            Cells.Clear();
            foreach (var pair in moved) Cells[pair.Key] = pair.Value;
            foreach (var rule in Validations)
            {
                if (rows) { if (rule.Row >= index) rule.Row = Math.Max(index, rule.Row + delta); if (rule.LastRow >= index) rule.LastRow = Math.Max(index - 1, rule.LastRow + delta); }
                else { if (rule.Column >= index) rule.Column = Math.Max(index, rule.Column + delta); if (rule.LastColumn >= index) rule.LastColumn = Math.Max(index - 1, rule.LastColumn + delta); }
            }
            Validations.RemoveAll(v => v.LastRow < v.Row || v.LastColumn < v.Column);
        }

        public void Clear()
        {
            Cells.Clear();
            Validations.Clear();
        }

        public void EnableSheetCalculations() => CalcEngine.Enabled = true;

        private class CommentsImpl : ICommentsCollection
        {
            private readonly WorksheetImpl sheet;
            public CommentsImpl(WorksheetImpl sheet) { this.sheet = sheet; }
            private IEnumerable<long> Keys => sheet.Cells.Where(c => c.Value.Comment != null).Select(c => c.Key).ToList();
            public int Count => Keys.Count();
            public void Clear() { foreach (var key in Keys) sheet.Cells[key].Comment = null; }
            public IEnumerator<IComment> GetEnumerator() =>
                Keys.Select(k => (IComment)new CommentImpl(sheet, RowOf(k), ColumnOf(k))).GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public IRange Range { get; set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }
    }
}

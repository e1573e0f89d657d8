// Stands in for Syncfusion XlsIO's worksheet: cells kept in memory by row and column (both from 1).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Syncfusion.XlsIO.Implementation;

namespace Syncfusion.XlsIO
{
    public interface ITabSheet
    {
        string Name { get; set; }
        WorksheetVisibility Visibility { get; set; }
    }

    public interface IWorksheet : ITabSheet
    {
        IWorkbook Workbook { get; }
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
        void DeleteColumn(int columnIndex);
        void Clear();
        void EnableSheetCalculations();
    }

    public interface ICommentsCollection
    {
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

        private int[] usedBounds;

        /// <summary>Forgets the used range worked out before a change of content.</summary>
        internal void Changed() => usedBounds = null;

        /// <summary>Rows and columns that hold a value or formula; empty when nothing does.</summary>
        public IRange UsedRange
        {
            get
            {
                // Only values and formulas count here, so formatting alone never widens the range,
                // whereas XlsIO also counts formatted cells unless UsedRangeIncludesFormatting is
                // set to false.
                if (usedBounds == null)
                {
                    var used = Cells.Where(c => c.Value.Value != null || c.Value.Formula != null).Select(c => c.Key).ToList();
                    usedBounds = used.Count == 0 ? new[] { 1, 1, 0, 0 } : new[] { used.Min(RowOf), used.Min(ColumnOf), used.Max(RowOf), used.Max(ColumnOf) };
                }
                return new RangeImpl(this, usedBounds[0], usedBounds[1], usedBounds[2], usedBounds[3]);
            }
        }

        public IRange[] Rows => UsedRange.Rows;
        public IRange[] Columns => UsedRange.Columns;

        public void InsertRow(int rowIndex) => InsertRow(rowIndex, 1);
        public void InsertRow(int rowIndex, int count) => Shift(rowIndex, count, true);
        public void DeleteRow(int rowIndex) => DeleteRow(rowIndex, 1);
        public void DeleteRow(int rowIndex, int count) => Shift(rowIndex, -count, true);
        public void InsertColumn(int columnIndex) => Shift(columnIndex, 1, false);
        public void DeleteColumn(int columnIndex) => Shift(columnIndex, -1, false);

        /// <summary>Moves the cells at and after index by delta rows (or columns); a negative delta drops the cells in between.</summary>
        private void Shift(int index, int delta, bool rows)
        {
            Changed();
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
            Changed();
            Cells.Clear();
            Validations.Clear();
        }

        public void EnableSheetCalculations() => CalcEngine.Enabled = true;

        private class CommentsImpl : ICommentsCollection
        {
            private readonly WorksheetImpl sheet;
            public CommentsImpl(WorksheetImpl sheet) { this.sheet = sheet; }
            public void Clear()
            {
                foreach (var key in sheet.Cells.Where(c => c.Value.Comment != null).Select(c => c.Key).ToList())
                    sheet.Cells[key].Comment = null;
            }
        }
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public IRange Range { get; set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }
    }
}

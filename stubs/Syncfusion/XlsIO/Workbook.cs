// Stands in for Syncfusion XlsIO's engine, application, workbooks and worksheets collections.
// Workbooks live in memory; .xlsx files are read and written through ClosedXML, .csv files as plain text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Syncfusion.XlsIO.Implementation;

namespace Syncfusion.XlsIO
{
    public class ExcelEngine : IDisposable
    {
        public IApplication Excel { get; } = new ApplicationImpl();

        /// <summary>
        /// Dispose does nothing in this stub, whereas Syncfusion's ExcelEngine releases its
        /// application and the workbooks it opened.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public interface IApplication
    {
        ExcelVersion DefaultVersion { get; set; }
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        IWorkbook this[int index] { get; }
        IWorkbook Add(string fileName);
        IWorkbook Add();
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }
        CalculationOptions CalculationOptions { get; }
        void SaveAs(string fileName);
    }

    public interface IWorksheets : IEnumerable<IWorksheet>
    {
        int Count { get; }
        IWorksheet this[int index] { get; }
        IWorksheet this[string name] { get; }
        IWorksheet Create(string name);
    }

    public class CalculationOptions
    {
        public ExcelCalculationMode CalculationMode { get; set; } = ExcelCalculationMode.Automatic;
    }
}

namespace Syncfusion.XlsIO.Implementation
{
    public class ApplicationImpl : IApplication
    {
        private readonly List<IWorkbook> books = new List<IWorkbook>();
        private readonly WorkbooksImpl workbooks;

        public ApplicationImpl() { workbooks = new WorkbooksImpl(this); }

        public ExcelVersion DefaultVersion { get; set; } = ExcelVersion.Excel2016;
        public IWorkbooks Workbooks => workbooks;

        private class WorkbooksImpl : IWorkbooks
        {
            private readonly ApplicationImpl app;
            public WorkbooksImpl(ApplicationImpl app) { this.app = app; }
            public IWorkbook this[int index] => app.books[index];
            public IWorkbook Add(string fileName) => Keep(WorkbookImpl.Load(fileName));
            public IWorkbook Add() { var book = new WorkbookImpl(); book.Worksheets.Create("Sheet1"); return Keep(book); }
            private IWorkbook Keep(WorkbookImpl book) { app.books.Add(book); return book; }
        }
    }

    public class WorkbookImpl : IWorkbook
    {
        private readonly WorksheetsImpl sheets;

        public WorkbookImpl() { sheets = new WorksheetsImpl(this); }

        public IWorksheets Worksheets => sheets;
        /// <summary>
        /// ActiveSheet is always the first sheet in this stub, while XlsIO's ActiveSheet follows
        /// the sheet last made active with IWorksheet.Activate.
        /// </summary>
        public IWorksheet ActiveSheet => sheets.Count > 0 ? sheets[0] : null;
        public CalculationOptions CalculationOptions { get; } = new CalculationOptions();

        public static WorkbookImpl Load(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
                return Load(stream, Path.GetExtension(fileName), Path.GetFileNameWithoutExtension(fileName));
        }

        public static WorkbookImpl Load(Stream stream, string extension, string csvSheetName)
        {
            var book = new WorkbookImpl();
            if (".csv".Equals(extension, StringComparison.OrdinalIgnoreCase))
                FileIO.ReadCsv(stream, (WorksheetImpl)book.Worksheets.Create(csvSheetName));
            else
                FileIO.ReadXlsx(stream, book);
            return book;
        }

        public void SaveAs(string fileName)
        {
            if (".csv".Equals(Path.GetExtension(fileName), StringComparison.OrdinalIgnoreCase))
            {
                using (var stream = File.Create(fileName))
                    FileIO.WriteCsv(stream, (WorksheetImpl)ActiveSheet);
            }
            else
            {
                using (var stream = new MemoryStream())
                {
                    // Written to memory first so that a failure leaves the old file as it was.
                    SaveAs(stream);
                    File.WriteAllBytes(fileName, stream.ToArray());
                }
            }
        }

        public void SaveAs(Stream stream) => FileIO.WriteXlsx(stream, this);

        private class WorksheetsImpl : IWorksheets
        {
            private readonly WorkbookImpl book;
            private readonly List<IWorksheet> list = new List<IWorksheet>();
            public WorksheetsImpl(WorkbookImpl book) { this.book = book; }
            public int Count => list.Count;
            public IWorksheet this[int index] => list[index];
            public IWorksheet this[string name] => list.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

            public IWorksheet Create(string name)
            {
                var sheet = new WorksheetImpl(book, name);
                list.Add(sheet);
                return sheet;
            }

            public IEnumerator<IWorksheet> GetEnumerator() => list.GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}

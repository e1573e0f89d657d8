/*
 * Keeps the column mappings of one named sales-with-inventory-with-batch-by-column template for
 * one company, one SQLite database file per template under the user's roaming application data
 * folder. The two-argument constructor creates
 * PririRaApp\LocalDb\Tally\{companyId}\Template\SalesWithInventoryWithBatchByColumn\{templateName}
 * when it is missing and fixes the connection string used by the add and get methods, so it has to
 * run first for them. Deleting removes that template folder and GetTemplateNames reads the sibling
 * folder names; both rebuild the path from CompanyId and TemplateName. Every database call uses a
 * short-lived connection of its own, and errors are logged and rethrown unchanged.
 */
using BusinessEntity.SalesWithInventoryWithBatchByColumnTemplate;
using LocalDbDataLayer.Interface.SalesWithInventoryWithBatchByColumnTemplate;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.SalesWithInventoryWithBatchByColumnTemplate
{
    /// <summary>
    /// An instance is bound to one company, and to one template when built with a template name.
    /// </summary>
    public class SalesWithInventoryWithBatchByColumnTemplateFieldMappingDl : ISalesWithInventoryWithBatchByColumnTemplateFieldMappingDl
    {
        public Guid CompanyId { get; }
        public string TemplateName { get; }
        /// <summary>
        /// Empty until the two-argument constructor assigns it; the add and get methods open
        /// whatever this holds.
        /// </summary>
        private string localDbConnectionString = String.Empty;
        /// <summary>
        /// The field initializer runs within the constructor, so GetCurrentMethod().DeclaringType
        /// names this class as the logger source.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only CompanyId is set here; no folders are touched and TemplateName stays null, which is
        /// enough for GetTemplateNames.
        /// </summary>
        public SalesWithInventoryWithBatchByColumnTemplateFieldMappingDl(Guid companyId)
        {
            this.CompanyId = companyId;
        }

        public SalesWithInventoryWithBatchByColumnTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // The check comes before any folder work; an empty name would be dropped by
            // Path.Combine and put the database straight into the shared
            // SalesWithInventoryWithBatchByColumn folder, among the template folders.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                string message = $"TemplateName is null, empty or whitespace.";
                this._logger.Error(message);
                throw new Exception(message);
            }

            this.CompanyId = companyId;
            this.TemplateName = templateName;

            string localappdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // The chain is built one level at a time. CreateDirectory on an existing folder is a
            // no-op, so building an instance for an existing template leaves its database as it
            // is.
            if (!Directory.Exists(Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally"));
            }

            // The company GUID in its default hyphenated text form becomes the folder name,
            // keeping companies apart.
            string path = Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            string templatepath = Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template");
            if (!Directory.Exists(templatepath))
            {
                Directory.CreateDirectory(templatepath);
            }

            string gstr1templatepath = Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesWithInventoryWithBatchByColumn");
            if (!Directory.Exists(gstr1templatepath))
            {
                Directory.CreateDirectory(gstr1templatepath);
            }

            // The template name is the last folder, so each name maps to its own database file and
            // reusing a name reopens that file.
            string gstr1templatefoldername = Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesWithInventoryWithBatchByColumn", templateName);
            if (!Directory.Exists(gstr1templatefoldername))
            {
                Directory.CreateDirectory(gstr1templatefoldername);
            }

            string dbpath = Path.Combine(gstr1templatefoldername, "SalesWithInventoryWithBatchByColumnTemplateFieldMapping.db");

            // Quoting keeps a path with spaces as a single Data Source value. Pooling=false closes
            // the file when a connection is disposed, which leaves the folder free for the delete
            // method; FailIfMissing=false creates the database file on first Open.
            localDbConnectionString = @"Data Source=""" + dbpath + @"""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }

        /// <summary>
        /// Adds one row for each mapping with the caller's user name and the current local time,
        /// never replacing existing rows, so repeated calls pile up duplicates. There is no
        /// transaction: a failing insert stops the loop, but the rows already inserted in that call
        /// stay.
        /// </summary>
        public void AddSalesWithInventoryWithBatchByColumnTemplateFieldMapping(List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping> SalesWithInventoryWithBatchByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // The table is created on demand so that the first add on a brand-new file
                        // succeeds; if it exists, this statement does nothing.
                        sqliteCommand.CommandText = "CREATE TABLE IF NOT EXISTS SalesWithInventoryWithBatchByColumnTemplateFieldMapping(PririRaColumnName TEXT, SalesWithInventoryWithBatchByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        // With a null list only the table creation happens; an empty list gives
                        // the same result.
                        if (SalesWithInventoryWithBatchByColumnTemplateFieldMappings != null)
                        {
                            foreach (var SalesWithInventoryWithBatchByColumnTemplateFieldMapping in SalesWithInventoryWithBatchByColumnTemplateFieldMappings)
                            {
                                // The command is reused for every row. Each pass clears the
                                // parameters and adds them with the same names again.
                                sqliteCommand.CommandText = "INSERT INTO SalesWithInventoryWithBatchByColumnTemplateFieldMapping(PririRaColumnName, SalesWithInventoryWithBatchByColumnTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @SalesWithInventoryWithBatchByColumnTemplateColumnName, @CreatedBy, @CreatedDate)";
                                sqliteCommand.Parameters.Clear();

                                var paramPririRaColumnName = sqliteCommand.CreateParameter();
                                paramPririRaColumnName.ParameterName = "@PririRaColumnName";
                                paramPririRaColumnName.Value = SalesWithInventoryWithBatchByColumnTemplateFieldMapping.PririRaColumnName;
                                sqliteCommand.Parameters.Add(paramPririRaColumnName);

                                var paramSalesWithInventoryWithBatchByColumnTemplateColumnName = sqliteCommand.CreateParameter();
                                paramSalesWithInventoryWithBatchByColumnTemplateColumnName.ParameterName = "@SalesWithInventoryWithBatchByColumnTemplateColumnName";
                                paramSalesWithInventoryWithBatchByColumnTemplateColumnName.Value = SalesWithInventoryWithBatchByColumnTemplateFieldMapping.SalesWithInventoryWithBatchByColumnTemplateColumnName;
                                sqliteCommand.Parameters.Add(paramSalesWithInventoryWithBatchByColumnTemplateColumnName);

                                var paramCreatedBy = sqliteCommand.CreateParameter();
                                paramCreatedBy.ParameterName = "@CreatedBy";
                                // The same userName is written to every row of this call and may
                                // be null, which is stored as NULL.
                                paramCreatedBy.Value = userName;
                                sqliteCommand.Parameters.Add(paramCreatedBy);

                                var paramCreatedDate = sqliteCommand.CreateParameter();
                                paramCreatedDate.ParameterName = "@CreatedDate";
                                // The local clock is read once per row, so rows from one call can
                                // carry slightly different times.
                                paramCreatedDate.Value = System.DateTime.Now;
                                sqliteCommand.Parameters.Add(paramCreatedDate);

                                sqliteCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while adding SalesWithInventoryWithBatch By Column By Batch Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // throw; keeps the original exception and stack trace for the caller after the
                // error is logged.
                throw;
            }
        }

        /// <summary>
        /// Deletes the template folder recursively, taking the database file with it; afterwards
        /// GetTemplateNames no longer reports the template. If the folder does not exist, nothing
        /// happens. Folders are made only in the constructor, so this instance does not bring them
        /// back.
        /// </summary>
        public void DeleteSalesWithInventoryWithBatchByColumnTemplateFieldMappings()
        {
            try
            {
                string localappdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string gstr1templatefoldername = Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "SalesWithInventoryWithBatchByColumn", TemplateName);

                if (Directory.Exists(gstr1templatefoldername))
                {
                    // Passing true is needed because the folder is not empty; it holds at least
                    // the database file once anything was added or read.
                    Directory.Delete(gstr1templatefoldername, true);
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while deleting SalesWithInventoryWithBatch ByColumn By Batch template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every mapping row stored for this template. Without ORDER BY, the row order is
        /// SQLite's own and need not match insertion order.
        /// </summary>
        public List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping> GetSalesWithInventoryWithBatchByColumnTemplateFieldMappings()
        {
            try
            {
                var result = new List<SalesWithInventoryWithBatchByColumnTemplateFieldMapping>();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // A template whose file or table does not exist yet yields an empty list
                        // instead of a SQL error, because the table is created first.
                        sqliteCommand.CommandText = "CREATE TABLE IF NOT EXISTS SalesWithInventoryWithBatchByColumnTemplateFieldMapping(PririRaColumnName TEXT, SalesWithInventoryWithBatchByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        sqliteCommand.CommandText = "SELECT PririRaColumnName, SalesWithInventoryWithBatchByColumnTemplateColumnName, CreatedBy, CreatedDate FROM SalesWithInventoryWithBatchByColumnTemplateFieldMapping";
                        using (var reader = sqliteCommand.ExecuteReader())
                        {
                            // No rows means the loop never runs and the empty list is returned,
                            // not null.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var SalesWithInventoryWithBatchByColumnProperty = new SalesWithInventoryWithBatchByColumnTemplateFieldMapping();
                                    // A NULL in a text column, such as a null user name stored by the
                                    // add method, is read as null.
                                    SalesWithInventoryWithBatchByColumnProperty.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    SalesWithInventoryWithBatchByColumnProperty.SalesWithInventoryWithBatchByColumnTemplateColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    SalesWithInventoryWithBatchByColumnProperty.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // CreatedDate comes back as text and is parsed. When parsing
                                    // fails, dt keeps DateTime.MinValue and that value is assigned
                                    // without any error.
                                    DateTime.TryParse(reader.GetString(3), out DateTime dt);
                                    SalesWithInventoryWithBatchByColumnProperty.CreatedDate = dt;
                                    result.Add(SalesWithInventoryWithBatchByColumnProperty);
                                }
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting by column SalesWithInventoryWithBatch ByColumn By Batch Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the names of the direct subfolders of this company's
        /// SalesWithInventoryWithBatchByColumn folder. Any subfolder counts, with or without a
        /// database file inside. Only CompanyId is used, so the one-argument constructor is enough.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> TemplateName = new List<string>();

                string localappdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string gstr1Path = Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "SalesWithInventoryWithBatchByColumn");
                if (Directory.Exists(gstr1Path))
                {
                    // Full paths come back here; DirectoryInfo.Name trims each to its last
                    // segment, e.g. ...\SalesWithInventoryWithBatchByColumn\Daily yields Daily, in
                    // file system order.
                    string[] gstr1Directores = Directory.GetDirectories(gstr1Path);

                    foreach (string gstr1Directory in gstr1Directores)
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(gstr1Directory);
                        TemplateName.Add(dirInfo.Name);
                    }

                    return TemplateName;
                }
                else
                {
                    // When the company has no folder of this kind yet, the result is an empty
                    // list, not an exception.
                    return new List<string>();
                }
            }
            catch (Exception ex)
            {
                // Listing errors such as a denied read are logged here and then reach the caller
                // unchanged.
                this._logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

/*
 * Stores and reads the column mappings of one named sales-with-inventory template of one company,
 * each template in its own SQLite file under the user's roaming application data folder. The
 * two-argument constructor builds the folder chain
 * PririRaApp\LocalDb\Tally\{companyId}\Template\SalesWithInventory\{templateName} and sets the
 * connection string that the add and get methods open, so it must run before either of them. The
 * delete method removes that template folder, and GetTemplateNames lists the template folders
 * beside it; both rebuild the path from CompanyId and TemplateName rather than using the
 * connection string. Each database call opens and disposes its own connection, and each method
 * logs a failure and rethrows it.
 */
using BusinessEntity.SalesWithInventoryTemplate;
using LocalDbDataLayer.Interface.SalesWithInventoryTemplate;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.SalesWithInventoryTemplate
{
    /// <summary>
    /// One instance serves one company; the members that touch a single template also need the
    /// template name passed to the second constructor.
    /// </summary>
    public class SalesWithInventoryTemplateFieldMappingDl : ISalesWithInventoryTemplateFieldMappingDl
    {
        public Guid CompanyId { get; }
        public string TemplateName { get; }
        /// <summary>
        /// Stays empty unless the two-argument constructor ran; the add and get methods open
        /// whatever this holds.
        /// </summary>
        private string localDbConnectionString = String.Empty;
        /// <summary>
        /// GetCurrentMethod in a field initializer runs inside the constructor, so DeclaringType is
        /// this class and the log entries are grouped under its name.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Sets only CompanyId: no folder is created and TemplateName stays null, which is all that
        /// GetTemplateNames needs.
        /// </summary>
        public SalesWithInventoryTemplateFieldMappingDl(Guid companyId)
        {
            this.CompanyId = companyId;
        }

        public SalesWithInventoryTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // A blank name is rejected before any folder is made; with an empty name Path.Combine
            // would drop that segment, and the database would sit in the shared SalesWithInventory
            // folder beside the template folders.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                string message = $"TemplateName is null, empty or whitespace.";
                this._logger.Error(message);
                throw new Exception(message);
            }

            this.CompanyId = companyId;
            this.TemplateName = templateName;

            string localappdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // Each level is created in turn. Directory.CreateDirectory does nothing for a folder
            // that already exists, so constructing again for an existing template keeps its data.
            if (!Directory.Exists(Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally"));
            }

            // Guid.ToString() gives the hyphenated form (xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx), so
            // each company gets its own folder.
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

            string gstr1templatepath = Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesWithInventory");
            if (!Directory.Exists(gstr1templatepath))
            {
                Directory.CreateDirectory(gstr1templatepath);
            }

            // Different template names get separate folders and so separate database files; the
            // same name reopens the existing file.
            string gstr1templatefoldername = Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesWithInventory", templateName);
            if (!Directory.Exists(gstr1templatefoldername))
            {
                Directory.CreateDirectory(gstr1templatefoldername);
            }

            string dbpath = Path.Combine(gstr1templatefoldername, "SalesWithInventoryTemplateFieldMapping.db");

            // The path is quoted so that spaces in it stay part of one value. With Pooling=false,
            // disposing a connection closes the file, so the delete method can remove the folder
            // afterwards. FailIfMissing=false lets the first Open create the database file.
            localDbConnectionString = @"Data Source=""" + dbpath + @"""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }

        /// <summary>
        /// Appends one row per mapping, stamped with the given user name and the current local
        /// time. Existing rows are kept, so adding the same mapping twice stores it twice. Rows are
        /// inserted one at a time without a transaction, so if one insert fails, the rows before it
        /// in that call stay stored.
        /// </summary>
        public void AddSalesWithInventoryTemplateFieldMapping(List<SalesWithInventoryTemplateFieldMapping> SalesWithInventoryTemplateFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // Creating the table here lets the first add on a new, empty database file
                        // succeed; on later calls it changes nothing.
                        sqliteCommand.CommandText = "CREATE TABLE IF NOT EXISTS SalesWithInventoryTemplateFieldMapping(PririRaColumnName TEXT, SalesWithInventoryTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        // A null or empty list still creates the table but inserts no rows.
                        if (SalesWithInventoryTemplateFieldMappings != null)
                        {
                            foreach (var SalesWithInventoryTemplateFieldMapping in SalesWithInventoryTemplateFieldMappings)
                            {
                                // Parameters are cleared and added again on every pass of the same
                                // command, so the collection holds four names per row.
                                sqliteCommand.CommandText = "INSERT INTO SalesWithInventoryTemplateFieldMapping(PririRaColumnName, SalesWithInventoryTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @SalesWithInventoryTemplateColumnName, @CreatedBy, @CreatedDate)";
                                sqliteCommand.Parameters.Clear();

                                var paramPririRaColumnName = sqliteCommand.CreateParameter();
                                paramPririRaColumnName.ParameterName = "@PririRaColumnName";
                                paramPririRaColumnName.Value = SalesWithInventoryTemplateFieldMapping.PririRaColumnName;
                                sqliteCommand.Parameters.Add(paramPririRaColumnName);

                                var paramSalesWithInventoryTemplateColumnName = sqliteCommand.CreateParameter();
                                paramSalesWithInventoryTemplateColumnName.ParameterName = "@SalesWithInventoryTemplateColumnName";
                                paramSalesWithInventoryTemplateColumnName.Value = SalesWithInventoryTemplateFieldMapping.SalesWithInventoryTemplateColumnName;
                                sqliteCommand.Parameters.Add(paramSalesWithInventoryTemplateColumnName);

                                var paramCreatedBy = sqliteCommand.CreateParameter();
                                paramCreatedBy.ParameterName = "@CreatedBy";
                                paramCreatedBy.Value = userName;
                                sqliteCommand.Parameters.Add(paramCreatedBy);

                                var paramCreatedDate = sqliteCommand.CreateParameter();
                                paramCreatedDate.ParameterName = "@CreatedDate";
                                // DateTime.Now is local time and is read separately for each row,
                                // so rows of one call can differ slightly.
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
                this._logger.Error("Exception while adding SalesWithInventory Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // throw; rethrows the same exception with its stack trace after logging, so
                // callers still see the failure.
                throw;
            }
        }

        /// <summary>
        /// Removes the whole template folder, database file included, so the template no longer
        /// appears in GetTemplateNames. A folder that is already gone is not an error. Only the
        /// constructor creates folders, so this instance will not recreate it.
        /// </summary>
        public void DeleteSalesWithInventoryTemplateFieldMappings()
        {
            try
            {
                string localappdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string gstr1templatefoldername = Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "SalesWithInventory", TemplateName);

                if (Directory.Exists(gstr1templatefoldername))
                {
                    // The recursive flag lets the folder go even though it still holds the
                    // database file.
                    Directory.Delete(gstr1templatefoldername, true);
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while deleting SalesWithInventory template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads every stored mapping row of this template. No ORDER BY is given, so the order is
        /// whatever SQLite returns, not necessarily the order of insertion.
        /// </summary>
        public List<SalesWithInventoryTemplateFieldMapping> GetSalesWithInventoryTemplateFieldMappings()
        {
            try
            {
                var result = new List<SalesWithInventoryTemplateFieldMapping>();

                using (SQLiteConnection sqliteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sqliteConnection.Open();
                    using (var sqliteCommand = sqliteConnection.CreateCommand())
                    {
                        // Creating the table when it is missing makes a new template return an
                        // empty list instead of failing on the SELECT.
                        sqliteCommand.CommandText = "CREATE TABLE IF NOT EXISTS SalesWithInventoryTemplateFieldMapping(PririRaColumnName TEXT, SalesWithInventoryTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqliteCommand.ExecuteNonQuery();

                        sqliteCommand.CommandText = "SELECT PririRaColumnName, SalesWithInventoryTemplateColumnName, CreatedBy, CreatedDate FROM SalesWithInventoryTemplateFieldMapping";
                        using (var reader = sqliteCommand.ExecuteReader())
                        {
                            // With no rows the loop is skipped and the method returns an empty
                            // list, never null.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var SalesWithInventoryProperty = new SalesWithInventoryTemplateFieldMapping();
                                    SalesWithInventoryProperty.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    SalesWithInventoryProperty.SalesWithInventoryTemplateColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    // A NULL user name, which the add method can store, is read as
                                    // null.
                                    SalesWithInventoryProperty.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // The date is read back as text and parsed. If parsing fails,
                                    // TryParse leaves dt at DateTime.MinValue, and that value is
                                    // stored instead of an error being raised.
                                    DateTime.TryParse(reader.GetString(3), out DateTime dt);
                                    SalesWithInventoryProperty.CreatedDate = dt;
                                    result.Add(SalesWithInventoryProperty);
                                }
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting SalesWithInventory Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Lists the names of the direct subfolders of this company's SalesWithInventory folder.
        /// Every such folder counts as a template, whether or not it holds a database file. It
        /// needs only CompanyId, so it works after the one-argument constructor.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> TemplateName = new List<string>();

                string localappdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string gstr1Path = Path.Combine(localappdatapath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "SalesWithInventory");
                if (Directory.Exists(gstr1Path))
                {
                    // GetDirectories returns full paths, and DirectoryInfo.Name keeps only the
                    // last segment, e.g. ...\SalesWithInventory\Monthly gives Monthly. The order
                    // is whatever the file system returns.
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
                    // A company with no template folder yet gets an empty list rather than an
                    // exception.
                    return new List<string>();
                }
            }
            catch (Exception ex)
            {
                // A failure while listing, for example a denied folder read, is logged and then
                // passed to the caller.
                this._logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

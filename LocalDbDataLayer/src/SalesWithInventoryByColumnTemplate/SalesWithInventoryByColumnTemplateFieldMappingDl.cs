/*
 * Keeps the column mappings of one named sales-with-inventory-by-column template for one company
 * in a SQLite file that belongs to that template alone. Building an instance with a template name
 * validates the name, makes sure every folder down to the template's own folder exists and fixes
 * the connection string. Add and Get use that connection string, opening and disposing a
 * connection per call and creating the table on the fly. An instance built from the company alone
 * can still list templates, because GetTemplateNames reads only folder names. Delete drops the
 * template folder and its file together.
 */
using BusinessEntity;
using BusinessEntity.SalesWithInventoryByColumnTemplate;
using LocalDbDataLayer.Interface.SalesWithInventoryByColumnTemplate;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.SalesWithInventoryByColumnTemplate
{
    /// <summary>
    /// One instance stands for one template of one company. The template's data lives in its own
    /// SQLite file under
    /// AppData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\Template\SalesWithInventoryByColumn\&lt;templateName&gt;.
    /// </summary>
    public class SalesWithInventoryByColumnTemplateFieldMappingDl : ISalesWithInventoryByColumnTemplateFieldMappingDl
    {
        /// <summary>
        /// Appears in every path as its default hyphenated string, so one company always resolves
        /// to one folder.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Null after the one-argument constructor; otherwise a non-blank string used as the last
        /// folder name before the .db file.
        /// </summary>
        public string TemplateName { get; }
        /// <summary>
        /// The logger is named after this class through reflection on the declaring type, so both
        /// constructors and all methods log under one name.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set only by the two-argument constructor; with the one-argument constructor it remains
        /// empty, so that constructor is not meant for Add or Get.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Sets CompanyId alone, enough for GetTemplateNames. TemplateName stays null and nothing
        /// is created on disk, so a Delete through this instance fails in Path.Combine, which
        /// throws on a null part.
        /// </summary>
        public SalesWithInventoryByColumnTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public SalesWithInventoryByColumnTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // A blank name would collapse the template folder into its parent, so it is refused up
            // front; the message is logged and thrown as a plain Exception.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                var message = "TemplateName is null, empty or whitespace.";
                _logger.Error(message);
                throw new Exception(message);
            }

            CompanyId = companyId;
            TemplateName = templateName;

            // Walks down from the app-data root, creating each missing level, so the folder that
            // will hold the .db file exists; SQLite makes a missing file on open but not its
            // directories.
            string applicationDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally"));
            }

            string localDbCompanyDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(localDbCompanyDirectoryFullName))
            {
                Directory.CreateDirectory(localDbCompanyDirectoryFullName);
            }

            string templateRootDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template");
            if (!Directory.Exists(templateRootDirectoryFullName))
            {
                Directory.CreateDirectory(templateRootDirectoryFullName);
            }

            string fileDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesWithInventoryByColumn");
            if (!Directory.Exists(fileDirectoryFullName))
            {
                Directory.CreateDirectory(fileDirectoryFullName);
            }

            string specificTemplateRootDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesWithInventoryByColumn", templateName);
            if (!Directory.Exists(specificTemplateRootDirectoryFullName))
            {
                Directory.CreateDirectory(specificTemplateRootDirectoryFullName);
            }

            // FailIfMissing=false allows the first open to create the database file. Pooling=false
            // means that disposing a connection closes the file instead of leaving it pooled.
            string filePath = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesWithInventoryByColumn", templateName, "SalesWithInventoryByColumnTemplateFieldMapping.db");
            localDbConnectionString = $@"Data Source=""{filePath}""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }

        /// <summary>
        /// Adds one row per mapping and leaves existing rows in place, so duplicate calls give
        /// duplicate rows. Inserts run without a transaction and commit one by one: a failure on
        /// the fourth of six leaves the first three stored, and the exception is logged and
        /// rethrown. A null entry in the list fails when its properties are read. A null or empty
        /// list just ensures the table exists.
        /// </summary>
        public void AddSalesWithInventoryByColumnTemplateFieldMapping(List<SalesWithInventoryByColumnTemplateFieldMapping> SalesWithInventoryByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                using (var sqlite_conn = new System.Data.SQLite.SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();
                    using (var sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        // Creates the table if needed so inserts into a brand-new file do not
                        // fail.
                        sqlite_cmd.CommandText = "CREATE TABLE IF NOT EXISTS SalesWithInventoryByColumnTemplateFieldMapping(PririRaColumnName TEXT, SalesWithInventoryByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlite_cmd.ExecuteNonQuery();

                        if (SalesWithInventoryByColumnTemplateFieldMappings != null)
                        {
                            foreach (var mapping in SalesWithInventoryByColumnTemplateFieldMappings)
                            {
                                sqlite_cmd.CommandText = "INSERT INTO SalesWithInventoryByColumnTemplateFieldMapping(PririRaColumnName, SalesWithInventoryByColumnTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @SalesWithInventoryByColumnTemplateColumnName, @CreatedBy, @CreatedDate)";
                                // The command is shared across iterations, so clearing first keeps
                                // the parameter set at exactly the four this INSERT names.
                                sqlite_cmd.Parameters.Clear();

                                var pririraColumnNameParameter = sqlite_cmd.CreateParameter();
                                pririraColumnNameParameter.ParameterName = "@PririRaColumnName";
                                pririraColumnNameParameter.Value = mapping.PririRaColumnName;
                                sqlite_cmd.Parameters.Add(pririraColumnNameParameter);

                                var SalesWithInventoryByColumnTemplateColumnNameParameter = sqlite_cmd.CreateParameter();
                                SalesWithInventoryByColumnTemplateColumnNameParameter.ParameterName = "@SalesWithInventoryByColumnTemplateColumnName";
                                SalesWithInventoryByColumnTemplateColumnNameParameter.Value = mapping.SalesWithInventoryByColumnTemplateColumnName;
                                sqlite_cmd.Parameters.Add(SalesWithInventoryByColumnTemplateColumnNameParameter);

                                var createdByParameter = sqlite_cmd.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                // One userName is stamped on all rows of the call; null goes in as
                                // NULL.
                                createdByParameter.Value = userName;
                                sqlite_cmd.Parameters.Add(createdByParameter);

                                var createdDate = sqlite_cmd.CreateParameter();
                                createdDate.ParameterName = "@CreatedDate";
                                // Read separately for each row, in local time.
                                createdDate.Value = DateTime.Now;
                                sqlite_cmd.Parameters.Add(createdDate);

                                sqlite_cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding SalesWithInventory Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes the template folder and everything in it; a missing folder is not an error.
        /// Afterwards this instance's connection string points into a folder that no longer exists,
        /// so reusing the template name needs a newly constructed instance to recreate the folders.
        /// </summary>
        public void DeleteSalesWithInventoryByColumnTemplateFieldMappings()
        {
            try
            {
                string applicationDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string localDbCompanyDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "SalesWithInventoryByColumn", TemplateName);

                if (Directory.Exists(localDbCompanyDirectoryFullName))
                {
                    Directory.Delete(localDbCompanyDirectoryFullName, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting SalesWithInventory ByColumn template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads all rows into a new list. Creating the table first turns a fresh file into an
        /// empty result instead of a missing-table error. Without ORDER BY, the order is SQLite's.
        /// </summary>
        public List<SalesWithInventoryByColumnTemplateFieldMapping> GetSalesWithInventoryByColumnTemplateFieldMappings()
        {
            try
            {
                var salesWithInventoryByColumnTemplateFieldMappings = new List<SalesWithInventoryByColumnTemplateFieldMapping>();

                using (var sqlite_conn = new System.Data.SQLite.SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();
                    using (var sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        sqlite_cmd.CommandText = "CREATE TABLE IF NOT EXISTS SalesWithInventoryByColumnTemplateFieldMapping(PririRaColumnName TEXT, SalesWithInventoryByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlite_cmd.ExecuteNonQuery();

                        sqlite_cmd.CommandText = "SELECT PririRaColumnName, SalesWithInventoryByColumnTemplateColumnName, CreatedBy, CreatedDate FROM SalesWithInventoryByColumnTemplateFieldMapping";

                        using (var sqlite_datareader = sqlite_cmd.ExecuteReader())
                        {
                            if (sqlite_datareader.HasRows)
                            {
                                while (sqlite_datareader.Read())
                                {
                                    var SalesWithInventoryByColumnTemplateFieldMapping = new SalesWithInventoryByColumnTemplateFieldMapping();
                                    // A NULL column, including a null column name or userName stored
                                    // by Add, is read as null.
                                    SalesWithInventoryByColumnTemplateFieldMapping.PririRaColumnName = sqlite_datareader.IsDBNull(0) ? null : sqlite_datareader.GetString(0);
                                    SalesWithInventoryByColumnTemplateFieldMapping.SalesWithInventoryByColumnTemplateColumnName = sqlite_datareader.IsDBNull(1) ? null : sqlite_datareader.GetString(1);
                                    SalesWithInventoryByColumnTemplateFieldMapping.CreatedBy = sqlite_datareader.IsDBNull(2) ? null : sqlite_datareader.GetString(2);
                                    // An unparseable value leaves createdDate as
                                    // DateTime.MinValue, and the mapping is returned anyway.
                                    DateTime.TryParse(sqlite_datareader.GetString(3), out DateTime createdDate);
                                    SalesWithInventoryByColumnTemplateFieldMapping.CreatedDate = createdDate;
                                    salesWithInventoryByColumnTemplateFieldMappings.Add(SalesWithInventoryByColumnTemplateFieldMapping);
                                }
                            }
                        }
                    }
                }

                return salesWithInventoryByColumnTemplateFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting by column SalesWithInventory Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Treats every subfolder of the company's SalesWithInventoryByColumn folder as a template,
        /// whether or not it holds any rows. An absent folder yields an empty list. Only CompanyId
        /// is used, so either constructor will do.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                var templateNames = new List<string>();

                string applicationDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string templateRootDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "SalesWithInventoryByColumn");

                if (Directory.Exists(templateRootDirectoryFullName))
                {
                    var dirs = Directory.GetDirectories(templateRootDirectoryFullName);
                    foreach (var dir in dirs)
                    {
                        // Name returns only the final segment of the path, which is the template's
                        // folder name.
                        var dirInfo = new DirectoryInfo(dir);
                        templateNames.Add(dirInfo.Name);
                    }

                    return templateNames;
                }
                else
                {
                    return new List<string>();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

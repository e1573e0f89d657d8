/*
 * Stores and reads the column mappings of one named sales-by-column template for one company, with
 * each template in its own SQLite file. The two-argument constructor checks the template name,
 * creates the folder chain for it and builds the connection string that Add and Get use. The
 * one-argument constructor sets only the company, which is enough for listing template names. Add
 * and Get each open a fresh connection and first create the mapping table if it is absent, so
 * either can be the first call on a new file. Delete removes the template's whole folder, and
 * GetTemplateNames reads the remaining folder names back as template names.
 */
using BusinessEntity;
using BusinessEntity.SalesByColumnTemplate;
using LocalDbDataLayer.Interface.SalesByColumnTemplate;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.SalesTemplate
{
    /// <summary>
    /// One instance stands for one company's template. The data lives under
    /// AppData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\Template\SalesByColumn\&lt;templateName&gt;,
    /// in one SQLite file.
    /// </summary>
    public class SalesByColumnTemplateFieldMappingDl : ISalesByColumnTemplateFieldMappingDl
    {
        /// <summary>
        /// Used as a folder name in Guid.ToString()'s default hyphenated form, so one Guid always
        /// maps to the same company folder.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Null when the one-argument constructor is used; otherwise non-blank and used unchanged
        /// as the template's folder name.
        /// </summary>
        public string TemplateName { get; }

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Stays empty unless the two-argument constructor ran, so Add and Get expect an instance
        /// built with a template name.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Sets only CompanyId, which is all GetTemplateNames needs. No folders are created and
        /// TemplateName stays null, so Delete's Path.Combine receives a null part and throws.
        /// </summary>
        public SalesByColumnTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public SalesByColumnTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // Blank names are rejected before any folder is made, because the name becomes a
            // directory; the message is logged and thrown as a plain Exception.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                var message = "TemplateName is null, empty or whitespace.";
                _logger.Error(message);
                throw new Exception(message);
            }

            CompanyId = companyId;
            TemplateName = templateName;

            // Each level is checked and created in turn so the final folder exists before the
            // connection string is used; SQLite can create a missing database file but not the
            // folders above it.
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

            string fileDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesByColumn");
            if (!Directory.Exists(fileDirectoryFullName))
            {
                Directory.CreateDirectory(fileDirectoryFullName);
            }

            string specificTemplateRootDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesByColumn", templateName);
            if (!Directory.Exists(specificTemplateRootDirectoryFullName))
            {
                Directory.CreateDirectory(specificTemplateRootDirectoryFullName);
            }

            // FailIfMissing=false lets the first open create the .db file. Pooling=false makes
            // disposing a connection close the file rather than keep it in a pool.
            string filePath = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesByColumn", templateName, "SalesByColumnTemplateFieldMapping.db");
            localDbConnectionString = $@"Data Source=""{filePath}""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }

        /// <summary>
        /// Appends one row per mapping and never replaces existing rows, so saving the same list
        /// twice stores every mapping twice. No transaction is used, so each insert commits on its
        /// own: if row 3 of 5 fails, rows 1 and 2 stay saved, and the exception is logged and
        /// rethrown. A null or empty list only makes sure the table exists.
        /// </summary>
        public void AddSalesByColumnTemplateFieldMapping(List<SalesByColumnTemplateFieldMapping> salesByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                using (var sqlite_conn = new System.Data.SQLite.SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();
                    using (var sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        // Runs first so a new, empty file gets its table before any insert.
                        sqlite_cmd.CommandText = "CREATE TABLE IF NOT EXISTS SalesByColumnTemplateFieldMapping(PririRaColumnName TEXT, SalesByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlite_cmd.ExecuteNonQuery();

                        if (salesByColumnTemplateFieldMappings != null)
                        {
                            foreach (var mapping in salesByColumnTemplateFieldMappings)
                            {
                                sqlite_cmd.CommandText = "INSERT INTO SalesByColumnTemplateFieldMapping(PririRaColumnName, SalesByColumnTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @SalesByColumnTemplateColumnName, @CreatedBy, @CreatedDate)";
                                // The same command object is reused for every row, so the previous
                                // row's parameters are removed before the four new ones are added.
                                sqlite_cmd.Parameters.Clear();

                                var pririraColumnNameParameter = sqlite_cmd.CreateParameter();
                                pririraColumnNameParameter.ParameterName = "@PririRaColumnName";
                                pririraColumnNameParameter.Value = mapping.PririRaColumnName;
                                sqlite_cmd.Parameters.Add(pririraColumnNameParameter);

                                var SalesByColumnTemplateColumnNameParameter = sqlite_cmd.CreateParameter();
                                SalesByColumnTemplateColumnNameParameter.ParameterName = "@SalesByColumnTemplateColumnName";
                                SalesByColumnTemplateColumnNameParameter.Value = mapping.SalesByColumnTemplateColumnName;
                                sqlite_cmd.Parameters.Add(SalesByColumnTemplateColumnNameParameter);

                                var createdByParameter = sqlite_cmd.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                // Every row from one call gets the same userName; a null userName
                                // is stored as NULL.
                                createdByParameter.Value = userName;
                                sqlite_cmd.Parameters.Add(createdByParameter);

                                var createdDate = sqlite_cmd.CreateParameter();
                                createdDate.ParameterName = "@CreatedDate";
                                // Local time, read once per row, so the rows of one call can
                                // differ slightly.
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
                _logger.Error("Exception while adding Sales Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Deletes the template's whole folder recursively, including the .db file; if the folder
        /// is already gone, nothing happens. This instance's connection string still points into
        /// that folder, and only the constructor creates folders, so a new instance is needed to
        /// use the template name again.
        /// </summary>
        public void DeleteSalesByColumnTemplateFieldMappings()
        {
            try
            {
                string applicationDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string localDbCompanyDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "SalesByColumn", TemplateName);

                if (Directory.Exists(localDbCompanyDirectoryFullName))
                {
                    Directory.Delete(localDbCompanyDirectoryFullName, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting sales ByColumn template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every stored row, or an empty list for a new file, because the table is created
        /// if missing instead of letting the SELECT fail. There is no ORDER BY, so row order is
        /// whatever SQLite returns.
        /// </summary>
        public List<SalesByColumnTemplateFieldMapping> GetSalesByColumnTemplateFieldMappings()
        {
            try
            {
                var salesByColumnTemplateFieldMappings = new List<SalesByColumnTemplateFieldMapping>();

                using (var sqlite_conn = new System.Data.SQLite.SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();
                    using (var sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        sqlite_cmd.CommandText = "CREATE TABLE IF NOT EXISTS SalesByColumnTemplateFieldMapping(PririRaColumnName TEXT, SalesByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlite_cmd.ExecuteNonQuery();

                        sqlite_cmd.CommandText = "SELECT PririRaColumnName, SalesByColumnTemplateColumnName, CreatedBy, CreatedDate FROM SalesByColumnTemplateFieldMapping";

                        using (var sqlite_datareader = sqlite_cmd.ExecuteReader())
                        {
                            if (sqlite_datareader.HasRows)
                            {
                                while (sqlite_datareader.Read())
                                {
                                    var salesByColumnTemplateFieldMapping = new SalesByColumnTemplateFieldMapping();
                                    // A NULL column, for example a null userName saved by Add, is
                                    // read as null.
                                    salesByColumnTemplateFieldMapping.PririRaColumnName = sqlite_datareader.IsDBNull(0) ? null : sqlite_datareader.GetString(0);
                                    salesByColumnTemplateFieldMapping.SalesByColumnTemplateColumnName = sqlite_datareader.IsDBNull(1) ? null : sqlite_datareader.GetString(1);
                                    salesByColumnTemplateFieldMapping.CreatedBy = sqlite_datareader.IsDBNull(2) ? null : sqlite_datareader.GetString(2);
                                    // If the stored text does not parse, TryParse sets createdDate
                                    // to DateTime.MinValue and the row is still returned.
                                    DateTime.TryParse(sqlite_datareader.GetString(3), out DateTime createdDate);
                                    salesByColumnTemplateFieldMapping.CreatedDate = createdDate;
                                    salesByColumnTemplateFieldMappings.Add(salesByColumnTemplateFieldMapping);
                                }
                            }
                        }
                    }
                }

                return salesByColumnTemplateFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting by column Sales Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Lists the subfolder names of the company's SalesByColumn folder. Each two-argument
        /// construction makes one such folder, so a template is listed even if nothing was ever
        /// added to it. Needs only CompanyId, and returns an empty list when the folder does not
        /// exist.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                var templateNames = new List<string>();

                string applicationDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string templateRootDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "SalesByColumn");

                if (Directory.Exists(templateRootDirectoryFullName))
                {
                    var dirs = Directory.GetDirectories(templateRootDirectoryFullName);
                    foreach (var dir in dirs)
                    {
                        // DirectoryInfo.Name is the last path segment, which is the folder's own
                        // name and so the template name.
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

/*
 * Stores and reads one company's sales template column mappings, keeping each template in its own
 * SQLite file under the user's application data folder. The two-argument constructor builds the
 * folder chain and the connection string, and the add, get and delete methods all depend on that.
 * The company-only constructor leaves both empty, so such an instance is only good for listing
 * templates. Add and Get each open a fresh connection and create the table if needed, so either
 * can be called first. Delete and GetTemplateNames work only on folders, and a template counts as
 * existing while its folder exists.
 */
using BusinessEntity;
using BusinessEntity.SalesTemplate;
using LocalDbDataLayer.Interface.SalesTemplate;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.SalesTemplate
{
    /// <summary>
    /// One instance stands for one company's template. Its SQLite file sits under
    /// AppData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\Template\Sales\&lt;templateName&gt;.
    /// </summary>
    public class SalesTemplateFieldMappingDl : ISalesTemplateFieldMappingDl
    {
        /// <summary>
        /// Set by both constructors and used again by Delete and GetTemplateNames to rebuild the
        /// company path.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Null when the company-only constructor is used. Only GetTemplateNames works then.
        /// </summary>
        public string TemplateName { get; }

        /// <summary>
        /// The logger is keyed to the declaring type found by reflection, so log lines carry this
        /// class's name.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Stays empty unless the two-argument constructor ran.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Company-only instance for GetTemplateNames. It creates nothing on disk.
        /// </summary>
        public SalesTemplateFieldMappingDl(Guid companyId)
        {
            // TemplateName stays null and the connection string stays empty, so Add, Get and
            // Delete are not usable on this instance.
            CompanyId = companyId;
        }

        /// <summary>
        /// Creates the folder chain and sets the connection string. The database file appears on
        /// the first Open.
        /// </summary>
        public SalesTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // A blank name would put the database in the Sales root that GetTemplateNames lists.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                // The same text is logged and then thrown as a plain Exception, not an
                // ArgumentException.
                var message = "TemplateName is null, empty or whitespace.";
                _logger.Error(message);
                throw new Exception(message);
            }

            // Both properties are set only after validation, so a rejected name never yields an
            // instance.
            CompanyId = companyId;
            TemplateName = templateName;

            // ApplicationData is the current user's roaming folder, so each Windows user has a
            // separate set of templates.
            string applicationDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Levels are created from the outer folder inward, so every parent exists before the
            // template folder is made.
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

            string fileDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "Sales");
            if (!Directory.Exists(fileDirectoryFullName))
            {
                Directory.CreateDirectory(fileDirectoryFullName);
            }

            // This folder alone makes the template appear in listings, even with no rows saved
            // yet.
            string specificTemplateRootDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "Sales", templateName);
            if (!Directory.Exists(specificTemplateRootDirectoryFullName))
            {
                Directory.CreateDirectory(specificTemplateRootDirectoryFullName);
            }

            // The file name is fixed, so each template folder holds exactly one database. For a
            // template named Retail the path ends in
            // Tally\<companyId>\Template\Sales\Retail\SalesTemplateFieldMapping.db, where the Guid
            // is written in its default hyphenated form.
            string filePath = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "Sales", templateName, "SalesTemplateFieldMapping.db");
            // FailIfMissing=false creates the file on Open. Pooling=false releases it on dispose
            // so Delete can remove the folder.
            localDbConnectionString = $@"Data Source=""{filePath}""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }

        /// <summary>
        /// Appends one row per mapping with userName and the local time, keeping existing rows. A
        /// null list only ensures the table exists.
        /// </summary>
        public void AddSalesTemplateFieldMapping(List<SalesTemplateFieldMapping> salesTemplateFieldMappings, string userName)
        {
            try
            {
                // A new connection is opened for each call and disposed at the end of the using
                // block, so the instance keeps no open connection between calls.
                using (var sqlite_conn = new System.Data.SQLite.SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();
                    using (var sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        // This definition must stay identical to the one in
                        // GetSalesTemplateFieldMappings.
                        sqlite_cmd.CommandText = "CREATE TABLE IF NOT EXISTS SalesTemplateFieldMapping(PririRaColumnName TEXT, SalesTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlite_cmd.ExecuteNonQuery();

                        if (salesTemplateFieldMappings != null)
                        {
                            // Each insert commits on its own, so a failure partway keeps the
                            // earlier rows.
                            foreach (var mapping in salesTemplateFieldMappings)
                            {
                                // The text and parameters are reset on every pass. Without
                                // Parameters.Clear the collection would grow by four parameters
                                // per row.
                                sqlite_cmd.CommandText = "INSERT INTO SalesTemplateFieldMapping(PririRaColumnName, SalesTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @SalesTemplateColumnName, @CreatedBy, @CreatedDate)";
                                sqlite_cmd.Parameters.Clear();

                                var pririraColumnNameParameter = sqlite_cmd.CreateParameter();
                                pririraColumnNameParameter.ParameterName = "@PririRaColumnName";
                                // A null entry in the list throws here. The exception is logged
                                // and rethrown, and rows inserted before it remain.
                                pririraColumnNameParameter.Value = mapping.PririRaColumnName;
                                sqlite_cmd.Parameters.Add(pririraColumnNameParameter);

                                var SalesTemplateColumnNameParameter = sqlite_cmd.CreateParameter();
                                SalesTemplateColumnNameParameter.ParameterName = "@SalesTemplateColumnName";
                                SalesTemplateColumnNameParameter.Value = mapping.SalesTemplateColumnName;
                                sqlite_cmd.Parameters.Add(SalesTemplateColumnNameParameter);

                                var createdByParameter = sqlite_cmd.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                createdByParameter.Value = userName;
                                sqlite_cmd.Parameters.Add(createdByParameter);

                                var createdDate = sqlite_cmd.CreateParameter();
                                createdDate.ParameterName = "@CreatedDate";
                                // Each row takes its own DateTime.Now in local time, so rows from
                                // one call can differ slightly.
                                createdDate.Value = DateTime.Now;
                                sqlite_cmd.Parameters.Add(createdDate);

                                // The affected-row count is ignored. A failed insert surfaces only
                                // as an exception.
                                sqlite_cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging then using a bare throw keeps the original exception and its stack trace
                // for the caller.
                _logger.Error("Exception while adding Sales Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recursively removes the template folder and its file. A missing folder is not an error.
        /// </summary>
        public void DeleteSalesTemplateFieldMappings()
        {
            try
            {
                string applicationDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // This path is the template folder itself, not the company folder. When
                // TemplateName is null, Path.Combine throws ArgumentNullException, which the catch
                // block logs and rethrows.
                string localDbCompanyDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "Sales", TemplateName);

                if (Directory.Exists(localDbCompanyDirectoryFullName))
                {
                    // The recursive flag also removes the database file and anything else inside.
                    // If the file is still held open, Directory.Delete can throw, and that
                    // exception is logged and rethrown.
                    Directory.Delete(localDbCompanyDirectoryFullName, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting sales template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns all rows, or an empty list. Calling it creates the file and table if absent.
        /// </summary>
        public List<SalesTemplateFieldMapping> GetSalesTemplateFieldMappings()
        {
            try
            {
                var salesTemplateFieldMappings = new List<SalesTemplateFieldMapping>();

                using (var sqlite_conn = new System.Data.SQLite.SQLiteConnection(localDbConnectionString))
                {
                    sqlite_conn.Open();
                    using (var sqlite_cmd = sqlite_conn.CreateCommand())
                    {
                        // Get also creates the table, so a freshly made template returns an empty
                        // list instead of failing on a missing table.
                        sqlite_cmd.CommandText = "CREATE TABLE IF NOT EXISTS SalesTemplateFieldMapping(PririRaColumnName TEXT, SalesTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqlite_cmd.ExecuteNonQuery();

                        sqlite_cmd.CommandText = "SELECT PririRaColumnName, SalesTemplateColumnName, CreatedBy, CreatedDate FROM SalesTemplateFieldMapping";

                        // The reader is disposed before the command and the connection, in the
                        // reverse order of their using blocks.
                        using (var sqlite_datareader = sqlite_cmd.ExecuteReader())
                        {
                            // With no rows the loop is skipped and the empty list created above is
                            // returned.
                            if (sqlite_datareader.HasRows)
                            {
                                while (sqlite_datareader.Read())
                                {
                                    var salesTemplateFieldMapping = new SalesTemplateFieldMapping();
                                    // A NULL text column is read as null.
                                    salesTemplateFieldMapping.PririRaColumnName = sqlite_datareader.IsDBNull(0) ? null : sqlite_datareader.GetString(0);
                                    salesTemplateFieldMapping.SalesTemplateColumnName = sqlite_datareader.IsDBNull(1) ? null : sqlite_datareader.GetString(1);
                                    salesTemplateFieldMapping.CreatedBy = sqlite_datareader.IsDBNull(2) ? null : sqlite_datareader.GetString(2);
                                    // Unparseable text leaves CreatedDate at DateTime.MinValue.
                                    DateTime.TryParse(sqlite_datareader.GetString(3), out DateTime createdDate);
                                    salesTemplateFieldMapping.CreatedDate = createdDate;
                                    salesTemplateFieldMappings.Add(salesTemplateFieldMapping);
                                }
                            }
                        }
                    }
                }

                // Rows come back in the order SQLite returns them, since the query has no ORDER
                // BY.
                return salesTemplateFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Sales Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the subfolder names of the company's Sales root, or an empty list when the root
        /// is missing.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                var templateNames = new List<string>();

                string applicationDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // The path is built from CompanyId alone, so this works on instances made by
                // either constructor.
                string templateRootDirectoryFullName = Path.Combine(applicationDataDirectory, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "Sales");

                if (Directory.Exists(templateRootDirectoryFullName))
                {
                    // GetDirectories returns full paths, and DirectoryInfo.Name keeps only the
                    // last segment, for example Retail. The list is not sorted here.
                    var dirs = Directory.GetDirectories(templateRootDirectoryFullName);
                    foreach (var dir in dirs)
                    {
                        var dirInfo = new DirectoryInfo(dir);
                        templateNames.Add(dirInfo.Name);
                    }

                    return templateNames;
                }
                else
                {
                    // A missing root gives the same empty result as a root with no subfolders.
                    return new List<string>();
                }
            }
            catch (Exception ex)
            {
                // Errors such as denied folder access are logged and rethrown, not turned into an
                // empty list.
                _logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

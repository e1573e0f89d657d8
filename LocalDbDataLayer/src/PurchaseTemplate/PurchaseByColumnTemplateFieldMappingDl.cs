/*
 * Keeps the column mappings of one purchase by-column template in a SQLite file inside a
 * per-company, per-template folder under the user's ApplicationData, and lists the templates saved
 * for a company. The two-argument constructor checks the name, creates the folder chain and builds
 * the connection string that the add and get methods open. Add and get both create the table if it
 * is missing, so either can run first on a new file. Delete removes the whole template folder, and
 * GetTemplateNames reads the folder names back, so a folder is what makes a template exist.
 */
using BusinessEntity.PurchaseByColumnTemplate;
using LocalDbDataLayer.Interface.PurchaseByColumnTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.PurchaseTemplate
{
    /// <summary>
    /// Each instance is bound to one company and, when built with a name, to one template folder;
    /// every method opens and disposes its own connection, so no connection outlives a call.
    /// </summary>
    public class PurchaseByColumnTemplateFieldMappingDl : IPurchaseByColumnTemplateFieldMappingDl
    {
        /// <summary>
        /// Goes into every path built here as the company folder name, through Guid.ToString().
        /// </summary>
        public Guid CompanyId { get; }

        /// <summary>
        /// Null when the one-argument constructor is used; otherwise it becomes a folder name, so
        /// it must be valid as one.
        /// </summary>
        public string TemplateName { get; }

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Stays empty unless the two-argument constructor runs, so Add and Get need an instance
        /// built with a template name.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Sets only CompanyId, which is all GetTemplateNames reads; TemplateName and the
        /// connection string stay unset.
        /// </summary>
        public PurchaseByColumnTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public PurchaseByColumnTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // A blank name would make the template folder the PurchaseByColumn folder itself, so
            // it is refused and logged before any folder is created.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                string errorMessage = "TemplateName is null, empty or whitespace.";
                _logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            CompanyId = companyId;
            TemplateName = templateName;

            // Each level of the folder chain is checked and created in turn, so the .db file
            // always has an existing folder to be created in.
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally"));
            }

            string companyFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }

            string templateFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template");
            if (!Directory.Exists(templateFolderPath))
            {
                Directory.CreateDirectory(templateFolderPath);
            }

            string byColumnTemplateFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "PurchaseByColumn");
            if (!Directory.Exists(byColumnTemplateFolderPath))
            {
                Directory.CreateDirectory(byColumnTemplateFolderPath);
            }

            // The template name is the last path segment; for "Default" the database ends up at
            // ...\Tally\<companyId>\Template\PurchaseByColumn\Default\PurchaseByColumnTemplateFieldMapping.db.
            string templateFieldMappingFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "PurchaseByColumn", templateName);
            if (!Directory.Exists(templateFieldMappingFolderPath))
            {
                Directory.CreateDirectory(templateFieldMappingFolderPath);
            }

            string tallyLocalDataBasePath = Path.Combine(templateFieldMappingFolderPath, "PurchaseByColumnTemplateFieldMapping.db");

            // The path is quoted so it is read as one value, FailIfMissing=false lets the first
            // Open create the .db file, and Pooling=false means disposing a connection closes the
            // file.
            localDbConnectionString = string.Format("Data Source=\"" + tallyLocalDataBasePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends rows and never replaces existing ones, so saving the same list twice stores each
        /// mapping twice; Delete is the way to clear a template.
        /// </summary>
        public void AddPurchaseByColumnTemplateFieldMapping(List<PurchaseByColumnTemplateFieldMapping> purchaseByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Creating the table here means a first save on a new file works without
                        // any setup call.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS PurchaseByColumnTemplateFieldMapping(PririRaColumnName TEXT, PurchaseByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // With a null or empty list the table is still created and no rows are
                        // added.
                        if(purchaseByColumnTemplateFieldMappings != null)
                        {
                            foreach(PurchaseByColumnTemplateFieldMapping purchaseByColumnTemplateFieldMapping in purchaseByColumnTemplateFieldMappings)
                            {
                                // The command is reused across rows, and Parameters is cleared before
                                // each iteration adds its set of parameters.
                                cmd.CommandText = @"INSERT INTO PurchaseByColumnTemplateFieldMapping(PririRaColumnName, PurchaseByColumnTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @PurchaseByColumnTemplateColumnName, @CreatedBy, @CreatedDate)";
                                cmd.Parameters.Clear();

                                SQLiteParameter PririRaColumnNameParameter = cmd.CreateParameter();
                                PririRaColumnNameParameter.ParameterName = "@PririRaColumnName";
                                PririRaColumnNameParameter.Value = purchaseByColumnTemplateFieldMapping.PririRaColumnName;
                                cmd.Parameters.Add(PririRaColumnNameParameter);

                                SQLiteParameter purchaseByColumnTemplateColumnNameParameter = cmd.CreateParameter();
                                purchaseByColumnTemplateColumnNameParameter.ParameterName = "@PurchaseByColumnTemplateColumnName";
                                purchaseByColumnTemplateColumnNameParameter.Value = purchaseByColumnTemplateFieldMapping.PurchaseByColumnTemplateColumnName;
                                cmd.Parameters.Add(purchaseByColumnTemplateColumnNameParameter);

                                SQLiteParameter createdByParameter = cmd.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                createdByParameter.Value = userName;
                                cmd.Parameters.Add(createdByParameter);

                                SQLiteParameter createdDateParameter = cmd.CreateParameter();
                                createdDateParameter.ParameterName = "@CreatedDate";
                                // Taken per row in local time, so rows from one call can differ
                                // slightly in CreatedDate.
                                createdDateParameter.Value = DateTime.Now;
                                cmd.Parameters.Add(createdDateParameter);

                                // There is no transaction, so each insert is stored on its own; if
                                // one row fails, the rows before it stay in the file.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs with details and rethrows with "throw;", keeping the original stack trace
                // for the caller.
                _logger.Error("Exception while adding Purchase Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes the template folder together with the .db file in it; a folder that does not
        /// exist is not an error.
        /// </summary>
        public void DeletePurchaseByColumnTemplateFieldMappings()
        {
            try
            {
                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string templateFieldMappingFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "PurchaseByColumn", TemplateName);
                if (Directory.Exists(templateFieldMappingFolderPath))
                {
                    // Recursive, so anything else inside the template folder is removed too; a new
                    // two-argument instance recreates the folder.
                    Directory.Delete(templateFieldMappingFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting purchase ByColumn template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns all rows in the order SQLite hands them back; a new or empty file gives an empty
        /// list, not null.
        /// </summary>
        public List<PurchaseByColumnTemplateFieldMapping> GetPurchaseByColumnTemplateFieldMappings()
        {
            try
            {
                List<PurchaseByColumnTemplateFieldMapping> PurchaseByColumnTemplateFieldMappings = new List<PurchaseByColumnTemplateFieldMapping>();

                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Ensures the SELECT has a table to read, even when Get is called before
                        // any save.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS PurchaseByColumnTemplateFieldMapping(PririRaColumnName TEXT, PurchaseByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = @"SELECT PririRaColumnName, PurchaseByColumnTemplateColumnName, CreatedBy, CreatedDate FROM PurchaseByColumnTemplateFieldMapping";
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    PurchaseByColumnTemplateFieldMapping templateFieldMapping = new PurchaseByColumnTemplateFieldMapping();
                                    // A NULL in a text column is read as null.
                                    templateFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    templateFieldMapping.PurchaseByColumnTemplateColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    templateFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // If the stored text does not parse, TryParse leaves
                                    // createdDate at DateTime.MinValue rather than failing the
                                    // read.
                                    DateTime.TryParse(reader.GetString(3), out DateTime createdDate);
                                    templateFieldMapping.CreatedDate = createdDate;

                                    PurchaseByColumnTemplateFieldMappings.Add(templateFieldMapping);
                                }
                            }
                        }
                    }
                }

                return PurchaseByColumnTemplateFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting by column Purchase Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works from the file system only: each folder under the company's PurchaseByColumn folder
        /// counts as a template, whether or not it holds a .db file.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> templateNames = new List<string>();

                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string companyFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "PurchaseByColumn");
                if (Directory.Exists(companyFolderPath))
                {
                    // Only the last segment is kept, so a folder at ...\PurchaseByColumn\Sales
                    // yields "Sales".
                    foreach (var directory in Directory.GetDirectories(companyFolderPath))
                    {
                        DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                        templateNames.Add(directoryInfo.Name);
                    }

                    return templateNames;
                }
                else
                {
                    // A company with no saved templates, or whose folder was never created, gets
                    // an empty list.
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

/*
 * Stores, for one company and one named template, a list of pairs that map an application column
 * name to a purchase-with-inventory template column name, in a SQLite file inside a folder under
 * the user's roaming application data. The two-argument constructor builds that folder chain and
 * the connection string. Adding and reading both create the table on demand, so either can be the
 * first call against a new file. Deleting removes the whole template folder, so a template is
 * listed by GetTemplateNames exactly while its folder exists. The one-argument constructor sets
 * only CompanyId, which is all GetTemplateNames needs.
 */
using BusinessEntity.PurchaseWithInventoryTemplate;
using LocalDbDataLayer.Interface.PurchaseWithInventoryTemplate;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace LocalDbDataLayer.PurchaseWithInventoryTemplate
{
    /// <summary>
    /// Reads and writes column mappings for one purchase-with-inventory template, stored in its own
    /// SQLite file under
    /// ApplicationData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\Template\PurchaseWithInventory\&lt;templateName&gt;.
    /// </summary>
    public class PurchaseWithInventoryTemplateFieldMappingDl : IPurchaseWithInventoryTemplateFieldMappingDl
    {
        readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Stays empty unless the two-argument constructor runs, and both Add and Get open their
        /// connections with it.
        /// </summary>
        string localDbConnectionString = string.Empty;

        public Guid CompanyId { get; }
        public string TemplateName { get; }
        /// <summary>
        /// Creates no folders and builds no connection string, and TemplateName stays null, so this
        /// instance suits only listing template names.
        /// </summary>
        public PurchaseWithInventoryTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public PurchaseWithInventoryTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // The name becomes a directory name, so a blank one is rejected before any folder is
            // touched.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                var errorMessage = "TemplateName is null, empty or whitespace.";
                _logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            CompanyId = companyId;
            TemplateName = templateName;

            // Each level is checked and created from the root down, so the template folder exists
            // when the constructor returns, even on the first run for a new company.
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally"));
            }

            var companyDbPath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyDbPath))
            {
                Directory.CreateDirectory(companyDbPath);
            }

            var templateFieldMappingDbFolderPath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template");
            if (!Directory.Exists(templateFieldMappingDbFolderPath))
            {
                Directory.CreateDirectory(templateFieldMappingDbFolderPath);
            }

            var purchaseWithInventoryDbFolderPath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "PurchaseWithInventory");
            if (!Directory.Exists(purchaseWithInventoryDbFolderPath))
            {
                Directory.CreateDirectory(purchaseWithInventoryDbFolderPath);
            }

            // The raw template name is the last path segment, so a template named "Standard" lives
            // in ...\Tally\<companyId>\Template\PurchaseWithInventory\Standard.
            var templateNfolderPath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "PurchaseWithInventory", templateName);
            if (!Directory.Exists(templateNfolderPath))
            {
                Directory.CreateDirectory(templateNfolderPath);
            }

            var templateFieldMappingDbFilePath = Path.Combine(templateNfolderPath, "PurchaseWithInventoryTemplateFieldMapping.db");

            // FailIfMissing=false lets SQLite create the file on first open. Pooling=false lets
            // each using block fully release the file, which the recursive folder delete in
            // DeletePurchaseWithInventoryTemplateFieldMappings depends on. Quoting the path keeps
            // folder names with spaces or semicolons intact.
            this.localDbConnectionString = string.Format(@"Data Source=""" + templateFieldMappingDbFilePath + "\""
            + "; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends rows and never replaces them, so saving the same list twice stores each pair
        /// twice. A null list only ensures the table exists. There is no transaction: each insert
        /// commits on its own, so a failure partway through keeps the rows already written and
        /// rethrows.
        /// </summary>
        public void AddPurchaseWithInventoryTemplateFieldMapping(List<PurchaseWithInventoryTemplateFieldMapping> PurchaseWithInventoryTemplateFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(this.localDbConnectionString))
                {
                    connection.Open();

                    using (var cmd = connection.CreateCommand())
                    {
                        // The table has no key or constraints, which is why duplicate pairs are
                        // accepted.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS PurchaseWithInventoryTemplateFieldMapping(PririRaColumnName TEXT, PurchaseWithInventoryTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        if (PurchaseWithInventoryTemplateFieldMappings != null)
                        {
                            foreach (var PurchaseWithInventoryTemplateFieldMapping in PurchaseWithInventoryTemplateFieldMappings)
                            {
                                cmd.CommandText = "INSERT INTO PurchaseWithInventoryTemplateFieldMapping(PririRaColumnName, PurchaseWithInventoryTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @PurchaseWithInventoryTemplateColumnName, @CreatedBy, @CreatedDate)";
                                // One command object is reused for every row, so clearing stops
                                // parameters from earlier rows piling up and leaves each insert
                                // with only its own four values.
                                cmd.Parameters.Clear();

                                var parameterPririRaColumnNameTextSale = cmd.CreateParameter();
                                parameterPririRaColumnNameTextSale.ParameterName = "@PririRaColumnName";
                                parameterPririRaColumnNameTextSale.Value = PurchaseWithInventoryTemplateFieldMapping.PririRaColumnName;
                                cmd.Parameters.Add(parameterPririRaColumnNameTextSale);

                                var parameterPurchaseWithInventoryTemplateColumnName = cmd.CreateParameter();
                                parameterPurchaseWithInventoryTemplateColumnName.ParameterName = "@PurchaseWithInventoryTemplateColumnName";
                                parameterPurchaseWithInventoryTemplateColumnName.Value = PurchaseWithInventoryTemplateFieldMapping.PurchaseWithInventoryTemplateColumnName;
                                cmd.Parameters.Add(parameterPurchaseWithInventoryTemplateColumnName);

                                var parameterCreatedBy = cmd.CreateParameter();
                                parameterCreatedBy.ParameterName = "@CreatedBy";
                                parameterCreatedBy.Value = userName;
                                cmd.Parameters.Add(parameterCreatedBy);

                                var parameterCreatedDate = cmd.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                // Local time is taken per row, so rows written in one call can
                                // carry slightly different timestamps.
                                parameterCreatedDate.Value = DateTime.Now;
                                cmd.Parameters.Add(parameterCreatedDate);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Logs the detail and rethrows with the original stack, so callers still see the
                // failure.
                _logger.Error($"Exception while adding PurchaseWithInventory Template field mapping with gstr1. Exception: {Utility.ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Removes the template folder recursively, database file included, which also drops the
        /// template from GetTemplateNames. A missing folder is a silent no-op. It needs
        /// TemplateName, so it requires the two-argument constructor.
        /// </summary>
        public void DeletePurchaseWithInventoryTemplateFieldMappings()
        {
            try
            {
                string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                var templateNfolderPath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "PurchaseWithInventory", TemplateName);
                if (Directory.Exists(templateNfolderPath))
                {
                    Directory.Delete(templateNfolderPath, true);
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while deleting PurchaseWithInventory template field mapping with gstr1. Exception: {Utility.ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Returns every stored pair, including duplicates, in whatever order SQLite yields them,
        /// since the query has no ORDER BY. A fresh file gets an empty table, so the result is an
        /// empty list.
        /// </summary>
        public List<PurchaseWithInventoryTemplateFieldMapping> GetPurchaseWithInventoryTemplateFieldMappings()
        {
            try
            {
                var PurchaseWithInventoryTemplateFieldMappings = new List<PurchaseWithInventoryTemplateFieldMapping>();
                using (SQLiteConnection connection = new SQLiteConnection(this.localDbConnectionString))
                {
                    connection.Open();

                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS PurchaseWithInventoryTemplateFieldMapping(PririRaColumnName TEXT, PurchaseWithInventoryTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "SELECT PririRaColumnName, PurchaseWithInventoryTemplateColumnName, CreatedBy, CreatedDate FROM PurchaseWithInventoryTemplateFieldMapping";

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            // With no rows, the loop is skipped and the empty list is returned.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var PurchaseWithInventoryTemplateFieldMapping = new PurchaseWithInventoryTemplateFieldMapping();
                                    // A row stored with a null column name or user name is read back
                                    // with null there.
                                    PurchaseWithInventoryTemplateFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    PurchaseWithInventoryTemplateFieldMapping.PurchaseWithInventoryTemplateColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    PurchaseWithInventoryTemplateFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    DateTime createdDateTime;
                                    // CreatedDate is read back as text and parsed. If parsing
                                    // fails, TryParse leaves DateTime.MinValue, so a bad stored
                                    // value turns into that date rather than an error.
                                    DateTime.TryParse(reader.GetString(3), out createdDateTime);
                                    PurchaseWithInventoryTemplateFieldMapping.CreatedDate = createdDateTime;

                                    PurchaseWithInventoryTemplateFieldMappings.Add(PurchaseWithInventoryTemplateFieldMapping);
                                }
                            }
                        }
                    }
                }

                return PurchaseWithInventoryTemplateFieldMappings;
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while getting PurchaseWithInventory Template field mapping with gstr1. Exception: {Utility.ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Treats every immediate subfolder of the company's PurchaseWithInventory folder as a
        /// template, whether or not it holds a database file. If that folder does not exist, it
        /// returns an empty list.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                var tempNames = new List<string>();
                string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                var templateFolderPath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "PurchaseWithInventory");

                if (Directory.Exists(templateFolderPath))
                {
                    // Only direct subfolders are returned, in the order the file system lists
                    // them. Their folder names are the template names exactly as passed to the
                    // constructor.
                    var companyIndependentConnectionConfigurationFilePaths = Directory.GetDirectories(templateFolderPath);

                    foreach (var filePath in companyIndependentConnectionConfigurationFilePaths)
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(filePath);
                        tempNames.Add(dirInfo.Name);
                    }

                    return tempNames;
                }
                else
                {
                    return new List<string>();
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while getting template names. Exception: {Utility.ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }
    }
}

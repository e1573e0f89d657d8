/*
 * Stores and reads column-name mappings for one named template of a company in a SQLite file kept
 * in that template's own folder under the user's roaming application-data directory, and can list
 * or delete those template folders. The two-argument constructor creates the folder chain and
 * builds the connection string, which the add and get methods need. GetTemplateNames needs only
 * CompanyId, and deleting rebuilds the folder path from CompanyId and TemplateName. Both add and
 * get create the table if it is missing, so either can run first on a new file. Each call opens
 * and disposes its own connection with pooling off, so calls share only the connection string and
 * the two properties.
 */
using BusinessEntity.PurchaseWithInventoryWithBatchByColumnTemplate;
using log4net;
using LocalDbDataLayer.Interface.PurchaseWithInventoryWithBatchByColumnTemplate;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.PurchaseWithInventoryWithBatchByColumnTemplate
{
    /// <summary>
    /// Holds no open connection between calls, so one instance can be reused for several adds and
    /// reads in any order.
    /// </summary>
    public class PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl : IPurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl
    {
        /// <summary>
        /// Set by both constructors; it is the company folder name in every path this class
        /// rebuilds.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Left null by the one-argument constructor. With the other constructor it is the last
        /// folder name, so two instances with the same company and template name share one database
        /// file.
        /// </summary>
        public string TemplateName { get; }
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Stays empty unless the two-argument constructor fills it; the add and get methods open
        /// their connections with it.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Sets only CompanyId, which is all GetTemplateNames uses; it creates no folders and
        /// builds no connection string.
        /// </summary>
        public PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // Checked before any folder is made, because the name becomes a directory in the path
            // built below.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                var errorMessage = "TemplateName is null, empty or whitespace.";
                _logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            CompanyId = companyId;
            TemplateName = templateName;

            // ApplicationData is the roaming per-user folder; every path in this class starts
            // there.
            var localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Each level is checked and created in turn: base folder, company folder, Template,
            // this template kind, then the template name.
            if (!Directory.Exists(Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally")))
                Directory.CreateDirectory(Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally"));

            var pririraDataFolderPath = Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(pririraDataFolderPath))
                Directory.CreateDirectory(pririraDataFolderPath);

            var templateFolderPath = Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template");
            if (!Directory.Exists(templateFolderPath))
                Directory.CreateDirectory(templateFolderPath);

            var PurchaseWithInventoryWithBatchByColumnFolderPath = Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "PurchaseWithInventoryWithBatchByColumn");
            if (!Directory.Exists(PurchaseWithInventoryWithBatchByColumnFolderPath))
                Directory.CreateDirectory(PurchaseWithInventoryWithBatchByColumnFolderPath);

            var templateNameFolderPath = Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "PurchaseWithInventoryWithBatchByColumn", templateName);
            if (!Directory.Exists(templateNameFolderPath))
                Directory.CreateDirectory(templateNameFolderPath);

            // One database file per template-name folder, so deleting that folder removes the file
            // and every mapping in it.
            var optionalSettingDatabaseFilePath = Path.Combine(templateNameFolderPath, "PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping.db");
            // The path is quoted so spaces in it are allowed. Pooling=false lets each using block
            // truly close the file, and FailIfMissing=false lets the first Open create it.
            localDbConnectionString = String.Format("Data Source=\"" + optionalSettingDatabaseFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends one row per mapping, each stamped with userName and the local time of its own
        /// insert. Existing rows are kept, so saving the same list twice stores each pair twice. A
        /// null list only creates the table. No transaction wraps the loop, so if an insert throws,
        /// the rows before it stay written.
        /// </summary>
        public void AddPurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> PurchaseWithInventoryWithBatchByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        // Run here and in the get method alike, so either can be the first call on
                        // a fresh file.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(PririRaColumnName TEXT, PurchaseWithInventoryWithBatchByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        if (PurchaseWithInventoryWithBatchByColumnTemplateFieldMappings != null)
                        {
                            foreach (PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping in PurchaseWithInventoryWithBatchByColumnTemplateFieldMappings)
                            {
                                command.CommandText = "INSERT INTO PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(PririRaColumnName, PurchaseWithInventoryWithBatchByColumnTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @PurchaseWithInventoryWithBatchByColumnTemplateColumnName, @CreatedBy, @CreatedDate)";
                                // The one command object is reused for every row, so the previous
                                // row's parameters are cleared before the new set is added.
                                command.Parameters.Clear();

                                SQLiteParameter pririRaColumnNameParam = command.CreateParameter();
                                pririRaColumnNameParam.ParameterName = "@PririRaColumnName";
                                pririRaColumnNameParam.Value = PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping.PririRaColumnName;
                                command.Parameters.Add(pririRaColumnNameParam);

                                SQLiteParameter tallyColumnNameParam = command.CreateParameter();
                                tallyColumnNameParam.ParameterName = "@PurchaseWithInventoryWithBatchByColumnTemplateColumnName";
                                tallyColumnNameParam.Value = PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping.PurchaseWithInventoryWithBatchByColumnTemplateColumnName;
                                command.Parameters.Add(tallyColumnNameParam);

                                SQLiteParameter createdByParam = command.CreateParameter();
                                createdByParam.ParameterName = "@CreatedBy";
                                createdByParam.Value = userName;
                                command.Parameters.Add(createdByParam);

                                SQLiteParameter createdDateParam = command.CreateParameter();
                                createdDateParam.ParameterName = "@CreatedDate";
                                // Local time, not UTC; the get method turns it back into a
                                // DateTime by parsing the stored text.
                                createdDateParam.Value = DateTime.Now;
                                command.Parameters.Add(createdDateParam);

                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding PurchaseWithInventoryWithBatch By Column By Batch Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // The exception is logged and then rethrown unchanged, so callers still see the
                // original exception and stack.
                throw;
            }
        }

        /// <summary>
        /// Deletes the whole template folder recursively, database file included; a folder that is
        /// not there is not an error. It rebuilds the path from CompanyId and TemplateName rather
        /// than using the connection string.
        /// </summary>
        public void DeletePurchaseWithInventoryWithBatchByColumnTemplateFieldMappings()
        {
            try
            {
                var localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string templateNameFolderPath = Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "PurchaseWithInventoryWithBatchByColumn", TemplateName);

                if (Directory.Exists(templateNameFolderPath))
                    Directory.Delete(templateNameFolderPath, true);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while deleting PurchaseWithInventoryWithBatch ByColumn By Batch template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns every stored row in table order, with no sorting and no duplicate removal; a new
        /// or empty file gives an empty list, not null.
        /// </summary>
        public List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> GetPurchaseWithInventoryWithBatchByColumnTemplateFieldMappings()
        {
            try
            {
                List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping> PurchaseWithInventoryWithBatchByColumnTemplateFieldMappings = new List<PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping>();

                using (SQLiteConnection connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE IF NOT EXISTS PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping(PririRaColumnName TEXT, PurchaseWithInventoryWithBatchByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        command.CommandText = "SELECT PririRaColumnName, PurchaseWithInventoryWithBatchByColumnTemplateColumnName, CreatedBy, CreatedDate FROM PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping";

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            // With no rows the list stays empty and is returned as is.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping = new PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping();
                                    // SQL NULL in a text column becomes a null string on the
                                    // object.
                                    PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping.PurchaseWithInventoryWithBatchByColumnTemplateColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // If the stored text does not parse, TryParse leaves
                                    // createdDate at DateTime.MinValue instead of throwing.
                                    DateTime.TryParse(reader.GetString(3), out DateTime createdDate);
                                    PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping.CreatedDate = createdDate;
                                    PurchaseWithInventoryWithBatchByColumnTemplateFieldMappings.Add(PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping);
                                }
                            }
                        }
                    }
                }

                return PurchaseWithInventoryWithBatchByColumnTemplateFieldMappings;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting by column PurchaseWithInventoryWithBatch ByColumn By Batch Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Lists the direct subfolders of this company's template-kind folder, which are the
        /// template folders the two-argument constructor creates. Names come in the order the file
        /// system returns them, unsorted. If the folder is not there, an empty list is returned.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> templateNames = new List<string>();

                var localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string templateFolderPath = Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "PurchaseWithInventoryWithBatchByColumn");

                if (Directory.Exists(templateFolderPath))
                {
                    string[] templateFolders = Directory.GetDirectories(templateFolderPath);

                    foreach (string templateFolder in templateFolders)
                    {
                        // DirectoryInfo.Name is the last path segment, that is, the template name
                        // as given to the constructor.
                        DirectoryInfo d = new DirectoryInfo(templateFolder);
                        templateNames.Add(d.Name);
                    }

                    return templateNames;
                }
                else
                    return new List<string>();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}

/*
 * Keeps bank template column mappings for one company in a separate SQLite file for each template,
 * stored under the user's application data folder, and lists or removes templates by their
 * folders. The two-argument constructor builds the folder chain and the connection string. The add
 * and read methods each open a fresh connection, create the table if it is missing, and then
 * insert or select rows. Deleting a template removes its whole folder, database included. Template
 * names are read back from the subfolder names of the company's Bank folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using BusinessEntity.BankTemplate;
using LocalDbDataLayer.Interface.BankTemplate;
using log4net;
using System.Data.SQLite;
using Utility;


namespace LocalDbDataLayer.BankTemplate
{
    public class BankTemplateFieldMappingDl : IBankTemplateFieldMappingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Stays empty unless the two-argument constructor runs; the add and read methods connect
        /// with it.
        /// </summary>
        private string localDbConnectionString = string.Empty;
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        /// <summary>
        /// Sets only the company, with no template name, connection string or folders, which is all
        /// GetTemplateNames needs.
        /// </summary>
        public BankTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// A blank name is rejected and logged before any folder is touched; after that, each level
        /// of the folder chain is created if it is absent.
        /// </summary>
        public BankTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            if (string.IsNullOrWhiteSpace(templateName))
            {
                string errorMessage = "TemplateName is null, empty or whitespace.";
                _logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }
            CompanyId = companyId;
            TemplateName = templateName;
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally"));
            }
            string companyFolderPath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }
            string templateFolderPath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template");
            if (!Directory.Exists(templateFolderPath))
            {
                Directory.CreateDirectory(templateFolderPath);
            }
            string bankTemplateFolderPath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "Bank");
            if (!Directory.Exists(bankTemplateFolderPath))
            {
                Directory.CreateDirectory(bankTemplateFolderPath);
            }
            string bankTemplatePath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "Bank", templateName);
            if (!Directory.Exists(bankTemplatePath))
            {
                Directory.CreateDirectory(bankTemplatePath);
            }
            // For company c and template "T" this gives
            // ApplicationData\PririRaApp\LocalDb\Tally\c\Template\Bank\T\BankTemplateFieldMapping.db.
            string localDatabasePath = Path.Combine(bankTemplatePath, "BankTemplateFieldMapping.db");
            // FailIfMissing=false lets the first Open create the database file, and Pooling=false
            // means each connection releases the file when its using block ends.
            localDbConnectionString = string.Format("Data Source=\"" + localDatabasePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends the given mappings to the rows already stored, without replacing any of them; a
        /// null or empty list only makes sure the table exists.
        /// </summary>
        public void AddBankTemplateFieldMapping(List<BankTemplateFieldMapping> bankTemplateFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // The table is created before any insert, so the first call on a freshly
                        // created file still works.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS BankTemplateFieldMapping(PririRaColumnName TEXT, BankTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();
                        if (bankTemplateFieldMappings != null)
                        {
                            foreach (BankTemplateFieldMapping bankTemplateFieldMapping in bankTemplateFieldMappings)
                            {
                                // One command object is reused for every row, so the parameters
                                // from the previous row are cleared before the new ones are bound.
                                cmd.CommandText = "INSERT INTO BankTemplateFieldMapping(PririRaColumnName, BankTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @BankTemplateColumnName, @CreatedBy, @CreatedDate)";
                                cmd.Parameters.Clear();

                                // This parameter carries PririRaColumnName despite its variable
                                // name; the next one carries BankTemplateColumnName.
                                SQLiteParameter gstrCompanyDealerTypeMapping = cmd.CreateParameter();
                                gstrCompanyDealerTypeMapping.ParameterName = "@PririRaColumnName";
                                gstrCompanyDealerTypeMapping.Value = bankTemplateFieldMapping.PririRaColumnName;
                                cmd.Parameters.Add(gstrCompanyDealerTypeMapping);

                                SQLiteParameter gstrPurchaseSaleMapping = cmd.CreateParameter();
                                gstrPurchaseSaleMapping.ParameterName = "@BankTemplateColumnName";
                                gstrPurchaseSaleMapping.Value = bankTemplateFieldMapping.BankTemplateColumnName;
                                cmd.Parameters.Add(gstrPurchaseSaleMapping);

                                SQLiteParameter createdBy = cmd.CreateParameter();
                                createdBy.ParameterName = "@CreatedBy";
                                // Every row in one call gets the same userName.
                                createdBy.Value = userName;
                                cmd.Parameters.Add(createdBy);

                                SQLiteParameter createdDate = cmd.CreateParameter();
                                createdDate.ParameterName = "@CreatedDate";
                                // Local time is taken per row, so rows written in one call can
                                // carry slightly different times.
                                createdDate.Value = DateTime.Now;
                                cmd.Parameters.Add(createdDate);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its details and rethrown with a bare throw, so callers
                // still receive the original exception.
                _logger.Error($"Exception while adding Bank Template field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Recursively deletes the template's folder, which removes its database and any other
        /// files in it; if the folder is absent, nothing happens. The path is built from
        /// TemplateName, so this needs the two-argument constructor.
        /// </summary>
        public void DeleteBankTemplateFieldMappings()
        {
            try
            {
                string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string bankTemplatePath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "Bank", TemplateName);
                if (Directory.Exists(bankTemplatePath))
                {
                    Directory.Delete(bankTemplatePath, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting Bank template field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns every stored row in an unordered list; a template with no rows gives an empty
        /// list rather than an error, because the table is created first.
        /// </summary>
        public List<BankTemplateFieldMapping> GetBankTemplateFieldMappings()
        {
            try
            {
                List<BankTemplateFieldMapping> bankTemplateFieldMappings = new List<BankTemplateFieldMapping>();
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS BankTemplateFieldMapping(PririRaColumnName TEXT, BankTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "SELECT PririRaColumnName, BankTemplateColumnName, CreatedBy, CreatedDate FROM BankTemplateFieldMapping";
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    BankTemplateFieldMapping bankTemplateFieldMapping = new BankTemplateFieldMapping();

                                    // A NULL in any of the three text columns is read as null.
                                    bankTemplateFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    bankTemplateFieldMapping.BankTemplateColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);

                                    bankTemplateFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // If the stored text does not parse, createdDate keeps its
                                    // default, DateTime.MinValue, and that value is what gets
                                    // assigned.
                                    DateTime.TryParse(reader.GetString(3), out DateTime createdDate);
                                    bankTemplateFieldMapping.CreatedDate = createdDate;

                                    bankTemplateFieldMappings.Add(bankTemplateFieldMapping);
                                }
                            }
                        }
                    }
                }
                return bankTemplateFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Bank Template field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Each subfolder of the company's Bank folder counts as one template, whether or not it
        /// holds a database, and names come back unsorted in the order the file system gives. A
        /// missing Bank folder gives an empty list.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> templateNames = new List<string>();
                string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string templateFolderPath = Path.Combine(appDataFolder, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "Bank");
                if (Directory.Exists(templateFolderPath))
                {
                    foreach (string templateFolder in Directory.GetDirectories(templateFolderPath))
                    {
                        DirectoryInfo templateDirectory = new DirectoryInfo(templateFolder);
                        templateNames.Add(templateDirectory.Name);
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
                // As in the other methods, the error is logged and then rethrown to the caller.
                _logger.Error($"Exception while getting template names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}

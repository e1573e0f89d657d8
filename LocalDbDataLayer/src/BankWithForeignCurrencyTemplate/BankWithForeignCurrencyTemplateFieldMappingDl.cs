/*
 * Stores and reads the column-name pairs of one named bank-with-foreign-currency template in its
 * own SQLite file under the user's application-data folder, and lists or deletes those template
 * folders. The two-argument constructor builds the folder chain company, Template,
 * BankWithForeignCurrency, template name, creating any missing level, and sets the connection
 * string. The add and get methods open a new connection on each call and create the table first if
 * it is absent. The one-argument constructor sets only the company, which is all GetTemplateNames
 * needs. Every method logs any exception and rethrows it.
 */
using BusinessEntity.BankTemplate;
using log4net;
using LocalDbDataLayer.Interface.BankTemplate;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.BankWithForeignCurrencyTemplate
{
    public class BankWithForeignCurrencyTemplateFieldMappingDl : IBankWithForeignCurrencyTemplateFieldMappingDl
    {
        /// <summary>
        /// One logger named after the declaring type, used for the error entries of every method.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set only by the two-argument constructor; after the one-argument constructor it stays
        /// empty, so add and get have no database file to point at.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// CompanyId and TemplateName are the two variable segments of every folder path the class
        /// builds.
        /// </summary>
        public Guid CompanyId { get; }
        public string TemplateName { get; }

        /// <summary>
        /// Sets only CompanyId: no folders are created and TemplateName stays null, so only
        /// GetTemplateNames has the values it needs.
        /// </summary>
        public BankWithForeignCurrencyTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public BankWithForeignCurrencyTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // The name becomes the last folder segment, so a blank name is rejected before
            // anything touches the disk.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                var error = $"TemplateName is null, empty or whitespace.";
                _logger.Error(error);
                throw new Exception(error);
            }

            CompanyId = companyId;
            TemplateName = templateName;

            // The application-data folder is the root of every path built in this class.
            string applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Each level is checked and created in turn; for company X and template T the final
            // folder is ...\PririRaApp\LocalDb\Tally\X\Template\BankWithForeignCurrency\T.
            if (!Directory.Exists(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }
            string companyFolderPath = Path.Combine(new string[]
                    {
                        applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString()
                    });
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }
            string templateFolderPath = Path.Combine(new string[]
                    {
                        applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template"
                    });
            if (!Directory.Exists(templateFolderPath))
            {
                Directory.CreateDirectory(templateFolderPath);
            }
            string templateTypeFolderPath = Path.Combine(new string[]
                    {
                        applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "BankWithForeignCurrency"
                    });
            if (!Directory.Exists(templateTypeFolderPath))
            {
                Directory.CreateDirectory(templateTypeFolderPath);
            }
            string templateNameFolderPath = Path.Combine(new string[]
                   {
                        applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "BankWithForeignCurrency", templateName
                   });
            if (!Directory.Exists(templateNameFolderPath))
            {
                Directory.CreateDirectory(templateNameFolderPath);
            }
            // The file name is fixed, so each template has exactly one database file inside its
            // own folder.
            string localDbFilePath = Path.Combine(templateNameFolderPath, "BankWithForeignCurrencyTemplateFieldMapping.db");

            // With Pooling=false a disposed connection is not kept in a pool, FailIfMissing=false
            // lets the first Open create the file, and BinaryGUID=False stores GUIDs as text.
            localDbConnectionString = string.Format("Data Source=\"" + localDbFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends rows and never removes existing ones, so saving the same list twice stores each
        /// pair twice. Each row gets the same userName and the local time at which that row is
        /// inserted. The inserts run without a transaction, so rows written before a failing row
        /// stay in the file.
        /// </summary>
        public void AddBankWithForeignCurrencyTemplateFieldMapping(List<BankWithForeignCurrencyTemplateFieldMapping> bankWithForeignCurrencyTemplates, string userName)
        {
            try
            {
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        // The same CREATE statement runs in the get method, so on a new file
                        // either method may be called first.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS BankWithForeignCurrencyTemplateFieldMapping(PririRaColumnName TEXT, BankWithForeignCurrencyTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        // A null list only ensures the table exists and inserts nothing.
                        if (bankWithForeignCurrencyTemplates != null)
                        {
                            foreach (var bankWithForeignCurrencyTemplate in bankWithForeignCurrencyTemplates)
                            {
                                // The same command is reused for every row; its parameters are cleared
                                // and a fresh set of four is added each time.
                                command.CommandText = "INSERT INTO BankWithForeignCurrencyTemplateFieldMapping(PririRaColumnName, BankWithForeignCurrencyTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @BankWithForeignCurrencyTemplateColumnName, @CreatedBy, @CreatedDate)";
                                command.Parameters.Clear();

                                var PririRaColumnName = command.CreateParameter();
                                PririRaColumnName.ParameterName = "@PririRaColumnName";
                                PririRaColumnName.Value = bankWithForeignCurrencyTemplate.PririRaColumnName;
                                command.Parameters.Add(PririRaColumnName);

                                var BankWithForeignCurrencyTemplateColumnName = command.CreateParameter();
                                BankWithForeignCurrencyTemplateColumnName.ParameterName = "@BankWithForeignCurrencyTemplateColumnName";
                                BankWithForeignCurrencyTemplateColumnName.Value = bankWithForeignCurrencyTemplate.BankWithForeignCurrencyTemplateColumnName;
                                command.Parameters.Add(BankWithForeignCurrencyTemplateColumnName);

                                var CreatedBy = command.CreateParameter();
                                CreatedBy.ParameterName = "@CreatedBy";
                                CreatedBy.Value = userName;
                                command.Parameters.Add(CreatedBy);

                                var CreatedDate = command.CreateParameter();
                                CreatedDate.ParameterName = "@CreatedDate";
                                // DateTime.Now is read for each row, so rows in one call can carry
                                // slightly different timestamps.
                                CreatedDate.Value = DateTime.Now;
                                command.Parameters.Add(CreatedDate);

                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception detail is logged, and the bare throw keeps the original stack
                // trace for the caller.
                _logger.Error($"Exception while adding Bank Template field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Removes the template's whole folder, database file included, recursively; the parent
        /// folders stay, so GetTemplateNames stops listing the name. A missing folder is not an
        /// error. Builds its path from TemplateName, so it relies on the two-argument constructor.
        /// </summary>
        public void DeleteBankWithForeignCurrencyTemplateFieldMappings()
        {
            try
            {
                // Rebuilds the same template folder path the constructor created, rather than
                // deriving it from the connection string.
                string applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string templateNameFolderPath = Path.Combine(new string[]
                    {
                        applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "BankWithForeignCurrency", TemplateName
                    });
                if (Directory.Exists(templateNameFolderPath))
                {
                    Directory.Delete(templateNameFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting Bank template field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns every stored mapping row. The query has no ORDER BY, so rows come back in
        /// whatever order SQLite returns them. Creating the table first means a new or empty file
        /// yields an empty list rather than an error.
        /// </summary>
        public List<BankWithForeignCurrencyTemplateFieldMapping> GetBankWithForeignCurrencyTemplateFieldMappings()
        {
            try
            {
                var bankWithForeignCurrencyTemplates = new List<BankWithForeignCurrencyTemplateFieldMapping>();
                using (var connection = new SQLiteConnection(localDbConnectionString))
                {
                    connection.Open();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE IF NOT EXISTS BankWithForeignCurrencyTemplateFieldMapping(PririRaColumnName TEXT, BankWithForeignCurrencyTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        command.CommandText = "SELECT PririRaColumnName, BankWithForeignCurrencyTemplateColumnName, CreatedBy, CreatedDate FROM BankWithForeignCurrencyTemplateFieldMapping";
                        using (var reader = command.ExecuteReader())
                        {
                            // With no rows the loop is skipped and the empty list is returned.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var bankWithForeignCurrencyTemplate = new BankWithForeignCurrencyTemplateFieldMapping();
                                    // A NULL in a text column is read as null.
                                    bankWithForeignCurrencyTemplate.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    bankWithForeignCurrencyTemplate.BankWithForeignCurrencyTemplateColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    bankWithForeignCurrencyTemplate.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // CreatedDate is read as text and parsed; if parsing fails,
                                    // TryParse leaves createdDate as DateTime.MinValue, and that
                                    // value is stored on the mapping.
                                    DateTime.TryParse(reader.GetString(3), out DateTime createdDate);
                                    bankWithForeignCurrencyTemplate.CreatedDate = createdDate;

                                    bankWithForeignCurrencyTemplates.Add(bankWithForeignCurrencyTemplate);
                                }
                            }
                        }
                    }
                }

                // The list is built in full before the connection is disposed, so callers never
                // hold an open reader.
                return bankWithForeignCurrencyTemplates;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Bank Template field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Lists the template names for the company as the names of the subfolders under
        /// BankWithForeignCurrency. It does not check whether a folder holds a database file. It
        /// needs only CompanyId and returns an empty list when the folder does not exist.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> templateNames = new List<string>();
                string applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string bankWithFCTemplateFieldMappingFolderPath = Path.Combine(new string[]
                    {
                        applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "BankWithForeignCurrency"
                    });

                if (Directory.Exists(bankWithFCTemplateFieldMappingFolderPath))
                {
                    // GetDirectories returns full paths. DirectoryInfo.Name keeps only the last
                    // segment, so ...\BankWithForeignCurrency\T becomes "T", the same name that
                    // was passed to the constructor.
                    var templateReferenceCodeFolders = Directory.GetDirectories(bankWithFCTemplateFieldMappingFolderPath);
                    foreach (var templateReferenceCodeFolder in templateReferenceCodeFolders)
                    {
                        var dir = new DirectoryInfo(templateReferenceCodeFolder);
                        templateNames.Add(dir.Name);
                    }

                    return templateNames;
                }
                else
                {
                    // A company with no templates yet has no BankWithForeignCurrency folder, and
                    // this branch returns an empty list instead of throwing.
                    return new List<string>();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting template names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}

/*
 * Saves and reads the column mappings of one purchase-with-inventory by-column template, and lists
 * or deletes such templates for a company. Building an instance with a template name validates it
 * and creates every missing folder down to the template folder, and it sets the connection string
 * that the add and get methods use. Both of those run CREATE TABLE IF NOT EXISTS first, so calls
 * need no set order on a new file. GetTemplateNames and Delete touch only folders, so a template
 * is listed as long as its folder exists.
 */
using BusinessEntity.PurchaseWithInventoryByColumnTemplate;
using LocalDbDataLayer.Interface.PurchaseWithInventoryByColumnTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.PurchaseWithInventoryByColumnTemplate
{
    /// <summary>
    /// Stores one template's column mappings in a SQLite file under
    /// ApplicationData\PririRaApp\LocalDb\Tally\&lt;companyId&gt;\Template\PurchaseWithInventoryByColumn\&lt;templateName&gt;.
    /// Each template is a folder, so the folder name is the template's identity.
    /// </summary>
    public class PurchaseWithInventoryByColumnTemplateFieldMappingDl : IPurchaseWithInventoryByColumnTemplateFieldMappingDl
    {
        /// <summary>
        /// Picks the company folder in every path built here, using Guid.ToString().
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Left null by the one-argument constructor; otherwise used as a folder name in paths.
        /// </summary>
        public string TemplateName { get; }

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Only the two-argument constructor fills this; an instance built from companyId alone has
        /// an empty value and cannot open the database.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Sets CompanyId alone, which is enough for GetTemplateNames and nothing else here.
        /// </summary>
        public PurchaseWithInventoryByColumnTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public PurchaseWithInventoryByColumnTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // A null, empty or whitespace name would point at the PurchaseWithInventoryByColumn
            // folder itself, so it is logged and rejected before any folder is made.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                string errorMessage = "TemplateName is null, empty or whitespace.";
                _logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            CompanyId = companyId;
            TemplateName = templateName;
            
            // Folders are created from the Tally level down; a level that already exists is left
            // as it is.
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

            string byColumnTemplateFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "PurchaseWithInventoryByColumn");
            if (!Directory.Exists(byColumnTemplateFolderPath))
            {
                Directory.CreateDirectory(byColumnTemplateFolderPath);
            }

            // For the name "Stock" and a company Guid, the database path becomes
            // ...\Tally\<companyId>\Template\PurchaseWithInventoryByColumn\Stock\PurchaseWithInventoryByColumnTemplateFieldMapping.db.
            string templateFieldMappingFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "PurchaseWithInventoryByColumn", templateName);
            if (!Directory.Exists(templateFieldMappingFolderPath))
            {
                Directory.CreateDirectory(templateFieldMappingFolderPath);
            }

            string tallyLocalDataBasePath = Path.Combine(templateFieldMappingFolderPath, "PurchaseWithInventoryByColumnTemplateFieldMapping.db");

            // FailIfMissing=false makes the first Open create the file, Pooling=false means
            // disposing the connection closes it, and the quotes keep the whole path as the Data
            // Source value.
            localDbConnectionString = string.Format("Data Source=\"" + tallyLocalDataBasePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Adds rows on top of what is stored; rows already in the file stay, so replacing a
        /// template's mappings means deleting the template first.
        /// </summary>
        public void AddPurchaseWithInventoryByColumnTemplateFieldMapping(List<PurchaseWithInventoryByColumnTemplateFieldMapping> PurchaseWithInventoryByColumnTemplateFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Run on every save, so the first save into a new file also creates the
                        // table.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS PurchaseWithInventoryByColumnTemplateFieldMapping(PririRaColumnName TEXT, PurchaseWithInventoryByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // A null list still leaves the table created but adds nothing; an empty
                        // list gives the same result.
                        if(PurchaseWithInventoryByColumnTemplateFieldMappings != null)
                        {
                            foreach(PurchaseWithInventoryByColumnTemplateFieldMapping PurchaseWithInventoryByColumnTemplateFieldMapping in PurchaseWithInventoryByColumnTemplateFieldMappings)
                            {
                                // The same command object is reused for every row, and its
                                // Parameters collection is cleared between iterations before each
                                // pass adds its four parameters.
                                cmd.CommandText = @"INSERT INTO PurchaseWithInventoryByColumnTemplateFieldMapping(PririRaColumnName, PurchaseWithInventoryByColumnTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @PurchaseWithInventoryByColumnTemplateColumnName, @CreatedBy, @CreatedDate)";
                                cmd.Parameters.Clear();

                                SQLiteParameter PririRaColumnNameParameter = cmd.CreateParameter();
                                PririRaColumnNameParameter.ParameterName = "@PririRaColumnName";
                                PririRaColumnNameParameter.Value = PurchaseWithInventoryByColumnTemplateFieldMapping.PririRaColumnName;
                                cmd.Parameters.Add(PririRaColumnNameParameter);

                                SQLiteParameter PurchaseWithInventoryByColumnTemplateColumnNameParameter = cmd.CreateParameter();
                                PurchaseWithInventoryByColumnTemplateColumnNameParameter.ParameterName = "@PurchaseWithInventoryByColumnTemplateColumnName";
                                PurchaseWithInventoryByColumnTemplateColumnNameParameter.Value = PurchaseWithInventoryByColumnTemplateFieldMapping.PurchaseWithInventoryByColumnTemplateColumnName;
                                cmd.Parameters.Add(PurchaseWithInventoryByColumnTemplateColumnNameParameter);

                                SQLiteParameter createdByParameter = cmd.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                // The same userName is written as CreatedBy on every row of this
                                // call.
                                createdByParameter.Value = userName;
                                cmd.Parameters.Add(createdByParameter);

                                SQLiteParameter createdDateParameter = cmd.CreateParameter();
                                createdDateParameter.ParameterName = "@CreatedDate";
                                // Taken as local time inside the loop, so each row gets its own
                                // timestamp.
                                createdDateParameter.Value = DateTime.Now;
                                cmd.Parameters.Add(createdDateParameter);

                                // Each insert commits on its own as there is no transaction; an
                                // exception stops the loop but keeps rows already inserted.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with details and rethrown unchanged with "throw;".
                _logger.Error("Exception while adding PurchaseWithInventory By Column Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Deletes the template folder recursively together with its .db file; if the folder is
        /// already gone, nothing happens.
        /// </summary>
        public void DeletePurchaseWithInventoryByColumnTemplateFieldMappings()
        {
            try
            {
                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string templateFieldMappingFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "PurchaseWithInventoryByColumn", TemplateName);
                if (Directory.Exists(templateFieldMappingFolderPath))
                {
                    Directory.Delete(templateFieldMappingFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting PurchaseWithInventory ByColumn template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads every row of the template's table; the list is empty, never null, when the file is
        /// new or holds no rows.
        /// </summary>
        public List<PurchaseWithInventoryByColumnTemplateFieldMapping> GetPurchaseWithInventoryByColumnTemplateFieldMappings()
        {
            try
            {
                List<PurchaseWithInventoryByColumnTemplateFieldMapping> PurchaseWithInventoryByColumnTemplateFieldMappings = new List<PurchaseWithInventoryByColumnTemplateFieldMapping>();
  
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // The table is created before the SELECT so a read on a fresh file finds
                        // an empty table.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS PurchaseWithInventoryByColumnTemplateFieldMapping(PririRaColumnName TEXT, PurchaseWithInventoryByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = @"SELECT PririRaColumnName, PurchaseWithInventoryByColumnTemplateColumnName, CreatedBy, CreatedDate FROM PurchaseWithInventoryByColumnTemplateFieldMapping";
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            // When the table has no rows, nothing is added and the empty list is
                            // returned.
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    PurchaseWithInventoryByColumnTemplateFieldMapping templateFieldMapping = new PurchaseWithInventoryByColumnTemplateFieldMapping();
                                    // A row stored with a null column name or a null userName is read
                                    // back with null there.
                                    templateFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    templateFieldMapping.PurchaseWithInventoryByColumnTemplateColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    templateFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // Text that does not parse leaves createdDate at
                                    // DateTime.MinValue, and the row is still returned.
                                    DateTime.TryParse(reader.GetString(3), out DateTime createdDate);
                                    templateFieldMapping.CreatedDate = createdDate;

                                    PurchaseWithInventoryByColumnTemplateFieldMappings.Add(templateFieldMapping);
                                }
                            }
                        }
                    }
                }

                return PurchaseWithInventoryByColumnTemplateFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting by column PurchaseWithInventory Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Lists the folders under the company's PurchaseWithInventoryByColumn folder; a folder
        /// counts even if it holds no database file.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> templateNames = new List<string>();

                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string companyFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "PurchaseWithInventoryByColumn");
                if (Directory.Exists(companyFolderPath))
                {
                    // Only the folder's own name is kept, so
                    // ...\PurchaseWithInventoryByColumn\Stock gives "Stock".
                    foreach(var directory in Directory.GetDirectories(companyFolderPath))
                    {
                        DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                        templateNames.Add(directoryInfo.Name);
                    }

                    return templateNames;
                }
                else
                {
                    // The company has no PurchaseWithInventoryByColumn folder yet, so there are no
                    // templates to report.
                    return new List<string>();
                }
            }
            catch (Exception ex)
            {
                // Logs the error details and rethrows the same exception.
                _logger.Error("Exception while getting template names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        } 
    }
}

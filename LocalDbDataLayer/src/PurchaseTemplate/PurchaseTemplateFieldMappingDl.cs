/*
 * Keeps one plain purchase template's column mappings in its own SQLite file, one folder per
 * template under the company's ApplicationData folder. The two-argument constructor builds that
 * folder chain and the connection string that add, get and delete rely on, so those methods need
 * an instance made with it. Add and get each open a fresh connection, create the table if it is
 * missing, then insert or read rows. Delete removes the template's folder, while GetTemplateNames
 * reads only the folder names and so works from CompanyId alone.
 */
using BusinessEntity.PurchaseTemplate;
using LocalDbDataLayer.Interface.PurchaseTemplate;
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
    /// Plain purchase template mappings, stored in
    /// Template\Purchase\&lt;templateName&gt;\PurchaseTemplateFieldMapping.db under the company
    /// folder. The folder name is the template name.
    /// </summary>
    public class PurchaseTemplateFieldMappingDl : IPurchaseTemplateFieldMappingDl
    {
        /// <summary>
        /// Becomes the company folder name through Guid.ToString(), which gives the lowercase
        /// hyphenated 36-character form, so the same Guid always maps to the same folder.
        /// </summary>
        public Guid CompanyId { get; }

        /// <summary>
        /// Null on a listing-only instance, and otherwise a non-blank name used unchanged as the
        /// template's folder name.
        /// </summary>
        public string TemplateName { get; }

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled only by the two-argument constructor. Each method opens and disposes its own
        /// connection from this string, and none stays open between calls.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Listing-only instance. With no template name and an empty connection string, only
        /// GetTemplateNames is usable.
        /// </summary>
        public PurchaseTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Builds the folder chain at construction. This registers the template name in listings
        /// before any mapping is saved.
        /// </summary>
        public PurchaseTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // Guards Delete: a blank name would resolve to the Template\Purchase folder and remove
            // all plain purchase templates.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                // The error is logged before the throw, so it shows in the log even if a caller
                // swallows the exception.
                string errorMessage = "TemplateName is null, empty or whitespace.";
                _logger.Error(errorMessage);
                throw new Exception(errorMessage);
            }

            CompanyId = companyId;
            TemplateName = templateName;

            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Directory.CreateDirectory also creates any missing parents, so this first call
            // creates PririRaApp and LocalDb under ApplicationData as well.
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

            // Despite the variable name, this is the plain Purchase folder, not a by-column one.
            string byColumnTemplateFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "Purchase");
            if (!Directory.Exists(byColumnTemplateFolderPath))
            {
                Directory.CreateDirectory(byColumnTemplateFolderPath);
            }

            // For a template named Vendor A, this is
            // ...\Tally\<companyId>\Template\Purchase\Vendor A. Delete rebuilds the same path, so
            // the two must stay in step.
            string templateFieldMappingFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "Purchase", templateName);
            if (!Directory.Exists(templateFieldMappingFolderPath))
            {
                Directory.CreateDirectory(templateFieldMappingFolderPath);
            }

            // The file name is fixed, so each template folder holds one mapping database.
            string tallyLocalDataBasePath = Path.Combine(templateFieldMappingFolderPath, "PurchaseTemplateFieldMapping.db");

            // The file is created on first Open. Pooling is off so the file is released and the
            // folder can be deleted.
            localDbConnectionString = string.Format("Data Source=\"" + tallyLocalDataBasePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends rows, and repeating a call stores duplicates. A null list only creates the
        /// table.
        /// </summary>
        public void AddPurchaseTemplateFieldMapping(List<PurchaseTemplateFieldMapping> purchaseTemplateFieldMappings, string userName)
        {
            try
            {
                // With pooling off, disposing the connection at the end of this block releases the
                // file, so a later delete of the folder can succeed.
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // The table has no key or unique constraint, which is why repeated adds
                        // keep every copy. Get runs the same CREATE, so whichever runs first on a
                        // new file defines the schema, and both statements must change together.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS PurchaseTemplateFieldMapping(PririRaColumnName TEXT, PurchaseTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // An empty list behaves like null: the table is created and nothing is
                        // inserted.
                        if(purchaseTemplateFieldMappings != null)
                        {
                            // Each INSERT commits on its own with no surrounding transaction. If
                            // the third of three rows fails, the first two stay stored and the
                            // exception is rethrown.
                            foreach(PurchaseTemplateFieldMapping purchaseTemplateFieldMapping in purchaseTemplateFieldMappings)
                            {
                                // Parameters on the reused command are cleared per row.
                                cmd.CommandText = @"INSERT INTO PurchaseTemplateFieldMapping(PririRaColumnName, PurchaseTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @PurchaseTemplateColumnName, @CreatedBy, @CreatedDate)";
                                cmd.Parameters.Clear();

                                SQLiteParameter PririRaColumnNameParameter = cmd.CreateParameter();
                                PririRaColumnNameParameter.ParameterName = "@PririRaColumnName";
                                PririRaColumnNameParameter.Value = purchaseTemplateFieldMapping.PririRaColumnName;
                                cmd.Parameters.Add(PririRaColumnNameParameter);

                                SQLiteParameter purchaseTemplateColumnNameParameter = cmd.CreateParameter();
                                purchaseTemplateColumnNameParameter.ParameterName = "@PurchaseTemplateColumnName";
                                purchaseTemplateColumnNameParameter.Value = purchaseTemplateFieldMapping.PurchaseTemplateColumnName;
                                cmd.Parameters.Add(purchaseTemplateColumnNameParameter);

                                SQLiteParameter createdByParameter = cmd.CreateParameter();
                                createdByParameter.ParameterName = "@CreatedBy";
                                // The same userName goes on every row written by this call.
                                createdByParameter.Value = userName;
                                cmd.Parameters.Add(createdByParameter);

                                SQLiteParameter createdDateParameter = cmd.CreateParameter();
                                createdDateParameter.ParameterName = "@CreatedDate";
                                // The provider writes the DateTime as text. Get reads it back with
                                // GetString and parses it.
                                createdDateParameter.Value = DateTime.Now;
                                cmd.Parameters.Add(createdDateParameter);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Purchase Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace for the caller after logging.
                throw;
            }
        }

        /// <summary>
        /// Deletes the template folder recursively. An absent folder is ignored.
        /// </summary>
        public void DeletePurchaseTemplateFieldMappings()
        {
            try
            {
                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // On a listing-only instance TemplateName is null, so Path.Combine throws
                // ArgumentNullException, which is logged and rethrown.
                string templateFieldMappingFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "Purchase", TemplateName);
                if (Directory.Exists(templateFieldMappingFolderPath))
                {
                    // Recursive, so the .db file and anything else in the folder go with it. This
                    // works right after add or get because both close their connection before
                    // returning.
                    Directory.Delete(templateFieldMappingFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting purchase template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns rows in unspecified order, or an empty list if there are none.
        /// </summary>
        public List<PurchaseTemplateFieldMapping> GetPurchaseTemplateFieldMappings()
        {
            try
            {
                // Created before the connection opens, so an empty table gives an empty list,
                // never null.
                List<PurchaseTemplateFieldMapping> PurchaseTemplateFieldMappings = new List<PurchaseTemplateFieldMapping>();

                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Creating the table here means reading a template that has no saved
                        // mappings yet returns an empty list instead of failing on a missing
                        // table.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS PurchaseTemplateFieldMapping(PririRaColumnName TEXT, PurchaseTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // The column order here fixes the ordinals 0 to 3 that the loop reads, so
                        // the SELECT and the reads must change together.
                        cmd.CommandText = @"SELECT PririRaColumnName, PurchaseTemplateColumnName, CreatedBy, CreatedDate FROM PurchaseTemplateFieldMapping";
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    PurchaseTemplateFieldMapping templateFieldMapping = new PurchaseTemplateFieldMapping();
                                    // A stored NULL in a text column is read as null.
                                    templateFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    templateFieldMapping.PurchaseTemplateColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    templateFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // A failed parse leaves CreatedDate at DateTime.MinValue.
                                    DateTime.TryParse(reader.GetString(3), out DateTime createdDate);
                                    templateFieldMapping.CreatedDate = createdDate;

                                    PurchaseTemplateFieldMappings.Add(templateFieldMapping);
                                }
                            }
                        }
                    }
                }

                // A new list on every call. Changing it does not touch the stored rows.
                return PurchaseTemplateFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Purchase Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Every subfolder of Template\Purchase is reported as a template name. The result is empty
        /// when that folder is missing.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> templateNames = new List<string>();

                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string companyFolderPath = Path.Combine(folderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "Purchase");
                // The one-argument constructor creates no folders, so this folder exists only
                // after some two-argument instance for this company has been built.
                if (Directory.Exists(companyFolderPath))
                {
                    // Only direct subfolders are listed, in whatever order the file system
                    // returns. Files lying in this folder are ignored.
                    foreach (var directory in Directory.GetDirectories(companyFolderPath))
                    {
                        DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                        // DirectoryInfo.Name gives just the last path segment, which is the same
                        // text that was passed as templateName.
                        templateNames.Add(directoryInfo.Name);
                    }

                    return templateNames;
                }
                else
                {
                    // Returned when no template of this kind has been created for the company yet.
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

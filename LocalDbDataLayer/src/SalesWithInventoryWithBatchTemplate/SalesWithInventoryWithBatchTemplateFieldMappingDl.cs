/*
 * Stores the column mappings of one named sales-with-inventory-with-batch template for a company
 * in a SQLite file under the user's application-data folder, with one folder per template. The
 * two-argument constructor builds that folder chain and the connection string. The add and get
 * methods then open a fresh connection on each call, create the mapping table if it is missing,
 * and insert or read rows. Deleting a template removes its whole folder, database included, and
 * listing templates reads back the names of the sibling folders. Every method logs a failure and
 * rethrows it to the caller.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.SalesWithInventoryWithBatchTemplate;
using LocalDbDataLayer.Interface.SalesWithInventoryWithBatchTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.SalesWithInventoryWithBatchTemplate
{
    /// <summary>
    /// Each named template for a company lives in its own folder:
    /// AppData\PririRaApp\LocalDb\Tally\{companyId}\Template\SalesWithInventoryWithBatch\{templateName}.
    /// That folder holds one SQLite file of column mappings.
    /// </summary>
    public class SalesWithInventoryWithBatchTemplateFieldMappingDl : ISalesWithInventoryWithBatchTemplateFieldMappingDl
    {
        /// <summary>
        /// Part of every folder path built here; GetTemplateNames needs only this value, so the
        /// single-argument constructor is enough for listing templates.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Last folder level of the path; only the two-argument constructor sets it, and the add,
        /// get and delete methods depend on it.
        /// </summary>
        public string TemplateName { get; }
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Stays empty unless the two-argument constructor runs, so adding or reading mappings
        /// needs an instance built with a template name.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Sets only CompanyId: no folder is created and the connection string stays empty, which
        /// suits this form to GetTemplateNames.
        /// </summary>
        public SalesWithInventoryWithBatchTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public SalesWithInventoryWithBatchTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // Rejects null, empty and whitespace-only names before any folder is touched, logging
            // the message and throwing a plain Exception.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                var errMsg = $"TemplateName is null, empty or whitespace.";
                _logger.Error(errMsg);
                throw new Exception(errMsg);
            }
            CompanyId = companyId;
            TemplateName = templateName;
            // Each level, from Tally down to the template name, is checked and created in turn, so
            // the template folder exists before SQLite opens a file inside it.
            string applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }
            string companyFolderPath = Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }
            string templateFolderPath = Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template");
            if (!Directory.Exists(templateFolderPath))
            {
                Directory.CreateDirectory(templateFolderPath);
            }
            string exportTypeFolderPath = Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesWithInventoryWithBatch");
            if (!Directory.Exists(exportTypeFolderPath))
            {
                Directory.CreateDirectory(exportTypeFolderPath);
            }
            string templateNameFolderPath = Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "SalesWithInventoryWithBatch", templateName);
            if (!Directory.Exists(templateNameFolderPath))
            {
                Directory.CreateDirectory(templateNameFolderPath);
            }
            // The database file name is fixed, so each template folder holds exactly one mapping
            // database.
            string path = Path.Combine(templateNameFolderPath, "SalesWithInventoryWithBatchTemplateFieldMapping.db");
            // FailIfMissing=false lets the first open create the file, Pooling=false means no
            // pooled connection keeps it open between calls, and BinaryGUID=False stores any GUID
            // as text.
            localDbConnectionString = $"Data Source=\"{path}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }


        /// <summary>
        /// Appends one row per mapping, stamped with the given user and the local time of
        /// insertion. Nothing is replaced, so adding the same list twice stores every pair twice.
        /// The table is created first, so this also works on a brand-new file.
        /// </summary>
        public void AddSalesWithInventoryWithBatchTemplateFieldMapping(List<SalesWithInventoryWithBatchTemplateFieldMapping> SalesWithInventoryWithBatchTemplateFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sQLiteConnection.Open();
                    using (SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand())
                    {
                        sQLiteCommand.CommandText = $"CREATE TABLE IF NOT EXISTS SalesWithInventoryWithBatchTemplateFieldMapping(PririRaColumnName TEXT, SalesWithInventoryWithBatchTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sQLiteCommand.ExecuteNonQuery();
                        // A null list still leaves the table created and inserts nothing, the same
                        // result as an empty list.
                        if (SalesWithInventoryWithBatchTemplateFieldMappings != null)
                        {
                            foreach (var SalesWithInventoryWithBatchTemplateFieldMapping in SalesWithInventoryWithBatchTemplateFieldMappings)
                            {
                                sQLiteCommand.CommandText = $"INSERT INTO SalesWithInventoryWithBatchTemplateFieldMapping(PririRaColumnName, SalesWithInventoryWithBatchTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @SalesWithInventoryWithBatchTemplateColumnName, @CreatedBy, @CreatedDate)";
                                // The same command object carries every row, so the previous row's
                                // parameters are cleared before the four new ones are added.
                                sQLiteCommand.Parameters.Clear();
                                SQLiteParameter param = sQLiteCommand.CreateParameter();
                                param.ParameterName = "@PririRaColumnName";
                                param.Value = SalesWithInventoryWithBatchTemplateFieldMapping.PririRaColumnName;
                                sQLiteCommand.Parameters.Add(param);
                                param = sQLiteCommand.CreateParameter();
                                param.ParameterName = "@SalesWithInventoryWithBatchTemplateColumnName";
                                param.Value = SalesWithInventoryWithBatchTemplateFieldMapping.SalesWithInventoryWithBatchTemplateColumnName;
                                sQLiteCommand.Parameters.Add(param);
                                param = sQLiteCommand.CreateParameter();
                                param.ParameterName = "@CreatedBy";
                                param.Value = userName;
                                sQLiteCommand.Parameters.Add(param);
                                param = sQLiteCommand.CreateParameter();
                                param.ParameterName = "@CreatedDate";
                                param.Value = DateTime.Now;
                                sQLiteCommand.Parameters.Add(param);
                                // Each insert runs outside a transaction and commits on its own,
                                // so an exception partway through keeps the rows already written
                                // and is rethrown from the catch below.
                                sQLiteCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding SalesWithInventoryWithBatch Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes the template's folder recursively, database file included, so the name also
        /// stops appearing in GetTemplateNames; a folder that is already gone is not treated as an
        /// error.
        /// </summary>
        public void DeleteSalesWithInventoryWithBatchTemplateFieldMappings()
        {
            try
            {
                string applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string templateFolderPath = Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "SalesWithInventoryWithBatch", TemplateName);
                if (Directory.Exists(templateFolderPath))
                {
                    Directory.Delete(templateFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting SalesWithInventoryWithBatch template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns every stored row as a new mapping object, in the order SQLite yields them since
        /// there is no ORDER BY; an empty or freshly created table gives an empty list, never null.
        /// </summary>
        public List<SalesWithInventoryWithBatchTemplateFieldMapping> GetSalesWithInventoryWithBatchTemplateFieldMappings()
        {
            try
            {
                List<SalesWithInventoryWithBatchTemplateFieldMapping> SalesWithInventoryWithBatchTemplateFieldMappings = new List<SalesWithInventoryWithBatchTemplateFieldMapping>();
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sQLiteConnection.Open();
                    using (SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand())
                    {
                        // Creating the table first makes a read on a new template return an empty
                        // list instead of failing on a missing table.
                        sQLiteCommand.CommandText = $"CREATE TABLE IF NOT EXISTS SalesWithInventoryWithBatchTemplateFieldMapping(PririRaColumnName TEXT, SalesWithInventoryWithBatchTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sQLiteCommand.ExecuteNonQuery();
                        sQLiteCommand.CommandText = "SELECT PririRaColumnName, SalesWithInventoryWithBatchTemplateColumnName, CreatedBy, CreatedDate FROM SalesWithInventoryWithBatchTemplateFieldMapping";
                        using (var reader = sQLiteCommand.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    SalesWithInventoryWithBatchTemplateFieldMapping SalesWithInventoryWithBatchTemplateFieldMapping = new SalesWithInventoryWithBatchTemplateFieldMapping();
                                    // NULL text columns become null properties instead of throwing
                                    // from GetString.
                                    SalesWithInventoryWithBatchTemplateFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    SalesWithInventoryWithBatchTemplateFieldMapping.SalesWithInventoryWithBatchTemplateColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    SalesWithInventoryWithBatchTemplateFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    DateTime dateTime;
                                    // A value that does not parse leaves dateTime at its default,
                                    // DateTime.MinValue, so CreatedDate receives that value and no
                                    // error is raised.
                                    DateTime.TryParse(reader.GetString(3), out dateTime);
                                    SalesWithInventoryWithBatchTemplateFieldMapping.CreatedDate = dateTime;
                                    SalesWithInventoryWithBatchTemplateFieldMappings.Add(SalesWithInventoryWithBatchTemplateFieldMapping);
                                }
                            }
                        }
                    }
                }
                return SalesWithInventoryWithBatchTemplateFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting SalesWithInventoryWithBatch Template field mapping with gstr1. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Lists templates by folder, not by database content: every subfolder of the company's
        /// SalesWithInventoryWithBatch folder counts, whether or not it holds a mapping file. For
        /// example, with subfolders "Default" and "Retail" the result is ["Default", "Retail"], in
        /// the order Directory.GetDirectories returns them. A company without that folder gets an
        /// empty list.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> templateNames = new List<string>();
                string applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string templateFolderPath = Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "SalesWithInventoryWithBatch");
                if (Directory.Exists(templateFolderPath))
                {
                    string[] templateDirectories = Directory.GetDirectories(templateFolderPath);
                    foreach (var templateDirectory in templateDirectories)
                    {
                        DirectoryInfo directoryInfo = new DirectoryInfo(templateDirectory);
                        // DirectoryInfo.Name gives only the last path segment, which is the
                        // template name used when the folder was created.
                        templateNames.Add(directoryInfo.Name);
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

/*
 * Keeps a per-company, per-template list of column mappings in a small SQLite file, and lists or
 * removes the template folders that hold those files. The two-argument constructor checks the
 * template name, creates the nested folder chain under ApplicationData and builds the connection
 * string, which the add and get methods depend on. GetTemplateNames needs only CompanyId. Each
 * data call opens and disposes its own connection and first runs CREATE TABLE IF NOT EXISTS, so
 * add and get work on a fresh file in either order. Deleting removes the whole template folder,
 * database file included.
 */
using BusinessEntity.JournalByRowTemplate;
using log4net;
using LocalDbDataLayer.Interface.JournalByRowTemplate;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.JournalByRowTemplate
{
    /// <summary>
    /// Each instance is bound to one company and, optionally, one template name, both set once in a
    /// constructor and never changed afterwards.
    /// </summary>
    public class JournalByRowTemplateFieldMappingDl : IJournalByRowTemplateFieldMappingDl
    {
        #region Public Properties

        public Guid CompanyId { get; }
        public string TemplateName { get; }

        #endregion

        #region Private Members

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Stays empty unless the two-argument constructor runs, which points it at
        /// JournalByRowTemplateFieldMapping.db inside the template's own folder.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Sets only CompanyId and leaves TemplateName null. GetTemplateNames reads nothing else,
        /// so an instance built here is enough for listing templates.
        /// </summary>
        public JournalByRowTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public JournalByRowTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // Rejects a blank name before any folder is touched, so no folder is ever created from
            // whitespace. The error is logged and thrown as a plain Exception.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                var message = "TemplateName is null, empty or whitespace.";
                _logger.Error(message);
                throw new Exception(message);
            }

            CompanyId = companyId;
            TemplateName = templateName;

            // Builds the folder chain one level at a time, ending at
            // <companyId>\Template\JournalByRow\<templateName> under ApplicationData. Each level
            // is created only when missing, so constructing again leaves existing folders and the
            // database file alone.
            var baseFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(baseFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(baseFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }
            var localDbPath = Path.Combine(baseFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(localDbPath))
            {
                Directory.CreateDirectory(localDbPath);
            }

            var templatePath = Path.Combine(baseFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template");
            if (!Directory.Exists(templatePath))
            {
                Directory.CreateDirectory(templatePath);
            }
            var journalByRowtemplatePath = Path.Combine(baseFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "JournalByRow");
            if (!Directory.Exists(journalByRowtemplatePath))
            {
                Directory.CreateDirectory(journalByRowtemplatePath);
            }
            var journalByRowtemplateNamePath = Path.Combine(baseFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "JournalByRow", templateName);
            if (!Directory.Exists(journalByRowtemplateNamePath))
            {
                Directory.CreateDirectory(journalByRowtemplateNamePath);
            }

            var localDbFilePath = Path.Combine(journalByRowtemplateNamePath, "JournalByRowTemplateFieldMapping.db");
            // FailIfMissing=false lets the first Open create the database file. Pooling=false
            // makes disposing a connection close the file instead of keeping it pooled, so no
            // connection holds the file once a call returns.
            localDbConnectionString = $@"Data Source=""{localDbFilePath}""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the table when absent, then inserts one row per mapping, with CreatedBy set to
        /// userName on every row. A null list only creates the table, and an empty list inserts
        /// nothing. No transaction wraps the loop: if the third of five inserts throws, the first
        /// two rows stay saved and the exception is logged and rethrown. The table has no key, so
        /// calling twice with the same list stores each mapping twice.
        /// </summary>
        public void AddJournalByRowTemplateFieldMapping(List<JournalByRowTemplateFieldMapping> JournalByRowTemplateFieldMappings, string userName)
        {
            try
            {
                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS JournalByRowTemplateFieldMapping(PririRaColumnName TEXT, JournalByRowTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        if (JournalByRowTemplateFieldMappings != null)
                        {
                            foreach (var journalByRowTemplateFieldMapping in JournalByRowTemplateFieldMappings)
                            {
                                command.CommandText = @"INSERT INTO JournalByRowTemplateFieldMapping(PririRaColumnName, JournalByRowTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @JournalByRowTemplateColumnName, @CreatedBy, @CreatedDate)";
                                // The one command object is reused for every row, so the previous
                                // row's parameters are cleared first. Without this, the same
                                // parameter names would be added again on each pass.
                                command.Parameters.Clear();

                                var parameterPririRaColumnName = command.CreateParameter();
                                parameterPririRaColumnName.ParameterName = "@PririRaColumnName";
                                parameterPririRaColumnName.Value = journalByRowTemplateFieldMapping.PririRaColumnName;
                                command.Parameters.Add(parameterPririRaColumnName);

                                var parameterJournalByRowTemplateColumnName = command.CreateParameter();
                                parameterJournalByRowTemplateColumnName.ParameterName = "@JournalByRowTemplateColumnName";
                                parameterJournalByRowTemplateColumnName.Value = journalByRowTemplateFieldMapping.JournalByRowTemplateColumnName;
                                command.Parameters.Add(parameterJournalByRowTemplateColumnName);

                                var parameterCreatedBy = command.CreateParameter();
                                parameterCreatedBy.ParameterName = "@CreatedBy";
                                parameterCreatedBy.Value = userName;
                                command.Parameters.Add(parameterCreatedBy);

                                var parameterCreatedDate = command.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                // Taken per row, so rows inserted in one call can carry slightly
                                // different timestamps.
                                parameterCreatedDate.Value = DateTime.Now;
                                command.Parameters.Add(parameterCreatedDate);

                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while adding JournalByRow Template field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        /// <summary>
        /// Deletes the template's folder recursively, taking its database file and anything else
        /// inside it. A folder that does not exist is not an error.
        /// </summary>
        public void DeleteJournalByRowTemplateFieldMappings()
        {
            try
            {
                var baseFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                var journalByRowFolderPath = Path.GetFullPath(Path.Combine(baseFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "JournalByRow"));
                // GetFullPath resolves '.' and '..' segments, and TrimEnd strips trailing
                // separators so that GetDirectoryName returns the real parent. For TemplateName
                // "A" the path ends in JournalByRow\A, whose parent equals journalByRowFolderPath.
                // For "..\A" it resolves to Template\A, whose parent is Template, so the check
                // below throws.
                var journalByRowTemplateNamePath = Path.GetFullPath(Path.Combine(journalByRowFolderPath, TemplateName)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                // Only a folder directly under the company's JournalByRow folder may be deleted.
                if (!string.Equals(Path.GetDirectoryName(journalByRowTemplateNamePath), journalByRowFolderPath, StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception("TemplateName does not name a folder directly inside the JournalByRow template folder.");
                }
                if (Directory.Exists(journalByRowTemplateNamePath))
                {
                    // The true flag deletes the contents as well. Without it, a folder that still
                    // holds the .db file would make Delete throw.
                    Directory.Delete(journalByRowTemplateNamePath, true);
                }
            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while deleting JournalByRow template field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        /// <summary>
        /// Returns every stored mapping in the order SQLite yields the rows, since no ORDER BY is
        /// given. The table is created first, so an absent or empty table gives an empty list.
        /// </summary>
        public List<JournalByRowTemplateFieldMapping> GetJournalByRowTemplateFieldMappings()
        {
            try
            {
                var journalByRowTemplateFieldMappings = new List<JournalByRowTemplateFieldMapping>();
                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS JournalByRowTemplateFieldMapping(PririRaColumnName TEXT, JournalByRowTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();

                        command.CommandText = "SELECT PririRaColumnName, JournalByRowTemplateColumnName, CreatedBy, CreatedDate FROM JournalByRowTemplateFieldMapping";
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var gstr1FieldMapping = new JournalByRowTemplateFieldMapping();
                                    // NULL text columns map to null.
                                    gstr1FieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    gstr1FieldMapping.JournalByRowTemplateColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    gstr1FieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    // CreatedDate is read as text and parsed. If parsing fails,
                                    // TryParse leaves createdDateTime at default(DateTime), i.e.
                                    // DateTime.MinValue, and no error is raised.
                                    DateTime.TryParse(reader.GetString(3), out var createdDateTime);
                                    gstr1FieldMapping.CreatedDate = createdDateTime;

                                    journalByRowTemplateFieldMappings.Add(gstr1FieldMapping);
                                }
                            }
                        }
                    }
                }
                return journalByRowTemplateFieldMappings;
            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while getting JournalByRow Template field mapping with gstr1. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the names of the immediate subfolders of the company's JournalByRow folder, one
        /// for each template folder the two-argument constructor has created. The order is whatever
        /// Directory.GetDirectories returns, with no sorting here, and a missing folder yields an
        /// empty list.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                var templateNames = new List<string>();
                var baseFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                var journalByRowTemplateNamePath = Path.Combine(baseFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "JournalByRow");
                if (Directory.Exists(journalByRowTemplateNamePath))
                {
                    foreach (var directory in Directory.GetDirectories(journalByRowTemplateNamePath))
                    {
                        // DirectoryInfo.Name gives only the last path segment, i.e. the template
                        // name without its parent path.
                        var info = new DirectoryInfo(directory);
                        templateNames.Add(info.Name);
                    }
                    return templateNames;
                }
                else
                {
                    return new List<string>();
                }
            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while getting template names. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        #endregion
    }
}

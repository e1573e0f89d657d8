/*
 * Saves and loads the column mappings of one named debit-note column template, each template
 * having its own SQLite file under the roaming application-data folder. The folder path is made of
 * the company id, a fixed category folder and the template name. Only the two-argument constructor
 * checks the name, creates the folders and sets the connection string that the add and get methods
 * open. Those two methods create the table when it is absent, so either can run first on a new
 * file. Deleting drops the template's folder, and listing templates reads the folder names, so
 * constructing an instance with a name is enough to make that name show up in the list.
 */
using LocalDbDataLayer.Interface.DebitNotesByColumnTemplate;
using BusinessEntity.DebitNotesByColumnTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.DebitNotesTemplate
{
    public class DebitNotesByColumnTemplateFieldMappingDl : IDebitNotesByColumnTemplateFieldMappingDl
    {
        /// <summary>
        /// Part of every folder path built here, alongside the template name.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Left null by the one-argument constructor; otherwise the checked name that forms the
        /// template's own folder.
        /// </summary>
        public string TemplateName { get; }
        /// <summary>
        /// log4net logger named after this class; each catch block logs through it before
        /// rethrowing.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Empty until the two-argument constructor fills it, so adding or reading mappings needs
        /// an instance built that way.
        /// </summary>
        string localDbConnectionString = string.Empty;

        /// <summary>
        /// Keeps only the company id; GetTemplateNames is the one method here that needs neither a
        /// template name nor a connection string.
        /// </summary>
        public DebitNotesByColumnTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public DebitNotesByColumnTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // A blank name is refused before the file system is touched, because it is used as a
            // folder name.
            if(string.IsNullOrWhiteSpace(templateName))
            {
                string excMsg = "TemplateName is null, empty or whitespace.";
                _logger.Error(excMsg);
                throw new Exception(excMsg);
            }

            CompanyId = companyId;
            TemplateName = templateName;

            // The folders are checked and made one level at a time, so the first call for a new
            // company or template creates the whole chain and later calls change nothing.
            string roamingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally"));
            }
            string companyFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }
            string templateFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template");
            if (!Directory.Exists(templateFolderPath))
            {
                Directory.CreateDirectory(templateFolderPath);
            }
            string debitNotesByColumnFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "DebitNotesByColumn");
            if (!Directory.Exists(debitNotesByColumnFolderPath))
            {
                Directory.CreateDirectory(debitNotesByColumnFolderPath);
            }
            // This last level is one folder per template name, so each template's mappings live in
            // a separate database file.
            string templateNameFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "DebitNotesByColumn", templateName);
            if (!Directory.Exists(templateNameFolderPath))
            {
                Directory.CreateDirectory(templateNameFolderPath);
            }

            string localDbFilePath = Path.Combine(templateNameFolderPath, "DebitNotesByColumnTemplateFieldMapping.db");
            // Quoting the path keeps spaces or semicolons inside Data Source; FailIfMissing=false
            // lets opening create the file, Pooling=false releases it when each connection closes,
            // and BinaryGUID=False keeps GUIDs as text.
            localDbConnectionString = string.Format(@"Data Source={0}; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", @"""" + localDbFilePath + @"""");
        }

        /// <summary>
        /// Adds each mapping in the list as another row, with the same user name for all and the
        /// local time taken at each insert.
        /// </summary>
        public void AddDebitNotesByColumnTemplateFieldMapping(List<DebitNotesByColumnTemplateFieldMapping> debitNotesByColumnTemplateFieldMappings, string userName)
        {
            try
            {                              
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // Run first because the file may be new and empty after opening.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS DebitNotesByColumnTemplateFieldMapping(PririRaColumnName TEXT, DebitNotesByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // With a null or empty list nothing is inserted, but the table still
                        // exists afterwards.
                        if (debitNotesByColumnTemplateFieldMappings != null)
                        {
                            foreach (var debitNotesByColumnTemplateFieldMapping in debitNotesByColumnTemplateFieldMappings)
                            {
                                // The same command is reused for every row; with no key on the
                                // table, repeating a mapping stores it again as a second row.
                                cmd.CommandText = @"INSERT INTO DebitNotesByColumnTemplateFieldMapping(PririRaColumnName, DebitNotesByColumnTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @DebitNotesByColumnTemplateColumnName, @CreatedBy, @CreatedDate)";
                                // Needed so parameters from the previous iteration are removed
                                // before this row's four are added.
                                cmd.Parameters.Clear();

                                var parameterPririRaColumnName = cmd.CreateParameter();
                                parameterPririRaColumnName.ParameterName = "@PririRaColumnName";
                                parameterPririRaColumnName.Value = debitNotesByColumnTemplateFieldMapping.PririRaColumnName;
                                cmd.Parameters.Add(parameterPririRaColumnName);

                                var parameterDebitNotesByColumnTemplateColumnName = cmd.CreateParameter();
                                parameterDebitNotesByColumnTemplateColumnName.ParameterName = "@DebitNotesByColumnTemplateColumnName";
                                parameterDebitNotesByColumnTemplateColumnName.Value = debitNotesByColumnTemplateFieldMapping.DebitNotesByColumnTemplateColumnName;
                                cmd.Parameters.Add(parameterDebitNotesByColumnTemplateColumnName);

                                var parameterCreatedBy = cmd.CreateParameter();
                                parameterCreatedBy.ParameterName = "@CreatedBy";
                                parameterCreatedBy.Value = userName;
                                cmd.Parameters.Add(parameterCreatedBy);

                                var parameterCreatedDate = cmd.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                // Taken separately for each row, so times within one call may
                                // differ slightly.
                                parameterCreatedDate.Value = DateTime.Now;
                                cmd.Parameters.Add(parameterCreatedDate);

                                // Rows are committed one at a time with no transaction, so a
                                // failure partway keeps the rows already inserted and passes the
                                // exception to the catch.
                                cmd.ExecuteNonQuery();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding DebitNotes Template field mapping with gstr1. " + "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrows with the original stack trace once the details are logged.
                throw;
            }
        }

        /// <summary>
        /// Deletes the template's folder and its database file; an instance made without a template
        /// name cannot build this path, and a missing folder is simply left alone.
        /// </summary>
        public void DeleteDebitNotesByColumnTemplateFieldMappings()
        {
            try
            {
                string roamingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // Rebuilds the same path the two-argument constructor created.
                string templateNameFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(),"Template", "DebitNotesByColumn", TemplateName);
                if (Directory.Exists(templateNameFolderPath))
                {
                    // The recursive flag is required since the folder is not empty; the template
                    // then drops out of GetTemplateNames.
                    Directory.Delete(templateNameFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting debitNotes ByColumn template field mapping with gstr1. " + "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns all stored mappings of this template, in whatever order SQLite yields them, or
        /// an empty list if none were added.
        /// </summary>
        public List<DebitNotesByColumnTemplateFieldMapping> GetDebitNotesByColumnTemplateFieldMappings()
        {
            try
            {
                List<DebitNotesByColumnTemplateFieldMapping> debitNotesByColumnTemplateFieldMappings = new List<DebitNotesByColumnTemplateFieldMapping>();

                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // Ensures the table exists so a fresh file reads as no rows rather than an
                        // error.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS DebitNotesByColumnTemplateFieldMapping(PririRaColumnName TEXT, DebitNotesByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // Columns are selected in the order the reader below reads by ordinal, 0
                        // to 3.
                        cmd.CommandText = @"SELECT PririRaColumnName, DebitNotesByColumnTemplateColumnName, CreatedBy, CreatedDate FROM DebitNotesByColumnTemplateFieldMapping";
                        using (SQLiteDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    DebitNotesByColumnTemplateFieldMapping debitNotesByColumnTemplateFieldMapping = new DebitNotesByColumnTemplateFieldMapping();
                                    // A NULL value in a text column, for example when a mapping was
                                    // saved with a null name or user, is read as null.
                                    debitNotesByColumnTemplateFieldMapping.PririRaColumnName = dr.IsDBNull(0) ? null : dr.GetString(0);
                                    debitNotesByColumnTemplateFieldMapping.DebitNotesByColumnTemplateColumnName = dr.IsDBNull(1) ? null : dr.GetString(1);
                                    debitNotesByColumnTemplateFieldMapping.CreatedBy = dr.IsDBNull(2) ? null : dr.GetString(2);
                                    DateTime createdDate;
                                    // An unparsable value leaves createdDate as DateTime.MinValue,
                                    // and the row is kept.
                                    DateTime.TryParse(dr.GetString(3), out createdDate);
                                    debitNotesByColumnTemplateFieldMapping.CreatedDate = createdDate;
                                    debitNotesByColumnTemplateFieldMappings.Add(debitNotesByColumnTemplateFieldMapping);
                                }
                            }
                        }
                    }
                }

                return debitNotesByColumnTemplateFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting by column DebitNotes Template field mapping with gstr1. " + "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads template names from folder names alone, with no database access, so an instance
        /// built with only a company id can call it.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> templateNamesList = new List<string>();

                string roamingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string debitNotesByColumnFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "DebitNotesByColumn");
                string[] fileEntries = { };
                if (Directory.Exists(debitNotesByColumnFolderPath))
                {
                    // Each direct subfolder counts as one template; names come back unsorted.
                    fileEntries = Directory.GetDirectories(debitNotesByColumnFolderPath);
                    foreach (string item in fileEntries)
                    {
                        DirectoryInfo directory = new DirectoryInfo(item);
                        templateNamesList.Add(directory.Name);
                    }
                    return templateNamesList;
                }
                else
                {
                    // Without the category folder there are no templates, so an empty list is
                    // returned.
                    return new List<string>();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting template names. " + "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

/*
 * Keeps the column-mapping rows of one named credit-note column template in a separate SQLite file
 * under the user's roaming application-data folder. The file's path is built from the company id,
 * a fixed category folder and the template name. The two-argument constructor checks the name,
 * creates the folder chain and builds the connection string that the add and get methods share.
 * Both of those methods create the table if it is missing before using it, so they work on a new
 * file in either order. Deleting removes the template's whole folder, and listing templates reads
 * folder names back, so a template is listed as soon as an instance has been built with its name.
 */
using LocalDbDataLayer.Interface.CreditNotesByColumnTemplate;
using BusinessEntity.CreditNotesByColumnTemplate;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.CreditNotesTemplate
{
    public class CreditNotesByColumnTemplateFieldMappingDl : ICreditNotesByColumnTemplateFieldMappingDl
    {
        /// <summary>
        /// Company identity, used as one folder level in every path this class builds.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Null when the one-argument constructor is used; otherwise the checked name, used as the
        /// last folder level.
        /// </summary>
        public string TemplateName { get; }
        /// <summary>
        /// log4net logger named after this class; every failure here is logged through it before
        /// being rethrown.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Stays empty unless the two-argument constructor runs, so the database methods need an
        /// instance built that way.
        /// </summary>
        string localDbConnectionString = string.Empty;

        /// <summary>
        /// Sets only the company id and leaves no template name or connection string; of this
        /// class's methods only GetTemplateNames needs neither.
        /// </summary>
        public CreditNotesByColumnTemplateFieldMappingDl(Guid companyId)
        {
            CompanyId = companyId;
        }

        public CreditNotesByColumnTemplateFieldMappingDl(Guid companyId, string templateName)
        {
            // Rejects a null, empty or blank name before any folder is made, since the name
            // becomes a directory.
            if(string.IsNullOrWhiteSpace(templateName))
            {
                string excMsg = "TemplateName is null, empty or whitespace.";
                _logger.Error(excMsg);
                throw new Exception(excMsg);
            }

            CompanyId = companyId;
            TemplateName = templateName;

            // Each level of the folder chain is checked and created in turn, so the first use for
            // a company or template builds the full path and a later use leaves existing folders
            // as they are.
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
            string creditNotesByColumnFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "CreditNotesByColumn");
            if (!Directory.Exists(creditNotesByColumnFolderPath))
            {
                Directory.CreateDirectory(creditNotesByColumnFolderPath);
            }
            // Each template gets its own folder, so two templates for one company sit as sibling
            // folders under the same category folder, which is what GetTemplateNames lists.
            string templateNameFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString(), "Template", "CreditNotesByColumn", templateName);
            if (!Directory.Exists(templateNameFolderPath))
            {
                Directory.CreateDirectory(templateNameFolderPath);
            }

            string localDbFilePath = Path.Combine(templateNameFolderPath, "CreditNotesByColumnTemplateFieldMapping.db");
            // The path is wrapped in double quotes so spaces or semicolons in it stay part of Data
            // Source; FailIfMissing=false lets opening create the file, Pooling=false closes the
            // file with each connection, and BinaryGUID=False stores GUIDs as text.
            localDbConnectionString = string.Format(@"Data Source={0}; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;", @"""" + localDbFilePath + @"""");
        }

        /// <summary>
        /// Appends every mapping in the list as a new row, stamping each with the given user name
        /// and the local time of its insert.
        /// </summary>
        public void AddCreditNotesByColumnTemplateFieldMapping(List<CreditNotesByColumnTemplateFieldMapping> creditNotesByColumnTemplateFieldMappings, string userName)
        {
            try
            {                              
                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // The table is created here because opening the connection may have just
                        // created an empty file.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS CreditNotesByColumnTemplateFieldMapping(PririRaColumnName TEXT, CreditNotesByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // A null or empty list leaves only the table creation done.
                        if (creditNotesByColumnTemplateFieldMappings != null)
                        {
                            foreach (var creditNotesByColumnTemplateFieldMapping in creditNotesByColumnTemplateFieldMappings)
                            {
                                // One command object is reused for every row; the table has no
                                // key, so a mapping saved twice gives two rows.
                                cmd.CommandText = @"INSERT INTO CreditNotesByColumnTemplateFieldMapping(PririRaColumnName, CreditNotesByColumnTemplateColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @CreditNotesByColumnTemplateColumnName, @CreatedBy, @CreatedDate)";
                                // Clearing stops the previous row's parameters from piling up on
                                // the reused command.
                                cmd.Parameters.Clear();

                                var parameterPririRaColumnName = cmd.CreateParameter();
                                parameterPririRaColumnName.ParameterName = "@PririRaColumnName";
                                parameterPririRaColumnName.Value = creditNotesByColumnTemplateFieldMapping.PririRaColumnName;
                                cmd.Parameters.Add(parameterPririRaColumnName);

                                var parameterCreditNotesByColumnTemplateColumnName = cmd.CreateParameter();
                                parameterCreditNotesByColumnTemplateColumnName.ParameterName = "@CreditNotesByColumnTemplateColumnName";
                                parameterCreditNotesByColumnTemplateColumnName.Value = creditNotesByColumnTemplateFieldMapping.CreditNotesByColumnTemplateColumnName;
                                cmd.Parameters.Add(parameterCreditNotesByColumnTemplateColumnName);

                                var parameterCreatedBy = cmd.CreateParameter();
                                parameterCreatedBy.ParameterName = "@CreatedBy";
                                parameterCreatedBy.Value = userName;
                                cmd.Parameters.Add(parameterCreatedBy);

                                var parameterCreatedDate = cmd.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                // DateTime.Now is read per row, so rows from one call can carry
                                // slightly different times.
                                parameterCreatedDate.Value = DateTime.Now;
                                cmd.Parameters.Add(parameterCreatedDate);

                                // Each insert runs on its own without a surrounding transaction,
                                // so if one fails, rows inserted before it stay stored and the
                                // exception goes to the catch below.
                                cmd.ExecuteNonQuery();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding CreditNotes Template field mapping with gstr1. " + "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // The bare throw keeps the original stack trace for the caller after the detail is
                // logged.
                throw;
            }
        }

        /// <summary>
        /// Removes the template's folder together with its database file and anything else in it;
        /// needs an instance made with a template name, and does nothing if the folder is already
        /// gone.
        /// </summary>
        public void DeleteCreditNotesByColumnTemplateFieldMappings()
        {
            try
            {
                // The path is rebuilt from the properties and matches the folder the two-argument
                // constructor created.
                string roamingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string templateNameFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(),"Template", "CreditNotesByColumn", TemplateName);
                if (Directory.Exists(templateNameFolderPath))
                {
                    // A recursive delete is needed because the folder holds the database file;
                    // afterwards the template no longer appears in GetTemplateNames.
                    Directory.Delete(templateNameFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting creditNotes ByColumn template field mapping with gstr1. " + "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads every stored mapping of this template in the order SQLite returns them, since
        /// there is no ORDER BY, and returns an empty list when nothing was added.
        /// </summary>
        public List<CreditNotesByColumnTemplateFieldMapping> GetCreditNotesByColumnTemplateFieldMappings()
        {
            try
            {
                List<CreditNotesByColumnTemplateFieldMapping> creditNotesByColumnTemplateFieldMappings = new List<CreditNotesByColumnTemplateFieldMapping>();

                using (SQLiteConnection conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // Creating the table first lets a read on a fresh file return an empty
                        // list instead of failing on a missing table.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS CreditNotesByColumnTemplateFieldMapping(PririRaColumnName TEXT, CreditNotesByColumnTemplateColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // The column order here fixes the ordinals 0 to 3 used below.
                        cmd.CommandText = @"SELECT PririRaColumnName, CreditNotesByColumnTemplateColumnName, CreatedBy, CreatedDate FROM CreditNotesByColumnTemplateFieldMapping";
                        using (SQLiteDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    CreditNotesByColumnTemplateFieldMapping creditNotesByColumnTemplateFieldMapping = new CreditNotesByColumnTemplateFieldMapping();
                                    // A column that is NULL, as it is when a mapping was saved with a
                                    // null value, is read as null.
                                    creditNotesByColumnTemplateFieldMapping.PririRaColumnName = dr.IsDBNull(0) ? null : dr.GetString(0);
                                    creditNotesByColumnTemplateFieldMapping.CreditNotesByColumnTemplateColumnName = dr.IsDBNull(1) ? null : dr.GetString(1);
                                    creditNotesByColumnTemplateFieldMapping.CreatedBy = dr.IsDBNull(2) ? null : dr.GetString(2);
                                    DateTime createdDate;
                                    // If the stored text does not parse, TryParse leaves
                                    // createdDate at DateTime.MinValue and the row is still
                                    // returned.
                                    DateTime.TryParse(dr.GetString(3), out createdDate);
                                    creditNotesByColumnTemplateFieldMapping.CreatedDate = createdDate;
                                    creditNotesByColumnTemplateFieldMappings.Add(creditNotesByColumnTemplateFieldMapping);
                                }
                            }
                        }
                    }
                }

                return creditNotesByColumnTemplateFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting by column CreditNotes Template field mapping with gstr1. " + "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Lists the company's template names by reading folder names without opening any database,
        /// so it works on an instance made with only a company id.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            try
            {
                List<string> templateNamesList = new List<string>();

                string roamingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string creditNotesByColumnFolderPath = Path.Combine(roamingFolderPath, "PririRaApp", "LocalDb", "Tally", CompanyId.ToString(), "Template", "CreditNotesByColumn");
                string[] fileEntries = { };
                if (Directory.Exists(creditNotesByColumnFolderPath))
                {
                    // Only direct subfolders are read, one per template, and the names are not
                    // sorted.
                    fileEntries = Directory.GetDirectories(creditNotesByColumnFolderPath);
                    foreach (string item in fileEntries)
                    {
                        DirectoryInfo directory = new DirectoryInfo(item);
                        templateNamesList.Add(directory.Name);
                    }
                    return templateNamesList;
                }
                else
                {
                    // A company that has never had a template folder yields an empty list rather
                    // than an error.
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

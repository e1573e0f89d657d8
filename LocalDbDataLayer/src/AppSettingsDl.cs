/*
 * Stores application settings as name/value rows in a per-user SQLite file under the roaming
 * application data folder. The constructor builds the folder and the connection string once. Each
 * public method then opens its own short-lived connection, creates the AppSettings table if it is
 * absent, and runs one statement or one loop. Settings can be wiped in bulk, read all at once,
 * read by name, or appended with the caller's user name and the current local time. Any exception
 * is logged with its detail and rethrown unchanged, so callers still see the original failure.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data.SQLite;
using System.Data.Common;
using BusinessEntity.Interface;
using BusinessEntity;
using System.IO;
using log4net;
using Utility;

namespace LocalDbDataLayer
{
    /// <summary>
    /// Reads and writes the AppSettings table. This class has no update and no per-name delete, so
    /// here a setting changes only by deleting all rows and adding again, or by adding another row
    /// with the same name.
    /// </summary>
    public class AppSettingsDl : Interface.IAppSettingsDl
    {
        /// <summary>
        /// Logger named after this class, so log configuration can filter these messages by type.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Set once by the constructor and shared by every method, each of which opens a fresh
        /// connection with it.
        /// </summary>
        string localDbConnectionString = string.Empty;
        /// <summary>
        /// Creating an instance touches the file system: the settings folder is created if missing,
        /// while the database file itself only appears on the first Open.
        /// </summary>
        public AppSettingsDl()
        {
            // Example: ...\AppData\Roaming\PririRaApp\LocalDb\AppSettings\AppSettings.db.
            string pririRaAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) , "PririRaApp", "LocalDb", "AppSettings");
            
            if (!Directory.Exists(pririRaAppDataPath))
                Directory.CreateDirectory(pririRaAppDataPath);
           
            _logger.Info("appSettingsPath : " + pririRaAppDataPath);

            string dbFilePath = Path.Combine(pririRaAppDataPath, "AppSettings.db");

            // FailIfMissing=false lets Open create AppSettings.db on first use, and Pooling=false
            // means disposing a connection really releases the file. BinaryGUID=False keeps GUIDs
            // as text. The path is wrapped in double quotes so that spaces in the profile folder
            // do not break the connection string.
            localDbConnectionString = string.Format(@"Data Source=""" + dbFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Delete all application settings
        /// </summary>
        public void DeleteAllAppSettings()
        {
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        //Create table if not exists..
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS AppSettings(AppSettingsName TEXT, AppSettingsValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        // Every method repeats this CREATE TABLE IF NOT EXISTS, so any of them can
                        // be called first on a brand-new file. The statement does nothing once the
                        // table exists.
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "DELETE FROM AppSettings";
                        // Removes every row but keeps the table, so later reads return an empty
                        // list rather than failing.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting app settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw rethrows the same exception, with its original stack trace, after
                // logging.
                throw;
            }
        }

        /// <summary>
        /// Get all application settings
        /// </summary>
        public List<IPririRaAppSettings> GetAppSettings()
        {
            try
            {
                // Created before the connection opens, so an empty table yields an empty list,
                // never null.
                List<IPririRaAppSettings> appSettingsList = new List<IPririRaAppSettings>();

                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        //Create table if not exists..
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS AppSettings(AppSettingsName TEXT, AppSettingsValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "SELECT AppSettingsName, AppSettingsValue, CreatedBy, CreatedDate FROM AppSettings";

                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.HasRows)
                            {
                                while (rdr.Read())
                                {
                                    // One new entity per row. The list keeps the order the reader
                                    // returns, which the query does not fix because it has no
                                    // ORDER BY.
                                    IPririRaAppSettings appSettings = new PririRaAppSettings();
                                    appSettings.AppSettingsName = rdr.GetString(0);
                                    appSettings.AppSettingsValue = rdr.GetString(1);
                                    appSettings.CreatedBy = rdr.GetString(2);

                                    DateTime createdDate;
                                    // CreatedDate is read as text and parsed. If parsing fails,
                                    // TryParse leaves DateTime.MinValue, so a bad stored date
                                    // gives that value instead of an exception.
                                    DateTime.TryParse(rdr.GetString(3), out createdDate);
                                    appSettings.CreatedDate = createdDate;

                                    appSettingsList.Add(appSettings);
                                }
                            }
                        }
                    }
                }

                return appSettingsList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting app settings list. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get App Settings for Name
        /// </summary>
        public IPririRaAppSettings GetAppSettings(string appSettingName)
        {
            try
            {
                // Returned as is when no row matches, so callers get an entity with unset fields
                // rather than null and must test its fields to tell that a setting is missing.
                IPririRaAppSettings appSettings = new PririRaAppSettings();

                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        //Create table if not exists..
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS AppSettings(AppSettingsName TEXT, AppSettingsValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "SELECT AppSettingsName, AppSettingsValue, CreatedBy, CreatedDate FROM AppSettings WHERE AppSettingsName = @AppSettingsName";

                        SQLiteParameter appSettingsNameParam = cmd.CreateParameter();
                        appSettingsNameParam.ParameterName = "@AppSettingsName";
                        // A null name is sent as an empty string, so it matches only rows whose
                        // name is empty.
                        appSettingsNameParam.Value = appSettingName ?? string.Empty;
                        cmd.Parameters.Add(appSettingsNameParam);

                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.HasRows)
                            {
                                // Only the first matching row is read. The table has no unique
                                // constraint, so if a name was added twice the other rows are
                                // ignored.
                                if (rdr.Read())
                                {
                                    appSettings.AppSettingsName = rdr.GetString(0);
                                    appSettings.AppSettingsValue = rdr.GetString(1);
                                    appSettings.CreatedBy = rdr.GetString(2);

                                    DateTime createdDate;
                                    DateTime.TryParse(rdr.GetString(3), out createdDate);
                                    appSettings.CreatedDate = createdDate;
                                }
                            }
                        }
                    }
                }

                return appSettings;
            }
            catch (Exception ex)
            {
                // The log includes the name, or the literal text null when none was given.
                _logger.Error("Exception while getting app settings for " + (appSettingName ?? "null") + ". Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Add list of application settings
        /// </summary>
        public void AddAppSettings(List<IPririRaAppSettings> appSettingsList, string userName)
        {
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS AppSettings(AppSettingsName TEXT, AppSettingsValue TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();

                        // A null list is skipped, leaving only the table creation; an empty list
                        // has the same effect.
                        if (appSettingsList != null)
                        {
                            // The loop variable has the concrete PririRaAppSettings type, so an
                            // element of any other IPririRaAppSettings implementation throws
                            // InvalidCastException here.
                            foreach (PririRaAppSettings appSettings in appSettingsList)
                            {
                                cmd.CommandText = @"INSERT INTO AppSettings(AppSettingsName, AppSettingsValue, CreatedBy, CreatedDate) VALUES(@AppSettingsName, @AppSettingsValue, @CreatedBy, @CreatedDate)";
                                // The same command is reused for each row, so its parameters are
                                // cleared first. Without this, each pass would add another set of
                                // parameters with the same names.
                                cmd.Parameters.Clear();

                                SQLiteParameter appSettingsNameParam = cmd.CreateParameter();
                                appSettingsNameParam.ParameterName = "@AppSettingsName";
                                appSettingsNameParam.Value = appSettings.AppSettingsName;
                                cmd.Parameters.Add(appSettingsNameParam);

                                SQLiteParameter appSettingsValueParam = cmd.CreateParameter();
                                appSettingsValueParam.ParameterName = "@AppSettingsValue";
                                appSettingsValueParam.Value = appSettings.AppSettingsValue;
                                cmd.Parameters.Add(appSettingsValueParam);

                                SQLiteParameter createdByParam = cmd.CreateParameter();
                                createdByParam.ParameterName = "@CreatedBy";
                                // All rows of one call share the caller's userName, not any
                                // CreatedBy value held on the entity.
                                createdByParam.Value = userName;
                                cmd.Parameters.Add(createdByParam);

                                SQLiteParameter createdDateParam = cmd.CreateParameter();
                                createdDateParam.ParameterName = "@CreatedDate";
                                // Stamped with local time at insert. Rows in one call may differ
                                // slightly because each takes its own DateTime.Now.
                                createdDateParam.Value = DateTime.Now;
                                cmd.Parameters.Add(createdDateParam);

                                // Each insert runs on its own with no enclosing transaction, so if
                                // one fails, the rows already inserted in this call stay in the
                                // table.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding app settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

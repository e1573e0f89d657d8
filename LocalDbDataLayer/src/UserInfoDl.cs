/*
 * Keeps user information as key/value text rows in a single SQLite table inside UserInfo.db, under
 * the application-data folder. AddUserInfo creates the table if needed and appends one row per
 * dictionary entry. GetUserInfo reads all rows back into one UserInfo object, and DropUserInfo
 * removes the table entirely. Because adding only appends, replacing stored values means dropping
 * the table before adding again.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using LocalDbDataLayer.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Text;
using Utility;

namespace LocalDbDataLayer
{
    public class UserInfoDl : IUserInfoDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Only the UserInfo folder is made here; SQLite creates the database file itself on first
        /// open, because FailIfMissing is false.
        /// </summary>
        public UserInfoDl()
        {
            string applicationDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "UserInfo")))
            {
                Directory.CreateDirectory(Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "UserInfo"));
            }
            string path = Path.Combine(applicationDataFolderPath, "PririRaApp", "LocalDb", "UserInfo", "UserInfo.db");
            localDbConnectionString = $"Data Source=\"{path}\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }

        /// <summary>
        /// Drops the table instead of deleting rows, so a later GetUserInfo finds no table until
        /// AddUserInfo recreates it.
        /// </summary>
        public void DropUserInfo()
        {
            try
            {
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sQLiteConnection.Open();
                    using (SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand())
                    {
                        sQLiteCommand.CommandText = $"DROP TABLE IF EXISTS UserInfo";
                        sQLiteCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while dropping user information table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns null when the table is empty, and also when it does not exist, since this method
        /// does not create it and the failing SELECT is caught. Unlike the other methods, errors
        /// are logged and not rethrown: whatever object was built so far is returned, which may be
        /// null or partly filled.
        /// </summary>
        public IUserInfo GetUserInfo()
        {
            IUserInfo userInformation = null;
            try
            {
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sQLiteConnection.Open();
                    using (SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand())
                    {
                        sQLiteCommand.CommandText = $"SELECT Key, Value FROM UserInfo";
                        using (var reader = sQLiteCommand.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                // The object is created only once a row exists, which lets a null
                                // result signal that nothing is stored.
                                userInformation = new UserInfo();
                                while (reader.Read())
                                {
                                    // Rows are assigned by key through the indexer, so if a key
                                    // was added twice, the row read later is the one the caller
                                    // sees.
                                    userInformation.UserInformation[reader.GetString(0)] = reader.GetString(1);
                                }
                            }
                        }
                    }
                }
                return userInformation;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting user information. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                return userInformation;
            }
        }

        /// <summary>
        /// Inserts one row per key with the local time and keeps existing rows; a null dictionary
        /// only makes sure the table exists.
        /// </summary>
        public void AddUserInfo(Dictionary<string, string> userInformations)
        {
            try
            {
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection(localDbConnectionString))
                {
                    sQLiteConnection.Open();
                    using (SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand())
                    {
                        sQLiteCommand.CommandText = $"CREATE TABLE IF NOT EXISTS UserInfo(Key TEXT, Value TEXT, CreatedDate DATETIME)";
                        sQLiteCommand.ExecuteNonQuery();
                        if (userInformations != null)
                        {
                            foreach (var userInformation in userInformations.Keys)
                            {
                                sQLiteCommand.CommandText = $"INSERT INTO UserInfo(Key, Value, CreatedDate) VALUES(@Key, @Value, @CreatedDate)";
                                // Cleared on each pass because the same command carries every
                                // insert.
                                sQLiteCommand.Parameters.Clear();
                                SQLiteParameter param = sQLiteCommand.CreateParameter();
                                param.ParameterName = "@Key";
                                param.Value = userInformation;
                                sQLiteCommand.Parameters.Add(param);
                                param = sQLiteCommand.CreateParameter();
                                param.ParameterName = "@Value";
                                param.Value = userInformations[userInformation];
                                sQLiteCommand.Parameters.Add(param);
                                param = sQLiteCommand.CreateParameter();
                                param.ParameterName = "@CreatedDate";
                                param.Value = DateTime.Now;
                                sQLiteCommand.Parameters.Add(param);
                                sQLiteCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding user information. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}

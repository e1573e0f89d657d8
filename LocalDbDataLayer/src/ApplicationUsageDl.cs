/*
 * Records application activity events in a local SQLite file and tracks which of them are still
 * waiting to be uploaded. AddActivity inserts a row whose Uploaded flag comes from the entity.
 * GetPendingUploadActivity returns the rows whose flag is 0, and MarkActivityUpload sets the flag
 * to 1 for the given UploadId values. UploadId is the key that ties a pending row to the later
 * mark step, so callers pass back the UploadId values they read. Errors are logged and rethrown.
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
    public class ApplicationUsageDl : Interface.IApplicationUsageDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Built in the constructor and used by each method to open its own connection.
        /// </summary>
        string localDbConnectionString = string.Empty;
        /// <summary>
        /// Only the LocalDb folder is created here. ApplicationUsage.db appears on the first Open
        /// because FailIfMissing=false.
        /// </summary>
        public ApplicationUsageDl()
        {
            string dbRootDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!Directory.Exists(Path.Combine(dbRootDir, "PririRaApp", "LocalDb")))
                Directory.CreateDirectory(Path.Combine(dbRootDir, "PririRaApp", "LocalDb"));

            string dbFilePath = Path.Combine(dbRootDir, "PririRaApp", "LocalDb", "ApplicationUsage.db");

            // No pooling, so each disposed connection releases the file; the file is created on
            // demand, and GUIDs are stored as text rather than blobs.
            localDbConnectionString = string.Format(@"Data Source=""" + dbFilePath + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        public void AddActivity(IActivityMaster activityMaster)
        {
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        // SQLite assigns ActivityId through AUTOINCREMENT, so the insert below
                        // leaves it out. UploadId is the value later used to mark rows as
                        // uploaded.
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS ActivityMaster(ActivityId INTEGER PRIMARY KEY AUTOINCREMENT, UploadId Guid, ActivityName TEXT, Count INTEGER, ActivityDateTime DATETIME, Uploaded BOOLEAN)";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = @"INSERT INTO ActivityMaster(UploadId, ActivityName, Count, ActivityDateTime, Uploaded) VALUES(@UploadId, @ActivityName, @Count, @ActivityDateTime, @Uploaded)";

                        SQLiteParameter uploadIdParam = cmd.CreateParameter();
                        uploadIdParam.ParameterName = "@UploadId";
                        uploadIdParam.Value = activityMaster.UploadId;
                        cmd.Parameters.Add(uploadIdParam);

                        SQLiteParameter activityNameParam = cmd.CreateParameter();
                        activityNameParam.ParameterName = "@ActivityName";
                        activityNameParam.Value = activityMaster.ActivityName;
                        cmd.Parameters.Add(activityNameParam);

                        SQLiteParameter countParam = cmd.CreateParameter();
                        countParam.ParameterName = "@Count";
                        countParam.Value = activityMaster.Count;
                        cmd.Parameters.Add(countParam);

                        SQLiteParameter dateTimeParam = cmd.CreateParameter();
                        dateTimeParam.ParameterName = "@ActivityDateTime";
                        dateTimeParam.Value = activityMaster.ActivityDateTime;
                        cmd.Parameters.Add(dateTimeParam);

                        SQLiteParameter uploadedParam = cmd.CreateParameter();
                        uploadedParam.ParameterName = "@Uploaded";
                        // The entity's own Uploaded value is stored, so only rows added with false
                        // show up in GetPendingUploadActivity.
                        uploadedParam.Value = activityMaster.Uploaded;
                        cmd.Parameters.Add(uploadedParam);

                        cmd.ExecuteNonQuery();

                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding application activity. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets Uploaded to 1 on every row that carries any of the given UploadId values. Unlike
        /// the other methods it does not create the table, so on a file where ActivityMaster does
        /// not exist yet, the update raises an error that is logged and rethrown.
        /// </summary>
        public void MarkActivityUpload(List<Guid> uploadKeys)
        {
            try
            {
                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    // A null list throws here and is logged and rethrown. An empty list opens the
                    // connection and changes nothing. Each key runs as its own statement, with no
                    // transaction around the loop.
                    foreach (Guid uploadKey in uploadKeys)
                    {
                        using (SQLiteCommand cmd = cn.CreateCommand())
                        {
                            cmd.CommandText = @"Update ActivityMaster SET Uploaded=1 WHERE UploadId = @UploadId";

                            SQLiteParameter uploadIdParam = cmd.CreateParameter();
                            uploadIdParam.ParameterName = "@UploadId";
                            uploadIdParam.Value = uploadKey;
                            cmd.Parameters.Add(uploadIdParam);

                            // A key with no matching row updates nothing and raises no error.
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while marking activity as uploaded. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<IActivityMaster> GetPendingUploadActivity()
        {
            try
            {
                List<IActivityMaster> pendingUpload = new List<IActivityMaster>();

                using (SQLiteConnection cn = new SQLiteConnection(localDbConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandText = @"CREATE TABLE IF NOT EXISTS ActivityMaster(ActivityId INTEGER PRIMARY KEY AUTOINCREMENT, UploadId Guid, ActivityName TEXT, Count INTEGER, ActivityDateTime DATETIME, Uploaded BOOLEAN)";
                        cmd.ExecuteNonQuery();

                        // Uploaded is not selected, so the returned entities keep whatever default
                        // ActivityMaster gives that property.
                        cmd.CommandText = @"SELECT ActivityId, UploadId, ActivityName, Count, ActivityDateTime FROM ActivityMaster WHERE Uploaded = 0";

                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {

                            // No HasRows check is needed: Read returns false at once on an empty
                            // result, and the list stays empty.
                            while (rdr.Read())
                            {
                                IActivityMaster activity = new ActivityMaster();
                                // ActivityId and Count come back as 64-bit integers, matching
                                // SQLite's INTEGER storage.
                                activity.ActivityId = rdr.GetInt64(0);
                                activity.UploadId = rdr.GetGuid(1);
                                activity.ActivityName = rdr.GetString(2);
                                activity.Count = rdr.GetInt64(3);
                                activity.ActivityDateTime = rdr.GetDateTime(4);

                                pendingUpload.Add(activity);
                            }
                        }
                    }
                }

                return pendingUpload;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while get pending application activity. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

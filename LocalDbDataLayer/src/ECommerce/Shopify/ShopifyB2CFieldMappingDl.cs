/*
 * Keeps one company's column-name pairs in a SQLite file under the user's roaming application data
 * folder, with the file chosen by company id and by whether the mappings are for sales returns.
 * The constructor only works out the folders and the connection string. The file and table are
 * made lazily, because every method first runs the same CREATE TABLE IF NOT EXISTS, so the methods
 * can be called in any order. Adding appends rows, deleting empties the table and reading returns
 * every row, so replacing a saved set means deleting before adding. Each method logs any exception
 * and rethrows it unchanged.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Shopify;
using LocalDbDataLayer.Interface.ECommerce.Shopify;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.ECommerce.Shopify
{
    /// <summary>
    /// Stores one company's column mappings for consumer sales imports in their own SQLite file.
    /// Each row pairs an PririRa column name with a Shopify column name. Each call opens and
    /// closes its own connection.
    /// </summary>
    public class ShopifyB2CFieldMappingDl : IShopifyB2CFieldMappingDl
    {
        /// <summary>
        /// Named after the declaring type found through reflection, so entries from this class are
        /// logged under its name.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor and used by every method; it fixes the single SQLite file
        /// this instance reads and writes.
        /// </summary>
        string localDbConnectionString = string.Empty;

        /// <summary>
        /// Nothing touches the database here, so building the object never creates the .db file.
        /// With isSalesReturn true, the same table lives in a separate file, which keeps the two
        /// mapping sets apart.
        /// </summary>
        public ShopifyB2CFieldMappingDl(Guid companyId, bool isSalesReturn = false)
        {
            // Get the application data directory of the user profile.
            string localApp = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            // Create PririRa folder for in local data folder
            if (!Directory.Exists(Path.Combine(localApp, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(localApp, "PririRaApp", "LocalDb", "Tally"));
            }
            // The company id's default string form names the folder, for example
            // %AppData%\PririRaApp\LocalDb\Tally\<companyId>\ShopifyFieldMappingB2C.db for
            // ordinary sales.
            string localAppFolder = Path.Combine(localApp, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            // Create folder if does not exists
            if (!Directory.Exists(localAppFolder))
            {
                Directory.CreateDirectory(localAppFolder);
            }
            string localDbFilePath = Path.Combine(localAppFolder, isSalesReturn ? "ShopifySalesReturnFieldMappingB2C.db" : "ShopifyFieldMappingB2C.db");
            // Pooling=false makes each Open connect to the file anew. FailIfMissing=false lets
            // SQLite create the file on the first Open. BinaryGUID=False makes the provider store
            // GUIDs as text.
            localDbConnectionString = string.Format(@"Data Source=""" + localDbFilePath + @"""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Appends one row per mapping, stamped with userName and the local time. Existing rows are
        /// kept, so saving the same pair twice gives two rows. A null or empty list only creates
        /// the table.
        /// </summary>
        public void AddShopifyB2CFieldMapping(List<ShopifyFieldMapping> ShopifyFieldMappings, string userName)
        {
            try
            {
                using (SQLiteConnection cnConnection = new SQLiteConnection(localDbConnectionString))
                {
                    cnConnection.Open();
                    using (SQLiteCommand sqLiteCommand = cnConnection.CreateCommand())
                    {
                        // Runs before any insert so that a brand-new file gets its table;
                        // otherwise the first INSERT on a fresh company folder would fail.
                        sqLiteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS ShopifyB2CFieldMapping(PririRaColumnName TEXT, ShopifyColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqLiteCommand.ExecuteNonQuery();
                        if (ShopifyFieldMappings != null)
                        {
                            // No transaction wraps the loop, so each INSERT commits on its own. If
                            // one fails, the rows before it stay in the table and the exception
                            // leaves the method.
                            foreach (var ShopifyFieldMapping in ShopifyFieldMappings)
                            {
                                sqLiteCommand.CommandText = @"INSERT INTO ShopifyB2CFieldMapping(PririRaColumnName, ShopifyColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @ShopifyColumnName, @CreatedBy, @CreatedDate)";
                                // One command is reused for every row, so the previous row's
                                // parameters are dropped and exactly the four below are bound.
                                sqLiteCommand.Parameters.Clear();

                                var parameterStoreName = sqLiteCommand.CreateParameter();
                                parameterStoreName.ParameterName = "@PririRaColumnName";
                                parameterStoreName.Value = ShopifyFieldMapping.PririRaColumnName;
                                sqLiteCommand.Parameters.Add(parameterStoreName);

                                var parameterAmazonMerchantId = sqLiteCommand.CreateParameter();
                                parameterAmazonMerchantId.ParameterName = "@ShopifyColumnName";
                                parameterAmazonMerchantId.Value = ShopifyFieldMapping.ShopifyColumnName;
                                sqLiteCommand.Parameters.Add(parameterAmazonMerchantId);

                                var parameterCreatedBy = sqLiteCommand.CreateParameter();
                                parameterCreatedBy.ParameterName = "@CreatedBy";
                                parameterCreatedBy.Value = userName;
                                sqLiteCommand.Parameters.Add(parameterCreatedBy);

                                var parameterCreatedDate = sqLiteCommand.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                // Read once per row, so rows saved in one call can carry slightly
                                // different times.
                                parameterCreatedDate.Value = DateTime.Now;
                                sqLiteCommand.Parameters.Add(parameterCreatedDate);

                                sqLiteCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding Shopify field mapping B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw passes the original exception and stack trace to the caller after
                // the detail has been logged.
                throw;
            }
        }

        /// <summary>
        /// Removes every mapping in this file but keeps the table. Creating the table first lets
        /// the DELETE succeed even on a file that has never been written.
        /// </summary>
        public void DeleteShopifyB2CFieldMappings()
        {
            try
            {
                using (SQLiteConnection cnConnection = new SQLiteConnection(localDbConnectionString))
                {
                    cnConnection.Open();
                    using (SQLiteCommand sqLiteCommand = cnConnection.CreateCommand())
                    {
                        sqLiteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS ShopifyB2CFieldMapping(PririRaColumnName TEXT, ShopifyColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqLiteCommand.ExecuteNonQuery();

                        sqLiteCommand.CommandText = @"DELETE FROM ShopifyB2CFieldMapping";
                        sqLiteCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting Shopify field mapping B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when the table has no rows. The SELECT has no ORDER
        /// BY, so the query does not fix the order of the mappings.
        /// </summary>
        public List<ShopifyFieldMapping> GetShopifyB2CFieldMappings()
        {
            try
            {
                List<ShopifyFieldMapping> shopifyFieldMappings = new List<ShopifyFieldMapping>();

                using (SQLiteConnection cnConnection = new SQLiteConnection(localDbConnectionString))
                {
                    cnConnection.Open();

                    using (SQLiteCommand sqLiteCommand = cnConnection.CreateCommand())
                    {
                        sqLiteCommand.CommandText = @"CREATE TABLE IF NOT EXISTS ShopifyB2CFieldMapping(PririRaColumnName TEXT, ShopifyColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        sqLiteCommand.ExecuteNonQuery();

                        sqLiteCommand.CommandText = @"SELECT PririRaColumnName, ShopifyColumnName, CreatedBy, CreatedDate FROM ShopifyB2CFieldMapping";

                        using (SQLiteDataReader sqLiteDataReader = sqLiteCommand.ExecuteReader())
                        {
                            if (sqLiteDataReader.HasRows)
                            {
                                while (sqLiteDataReader.Read())
                                {
                                    var ShopifyFieldMapping = new ShopifyFieldMapping();
                                    // A mapping saved with a null column name or user name is read
                                    // back with null there.
                                    ShopifyFieldMapping.PririRaColumnName = sqLiteDataReader.IsDBNull(0) ? null : sqLiteDataReader.GetString(0);
                                    ShopifyFieldMapping.ShopifyColumnName = sqLiteDataReader.IsDBNull(1) ? null : sqLiteDataReader.GetString(1);
                                    ShopifyFieldMapping.CreatedBy = sqLiteDataReader.IsDBNull(2) ? null : sqLiteDataReader.GetString(2);
                                    // The TryParse result is ignored, so text that does not parse
                                    // leaves createdDate at DateTime.MinValue instead of raising
                                    // an error.
                                    DateTime.TryParse(sqLiteDataReader.GetString(3), out DateTime createdDate);
                                    ShopifyFieldMapping.CreatedDate = createdDate;

                                    shopifyFieldMappings.Add(ShopifyFieldMapping);
                                }
                            }
                        }
                    }
                }

                return shopifyFieldMappings;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting Shopify field mapping B2C. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

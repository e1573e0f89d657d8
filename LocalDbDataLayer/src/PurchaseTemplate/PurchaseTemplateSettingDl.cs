/*
 * Saves, reads and clears a company's purchase template settings in a SQLite file under that
 * company's local folder. The data is split across two tables: one for the main settings rows and
 * one for per-tax-rate SGST, CGST and IGST ledger values. The constructor only prepares the folder
 * and the connection string. Every public call first runs CREATE TABLE IF NOT EXISTS for each
 * table it touches, so calls work on a fresh file in any order. Each step opens and disposes its
 * own connection, and the public add writes the main rows, then the ledger rows, with no
 * transaction spanning them.
 */
using BusinessEntity.PurchaseTemplate;
using log4net;
using LocalDbDataLayer.Interface.PurchaseTemplate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Utility;

namespace LocalDbDataLayer.PurchaseTemplate
{
    /// <summary>
    /// Keeps no company id after construction; the connection string is the only state its methods
    /// share.
    /// </summary>
    public class PurchaseTemplateSettingDl : IPurchaseTemplateSettingDl
    {
        #region Private Members

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once by the constructor to point at PurchaseTemplateSetting.db in the company
        /// folder, and every method opens its connections from it.
        /// </summary>
        private string localDbConnectionString = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the parent folder and the per-company folder under ApplicationData when they are
        /// missing, then builds the connection string. No database work happens here;
        /// FailIfMissing=false lets the first Open create the file.
        /// </summary>
        public PurchaseTemplateSettingDl(Guid companyId)
        {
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
            var localDbFilePath = Path.Combine(localDbPath, "PurchaseTemplateSetting.db");
            // Pooling=false makes disposing a connection close the database file rather than keep
            // it pooled. BinaryGUID=False only changes how GUID values are stored, and this class
            // writes none.
            localDbConnectionString = $@"Data Source=""{localDbFilePath}""; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;";
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Opens a connection only to run CREATE TABLE IF NOT EXISTS. It has no effect on a file
        /// that already has the table, so callers can run it before every operation. Failures are
        /// logged and rethrown.
        /// </summary>
        private void CreatePurchaseTemplateSettingsTable()
        {
            try
            {
                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        // The table has no key or constraints, so inserting equal settings twice
                        // produces duplicate rows. SQLite does not enforce the declared BOOLEAN
                        // and DATETIME types; it stores whatever the provider binds.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS PurchaseTemplateSettings(IsCommonSupplier BOOLEAN, IsAccountingWithInventory BOOLEAN, IsCommonPurchaseLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, CessLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, SupplierName TEXT, PurchaseLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while creating purchase template settings table. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        /// <summary>
        /// Same pattern for the per-tax-rate ledger table; each call costs its own open and close
        /// of the file.
        /// </summary>
        private void CreatePurchaseTemplateGstLedgerSettingsTable()
        {
            try
            {
                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        // TaxRate is TEXT in this table too, which decides how the ledger read
                        // sorts it.
                        command.CommandText = @"CREATE TABLE IF NOT EXISTS PurchaseTemplateGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while creating Purchase Template settings table. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        /// <summary>
        /// Private overload, called only by the public three-argument method, which C# tells apart
        /// by its two parameters. It makes sure the table exists, then inserts one row per setting,
        /// with the same userName on every row. A null list adds nothing. Each insert commits on
        /// its own, so a failure on a later item leaves the earlier rows in place.
        /// </summary>
        private void AddPurchaseTemplateSettings(List<PurchaseTemplateSettings> purchaseTemplateSettingsList, string userName)
        {
            try
            {
                CreatePurchaseTemplateSettingsTable();
                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        if (purchaseTemplateSettingsList != null)
                        {
                            foreach (var purchaseTemplateSettings in purchaseTemplateSettingsList)
                            {
                                command.CommandText = @"INSERT INTO PurchaseTemplateSettings(IsCommonSupplier, IsAccountingWithInventory, IsCommonPurchaseLedger, IsCommonGstLedger, ShippingExpenseLedgerName, CessLedgerName, State, TaxRate, VoucherType, SupplierName, PurchaseLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonSupplier, @IsAccountingWithInventory, @IsCommonPurchaseLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @CessLedgerName, @State, @TaxRate, @VoucherType, @SupplierName, @PurchaseLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // The single command is reused for every row, so its parameter
                                // collection is emptied first. Otherwise each pass would add
                                // another set of parameters with the same names.
                                command.Parameters.Clear();

                                var parameterIsCommonSupplier = command.CreateParameter();
                                parameterIsCommonSupplier.ParameterName = "@IsCommonSupplier";
                                parameterIsCommonSupplier.Value = purchaseTemplateSettings.IsCommonSupplier;
                                command.Parameters.Add(parameterIsCommonSupplier);

                                var parameterIsAccountingWithInventory = command.CreateParameter();
                                parameterIsAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
                                parameterIsAccountingWithInventory.Value = purchaseTemplateSettings.IsAccountingWithInventory;
                                command.Parameters.Add(parameterIsAccountingWithInventory);

                                var parameterIsCommonPurchaseLedger = command.CreateParameter();
                                parameterIsCommonPurchaseLedger.ParameterName = "@IsCommonPurchaseLedger";
                                parameterIsCommonPurchaseLedger.Value = purchaseTemplateSettings.IsCommonPurchaseLedger;
                                command.Parameters.Add(parameterIsCommonPurchaseLedger);

                                var parameterIsCommonGstLedger = command.CreateParameter();
                                parameterIsCommonGstLedger.ParameterName = "@IsCommonGstLedger";
                                parameterIsCommonGstLedger.Value = purchaseTemplateSettings.IsCommonGstLedger;
                                command.Parameters.Add(parameterIsCommonGstLedger);

                                var parameterShippingExpenseLedgerName = command.CreateParameter();
                                parameterShippingExpenseLedgerName.ParameterName = "@ShippingExpenseLedgerName";
                                parameterShippingExpenseLedgerName.Value = purchaseTemplateSettings.ShippingExpenseLedgerName;
                                command.Parameters.Add(parameterShippingExpenseLedgerName);

                                var parameterCessLedgerName = command.CreateParameter();
                                parameterCessLedgerName.ParameterName = "@CessLedgerName";
                                parameterCessLedgerName.Value = purchaseTemplateSettings.CessLedgerName;
                                command.Parameters.Add(parameterCessLedgerName);

                                // The State column is filled from the StateName property, and
                                // GetPurchaseTemplateSettings maps it back the same way. Renaming
                                // either side breaks the round trip.
                                var parameterState = command.CreateParameter();
                                parameterState.ParameterName = "@State";
                                parameterState.Value = purchaseTemplateSettings.StateName;
                                command.Parameters.Add(parameterState);

                                var parameterTaxRate = command.CreateParameter();
                                parameterTaxRate.ParameterName = "@TaxRate";
                                parameterTaxRate.Value = purchaseTemplateSettings.TaxRate;
                                command.Parameters.Add(parameterTaxRate);

                                var parameterVoucherType = command.CreateParameter();
                                parameterVoucherType.ParameterName = "@VoucherType";
                                parameterVoucherType.Value = purchaseTemplateSettings.VoucherType;
                                command.Parameters.Add(parameterVoucherType);

                                var parameterSupplierName = command.CreateParameter();
                                parameterSupplierName.ParameterName = "@SupplierName";
                                parameterSupplierName.Value = purchaseTemplateSettings.SupplierName;
                                command.Parameters.Add(parameterSupplierName);

                                var parameterPurchaseLedger = command.CreateParameter();
                                parameterPurchaseLedger.ParameterName = "@PurchaseLedger";
                                parameterPurchaseLedger.Value = purchaseTemplateSettings.PurchaseLedger;
                                command.Parameters.Add(parameterPurchaseLedger);

                                var parameterSgst = command.CreateParameter();
                                parameterSgst.ParameterName = "@SGST";
                                parameterSgst.Value = purchaseTemplateSettings.SGST;
                                command.Parameters.Add(parameterSgst);

                                var parameterCgst = command.CreateParameter();
                                parameterCgst.ParameterName = "@CGST";
                                parameterCgst.Value = purchaseTemplateSettings.CGST;
                                command.Parameters.Add(parameterCgst);

                                var parameterIgst = command.CreateParameter();
                                parameterIgst.ParameterName = "@IGST";
                                parameterIgst.Value = purchaseTemplateSettings.IGST;
                                command.Parameters.Add(parameterIgst);

                                var parameterCreatedBy = command.CreateParameter();
                                parameterCreatedBy.ParameterName = "@CreatedBy";
                                parameterCreatedBy.Value = userName;
                                command.Parameters.Add(parameterCreatedBy);

                                var parameterCreatedDate = command.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
                                // DateTime.Now is read per row, so rows from one call can differ
                                // slightly in CreatedDate.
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
                _logger.Error($"Exception while adding Purchase Template b2b settings. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        /// <summary>
        /// Inserts the per-tax-rate ledger rows after making sure their table exists. A null list
        /// adds nothing, rows commit one by one, and CreatedBy is userName on each row.
        /// </summary>
        private void AddPurchaseTemplateGstLedgerSettings(List<PurchaseTemplateGstLedgerSettings> purchaseTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                CreatePurchaseTemplateGstLedgerSettingsTable();
                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        if (purchaseTemplateGstLedgerSettingsList != null)
                        {
                            foreach (var purchaseTemplateGstLedgerSettings in purchaseTemplateGstLedgerSettingsList)
                            {
                                command.CommandText = @"INSERT INTO PurchaseTemplateGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // Cleared for the same reason as in the main settings loop: the
                                // command is reused across rows.
                                command.Parameters.Clear();

                                var parameterTaxRate = command.CreateParameter();
                                parameterTaxRate.ParameterName = "@TaxRate";
                                parameterTaxRate.Value = purchaseTemplateGstLedgerSettings.TaxRate;
                                command.Parameters.Add(parameterTaxRate);

                                var parameterSgst = command.CreateParameter();
                                parameterSgst.ParameterName = "@SGST";
                                parameterSgst.Value = purchaseTemplateGstLedgerSettings.SGST;
                                command.Parameters.Add(parameterSgst);

                                var parameterCgst = command.CreateParameter();
                                parameterCgst.ParameterName = "@CGST";
                                parameterCgst.Value = purchaseTemplateGstLedgerSettings.CGST;
                                command.Parameters.Add(parameterCgst);

                                var parameterIgst = command.CreateParameter();
                                parameterIgst.ParameterName = "@IGST";
                                parameterIgst.Value = purchaseTemplateGstLedgerSettings.IGST;
                                command.Parameters.Add(parameterIgst);

                                var parameterCreatedBy = command.CreateParameter();
                                parameterCreatedBy.ParameterName = "@CreatedBy";
                                parameterCreatedBy.Value = userName;
                                command.Parameters.Add(parameterCreatedBy);

                                var parameterCreatedDate = command.CreateParameter();
                                parameterCreatedDate.ParameterName = "@CreatedDate";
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
                _logger.Error($"Exception while adding PurchaseTemplate b2b settings. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the main settings first and the ledger settings second, on separate connections
        /// with no transaction. If the ledger insert fails, the main rows already written stay
        /// saved, and the error is logged here again after the inner method has logged it. Nothing
        /// is deleted first, so to replace settings rather than append to them,
        /// DeletePurchaseTemplateSettings must be called beforehand.
        /// </summary>
        public void AddPurchaseTemplateSettings(List<PurchaseTemplateSettings> purchaseTemplateSettingsList, List<PurchaseTemplateGstLedgerSettings> purchaseTemplateGstLedgerSettingsList, string userName)
        {
            try
            {
                AddPurchaseTemplateSettings(purchaseTemplateSettingsList, userName);
                AddPurchaseTemplateGstLedgerSettings(purchaseTemplateGstLedgerSettingsList, userName);
            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while adding Purchase Template setting. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        /// <summary>
        /// Creates both tables if needed so the DELETE statements cannot fail on a fresh file, then
        /// empties both tables while the file and the table definitions remain. The two deletes
        /// share one connection without a transaction. A failure after the first delete leaves the
        /// main table empty and the ledger rows intact.
        /// </summary>
        public void DeletePurchaseTemplateSettings()
        {
            try
            {
                CreatePurchaseTemplateSettingsTable();
                CreatePurchaseTemplateGstLedgerSettingsTable();
                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        command.CommandText = "DELETE FROM PurchaseTemplateSettings";
                        command.ExecuteNonQuery();

                        command.CommandText = "DELETE FROM PurchaseTemplateGstLedgerSettings";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while deleting purchase template settings. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        /// <summary>
        /// Returns every ledger row ordered by TaxRate, or an empty list when the table has none;
        /// HasRows only skips the loop for an empty result.
        /// </summary>
        public List<PurchaseTemplateGstLedgerSettings> GetPurchaseTemplateGstLedgerSettings()
        {
            try
            {
                var purchaseTemplateGstLedgerSettingsList = new List<PurchaseTemplateGstLedgerSettings>();
                CreatePurchaseTemplateGstLedgerSettingsTable();
                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        // TaxRate is TEXT, so ORDER BY compares strings: rates "5", "12", "18",
                        // "28" come back as "12", "18", "28", "5". Rows with a NULL TaxRate come
                        // first, because SQLite ranks NULL below every value in ascending order.
                        command.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM PurchaseTemplateGstLedgerSettings ORDER BY TaxRate";
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var purchaseTemplateGstLedgerSettings = new PurchaseTemplateGstLedgerSettings();
                                    purchaseTemplateGstLedgerSettings.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    purchaseTemplateGstLedgerSettings.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    purchaseTemplateGstLedgerSettings.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    purchaseTemplateGstLedgerSettings.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    purchaseTemplateGstLedgerSettings.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    // GetString on the DATETIME column reads the stored text. A
                                    // value TryParse cannot read leaves CreatedDate at
                                    // DateTime.MinValue, and no error is raised.
                                    DateTime.TryParse(reader.GetString(5), out var createdDateTime);
                                    purchaseTemplateGstLedgerSettings.CreatedDate = createdDateTime;

                                    purchaseTemplateGstLedgerSettingsList.Add(purchaseTemplateGstLedgerSettings);
                                }
                            }
                        }
                    }
                }
                return purchaseTemplateGstLedgerSettingsList;
            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while getting Purchase Template gst ledger settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        /// <summary>
        /// Returns every main settings row ordered by State descending, or an empty list when there
        /// are none.
        /// </summary>
        public List<PurchaseTemplateSettings> GetPurchaseTemplateSettings()
        {
            try
            {
                var purchaseTemplateSettingsList = new List<PurchaseTemplateSettings>();
                CreatePurchaseTemplateSettingsTable();
                using (var conn = new SQLiteConnection(localDbConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        // DESC on the text State column puts later strings first, so a state "B"
                        // comes before "A". Rows with a NULL State come last, since SQLite treats
                        // NULL as the smallest value.
                        command.CommandText = "SELECT IsCommonSupplier, IsAccountingWithInventory, IsCommonPurchaseLedger, IsCommonGstLedger, ShippingExpenseLedgerName, CessLedgerName,  State, TaxRate, VoucherType, SupplierName, PurchaseLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM PurchaseTemplateSettings ORDER BY State DESC";
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var purchaseTemplateSettings = new PurchaseTemplateSettings();
                                    // The four flags are read directly as booleans, while each
                                    // text column from index 4 to 14 maps NULL to null.
                                    purchaseTemplateSettings.IsCommonSupplier = reader.GetBoolean(0);
                                    purchaseTemplateSettings.IsAccountingWithInventory = reader.GetBoolean(1);
                                    purchaseTemplateSettings.IsCommonPurchaseLedger = reader.GetBoolean(2);
                                    purchaseTemplateSettings.IsCommonGstLedger = reader.GetBoolean(3);
                                    purchaseTemplateSettings.ShippingExpenseLedgerName = reader.IsDBNull(4) ? null : reader.GetString(4);
                                    purchaseTemplateSettings.CessLedgerName = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    purchaseTemplateSettings.StateName = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    purchaseTemplateSettings.TaxRate = reader.IsDBNull(7) ? null : reader.GetString(7);
                                    purchaseTemplateSettings.VoucherType = reader.IsDBNull(8) ? null : reader.GetString(8);
                                    purchaseTemplateSettings.SupplierName = reader.IsDBNull(9) ? null : reader.GetString(9);
                                    purchaseTemplateSettings.PurchaseLedger = reader.IsDBNull(10) ? null : reader.GetString(10);
                                    purchaseTemplateSettings.SGST = reader.IsDBNull(11) ? null : reader.GetString(11);
                                    purchaseTemplateSettings.CGST = reader.IsDBNull(12) ? null : reader.GetString(12);
                                    purchaseTemplateSettings.IGST = reader.IsDBNull(13) ? null : reader.GetString(13);
                                    purchaseTemplateSettings.CreatedBy = reader.IsDBNull(14) ? null : reader.GetString(14);
                                    // Same parsing as in the ledger read: text that cannot be
                                    // parsed gives DateTime.MinValue.
                                    DateTime.TryParse(reader.GetString(15), out var createdDateTime);
                                    purchaseTemplateSettings.CreatedDate = createdDateTime;

                                    purchaseTemplateSettingsList.Add(purchaseTemplateSettings);
                                }
                            }
                        }
                    }
                }
                return purchaseTemplateSettingsList;
            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while getting purchase template settings. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        #endregion
    }
}

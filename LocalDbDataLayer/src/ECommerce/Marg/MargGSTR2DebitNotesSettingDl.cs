/*
 * Keeps two related settings sets for one company in a single SQLite file: a general-settings
 * table of flags and ledger names, and a per-tax-rate GST ledger table. Private helpers create
 * each table if it is absent, and every method that touches a table calls its helper first, so a
 * fresh file never fails with a missing table. The public Add writes the general rows and then the
 * ledger rows, each on its own connection with no shared transaction, so a failure in the second
 * step leaves the first step's rows written. The getters read each table separately, and Delete
 * empties both tables. Each method logs a failure and rethrows it.
 */
using BusinessEntity.ECommerce.Marg;
using log4net;
using LocalDbDataLayer.Interface.ECommerce.Marg;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Text;
using Utility;

namespace LocalDbDataLayer.ECommerce.Marg
{
    public class MargGSTR2DebitNotesSettingDl : IMargGSTR2DebitNotesSettingDl
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string localDbConnectionString = string.Empty;

        /// <summary>
        /// Uses the same company-folder layout as the credit-note mapping store but a different
        /// file name, so both databases sit side by side in one company folder.
        /// </summary>
        public MargGSTR2DebitNotesSettingDl(Guid companyId)
        {
            string applicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!Directory.Exists(Path.Combine(applicationData, "PririRaApp", "LocalDb", "Tally")))
            {
                Directory.CreateDirectory(Path.Combine(applicationData, "PririRaApp", "LocalDb", "Tally"));
            }
            string companyFolderPath = Path.Combine(applicationData, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
            if (!Directory.Exists(companyFolderPath))
            {
                Directory.CreateDirectory(companyFolderPath);
            }

            string appCacheFile = Path.Combine(companyFolderPath, "MargGSTR2DebitNotesSetting.db");
            // Same connection options as the mapping store: there is no pooling, so each disposed
            // connection really closes the file, and the file is created on first Open if it does
            // not exist.
            this.localDbConnectionString = string.Format("Data Source=\"" + appCacheFile + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
        }

        /// <summary>
        /// Opens a separate connection only to run the CREATE statement. Callers then open their
        /// own connection, so each Add, Get or Delete opens the file at least twice.
        /// </summary>
        private void CreateMargGSTR2DebitNotesSettingsTable()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Five flag columns and nine text columns, then the audit pair. The column
                        // named State is fed from and read back into the entity's StateName
                        // property.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR2DebitNotesSettings(IsCommonSupplier BOOLEAN, IsAccountingWithInventory BOOLEAN, " +
                            "IncludeExemptedRecords BOOLEAN, IsCommonPurchaseLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, " +
                            "SupplierName TEXT, PurchaseLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                this._logger.Error($"Exception while creating Marg b2b settings table. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Builds the companion table that holds one row per tax rate, with the SGST, CGST and IGST
        /// ledger names for that rate.
        /// </summary>
        private void CreateMargGSTR2DebitNotesGstLedgerSettingsTable()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(this.localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR2DebitNotesGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, " +
                            "CreatedBy TEXT, CreatedDate DATETIME)";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                this._logger.Error($"Exception while creating Marg b2b settings table. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// A private overload that shares its name with the public Add. It is picked by its
        /// two-parameter signature, so a call from the public method with two arguments lands here
        /// and does not recurse.
        /// </summary>
        private void AddMargGSTR2DebitNotesSettings(List<MargGSTR2Settings> margSettings, string userName)
        {
            try
            {
                // The table must exist before the insert connection runs its statements, because
                // INSERT into a missing table fails.
                CreateMargGSTR2DebitNotesSettingsTable();
                using (SQLiteConnection conn = new SQLiteConnection(this.localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // A null list inserts nothing and is not an error, so the public Add can
                        // pass a null general list and still go on to the ledger list.
                        if (margSettings != null)
                        {
                            foreach (var margSetting in margSettings)
                            {
                                // Inserts one row per list element. CreatedBy and CreatedDate come
                                // from userName and the current time, not from the entity.
                                cmd.CommandText = "INSERT INTO MargGSTR2DebitNotesSettings(IsCommonSupplier, IsAccountingWithInventory, IncludeExemptedRecords, " +
                                    "IsCommonPurchaseLedger, IsCommonGstLedger, ShippingExpenseLedgerName, State, TaxRate, VoucherType, SupplierName, PurchaseLedger, SGST, CGST, IGST, CreatedBy, " +
                                    "CreatedDate) VALUES(@IsCommonSupplier, @IsAccountingWithInventory, " +
                                    "@IncludeExemptedRecords, @IsCommonPurchaseLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @State, @TaxRate, @VoucherType, @SupplierName, " +
                                    "@PurchaseLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                // The command is reused, so the previous row's parameters must be
                                // cleared; without this, the names would be added twice.
                                cmd.Parameters.Clear();

                                var isCommonSupplier = cmd.CreateParameter();
                                isCommonSupplier.ParameterName = "@IsCommonSupplier";
                                isCommonSupplier.Value = margSetting.IsCommonSupplier;
                                cmd.Parameters.Add(isCommonSupplier);

                                var isAccountingWithInventory = cmd.CreateParameter();
                                isAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
                                isAccountingWithInventory.Value = margSetting.IsAccountingWithInventory;
                                cmd.Parameters.Add(isAccountingWithInventory);

                                var includeExemptedRecords = cmd.CreateParameter();
                                includeExemptedRecords.ParameterName = "@IncludeExemptedRecords";
                                includeExemptedRecords.Value = margSetting.IncludeExemptedRecords;
                                cmd.Parameters.Add(includeExemptedRecords);

                                var isCommonPurchaseLedger = cmd.CreateParameter();
                                isCommonPurchaseLedger.ParameterName = "@IsCommonPurchaseLedger";
                                isCommonPurchaseLedger.Value = margSetting.IsCommonPurchaseLedger;
                                cmd.Parameters.Add(isCommonPurchaseLedger);

                                var isCommonGstLedger = cmd.CreateParameter();
                                isCommonGstLedger.ParameterName = "@IsCommonGstLedger";
                                isCommonGstLedger.Value = margSetting.IsCommonGstLedger;
                                cmd.Parameters.Add(isCommonGstLedger);

                                var shippingExpenseLedgerName = cmd.CreateParameter();
                                shippingExpenseLedgerName.ParameterName = "@ShippingExpenseLedgerName";
                                shippingExpenseLedgerName.Value = margSetting.ShippingExpenseLedgerName;
                                cmd.Parameters.Add(shippingExpenseLedgerName);

                                var state = cmd.CreateParameter();
                                state.ParameterName = "@State";
                                // The entity's StateName is stored in the State column; the getter
                                // maps it back into StateName.
                                state.Value = margSetting.StateName;
                                cmd.Parameters.Add(state);

                                var taxRate = cmd.CreateParameter();
                                taxRate.ParameterName = "@TaxRate";
                                // TaxRate goes into a TEXT column, so even a numeric value is kept
                                // and later compared as text.
                                taxRate.Value = margSetting.TaxRate;
                                cmd.Parameters.Add(taxRate);

                                var voucherType = cmd.CreateParameter();
                                voucherType.ParameterName = "@VoucherType";
                                voucherType.Value = margSetting.VoucherType;
                                cmd.Parameters.Add(voucherType);

                                var supplierName = cmd.CreateParameter();
                                supplierName.ParameterName = "@SupplierName";
                                supplierName.Value = margSetting.SupplierName;
                                cmd.Parameters.Add(supplierName);

                                var purchaseLedger = cmd.CreateParameter();
                                purchaseLedger.ParameterName = "@PurchaseLedger";
                                purchaseLedger.Value = margSetting.PurchaseLedger;
                                cmd.Parameters.Add(purchaseLedger);

                                var sgst = cmd.CreateParameter();
                                sgst.ParameterName = "@SGST";
                                sgst.Value = margSetting.SGST;
                                cmd.Parameters.Add(sgst);

                                var cgst = cmd.CreateParameter();
                                cgst.ParameterName = "@CGST";
                                cgst.Value = margSetting.CGST;
                                cmd.Parameters.Add(cgst);

                                var igst = cmd.CreateParameter();
                                igst.ParameterName = "@IGST";
                                igst.Value = margSetting.IGST;
                                cmd.Parameters.Add(igst);

                                var createdBy = cmd.CreateParameter();
                                createdBy.ParameterName = "@CreatedBy";
                                createdBy.Value = userName;
                                cmd.Parameters.Add(createdBy);

                                var createDate = cmd.CreateParameter();
                                createDate.ParameterName = "@CreatedDate";
                                // Each row takes its own local-time timestamp, so rows from one
                                // call can differ by a few ticks.
                                createDate.Value = DateTime.Now;
                                cmd.Parameters.Add(createDate);

                                // There is no transaction around the loop, so each insert commits
                                // by itself and a failure part-way leaves the earlier rows in
                                // place.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this._logger.Error($"Exception while adding Marg b2b settings. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the general-settings insert, but for the per-rate ledger table, with six
        /// bound values per row.
        /// </summary>
        private void AddMargGSTR2DebitNotesGstLedgerSettings(List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                // Creates the ledger table first, so a first-ever save does not fail on the
                // INSERT.
                CreateMargGSTR2DebitNotesGstLedgerSettingsTable();
                using (SQLiteConnection conn = new SQLiteConnection(this.localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // A null ledger list is skipped silently, as with the general list.
                        if (margGstLedgerSettings != null)
                        {
                            foreach (var margGstLedgerSetting in margGstLedgerSettings)
                            {
                                cmd.CommandText = "INSERT INTO MargGSTR2DebitNotesGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) " + 
                                    "VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
                                cmd.Parameters.Clear();

                                var taxRate = cmd.CreateParameter();
                                taxRate.ParameterName = "@TaxRate";
                                taxRate.Value = margGstLedgerSetting.TaxRate;
                                cmd.Parameters.Add(taxRate);

                                var sgst = cmd.CreateParameter();
                                sgst.ParameterName = "@SGST";
                                sgst.Value = margGstLedgerSetting.SGST;
                                cmd.Parameters.Add(sgst);

                                var cgst = cmd.CreateParameter();
                                cgst.ParameterName = "@CGST";
                                cgst.Value = margGstLedgerSetting.CGST;
                                cmd.Parameters.Add(cgst);

                                var igst = cmd.CreateParameter();
                                igst.ParameterName = "@IGST";
                                igst.Value = margGstLedgerSetting.IGST;
                                cmd.Parameters.Add(igst);

                                var createdBy = cmd.CreateParameter();
                                createdBy.ParameterName = "@CreatedBy";
                                createdBy.Value = userName;
                                cmd.Parameters.Add(createdBy);

                                var createDate = cmd.CreateParameter();
                                createDate.ParameterName = "@CreatedDate";
                                createDate.Value = DateTime.Now;
                                cmd.Parameters.Add(createDate);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The log text is the same as the general-settings insert's, so only the stack
                // detail tells the two failures apart.
                this._logger.Error($"Exception while adding Marg b2b settings. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Saves the general rows first and the ledger rows second. A failure is logged by the
        /// inner method and then again here before it is rethrown, so one error gives two log
        /// entries. Nothing is deleted first, so saving the same settings twice doubles the rows;
        /// clearing both tables needs an explicit call to Delete.
        /// </summary>
        public void AddMargGSTR2DebitNotesSettings(List<MargGSTR2Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
        {
            try
            {
                // Resolves to the private two-parameter overload, not back to this method.
                AddMargGSTR2DebitNotesSettings(margSettings, userName);
                AddMargGSTR2DebitNotesGstLedgerSettings(margGstLedgerSettings, userName);
            }
            catch (Exception e)
            {
                this._logger.Error($"Exception while adding Marg setting b2b. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when nothing has been saved. A NULL text column is
        /// read as null.
        /// </summary>
        public List<MargGSTR2Settings> GetMargGSTR2DebitNotesSettings()
        {
            try
            {
                var margSettings = new List<MargGSTR2Settings>();
                // Creating the table first means a fresh file returns an empty list instead of a
                // missing-table error.
                this.CreateMargGSTR2DebitNotesSettingsTable();
                using (SQLiteConnection conn = new SQLiteConnection(this.localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // Sorts by the State text in descending order. SQLite treats NULL as lower
                        // than any text, so rows with no state come last; for example,
                        // "Maharashtra", then "Gujarat", then a row with NULL.
                        cmd.CommandText = "SELECT IsCommonSupplier, IsAccountingWithInventory, IncludeExemptedRecords, " +
                            "IsCommonPurchaseLedger, IsCommonGstLedger, ShippingExpenseLedgerName,  State, TaxRate, VoucherType, SupplierName, PurchaseLedger, " +
                            "SGST, CGST, IGST, CreatedBy, CreatedDate FROM MargGSTR2DebitNotesSettings ORDER BY State DESC";
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var margSetting = new MargGSTR2Settings();
                                    // The five flag columns are read directly with GetBoolean,
                                    // while each text column below is checked for NULL first.
                                    margSetting.IsCommonSupplier = reader.GetBoolean(0);
                                    margSetting.IsAccountingWithInventory = reader.GetBoolean(1);
                                    margSetting.IncludeExemptedRecords = reader.GetBoolean(2);
                                    margSetting.IsCommonPurchaseLedger = reader.GetBoolean(3);
                                    margSetting.IsCommonGstLedger = reader.GetBoolean(4);
                                    margSetting.ShippingExpenseLedgerName = reader.IsDBNull(5) ? null : reader.GetString(5);
                                    margSetting.StateName = reader.IsDBNull(6) ? null : reader.GetString(6);
                                    margSetting.TaxRate = reader.IsDBNull(7) ? null : reader.GetString(7);
                                    margSetting.VoucherType = reader.IsDBNull(8) ? null : reader.GetString(8);
                                    margSetting.SupplierName = reader.IsDBNull(9) ? null : reader.GetString(9);
                                    margSetting.PurchaseLedger = reader.IsDBNull(10) ? null : reader.GetString(10);
                                    margSetting.SGST = reader.IsDBNull(11) ? null : reader.GetString(11);
                                    margSetting.CGST = reader.IsDBNull(12) ? null : reader.GetString(12);
                                    margSetting.IGST = reader.IsDBNull(13) ? null : reader.GetString(13);
                                    margSetting.CreatedBy = reader.IsDBNull(14) ? null : reader.GetString(14);

                                    DateTime createdDate;
                                    // If the stored date text does not parse, CreatedDate stays at
                                    // its default of 0001-01-01 and no error is raised.
                                    DateTime.TryParse(reader.GetString(15), out createdDate);
                                    margSetting.CreatedDate = createdDate;

                                    margSettings.Add(margSetting);
                                }
                            }
                        }
                    }
                }
                return margSettings;
            }
            catch (Exception e)
            {
                this._logger.Error($"Exception while getting Marg settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the per-rate ledger rows, or an empty list when none have been saved; a NULL
        /// text column comes back as null.
        /// </summary>
        public List<MargGstLedgerSettings> GetMargGSTR2DebitNotesGstLedgerSettings()
        {
            try
            {
                var margGstLedgerSettings = new List<MargGstLedgerSettings>();
                // Creates the ledger table first, so reading before any save gives an empty list.
                this.CreateMargGSTR2DebitNotesGstLedgerSettingsTable();
                using (SQLiteConnection conn = new SQLiteConnection(this.localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // TaxRate is TEXT, so the sort is character by character: the rates "5",
                        // "12" and "18" come back as "12", "18", "5".
                        cmd.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM MargGSTR2DebitNotesGstLedgerSettings ORDER BY TaxRate";
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    var margGstLedgerSetting = new MargGstLedgerSettings();
                                    margGstLedgerSetting.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    margGstLedgerSetting.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    margGstLedgerSetting.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
                                    margGstLedgerSetting.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
                                    margGstLedgerSetting.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);

                                    DateTime createdDate;
                                    // Same date handling as the general settings: unparseable text
                                    // leaves the default DateTime.
                                    DateTime.TryParse(reader.GetString(5), out createdDate);
                                    margGstLedgerSetting.CreatedDate = createdDate;

                                    margGstLedgerSettings.Add(margGstLedgerSetting);
                                }
                            }
                        }
                    }
                }
                return margGstLedgerSettings;
            }
            catch (Exception e)
            {
                this._logger.Error($"Exception while getting Marg gst ledger settings b2b. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Clears both settings tables, keeping them in place for later saves.
        /// </summary>
        public void DeleteMargGSTR2DebitNotesSettings()
        {
            try
            {
                // Both tables are created first, so the DELETE statements cannot fail on a file
                // that has never been written.
                CreateMargGSTR2DebitNotesSettingsTable();
                CreateMargGSTR2DebitNotesGstLedgerSettingsTable();
                using (SQLiteConnection conn = new SQLiteConnection(this.localDbConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        // The two deletes share one connection but no transaction; if the second
                        // fails, the general settings are already gone while the ledger rows
                        // remain.
                        cmd.CommandText = "DELETE FROM MargGSTR2DebitNotesSettings";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "DELETE FROM MargGSTR2DebitNotesGstLedgerSettings";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                this._logger.Error($"Exception while deleting Marg setting b2b. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }
    }
}

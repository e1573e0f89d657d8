/*
 * Keeps two kinds of settings in one per-company SQLite file: a settings table of flags, ledger
 * names and tax columns, and a separate table of rows keyed by tax rate. Private create methods
 * run CREATE TABLE IF NOT EXISTS before every insert, read and delete, so each public method works
 * even on a file that has never been written. The public add method writes the settings rows first
 * and the tax-rate rows second, each through its own connection. The two get methods read their
 * tables separately, and delete clears both tables. Failures are logged and rethrown at every
 * level.
 */
using BusinessEntity.ECommerce.Marg;
using LocalDbDataLayer.Interface.ECommerce.Marg;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Utility;

namespace LocalDbDataLayer.ECommerce.Marg
{
	public class MargGSTR1CreditNotesSettingDl : IMargGSTR1CreditNotesSettingDl
	{
		private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private string localDbConnectionString = string.Empty;

		/// <summary>
		/// Builds the same per-company folder layout as the field-mapping store above, but with its
		/// own file name, so both files can sit in one company folder without sharing tables.
		/// </summary>
		public MargGSTR1CreditNotesSettingDl(Guid companyId)
		{
			var localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			if (!Directory.Exists(Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally")))
			{
				Directory.CreateDirectory(Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally"));
			}

			var dbPath = Path.Combine(localAppDataPath, "PririRaApp", "LocalDb", "Tally", companyId.ToString());
			if (!Directory.Exists(dbPath))
			{
				Directory.CreateDirectory(dbPath);
			}
			var dataSource = Path.Combine(dbPath, "MargGSTR1CreditNotesSetting.db");
			// With pooling off, each using block really closes the file on Dispose. Each method's
			// connection is therefore independent of the others.
			localDbConnectionString = string.Format("Data Source=\"" + dataSource + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
		}

		/// <summary>
		/// Opens a short-lived connection only to make sure the main settings table exists. The
		/// table is committed and this connection closed before the caller opens its own.
		/// </summary>
		private void CreateMargGSTR1CreditNotesSettingsTable()
		{
			try
			{
				using (var sqlite_conn = new SQLiteConnection(localDbConnectionString))
				{
					sqlite_conn.Open();
					using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
					{
						// BOOLEAN is not a storage class in SQLite. The declared type gives these
						// columns numeric affinity, and the bool values written by the add method
						// are read back with GetBoolean.
						cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR1CreditNotesSettings(IsCommonCustomer BOOLEAN, IsAccountingWithInventory BOOLEAN, IncludeExemptedRecords BOOLEAN, IsCommonSalesLedger BOOLEAN, IsCommonGstLedger BOOLEAN, ShippingExpenseLedgerName TEXT, State TEXT, TaxRate TEXT, VoucherType TEXT, CustomerName TEXT, SalesLedger TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
						cmd.ExecuteNonQuery();
					}
				}

			}
			catch (Exception ex)
			{
				_logger.Error("Exception while creating Marg b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Ensures the per-tax-rate table exists, in the same way as the settings-table method
		/// above.
		/// </summary>
		private void CreateMargGSTR1CreditNotesGstLedgerSettingsTable()
		{
			try
			{
				using (var sqlite_conn = new SQLiteConnection(localDbConnectionString))
				{
					sqlite_conn.Open();
					using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
					{
						cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR1CreditNotesGstLedgerSettings(TaxRate TEXT, SGST TEXT, CGST TEXT, IGST TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
						cmd.ExecuteNonQuery();
					}
				}

			}
			catch (Exception ex)
			{
				_logger.Error("Exception while creating Marg b2b settings table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Appends one row per setting, adding the user name and the local insert time to each. A
		/// null list creates the table and writes nothing. Existing rows are left in place, so
		/// replacing the settings must go through the public delete method first. Rows are
		/// committed one at a time, with no transaction.
		/// </summary>
		private void AddMargGSTR1Setting(List<MargGSTR1Settings> margSettings, string userName)
		{
			try
			{
				CreateMargGSTR1CreditNotesSettingsTable();
				using (var sqlite_conn = new SQLiteConnection(localDbConnectionString))
				{
					sqlite_conn.Open();
					using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
					{
						if (margSettings != null)
						{
							foreach (var margSetting in margSettings)
							{
								// The same command object is reused for each row, and its parameters
								// are cleared and added again on every pass through the loop.
								cmd.CommandText = "INSERT INTO MargGSTR1CreditNotesSettings(IsCommonCustomer, IsAccountingWithInventory, IncludeExemptedRecords, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName, State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@IsCommonCustomer, @IsAccountingWithInventory, @IncludeExemptedRecords, @IsCommonSalesLedger, @IsCommonGstLedger, @ShippingExpenseLedgerName, @State, @TaxRate, @VoucherType, @CustomerName, @SalesLedger, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
								cmd.Parameters.Clear();
								var isCommonCustomer = cmd.CreateParameter();
								isCommonCustomer.ParameterName = "@IsCommonCustomer";
								isCommonCustomer.Value = margSetting.IsCommonCustomer;
								cmd.Parameters.Add(isCommonCustomer);
								var isAccountingWithInventory = cmd.CreateParameter();
								isAccountingWithInventory.ParameterName = "@IsAccountingWithInventory";
								isAccountingWithInventory.Value = margSetting.IsAccountingWithInventory;
								cmd.Parameters.Add(isAccountingWithInventory);
								var includeExemptedRecords = cmd.CreateParameter();
								includeExemptedRecords.ParameterName = "@IncludeExemptedRecords";
								includeExemptedRecords.Value = margSetting.IncludeExemptedRecords;
								cmd.Parameters.Add(includeExemptedRecords);
								var isCommonSalesLedger = cmd.CreateParameter();
								isCommonSalesLedger.ParameterName = "@IsCommonSalesLedger";
								isCommonSalesLedger.Value = margSetting.IsCommonSalesLedger;
								cmd.Parameters.Add(isCommonSalesLedger);
								var isCommonGstLedger = cmd.CreateParameter();
								isCommonGstLedger.ParameterName = "@IsCommonGstLedger";
								isCommonGstLedger.Value = margSetting.IsCommonGstLedger;
								cmd.Parameters.Add(isCommonGstLedger);
								var shippingLedger = cmd.CreateParameter();
								shippingLedger.ParameterName = "@ShippingExpenseLedgerName";
								shippingLedger.Value = margSetting.ShippingExpenseLedgerName;
								cmd.Parameters.Add(shippingLedger);
								var state = cmd.CreateParameter();
								state.ParameterName = "@State";
								// The entity's StateName goes into the column named State, which
								// is also the column the read query sorts on.
								state.Value = margSetting.StateName;
								cmd.Parameters.Add(state);
								var taxRate = cmd.CreateParameter();
								taxRate.ParameterName = "@TaxRate";
								taxRate.Value = margSetting.TaxRate;
								cmd.Parameters.Add(taxRate);
								var voucherType = cmd.CreateParameter();
								voucherType.ParameterName = "@VoucherType";
								voucherType.Value = margSetting.VoucherType;
								cmd.Parameters.Add(voucherType);
								var customerName = cmd.CreateParameter();
								customerName.ParameterName = "@CustomerName";
								customerName.Value = margSetting.CustomerName;
								cmd.Parameters.Add(customerName);
								var salesLedger = cmd.CreateParameter();
								salesLedger.ParameterName = "@SalesLedger";
								salesLedger.Value = margSetting.SalesLedger;
								cmd.Parameters.Add(salesLedger);
								var sGST = cmd.CreateParameter();
								sGST.ParameterName = "@SGST";
								sGST.Value = margSetting.SGST;
								cmd.Parameters.Add(sGST);
								var cGST = cmd.CreateParameter();
								cGST.ParameterName = "@CGST";
								cGST.Value = margSetting.CGST;
								cmd.Parameters.Add(cGST);
								var igst = cmd.CreateParameter();
								igst.ParameterName = "@IGST";
								igst.Value = margSetting.IGST;
								cmd.Parameters.Add(igst);
								var createdBy = cmd.CreateParameter();
								createdBy.ParameterName = "@CreatedBy";
								createdBy.Value = userName;
								cmd.Parameters.Add(createdBy);
								var createdDate = cmd.CreateParameter();
								createdDate.ParameterName = "@CreatedDate";
								// This is local time, not UTC. The get methods parse it back from
								// text with DateTime.TryParse.
								createdDate.Value = DateTime.Now;
								cmd.Parameters.Add(createdDate);
								cmd.ExecuteNonQuery();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while adding Marg b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Follows the same pattern as the settings insert but for the tax-rate table: the table is
		/// created first, there is one insert per item, and a null list writes nothing.
		/// </summary>
		private void AddMargGSTR1CreditNotesGstLedgerSettings(List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
		{
			try
			{
				CreateMargGSTR1CreditNotesGstLedgerSettingsTable();
				using (var sqlite_conn = new SQLiteConnection(localDbConnectionString))
				{
					sqlite_conn.Open();
					using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
					{
						if (margGstLedgerSettings != null)
						{
							foreach (var margSetting in margGstLedgerSettings)
							{
								cmd.CommandText = "INSERT INTO MargGSTR1CreditNotesGstLedgerSettings(TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate) VALUES(@TaxRate, @SGST, @CGST, @IGST, @CreatedBy, @CreatedDate)";
								cmd.Parameters.Clear();
								var taxRate = cmd.CreateParameter();
								taxRate.ParameterName = "@TaxRate";
								taxRate.Value = margSetting.TaxRate;
								cmd.Parameters.Add(taxRate);
								var sGST = cmd.CreateParameter();
								sGST.ParameterName = "@SGST";
								sGST.Value = margSetting.SGST;
								cmd.Parameters.Add(sGST);
								var cGST = cmd.CreateParameter();
								cGST.ParameterName = "@CGST";
								cGST.Value = margSetting.CGST;
								cmd.Parameters.Add(cGST);
								var igst = cmd.CreateParameter();
								igst.ParameterName = "@IGST";
								igst.Value = margSetting.IGST;
								cmd.Parameters.Add(igst);
								var createdBy = cmd.CreateParameter();
								createdBy.ParameterName = "@CreatedBy";
								createdBy.Value = userName;
								cmd.Parameters.Add(createdBy);
								var createdDate = cmd.CreateParameter();
								createdDate.ParameterName = "@CreatedDate";
								createdDate.Value = DateTime.Now;
								cmd.Parameters.Add(createdDate);
								cmd.ExecuteNonQuery();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while adding Marg b2b settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Writes the settings rows and then the tax-rate rows through two separate connections. If
		/// the second step throws, the settings rows from the first step are already committed. An
		/// error from either step is logged by that step, logged again here, and then rethrown.
		/// </summary>
		public void AddMargGSTR1CreditNotesSettings(List<MargGSTR1Settings> margSettings, List<MargGstLedgerSettings> margGstLedgerSettings, string userName)
		{
			try
			{
				AddMargGSTR1Setting(margSettings, userName);
				AddMargGSTR1CreditNotesGstLedgerSettings(margGstLedgerSettings, userName);
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while adding Marg setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Returns every settings row, or an empty list when there are none. The table is created
		/// first, so a new file gives an empty result instead of an error.
		/// </summary>
		public List<MargGSTR1Settings> GetMargGSTR1CreditNotesSettings()
		{
			try
			{
				List<MargGSTR1Settings> margSettings = new List<MargGSTR1Settings>();

				CreateMargGSTR1CreditNotesSettingsTable();

				using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
				{
					sqlite_conn.Open();

					using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
					{
						// The column indexes used below follow this SELECT list, not the table
						// definition, so adding or moving a column here shifts every index. State
						// is sorted as text in descending order, and SQLite treats NULL as smaller
						// than any value. Rows with states "B", "A" and NULL therefore come back
						// as "B", "A", NULL.
						cmd.CommandText = "SELECT IsCommonCustomer, IsAccountingWithInventory, IncludeExemptedRecords, IsCommonSalesLedger, IsCommonGstLedger, ShippingExpenseLedgerName,  State, TaxRate, VoucherType, CustomerName, SalesLedger, SGST, CGST, IGST, CreatedBy, CreatedDate FROM MargGSTR1CreditNotesSettings ORDER BY State DESC";
						using (SQLiteDataReader reader = cmd.ExecuteReader())
						{
							if (reader.HasRows)
							{
								while (reader.Read())
								{
									MargGSTR1Settings margSetting = new MargGSTR1Settings();
									// GetBoolean throws on NULL columns; NULL text columns are
									// read back as null.
									margSetting.IsCommonCustomer = reader.GetBoolean(0);
									margSetting.IsAccountingWithInventory = reader.GetBoolean(1);
									margSetting.IncludeExemptedRecords = reader.GetBoolean(2);
									margSetting.IsCommonSalesLedger = reader.GetBoolean(3);
									margSetting.IsCommonGstLedger = reader.GetBoolean(4);
									margSetting.ShippingExpenseLedgerName = reader.IsDBNull(5) ? null : reader.GetString(5);
									margSetting.StateName = reader.IsDBNull(6) ? null : reader.GetString(6);
									margSetting.TaxRate = reader.IsDBNull(7) ? null : reader.GetString(7);
									margSetting.VoucherType = reader.IsDBNull(8) ? null : reader.GetString(8);
									margSetting.CustomerName = reader.IsDBNull(9) ? null : reader.GetString(9);
									margSetting.SalesLedger = reader.IsDBNull(10) ? null : reader.GetString(10);
									margSetting.SGST = reader.IsDBNull(11) ? null : reader.GetString(11);
									margSetting.CGST = reader.IsDBNull(12) ? null : reader.GetString(12);
									margSetting.IGST = reader.IsDBNull(13) ? null : reader.GetString(13);
									margSetting.CreatedBy = reader.IsDBNull(14) ? null : reader.GetString(14);
									// A text date that fails to parse leaves createdDate at
									// DateTime.MinValue, because TryParse sets its out value to
									// the default on failure and the result is not checked.
									DateTime.TryParse(reader.GetString(15), out DateTime createdDate);
									margSetting.CreatedDate = createdDate;
									margSettings.Add(margSetting);
								}
							}
						}
					}
				}

				return margSettings;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting Marg settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Returns every tax-rate row, or an empty list when there are none. The table is created
		/// first, so a new file gives an empty result instead of an error.
		/// </summary>
		public List<MargGstLedgerSettings> GetMargGSTR1CreditNotesGstLedgerSettings()
		{
			try
			{
				List<MargGstLedgerSettings> margSettings = new List<MargGstLedgerSettings>();

				CreateMargGSTR1CreditNotesGstLedgerSettingsTable();

				using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
				{
					sqlite_conn.Open();

					using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
					{
						// TaxRate is a TEXT column, so the sort compares characters, not numbers.
						// For example, rates "5", "12" and "18" come back as "12", "18", "5".
						cmd.CommandText = "SELECT TaxRate, SGST, CGST, IGST, CreatedBy, CreatedDate FROM MargGSTR1CreditNotesGstLedgerSettings ORDER BY TaxRate";
						using (SQLiteDataReader reader = cmd.ExecuteReader())
						{
							if (reader.HasRows)
							{
								while (reader.Read())
								{
									MargGstLedgerSettings margSetting = new MargGstLedgerSettings();
									margSetting.TaxRate = reader.IsDBNull(0) ? null : reader.GetString(0);
									margSetting.SGST = reader.IsDBNull(1) ? null : reader.GetString(1);
									margSetting.CGST = reader.IsDBNull(2) ? null : reader.GetString(2);
									margSetting.IGST = reader.IsDBNull(3) ? null : reader.GetString(3);
									margSetting.CreatedBy = reader.IsDBNull(4) ? null : reader.GetString(4);
									DateTime.TryParse(reader.GetString(5), out DateTime createdDate);
									margSetting.CreatedDate = createdDate;
									margSettings.Add(margSetting);
								}
							}
						}
					}
				}

				return margSettings;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting Marg gst ledger settings b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Ensures both tables exist, then empties them with two separate DELETE statements on one
		/// connection. There is no transaction, so a failure on the second statement leaves the
		/// first table already cleared.
		/// </summary>
		public void DeleteMargGSTR1CreditNotesSettings()
		{
			try
			{
				CreateMargGSTR1CreditNotesSettingsTable();
				CreateMargGSTR1CreditNotesGstLedgerSettingsTable();

				using (var sqlite_conn = new SQLiteConnection(localDbConnectionString))
				{
					sqlite_conn.Open();
					using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
					{
						cmd.CommandText = "DELETE FROM MargGSTR1CreditNotesSettings";
						cmd.ExecuteNonQuery();
						cmd.CommandText = "DELETE FROM MargGSTR1CreditNotesGstLedgerSettings";
						cmd.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while deleting Marg setting b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}
	}
}

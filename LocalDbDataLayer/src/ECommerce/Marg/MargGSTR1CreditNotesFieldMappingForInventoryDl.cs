/*
 * Stores a list of column-name pairs in a per-company SQLite file and reads them back. The
 * constructor only builds the connection string and makes sure the folder exists. Each public
 * method then opens its own connection, creates the table if it is missing, runs its statements
 * and closes the connection, so the methods can be called in any order on a new file. Add appends
 * rows and never removes any, so replacing the saved mapping means calling Delete before Add.
 * Every failure is logged and rethrown to the caller.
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
	public class MargGSTR1CreditNotesFieldMappingForInventoryDl: IMargGSTR1CreditNotesFieldMappingForInventoryDl
	{
		private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Set once in the constructor and used by every method to open a fresh connection.
		/// </summary>
		private string localDbConnectionString = string.Empty;

		/// <summary>
		/// Builds the database location from the company id, so each company gets its own file in
		/// its own folder. Only the directories are created here; the database file itself is
		/// created on the first Open.
		/// </summary>
		public MargGSTR1CreditNotesFieldMappingForInventoryDl(Guid companyId)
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
			var dataSource = Path.Combine(dbPath, "MargFieldMappingGSTR1CreditNotesForInventory.db");
			// Pooling=false means disposing a connection really closes the file, and
			// FailIfMissing=false lets Open create an empty database when the file does not exist
			// yet.
			localDbConnectionString = string.Format("Data Source=\"" + dataSource + "\"; Pooling=false; FailIfMissing=false;Version=3;BinaryGUID=False;");
		}

		/// <summary>
		/// Inserts one row per mapping and stamps each row with the given user name and the local
		/// time of insertion. A null or empty list still creates the table but writes nothing.
		/// There is no transaction, so if an insert fails partway the earlier rows stay committed
		/// and the exception reaches the caller.
		/// </summary>
		public void AddMargGSTR1CreditNotesFieldMappingForInventory(List<MargFieldMapping> margFieldMappings, string userName)
		{
			try
			{
				using (var sqlite_conn = new SQLiteConnection(localDbConnectionString))
				{
					sqlite_conn.Open();
					using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
					{
						// This runs on every call so that the insert below cannot fail on a newly
						// created database file.
						cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR1CreditNotesFieldMappingForInventory(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
						cmd.ExecuteNonQuery();
						if (margFieldMappings != null)
						{
							foreach (var margFieldMapping in margFieldMappings)
							{
								cmd.CommandText = "INSERT INTO MargGSTR1CreditNotesFieldMappingForInventory(PririRaColumnName, MargColumnName, CreatedBy, CreatedDate) VALUES(@PririRaColumnName, @MargColumnName, @CreatedBy, @CreatedDate)";
								cmd.Parameters.Clear();
								var pririRaColumnName = cmd.CreateParameter();
								pririRaColumnName.ParameterName = "@PririRaColumnName";
								pririRaColumnName.Value = margFieldMapping.PririRaColumnName;
								cmd.Parameters.Add(pririRaColumnName);
								var margColumnName = cmd.CreateParameter();
								margColumnName.ParameterName = "@MargColumnName";
								margColumnName.Value = margFieldMapping.MargColumnName;
								cmd.Parameters.Add(margColumnName);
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
				_logger.Error("Exception while adding Marg field mapping gstr1 with inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Removes every saved mapping row. Creating the table first keeps DELETE from failing when
		/// the file was just created.
		/// </summary>
		public void DeleteMargGSTR1CreditNotesFieldMappingsForInventory()
		{
			try
			{
				using (var sqlite_conn = new SQLiteConnection(localDbConnectionString))
				{
					sqlite_conn.Open();
					using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
					{
						cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR1CreditNotesFieldMappingForInventory(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
						cmd.ExecuteNonQuery();
						cmd.CommandText = "DELETE FROM MargGSTR1CreditNotesFieldMappingForInventory";
						cmd.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while deleting Marg field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}

		/// <summary>
		/// Reads every row into a new list, which is empty when the table has no rows. The query
		/// has no ORDER BY, so the rows come back in whatever order SQLite returns them.
		/// </summary>
		public List<MargFieldMapping> GetMargGSTR1CreditNotesFieldMappingsForInventory()
		{
			try
			{
				List<MargFieldMapping> margFieldMappings = new List<MargFieldMapping>();

				using (SQLiteConnection sqlite_conn = new SQLiteConnection(localDbConnectionString))
				{
					sqlite_conn.Open();

					using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
					{
						cmd.CommandText = "CREATE TABLE IF NOT EXISTS MargGSTR1CreditNotesFieldMappingForInventory(PririRaColumnName TEXT, MargColumnName TEXT, CreatedBy TEXT, CreatedDate DATETIME)";
						cmd.ExecuteNonQuery();
						cmd.CommandText = "SELECT PririRaColumnName, MargColumnName, CreatedBy, CreatedDate FROM MargGSTR1CreditNotesFieldMappingForInventory";
						using (SQLiteDataReader reader = cmd.ExecuteReader())
						{
							if (reader.HasRows)
							{
								while (reader.Read())
								{
									MargFieldMapping margFieldMapping = new MargFieldMapping();
									// A NULL in a text column is read as null.
									margFieldMapping.PririRaColumnName = reader.IsDBNull(0) ? null : reader.GetString(0);
									margFieldMapping.MargColumnName = reader.IsDBNull(1) ? null : reader.GetString(1);
									margFieldMapping.CreatedBy = reader.IsDBNull(2) ? null : reader.GetString(2);
									// CreatedDate is written from DateTime.Now and parsed back
									// from text here. If parsing fails, TryParse leaves
									// createdDate at DateTime.MinValue instead of throwing.
									DateTime.TryParse(reader.GetString(3), out DateTime createdDate);
									margFieldMapping.CreatedDate = createdDate;
									margFieldMappings.Add(margFieldMapping);
								}
							}
						}
					}
				}

				return margFieldMappings;
			}
			catch (Exception ex)
			{
				_logger.Error("Exception while getting Marg field mapping b2b. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
				throw;
			}
		}
	}
}

/*
 * Reads ledger and group lists from the accounting company over ODBC and maps each row into a
 * Ledger, or, for the alias methods, into an alias-to-name dictionary. Every method follows the
 * same path: build a fixed query text, run it through GetCommand from the base class, read the
 * rows forward once, and copy columns into new objects. Most of the name lists are then sorted
 * through Ledger's own comparison, while the party, tax, expense and group lists keep reader
 * order. The class holds no state except its logger, so the methods need no particular call order.
 * Each failure is logged with its detail and then rethrown unchanged.
 */
using BusinessEntity;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Reflection;
using Utility;

namespace DataLayer
{
    /// <summary>
    /// GetCommand comes from BaseDL; this class only writes query texts and maps the rows that come
    /// back. A change to how commands or connections are made belongs in the base class, not here.
    /// </summary>
    public class LedgerDL : BaseDL, ILedgerDL
    {
        /// <summary>
        /// The logger is named after the declaring type, LedgerDL, so every message from these
        /// methods falls under that one logger name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Get all purchase ledgers for the given company
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetAllPurchaseLedgerNames()
        {
            try
            {
                // The list starts empty, so a company with no matching ledgers returns an empty
                // list, not null.
                List<Ledger> purchaseLedgerNamesList = new List<Ledger>();
                // A ledger is included when its $_PrimaryGroup equals one of the nine listed names
                // exactly as written. A group spelled any other way is not matched, so adding a
                // group means adding its exact name to this text.
                string query = "SELECT $Name, $Parent FROM TallyUser.Ledger Ledger WHERE Ledger.$_PrimaryGroup IN ('Purchase Accounts', 'Direct Expenses', 'Indirect Expenses', " +
                    "'Indirect Incomes', 'Direct Incomes', 'Expenses (Direct)', 'Expenses (Indirect)', 'Incomes (Indirect)', 'Incomes (Direct)')";
                // The reader is forward-only; each row is read once in the loop below, in the
                // order the driver returns rows.
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Ledger ledger = new Ledger();
                    // ToString on a DBNull column gives an empty string, so a ledger with no name
                    // or parent gets "" here, never null.
                    ledger.Name = result["$Name"].ToString();
                    ledger.Parent = result["$Parent"].ToString();
                    purchaseLedgerNamesList.Add(ledger);
                }
                // Sort relies on Ledger's own comparison; if Ledger does not implement
                // IComparable, this throws InvalidOperationException.
                purchaseLedgerNamesList.Sort();
                return purchaseLedgerNamesList;
            }
            catch (Exception ex)
            {
                // The full exception detail is logged first; the bare throw then rethrows the same
                // exception with its original stack trace, so callers still see the driver's
                // failure.
                _logger.Error("Exception while getting all purchase ledger names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get all sales ledger for the given company
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetAllSalesLedgerNames()
        {
            try
            {
                List<Ledger> salesLedgerNamesList = new List<Ledger>();
                // Same group list as the purchase query, except that 'Sales Accounts' replaces
                // 'Purchase Accounts'.
                string query = "SELECT $Name, $Parent FROM Ledger WHERE $_PrimaryGroup IN ('Sales Accounts', 'Direct Expenses', 'Indirect Expenses', 'Indirect Incomes', 'Direct Incomes', 'Expenses (Direct)', 'Expenses (Indirect)', 'Incomes (Indirect)', 'Incomes (Direct)')";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Ledger ledger = new Ledger();
                    ledger.Name = result["$Name"].ToString();
                    ledger.Parent = result["$Parent"].ToString();
                    salesLedgerNamesList.Add(ledger);
                }
                // Sorting here uses the same Ledger comparison as the purchase list, so both lists
                // come out in the same order rule.
                salesLedgerNamesList.Sort();
                return salesLedgerNamesList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all sales ledger names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get all bank ledgers for the given company
        /// </summary>
        /// <returns></returns>
        public List<Ledger> GetAllBankLedgerNames()
        {
            try
            {
                List<Ledger> bankLedgerNamesList = new List<Ledger>();
                // Cash-in-hand ledgers are included with the bank ledgers, so cash can be chosen
                // wherever a bank ledger is.
                string query = "SELECT $GUID, $Name, $Parent, $ClosingBalance FROM Ledger WHERE $_PrimaryGroup IN ('Bank Accounts','Bank OCC A/c','Bank OD A/c','Cash-In-Hand')";
                // The query also selects $GUID and $ClosingBalance, which the other name lists do
                // not read.
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Ledger ledger = new Ledger();

                    // Of the list methods here, only this one fills LedgerId, so code that needs a
                    // ledger's id must take it from this list.
                    ledger.LedgerId = result["$GUID"].ToString();
                    ledger.Name = result["$Name"].ToString();
                    ledger.Parent = result["$Parent"].ToString();

                    decimal closingBalance;
                    // If the balance does not parse, ClosingBalance keeps its default value
                    // instead of failing the row. Parsing uses the current culture.
                    if (Decimal.TryParse(result["$ClosingBalance"].ToString(), out closingBalance))
                    {
                        ledger.ClosingBalance = closingBalance;
                    }

                    bankLedgerNamesList.Add(ledger);
                }
                bankLedgerNamesList.Sort();
                return bankLedgerNamesList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all bank ledger names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// No WHERE clause: every ledger of the company is returned, whatever its group, parties
        /// and tax ledgers included, sorted like the other name lists.
        /// </summary>
        public List<Ledger> GetAllLedgers()
        {
            try
            {
                List<Ledger> allLedgersList = new List<Ledger>();
                string query = "SELECT $Name, $Parent FROM Ledger";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Ledger ledger = new Ledger();
                    ledger.Name = result["$Name"].ToString();
                    ledger.Parent = result["$Parent"].ToString();
                    allLedgersList.Add(ledger);
                }
                allLedgersList.Sort();
                return allLedgersList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all ledger names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This always returns null, so callers must handle null rather than an empty list.
        /// </summary>
        public List<LedgerSummary> GetAllVouchersForCompany(LedgerVouchersSearchCriteria ledgerVouchersSearchCriteria)
        {
            try
            {
                // The search criteria are never read; no query runs, so the catch block below is
                // never reached.
                return null;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all vouchers for the company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<Ledger> GetSalesLedgerForPartyName()
        {
            try
            {
                // This method and its purchase twin are the only list methods that log their start
                // and successful end.
                _logger.Info("Start getting sales ledger for party name.");
                List<Ledger> salesPartyNameLedger = new List<Ledger>();
                // Columns here are qualified with the table alias, and their names in the answer
                // differ between ODBC drivers, so the reader takes them by position.
                String query = "SELECT Ledger.$Name, Ledger.$_Address1, Ledger.$_Address2, Ledger.$_Address3, Ledger.$_Address4, " +
                    "Ledger.$_Address5, Ledger.$_PrimaryGroup, Ledger.$Parent, Ledger.$PINCode, Ledger.$LedStateName, Ledger.$CountryName, " +
                    "Ledger.$PartyGSTIN, Ledger.$EMail FROM TallyUser.Ledger Ledger WHERE Ledger.`$_PrimaryGroup` In ('Bank Accounts',"
                    + "'Capital Account','Cash-in-Hand','Investments','Loans & Advances (Asset)','Secured Loans','Sundry Creditors',"
                    + "'Sundry Debtors','Suspense A/c','Unsecured Loans','Current Assets','Loans (Liability)')";
                // The same group list is used by the purchase party query and by both alias
                // queries; keep all four in step.
                var result = GetCommand(query).ExecuteReader();
                // Each row becomes one Ledger with name, parent, five address lines, state, PIN
                // code, country, GSTIN and email; empty columns become empty strings.
                while (result.Read())
                {
                    Ledger ledger = new Ledger();

                    // Indexes follow the SELECT order: 0 name, 1 to 5 the address lines, 6 primary
                    // group, 7 parent, 8 PIN code, 9 state, 10 country, 11 GSTIN, 12 email.
                    // Adding, removing or reordering a column in the query shifts these, so the
                    // two must change together.
                    ledger.Name = result[0].ToString();
                    ledger.Parent = result[7].ToString();
                    ledger.Address1 = result[1].ToString();
                    ledger.Address2 = result[2].ToString();
                    ledger.Address3 = result[3].ToString();
                    ledger.Address4 = result[4].ToString();
                    ledger.Address5 = result[5].ToString();
                    // State is column 9 and PIN code column 8; they are assigned in a different
                    // order from the SELECT, which is harmless because each takes its own index.
                    ledger.State = result[9].ToString();
                    ledger.PinCode = result[8].ToString();
                    ledger.Country = result[10].ToString();
                    ledger.PartyGSTIN = result[11].ToString();
                    ledger.EmailAddress = result[12].ToString();

                    salesPartyNameLedger.Add(ledger);
                }
                _logger.Info("Successfully get all sales ledger for party name");
                // The list is not sorted, so parties come back in the order the driver reads them.
                return salesPartyNameLedger;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all sales ledger for party name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The map holds party ledgers from the same groups as the party list, but only those with
        /// a first alias.
        /// </summary>
        public Dictionary<string, string> GetSalesPartyNameLedgersWithAliasName()
        {
            try
            {
                // Maps alias to party ledger name, so a party given by alias can be resolved to
                // its ledger.
                Dictionary<string, string> salesAndAliasPartyNameMap = new Dictionary<string, string>();
                string query = "SELECT Ledger.$Name, Ledger.$_FirstAlias FROM TallyUser.Ledger Ledger WHERE Ledger.`$_PrimaryGroup` In ('Bank Accounts'," +
                    "'Capital Account','Cash-in-Hand','Investments','Loans & Advances (Asset)','Secured Loans','Sundry Creditors',"
                    + "'Sundry Debtors','Suspense A/c','Unsecured Loans','Current Assets','Loans (Liability)')";
                var result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    // Column 0 is the ledger name and column 1 its first alias, both taken by
                    // position as in the party query.
                    String partyName = result[0].ToString();
                    String partyNameAlias = result[1].ToString();
                    // Parties without an alias are left out of the map.
                    if (!String.IsNullOrWhiteSpace(partyName) && !String.IsNullOrWhiteSpace(partyNameAlias))
                    {
                        _logger.Info("Alias Name: " + partyNameAlias);
                        _logger.Info("Name: " + partyName);
                        // A repeated alias overwrites the earlier entry; the last row read wins.
                        salesAndAliasPartyNameMap[partyNameAlias] = partyName;
                    }
                }
                // The logged count is the number of distinct aliases kept, which can be lower than
                // the number of rows read.
                _logger.Info(String.Format("salesAndAliasPartyNameMap Count: {0}", salesAndAliasPartyNameMap.Count));
                return salesAndAliasPartyNameMap;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting sales party name ledger with alias name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Party ledgers for purchases come from the same groups as for sales, so a ledger can
        /// appear on both sides.
        /// </summary>
        public List<Ledger> GetPurchaseLedgerForPartyName()
        {
            try
            {
                _logger.Info("Start getting purchase ledger for party name.");

                List<Ledger> purchasePartyNameLedger = new List<Ledger>();
                // The query and mapping are identical to GetSalesLedgerForPartyName; only the log
                // text differs.
                String query = "SELECT Ledger.$Name, Ledger.$_Address1, Ledger.$_Address2, Ledger.$_Address3, Ledger.$_Address4, " +
                    "Ledger.$_Address5, Ledger.$_PrimaryGroup, Ledger.$Parent, Ledger.$PINCode, Ledger.$LedStateName, Ledger.$CountryName, " +
                    "Ledger.$PartyGSTIN, Ledger.$EMail FROM TallyUser.Ledger Ledger WHERE Ledger.`$_PrimaryGroup` In ('Bank Accounts',"
                    + "'Capital Account','Cash-in-Hand','Investments','Loans & Advances (Asset)','Secured Loans','Sundry Creditors',"
                    + "'Sundry Debtors','Suspense A/c','Unsecured Loans','Current Assets','Loans (Liability)')";
                var result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Ledger ledger = new Ledger();

                    // Same column indexes as the sales party query; a change to the SELECT text
                    // must keep them in step here as well.
                    ledger.Name = result[0].ToString();
                    ledger.Parent = result[7].ToString();
                    ledger.Address1 = result[1].ToString();
                    ledger.Address2 = result[2].ToString();
                    ledger.Address3 = result[3].ToString();
                    ledger.Address4 = result[4].ToString();
                    ledger.Address5 = result[5].ToString();
                    ledger.State = result[9].ToString();
                    ledger.PinCode = result[8].ToString();
                    ledger.Country = result[10].ToString();
                    ledger.PartyGSTIN = result[11].ToString();
                    ledger.EmailAddress = result[12].ToString();

                    purchasePartyNameLedger.Add(ledger);
                }
                _logger.Info("Successfully get all purchase ledger for party name");
                return purchasePartyNameLedger;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting purchase ledger for ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Built the same way as the sales alias map: empty names or aliases are skipped and a
        /// repeated alias keeps the last name read.
        /// </summary>
        public Dictionary<string, string> GetPurchasePartyNameLedgersWithAliasName()
        {
            try
            {
                Dictionary<string, string> purchaseAndAliasPartyNameMap = new Dictionary<string, string>();
                // The result is identical to the sales alias map.
                string query = "SELECT Ledger.$Name, Ledger.$_FirstAlias FROM TallyUser.Ledger Ledger WHERE Ledger.`$_PrimaryGroup` In ('Bank Accounts'," +
                    "'Capital Account','Cash-in-Hand','Investments','Loans & Advances (Asset)','Secured Loans','Sundry Creditors',"
                    + "'Sundry Debtors','Suspense A/c','Unsecured Loans','Current Assets','Loans (Liability)')";
                var result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    String partyName = result[0].ToString();
                    String partyNameAlias = result[1].ToString();
                    if (!String.IsNullOrWhiteSpace(partyName) && !String.IsNullOrWhiteSpace(partyNameAlias))
                    {
                        _logger.Info("Alias Name: " + partyNameAlias);
                        _logger.Info("Name: " + partyName);
                        // Indexer assignment rather than Add, so a repeated alias replaces the
                        // earlier entry instead of throwing.
                        purchaseAndAliasPartyNameMap[partyNameAlias] = partyName;
                    }
                }
                _logger.Info(String.Format("purchaseAndAliasPartyNameMap Count: {0}", purchaseAndAliasPartyNameMap.Count));
                return purchaseAndAliasPartyNameMap;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting purchase party name ledger with alias name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The query matches GetAllPurchaseLedgerNames except that the table name is not prefixed
        /// with TallyUser.
        /// </summary>
        public List<Ledger> GetPurchaseLedgerNames()
        {
            // Returns the same purchase and expense ledgers as GetAllPurchaseLedgerNames, sorted
            // the same way.
            try
            {
                List<Ledger> purchaseLedgerNamesList = new List<Ledger>();
                String query = "SELECT $Name, $Parent FROM Ledger WHERE Ledger.$_PrimaryGroup IN ('Purchase Accounts', 'Direct Expenses', 'Indirect Expenses', " +
                    "'Indirect Incomes', 'Direct Incomes', 'Expenses (Direct)', 'Expenses (Indirect)', 'Incomes (Indirect)', 'Incomes (Direct)')";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Ledger ledger = new Ledger();
                    ledger.Name = result["$Name"].ToString();
                    ledger.Parent = result["$Parent"].ToString();
                    purchaseLedgerNamesList.Add(ledger);
                }
                purchaseLedgerNamesList.Sort();
                return purchaseLedgerNamesList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting purchase ledger names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public List<Ledger> GetRoundingOffLedgerNames()
        {
            try
            {
                // The result holds ledgers that can take a rounding difference on a voucher.
                List<Ledger> roundingOffLedgerNamesList = new List<Ledger>();
                // Both conditions must hold: the ledger's primary group is in the list and it has
                // one of the listed rounding methods. Ledgers with no rounding method are
                // excluded.
                string query = "SELECT $Name, $Parent FROM Ledger WHERE $_PrimaryGroup IN ('Purchase Accounts','Sales Accounts','Indirect Expenses','Indirect Incomes') AND $RoundingMethod IN ('Normal Rounding','Upward Rounding','Downward Rounding')";
                // With the AND, a ledger in 'Indirect Expenses' whose $RoundingMethod is 'Normal
                // Rounding' is returned, while one in 'Direct Expenses' with the same method is
                // not, because that group is not in this list.
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Ledger ledger = new Ledger();
                    ledger.Name = result["$Name"].ToString();
                    ledger.Parent = result["$Parent"].ToString();
                    roundingOffLedgerNamesList.Add(ledger);
                }
                // Sorted like the other name lists, so it can be shown next to them in the same
                // order.
                roundingOffLedgerNamesList.Sort();
                return roundingOffLedgerNamesList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting rounding off ledger names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sales, expense and income ledgers, sorted; the same set as GetAllSalesLedgerNames.
        /// </summary>
        public List<Ledger> GetSalesLedgerNames()
        {
            try
            {
                List<Ledger> salesLedgerNamesList = new List<Ledger>();
                // The query matches GetAllSalesLedgerNames, with the column qualified by table
                // name.
                string query = "SELECT $Name, $Parent FROM Ledger WHERE Ledger.$_PrimaryGroup IN ('Sales Accounts', 'Direct Expenses', 'Indirect Expenses', 'Indirect Incomes', " +
                    "'Direct Incomes', 'Expenses (Direct)', 'Expenses (Indirect)', 'Incomes (Indirect)', 'Incomes (Direct)')";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Ledger ledger = new Ledger();
                    ledger.Name = result["$Name"].ToString();
                    ledger.Parent = result["$Parent"].ToString();
                    salesLedgerNamesList.Add(ledger);
                }
                salesLedgerNamesList.Sort();

                return salesLedgerNamesList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting sales ledger names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Unlike most ledger lists here, the result is left unsorted.
        /// </summary>
        public List<Ledger> GetAllTaxesLedgers()
        {
            try
            {
                // Only ledgers whose primary group is 'Duties & Taxes' are returned, so tax
                // ledgers in any other group do not appear here.
                List<Ledger> ledgersList = new List<Ledger>();
                string query =
                    "SELECT Ledger.$Name, Ledger.$Parent FROM TallyUser.Ledger Ledger WHERE Ledger.$_PrimaryGroup IN ('Duties & Taxes')";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Ledger ledger = new Ledger();
                    // The alias-qualified columns are taken by position, as their names differ between drivers.
                    ledger.Name = result[0].ToString();
                    ledger.Parent = result[1].ToString();
                    ledgersList.Add(ledger);
                }
                // Returned in reader order; no Sort is called.
                return ledgersList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This is the shared expense and income group list without purchase or sales accounts. The
        /// result is unsorted.
        /// </summary>
        public List<Ledger> GetAllExpenseLedgers()
        {
            try
            {
                // Neither purchase nor sales ledgers are here, only expense and income ledgers,
                // which suits expense lines that are neither.
                List<Ledger> ledgersList = new List<Ledger>();
                string query =
                    "SELECT $Name, $Parent FROM Ledger WHERE Ledger.$_PrimaryGroup IN ('Direct Expenses', 'Indirect Expenses', 'Indirect Incomes', " +
                    "'Direct Incomes', 'Expenses (Direct)', 'Expenses (Indirect)', 'Incomes (Indirect)', 'Incomes (Direct)')";
                // Columns are read by name here, as in the other unqualified queries.
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Ledger ledger = new Ledger();
                    ledger.Name = result["$Name"].ToString();
                    ledger.Parent = result["$Parent"].ToString();
                    ledgersList.Add(ledger);
                }
                // An empty list comes back when the company has no ledgers in these groups.
                return ledgersList;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while getting all expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Group names are returned as Ledger objects with only Name set; Parent stays unset.
        /// </summary>
        public List<Ledger> GetAllGroupNames()
        {
            try
            {
                // Groups are carried in Ledger objects so they can go wherever a ledger list is
                // expected.
                List<Ledger> ledgersList = new List<Ledger>();
                string query =
                    "SELECT $Name FROM TallyUser.Groups";
                // Every group of the company is read, with no filter.
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Ledger ledger = new Ledger();
                    ledger.Name = result["$Name"].ToString();
                    ledgersList.Add(ledger);
                }
                // Groups are returned in reader order, not sorted.
                return ledgersList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all group names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

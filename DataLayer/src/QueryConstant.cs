/*
 * Holds the query text the data-layer classes run against the accounting data source, one constant
 * per lookup. Ledger queries filter on primary group name, and voucher type queries filter on
 * parent name. Callers read result columns by these $-prefixed field names, as VoucherTypeDL reads
 * "$Name", so renaming a selected field breaks its readers.
 */
namespace DataLayer
{
    public static class QueryConstant
    {
        public const string GetAllCompanies = "SELECT $Name,$StateName,$GSTRegistrationNumber, $Address, $EMail, $Connected, $GUID FROM Company";

        /// <summary>
        /// Reads the Groups table rather than Company, returning name, parent and GUID for the
        /// group named 'Capital Account'.
        /// </summary>
        public const string GetSelectedCompanyGuid = "SELECT $Name, $Parent, $GUID FROM TallyUser.Groups Groups where $Name IN ('Capital Account')";

        /// <summary>
        /// Purchase Accounts plus both spellings of direct and indirect expenses and incomes, e.g.
        /// 'Direct Expenses' and 'Expenses (Direct)', so either naming scheme matches.
        /// </summary>
        public const string GetAllPurchaseLedgerNames = "SELECT $Name, $Parent FROM TallyUser.Ledger Ledger WHERE Ledger.$_PrimaryGroup IN ('Purchase Accounts', 'Direct Expenses', 'Indirect Expenses', 'Indirect Incomes', 'Direct Incomes', 'Expenses (Direct)', 'Expenses (Indirect)', 'Incomes (Indirect)', 'Incomes (Direct)')";

        /// <summary>
        /// The only bank list that also returns GUID and closing balance; cash-in-hand ledgers are
        /// included alongside the bank, OCC and OD groups.
        /// </summary>
        public const string GetAllBankLedgerNames = "SELECT $GUID, $Name, $Parent, $ClosingBalance FROM Ledger WHERE $_PrimaryGroup IN ('Bank Accounts','Bank OCC A/c','Bank OD A/c','Cash-In-Hand')";

        public const string GetInventoryItems = "SELECT $Name, $BaseUnits, $Parent FROM StockItem";

        /// <summary>
        /// Only ledgers whose primary group is Duties &amp; Taxes.
        /// </summary>
        public const string GetAllTaxAccounts = "SELECT Ledger.$Name, Ledger.$Parent FROM TallyUser.Ledger Ledger WHERE Ledger.$_PrimaryGroup IN ('Duties & Taxes')";

        public const string GetAllLedgers = "SELECT $Name, $Parent FROM Ledger";

        /// <summary>
        /// Returns party details (five address lines, PIN, state, country, GSTIN, email) for
        /// ledgers under twelve asset, liability, bank, cash, debtor and creditor groups; the
        /// filtered field is backtick-quoted.
        /// </summary>
        public const string GetLedgersForSalesPartyName = "SELECT Ledger.$Name, Ledger.$_Address1, Ledger.$_Address2, Ledger.$_Address3, Ledger.$_Address4, Ledger.$_Address5, Ledger.$_PrimaryGroup, Ledger.$Parent, Ledger.$PINCode, Ledger.$LedStateName, Ledger.$CountryName, Ledger.$PartyGSTIN, Ledger.$EMail FROM TallyUser.Ledger Ledger WHERE Ledger.`$_PrimaryGroup` In ('Bank Accounts','Capital Account','Cash-in-Hand','Investments','Loans & Advances (Asset)','Secured Loans','Sundry Creditors','Sundry Debtors','Suspense A/c','Unsecured Loans','Current Assets','Loans (Liability)')";

        /// <summary>
        /// Same twelve-group filter as the party-details query, but returns only each name and its
        /// first alias, for building a name-to-alias map.
        /// </summary>
        public const string GetSalesPartyNameLedgersWithAliasName = "SELECT Ledger.$Name, Ledger.$_FirstAlias FROM TallyUser.Ledger Ledger WHERE Ledger.`$_PrimaryGroup` In ('Bank Accounts','Capital Account','Cash-in-Hand','Investments','Loans & Advances (Asset)','Secured Loans','Sundry Creditors','Sundry Debtors','Suspense A/c','Unsecured Loans','Current Assets','Loans (Liability)')";

        /// <summary>
        /// Query to get group names for party details
        /// </summary>
        public const string GetGroupsForPartyName = "SELECT $Name, $Parent, $_Address1, $_Address2, $_Address3, $_Address4, $_Address5, $PartyGSTIN, $LedStateName, $PINCode, $CountryName, $EmailAddress FROM Groups";

        /// <summary>
        /// The text is identical to the sales party query, so sales and purchase lookups return the
        /// same ledgers.
        /// </summary>
        public const string GetLedgersForPurchasePartyName = "SELECT Ledger.$Name, Ledger.$_Address1, Ledger.$_Address2, Ledger.$_Address3, Ledger.$_Address4, Ledger.$_Address5, Ledger.$_PrimaryGroup, Ledger.$Parent, Ledger.$PINCode, Ledger.$LedStateName, Ledger.$CountryName, Ledger.$PartyGSTIN, Ledger.$EMail FROM TallyUser.Ledger Ledger WHERE Ledger.`$_PrimaryGroup` In ('Bank Accounts','Capital Account','Cash-in-Hand','Investments','Loans & Advances (Asset)','Secured Loans','Sundry Creditors','Sundry Debtors','Suspense A/c','Unsecured Loans','Current Assets','Loans (Liability)')";

        public const string GetPurchasePartyNameLedgersWithAliasName = "SELECT Ledger.$Name, Ledger.$_FirstAlias FROM TallyUser.Ledger Ledger WHERE Ledger.`$_PrimaryGroup` In ('Bank Accounts','Capital Account','Cash-in-Hand','Investments','Loans & Advances (Asset)','Secured Loans','Sundry Creditors','Sundry Debtors','Suspense A/c','Unsecured Loans','Current Assets','Loans (Liability)')";

        public const string GetAllSalesLedgerNames = "SELECT $Name, $Parent FROM Ledger WHERE $_PrimaryGroup IN ('Sales Accounts', 'Direct Expenses', 'Indirect Expenses', 'Indirect Incomes', 'Direct Incomes', 'Expenses (Direct)', 'Expenses (Indirect)', 'Incomes (Indirect)', 'Incomes (Direct)')";

        /// <summary>
        /// Same filter as GetAllPurchaseLedgerNames, but reads Ledger without the schema qualifier.
        /// </summary>
        public const string GetPurchaseLedgerNames = "SELECT $Name, $Parent FROM Ledger WHERE Ledger.$_PrimaryGroup IN ('Purchase Accounts', 'Direct Expenses', 'Indirect Expenses', 'Indirect Incomes', 'Direct Incomes', 'Expenses (Direct)', 'Expenses (Indirect)', 'Incomes (Indirect)', 'Incomes (Direct)')";

        /// <summary>
        /// Both conditions must hold: the ledger sits in one of four groups and has a normal,
        /// upward or downward rounding method, so ledgers with any other method are left out.
        /// </summary>
        public const string GetRoundingOffLedgerNames = "SELECT $Name, $Parent FROM Ledger WHERE $_PrimaryGroup IN ('Purchase Accounts','Sales Accounts','Indirect Expenses','Indirect Incomes') AND $RoundingMethod IN ('Normal Rounding','Upward Rounding','Downward Rounding')";

        public const string GetSalesLedgerNames = "SELECT $Name, $Parent FROM Ledger WHERE Ledger.$_PrimaryGroup IN ('Sales Accounts', 'Direct Expenses', 'Indirect Expenses', 'Indirect Incomes', 'Direct Incomes', 'Expenses (Direct)', 'Expenses (Indirect)', 'Incomes (Indirect)', 'Incomes (Direct)')";

        /// <summary>
        /// Covers the eight direct and indirect expense and income groups, incomes included,
        /// without purchase or sales accounts.
        /// </summary>
        public const string GetAllExpenseLedgerNames = "SELECT $Name, $Parent FROM Ledger WHERE Ledger.$_PrimaryGroup IN ('Direct Expenses', 'Indirect Expenses', 'Indirect Incomes', 'Direct Incomes', 'Expenses (Direct)', 'Expenses (Indirect)', 'Incomes (Indirect)', 'Incomes (Direct)')";

        /// <summary>
        /// Reads SOStockGroup, a different source from GetAllStockGroups below, which reads
        /// StockGroup.
        /// </summary>
        public const string GetAllStockGroupNames = "SELECT $Name FROM SOStockGroup";

        /// <summary>
        /// Exact match on parent, so only voucher types created directly under Sales are returned,
        /// not types nested one level further down.
        /// </summary>
        public const string GetSalesChildVouchers = "SELECT $Name FROM TallyUser.VoucherType WHERE $Parent='Sales'";

        /// <summary>
        /// Same direct-child rule as the sales query.
        /// </summary>
        public const string GetPurchaseChildVouchers = "SELECT $Name FROM TallyUser.VoucherType WHERE $Parent='Purchase'";

        public const string GetCreditNotesChildVouchers = "SELECT $Name FROM TallyUser.VoucherType WHERE $Parent='Credit Note'";

        public const string GetDebitNotesChildVouchers = "SELECT $Name FROM TallyUser.VoucherType WHERE $Parent='Debit Note'";

        #region Party Details
        public const string GetAllGroupNames = "SELECT $Name FROM TallyUser.Groups";

        public const string GetAllCostCentres = "SELECT $Name, $Category FROM TallyUser.AllCostCentre";

        public const string GetAllGodowns = "SELECT $Name FROM TallyUser.Godown";
        #endregion

        /// <summary>
        /// Returns both the first alias and the alias name field for each stock item.
        /// </summary>
        public const string GetInventoryNameLedgersWithAliasName = "SELECT $Name, $_FirstAlias, $AliasName FROM TallyUser.StockItem";
        public const string GetAllStockGroups = "SELECT $Name FROM TallyUser.StockGroup";
        public const string GetAllUnitOfMeasure = "SELECT $Name FROM UnitofMeasure";
        public const string GetAllGstRegisterations = "SELECT $Name, $GSTRegNumber FROM ListofGSTRegistrations";

    }
}

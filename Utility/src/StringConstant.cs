/*
 * Holds the program's string literals in one place: relative file paths, .NET date and numeric
 * format patterns, XPath queries into XML envelopes, worksheet and column header names,
 * user-facing messages, composite format templates, event names and lookup values such as state
 * names, tax rates and unit codes. Every member is a public const string, so callers read them as
 * StringConstant.Name without an instance, and the compiler copies each value into the calling
 * code. None of these values does anything by itself; its effect depends on the API that receives
 * it, such as string.Format, DateTime.ParseExact, XmlNode.SelectSingleNode or an equality check.
 * Many values differ only by spacing, letter case or punctuation, and those differences count,
 * because comparisons see the literal characters.
 */
using System;
using System.Xml;

namespace Utility
{
    /// <summary>
    /// Holds only const fields, which C# makes implicitly static, so an instance would carry no
    /// state of its own. Const values are baked into each compiled caller, so another assembly sees
    /// a changed value only after it is rebuilt. A value built with nameof is the field's own
    /// identifier, so renaming such a field through a refactoring also changes its text.
    /// </summary>
    public class StringConstant
    {
        #region Xml
        /// <summary>
        /// The doubled backslash is an escape, so the runtime string holds one backslash between
        /// folder and file name. A relative path like this is resolved by file APIs against the
        /// process's current directory, not the executable's folder, so starting the program from
        /// elsewhere changes the file it points to.
        /// </summary>
        public const string IncomingMessageResult = "Result\\IncomingMessageResults.xml";
        /// <summary>
        /// Lives in the same relative Result folder as the incoming file above. Neither path is
        /// built from a shared folder constant, so moving the folder means editing both strings by
        /// hand.
        /// </summary>
        public const string OutgoingMessageResult = "Result\\OutgoingMessageResults.xml";
        #endregion

        #region Date Format
        /// <summary>
        /// Custom .NET date pattern: dd is the zero-padded day, MMM the culture's abbreviated month
        /// name and yyyy the four-digit year. MMM depends on the culture, so text formatted under
        /// one culture only parses back with ParseExact when the same culture's month names are
        /// supplied.
        /// </summary>
        public const string UiDisplayDateFormat = "dd-MMM-yyyy";
        /// <summary>
        /// In .NET patterns the slash is not a literal; it stands for the culture's DateSeparator.
        /// Under a culture whose separator is a dash or a dot, ParseExact with this pattern expects
        /// that character instead, so slash-separated input only matches under a culture that uses
        /// a slash, such as InvariantCulture.
        /// </summary>
        public const string UiReadDateFormat = "dd/MM/yyyy";
        /// <summary>
        /// Here the dash is a literal character, so ParseExact expects a dash whatever the culture,
        /// unlike the slash in the pattern on the line above.
        /// </summary>
        public const string UiReadDateDashFormat = "dd-MM-yyyy";
        /// <summary>
        /// Two-digit year with an abbreviated month name. When parsing, the century for yy comes
        /// from the calendar's TwoDigitYearMax setting, not from the input, so the same text can
        /// land in a different century under different calendar settings. The invalid-date messages
        /// further down spell this layout in capitals; .NET itself needs the lowercase dd and yy.
        /// </summary>
        public const string PririRaDateFormat = "dd-MMM-yy";
        /// <summary>
        /// Compact year-month-day with no separators, eight digits for a four-digit year. Because
        /// the fields run from largest to smallest and are zero-padded, an ordinal string
        /// comparison of two such values orders them in time order.
        /// </summary>
        public const string XmlDateFormat = "yyyyMMdd";
        /// <summary>
        /// Dash-separated year-month-day; like the compact form it sorts in time order as plain
        /// text. The next line holds the same characters, but the two are separate constants, so an
        /// edit to one leaves the other untouched.
        /// </summary>
        public const string QuickBooksDateFormatForQuery = "yyyy-MM-dd";
        /// <summary>
        /// Same pattern as the line above, kept as its own member; the two can be changed
        /// independently.
        /// </summary>
        public const string ZohoBooksDateFormatForQuery = "yyyy-MM-dd";
        #endregion

        #region XPath
        /// <summary>
        /// Absolute XPath from the document root, so it only matches when the root element is named
        /// ENVELOPE. XPath element names are case-sensitive, so a document with lowercase names
        /// gives no match, and SelectSingleNode then returns null. Unlike the voucher paths below,
        /// this one goes through REQUESTDESC rather than REQUESTDATA.
        /// </summary>
        public const string SupplierNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDESC/STATICVARIABLES/SVCURRENTCOMPANY";
        /// <summary>
        /// With no positional predicate, SelectSingleNode returns the DATE of the first VOUCHER in
        /// document order, while SelectNodes returns the DATE of every voucher in the envelope.
        /// </summary>
        public const string InvoiceDateNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/DATE";
        /// <summary>
        /// Selects the voucher element itself. The paths around it repeat the same prefix as text
        /// rather than being built from this one, so a change in the envelope layout has to be made
        /// in each of them.
        /// </summary>
        public const string VoucherNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER";
        /// <summary>
        /// Also names no position, so with several vouchers in one envelope a single-node lookup
        /// reads only the first voucher's number.
        /// </summary>
        public const string InvoiceNumberNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/VOUCHERNUMBER";
        /// <summary>
        /// XPath positions start at 1, so [1] is the first LEDGERENTRIES.LIST child of the voucher
        /// and this reads its AMOUNT. The dot belongs to the element name; it is not an XPath
        /// operator.
        /// </summary>
        public const string AmountNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/LEDGERENTRIES.LIST[1]/AMOUNT";
        /// <summary>
        /// [2] selects the second ledger entry; on a voucher with only one ledger entry this path
        /// matches nothing. The rate path on the next line reads from the same position.
        /// </summary>
        public const string DebitAccount1AmountNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/LEDGERENTRIES.LIST[2]/AMOUNT";
        /// <summary>
        /// Reads the tax rate nested under the second ledger entry, the same entry whose amount the
        /// line above reads, so the amount and the rate stay paired by position.
        /// </summary>
        public const string DebitAccount1RateNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/LEDGERENTRIES.LIST[2]/BASICRATEOFINVOICETAX.LIST/BASICRATEOFINVOICETAX";
        /// <summary>
        /// Amount of the third ledger entry; it pairs with the rate path on the next line through
        /// the same [3] position.
        /// </summary>
        public const string DebitAccount2AmountNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/LEDGERENTRIES.LIST[3]/AMOUNT";
        /// <summary>
        /// Rate under the third ledger entry. The amount and rate for a position always come from
        /// the same entry, but which account sits at that position depends on the order of entries
        /// inside the voucher.
        /// </summary>
        public const string DebitAccount2RateNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/LEDGERENTRIES.LIST[3]/BASICRATEOFINVOICETAX.LIST/BASICRATEOFINVOICETAX";
        public const string Inventory1RateNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/ALLINVENTORYENTRIES.LIST/RATE";
        /// <summary>
        /// Reads the first inventory line's amount by the same first-match rule; with SelectNodes
        /// it returns the amount of every inventory line instead.
        /// </summary>
        public const string Inventory1AmountNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/ALLINVENTORYENTRIES.LIST/AMOUNT";
        /// <summary>
        /// Stock item name of the first inventory line by the same first-match rule; the node's
        /// InnerText holds the name.
        /// </summary>
        public const string Inventory1NodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/ALLINVENTORYENTRIES.LIST/STOCKITEMNAME";
        /// <summary>
        /// Goes one level deeper than the other inventory paths, into the accounting allocation
        /// under an inventory line. Without indexes, a single-node lookup reads the first
        /// allocation of the first inventory line.
        /// </summary>
        public const string PurchaseAmountNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/ALLINVENTORYENTRIES.LIST/ACCOUNTINGALLOCATIONS.LIST/AMOUNT";
        public const string RunTimePurchaseAmountNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/ALLINVENTORYENTRIES.LIST[@Count]/ACCOUNTINGALLOCATIONS.LIST/AMOUNT";
        /// <summary>
        /// Returns the ACTUALQTY node of the first inventory line; the reader still has to parse
        /// its InnerText before using it as a number.
        /// </summary>
        public const string Inventory1NumberNodeXPath = "/ENVELOPE/BODY/IMPORTDATA/REQUESTDATA/TALLYMESSAGE/VOUCHER/ALLINVENTORYENTRIES.LIST/ACTUALQTY";
        #endregion

        #region Sheet
        /// <summary>
        /// Plain .NET string equality is ordinal and case-sensitive, so this value and the all-caps
        /// PURCHASE further down are different keys unless a comparison explicitly ignores case.
        /// </summary>
        public const string Purchase = "Purchase";
        public const string DebitNotes = "DebitNotes";
        public const string CreditNotes = "CreditNotes";
        /// <summary>
        /// An identifier-style name with no spaces. The Zoho-to-Tally and QuickBooks-to-Tally
        /// variants on the next two lines add words to the front of it rather than a suffix.
        /// </summary>
        public const string MasterDataImportSheet = "MasterDataImportSheet";
        public const string ZohoToTallyMasterDataImportSheet = "ZohoToTallyMasterDataImportSheet";
        public const string QbToTallyMasterDataImportSheet = "QbToTallyMasterDataImportSheet";
        public const string ZohoLedgerMapSheet = "ZohoLedgerMapSheet";
        public const string MasterDataInventoryImportSheet = "MasterDataInventoryImportSheet";
        /// <summary>
        /// A label with spaces, unlike the space-free sheet names above; code that splits on spaces
        /// sees several words here.
        /// </summary>
        public const string CreateSpaceBulkSpaceLedgers = "Create Bulk Ledgers";
        public const string QuickBooksSpaceToZoho = "QuickBooks To Zoho";
        public const string ZohoSpaceToSpaceTally = "Zoho To Tally";
        public const string CreateSpaceBulkSpaceStocks = "Create Bulk Stocks";
        /// <summary>
        /// Differs from the next line by a single character, so only an exact comparison tells the
        /// two sheet names apart.
        /// </summary>
        public const string GSTR2BPurchase = "GSTR2BPurchase";
        public const string GSTR2APurchase = "GSTR2APurchase";
        public const string GSTR1Sales = "GSTR1Sales";
        public const string Sales = "Sales";
        /// <summary>
        /// nameof yields the field's own identifier as a compile-time string, so the value is
        /// exactly SalesByColumn. Renaming the field also renames the value, which changes every
        /// sheet name or stored key that used the old text.
        /// </summary>
        public const string SalesByColumn = nameof(SalesByColumn);
        public const string PurchaseByColumn = nameof(PurchaseByColumn);
        public const string CreditNotesByColumn = nameof(CreditNotesByColumn);
        public const string DebitNotesByColumn = nameof(DebitNotesByColumn);
        /// <summary>
        /// Like the other nameof values in this block, the text follows the identifier. Two fields
        /// with different names therefore never share a value by this route.
        /// </summary>
        public const string PurchaseWithInventoryByColumn = nameof(PurchaseWithInventoryByColumn);
        public const string PurchaseWithInventoryWithBatchByColumn = nameof(PurchaseWithInventoryWithBatchByColumn);
        public const string SalesWithInventoryWithBatchByColumn = nameof(SalesWithInventoryWithBatchByColumn);
        public const string SalesWithInventoryByColumn = nameof(SalesWithInventoryByColumn);
        /// <summary>
        /// Sits among the sheet names but is an absolute XPath query. It matches only when the root
        /// element is RESPONSE in exactly that case and selects that root's ERRORS child.
        /// </summary>
        public const string SalesResponseErrorNode = "/RESPONSE/ERRORS";
        /// <summary>
        /// Sibling query to the errors path, selecting IGNORED under the same RESPONSE root; both
        /// rely on the same root element name.
        /// </summary>
        public const string SalesResponseIgnoreNode = "/RESPONSE/IGNORED";
        #endregion

        #region General
        /// <summary>
        /// The exclamation mark is part of the value, so text compared against it has to include
        /// the mark.
        /// </summary>
        public const string SuccessMessage = "Success!";
        public const string Results = "Results";
        /// <summary>
        /// Singular element name. The query that pairs it with the plural root is ResultNode
        /// further down.
        /// </summary>
        public const string Result = "Result";
        /// <summary>
        /// Absolute query for a root element named Results, the same word as the plain constant two
        /// lines up; the plain form is a name and this form is a path.
        /// </summary>
        public const string ResultsNode = "/Results";
        public const string InvoiceDate = "InvoiceDate";
        public const string InvoiceNumber = "InvoiceNumber";
        public const string SupplierName = "SupplierName";
        /// <summary>
        /// Contains a space, so it is a label rather than an identifier-style key like the values
        /// around it.
        /// </summary>
        public const string PaymentReceived = "Payment Received";
        public const string Payment = "Payment";
        public const string Deposit = "Deposit";
        public const string Deposits = "Deposits";
        public const string LocalDeposit = "LocalDeposit";
        public const string ForeignDeposit = "ForeignDeposit";
        /// <summary>
        /// This line and the next hold two different spellings. An exact comparison against one
        /// never matches text written the other way.
        /// </summary>
        public const string Withdrawl = "Withdrawl";
        public const string Withdrawal = "Withdrawal";
        public const string LocalWithdrawal = "LocalWithdrawal";
        public const string ForeignWithdrawal = "ForeignWithdrawal";
        public const string Memo = "Memo";
        /// <summary>
        /// Selects the Result elements that are direct children of the Results root; SelectNodes
        /// returns them in document order.
        /// </summary>
        public const string ResultNode = "/Results/Result";
        public const string FileName = "FileName";
        public const string FilePath = "FilePath";
        public const string VoucherType = "VoucherType";
        public const string VoucherDate = "VoucherDate";
        public const string VoucherNumber = "VoucherNumber";
        public const string PartyName = "PartyName";
        /// <summary>
        /// Value is the field's identifier through nameof, as with the other nameof members in this
        /// block.
        /// </summary>
        public const string SupplierCreditAmount = nameof(SupplierCreditAmount);
        public const string Amount = nameof(Amount);
        public const string TotalAmount = nameof(TotalAmount);
        /// <summary>
        /// Underscore form of a header. The spaced form Debit Amount and the nameof form
        /// DebitAmount appear further down, and an ordinal comparison treats all three as different
        /// strings.
        /// </summary>
        public const string DebitUnderScoreAmount = "Debit_Amount";
        public const string CreditUnderScoreAmount = "Credit_Amount";
        public const string IsProcessed = nameof(IsProcessed);
        /// <summary>
        /// A literal rather than nameof, though it holds the same text as the field name; renaming
        /// this field leaves the value unchanged.
        /// </summary>
        public const string VoucherKey = "VoucherKey";
        public const string Customer = "Customer";
        public const string InvoiceValue = nameof(InvoiceValue);
        public const string InvoiceSpaceValue = "Invoice Value";
        public const string Status = nameof(Status);
        public const string SendSpaceEmail = "Send Email";
        public const string Sent = nameof(Sent);
        /// <summary>
        /// Lowercase literal. bool.ToString() yields True with a capital T, so comparing it with
        /// this value needs ToLowerInvariant or an ignore-case comparison; bool.Parse accepts
        /// either casing.
        /// </summary>
        public const string TrueLower = "true";
        public const string Date = nameof(Date);
        /// <summary>
        /// Uppercase with a space; text in other casing matches only with an ignore-case
        /// comparison.
        /// </summary>
        public const string GrandSpaceTotalCapsOn = "GRAND TOTAL";
        public const string Account = nameof(Account);
        public const string Balance = nameof(Balance);
        /// <summary>
        /// Spaced header text, while the next line is the nameof key for the same words without
        /// spaces; the two never compare equal, even ignoring case.
        /// </summary>
        public const string BalanceAsPerCounterPartyHeader = "Balance As Per Counter Party";
        public const string BalanceAsPerCounterParty = nameof(BalanceAsPerCounterParty);
        /// <summary>
        /// The header text and the nameof key on the next line share their spelling but differ in
        /// spacing, so a lookup with one does not find a column titled with the other.
        /// </summary>
        public const string ReconcilationStatusHeader = "Reconcilation Status";
        public const string ReconcilationStatus = nameof(ReconcilationStatus);
        public const string View = nameof(View);
        public const string TransactionType = nameof(TransactionType);
        /// <summary>
        /// Spaced header form of the nameof key on the line above.
        /// </summary>
        public const string TransactionSpaceType = "Transaction Type";
        public const string Shipment = nameof(Shipment);
        public const string Return = nameof(Return);
        public const string Delivered = nameof(Delivered);
        public const string Shipped = nameof(Shipped);
        public const string TaxableValue = nameof(TaxableValue);
        public const string Tax = nameof(Tax);
        public const string TotalValue = nameof(TotalValue);
        public const string IsReconciled = nameof(IsReconciled);
        public const string Remarks = nameof(Remarks);
        public const string LedgerType = nameof(LedgerType);
        /// <summary>
        /// Uppercase counterpart of the nameof value Error further down; an ordinal comparison
        /// treats the two as different, OrdinalIgnoreCase as equal.
        /// </summary>
        public const string ErrorCapsOn = "ERROR";
        public const string RowId = nameof(RowId);
        public const string CompanyName = nameof(CompanyName);
        public const string CreditAccount = nameof(CreditAccount);
        public const string DebitAccount = nameof(DebitAccount);
        public const string Debit = nameof(Debit);
        /// <summary>
        /// Upper-case twin of the nameof value Debit on the line above; the same case rule applies
        /// to CREDIT on the next line.
        /// </summary>
        public const string DebitCapsOn = "DEBIT";
        public const string CreditCapsOn = "CREDIT";
        /// <summary>
        /// Spaced header; CreditSpaceAmount on the next line follows the same pattern.
        /// </summary>
        public const string DebitSpaceAmount = "Debit Amount";
        public const string CreditSpaceAmount = "Credit Amount";
        /// <summary>
        /// Uppercase abbreviated header with a space; it differs from the dotted form Withdrawal
        /// Amt. further down by both case and punctuation.
        /// </summary>
        public const string WithdrawalSpaceAmtCapsOn = "WITHDRAWAL AMT";
        public const string DepositSpaceAmtCapsOn = "DEPOSIT AMT";
        public const string Withdrawals = nameof(Withdrawals);
        /// <summary>
        /// The next line differs only by the -1 suffix, so a lookup by one header never finds a
        /// column titled with the other.
        /// </summary>
        public const string TranSpaceId = "Tran Id";
        public const string TranSpaceIdDash1 = "Tran Id-1";
        /// <summary>
        /// Holds two spaces between the words. Collapsing or trimming whitespace inside the
        /// incoming header before comparison would stop it matching this value.
        /// </summary>
        public const string TranSpaceSpaceDate = "Tran  Date";
        /// <summary>
        /// Also has two spaces between the words, the same characters as TransactionSpaceDetails
        /// further down.
        /// </summary>
        public const string TransactionSpaceSpaceDetails = "Transaction  Details";
        /// <summary>
        /// The slash is plain text here. The constants that follow append an underscore and a
        /// currency wording to this same base.
        /// </summary>
        public const string ReceiptOrDeposit = "Receipt/Deposit";
        /// <summary>
        /// The four currency variants on this line and the next three differ only by
        /// Receipt/Deposit versus Payment/Withdrawal and by Foreign versus Local.
        /// </summary>
        public const string ReceiptOrDepositUnderScoreForeignSpaceCurrency = "Receipt/Deposit_Foreign Currency";
        public const string PaymentOrWithdrawalUnderScoreForeignSpaceCurrency = "Payment/Withdrawal_Foreign Currency";
        public const string ReceiptOrDepositUnderScoreLocalSpaceCurrency = "Receipt/Deposit_Local Currency";
        public const string PaymentOrWithdrawalUnderScoreLocalSpaceCurrency = "Payment/Withdrawal_Local Currency";
        /// <summary>
        /// Spaced header. ForeignCurrencySymbol near the end of the class holds the same words with
        /// no spaces, so the two never match each other.
        /// </summary>
        public const string ForeignSpaceCurrencySpaceSymbol = "Foreign Currency Symbol";
        public const string Credit = nameof(Credit);
        public const string PaymentOrWithdrawal = "Payment/Withdrawal";
        public const string CreditAmount = nameof(CreditAmount);
        /// <summary>
        /// Lowercase r in Cr. The all-caps Deposit(CR) further down is a separate value that only
        /// an ignore-case comparison treats as equal.
        /// </summary>
        public const string DepositBracketCr = "Deposit(Cr)";
        public const string DebitAmount = nameof(DebitAmount);
        /// <summary>
        /// Differs from Withdrawal(DR) further down in both spelling and case, so even an
        /// ignore-case comparison keeps them apart.
        /// </summary>
        public const string WithdrawlBracketDr = "Withdrawl(Dr)";
        public const string LocalCreditAmount = nameof(LocalCreditAmount);
        public const string LocalDebitAmount = nameof(LocalDebitAmount);
        public const string ForeignCreditAmount = nameof(ForeignCreditAmount);
        public const string ForeignDebitAmount = nameof(ForeignDebitAmount);
        /// <summary>
        /// Text zero, not a number; decimal.Parse gives 0. It holds the same character as the Zero
        /// constant further down.
        /// </summary>
        public const string ZeroNumber = "0";

        /// <summary>
        /// nameof value; the uppercase NARRATION near the end is a separate string.
        /// </summary>
        public const string Narration = nameof(Narration);
        public const string StatusComments = nameof(StatusComments);
        public const string ControlSpaceCheck = "Control Check";
        public const string SupplierDetail = nameof(SupplierDetail);
        /// <summary>
        /// Status values come from nameof. The upload-status message further down names NotStarted
        /// as an allowed starting value, so that message and this field's name have to stay in step
        /// by hand.
        /// </summary>
        public const string NotStarted = nameof(NotStarted);
        public const string InProgress = nameof(InProgress);
        public const string Success = nameof(Success);
        public const string Failed = nameof(Failed);
        /// <summary>
        /// Setting key whose text equals the field name, but written as a literal, so renaming the
        /// field does not change it; the port key on the next line is the same.
        /// </summary>
        public const string TallyServerUrl = "TallyServerUrl";
        public const string TallyServerPort = "TallyServerPort";
        /// <summary>
        /// Uppercase mode names follow; several contain spaces or slashes, so they are labels
        /// rather than identifiers.
        /// </summary>
        public const string BankOrCashCapsOn = "BANK/CASH";
        public const string AllCapsOn = "ALL";
        public const string PurchaseCapsOn = "PURCHASE";
        public const string DebitNoteCapsOn = "DEBITNOTE";
        public const string CreditNoteCapsOn = "CREDITNOTE";
        public const string MasterCapsOn = "MASTER";
        public const string MasterStocksCapsOn = "MASTERSTOCKS";
        public const string SalesCapsOn = "SALES";
        /// <summary>
        /// Contains spaces. The nameof value SalesWithInventory further down carries the same words
        /// without spaces, so the two never compare equal, even ignoring case.
        /// </summary>
        public const string SalesWithInventoryCapsOn = "SALES WITH INVENTORY";
        public const string PurchaseWithInventoryCapsOn = "PURCHASE WITH INVENTORY";
        public const string CreditNotesWithInventoryCapsOn = "CREDIT NOTES WITH INVENTORY";
        public const string DebitNotesWithInventoryCapsOn = "DEBIT NOTES WITH INVENTORY";
        public const string JournalCapsOn = "JOURNAL";
        /// <summary>
        /// From here the values come from nameof and are identifier-style, unlike the uppercase
        /// spaced labels above.
        /// </summary>
        public const string ECommerce = nameof(ECommerce);
        public const string SalesWithInventory = nameof(SalesWithInventory);
        public const string CreditNoteWithInventory = nameof(CreditNoteWithInventory);
        public const string DebitNoteWithInventory = nameof(DebitNoteWithInventory);
        public const string PurchaseWithInventory = nameof(PurchaseWithInventory);
        public const string PurchaseWithInventoryWithBatch = nameof(PurchaseWithInventoryWithBatch);
        public const string SalesWithInventoryWithBatch = nameof(SalesWithInventoryWithBatch);
        /// <summary>
        /// The ByColumn and ByRow variants on this line and the next two differ only in their
        /// suffix, so a StartsWith check on the shared prefix matches all of them.
        /// </summary>
        public const string JournalByColumn = nameof(JournalByColumn);
        public const string JournalByRow = nameof(JournalByRow);
        public const string JournalWithInventoryByRow = nameof(JournalWithInventoryByRow);
        /// <summary>
        /// Uppercase mode names; they do not match the nameof forms elsewhere, even ignoring case,
        /// when the spelling differs, as with Expense and EXPENSES.
        /// </summary>
        public const string ExpensesCapsOn = "EXPENSES";
        public const string ReceiptCapsOn = "RECEIPT";
        public const string PaymentCapsOn = "PAYMENT";
        public const string ContraCapsOn = "CONTRA";
        /// <summary>
        /// Underscore header. The missing-column messages further down quote these names inline as
        /// literal text rather than building them from these constants.
        /// </summary>
        public const string InvoiceUnderScoreDate = "Invoice_Date";
        public const string OriginalUnderScoreInvoiceUnderScoreDate = "Original_Invoice_Date";
        public const string CNUnderScoreDate = "CN_Date";
        public const string DNUnderScoreDate = "DN_Date";
        public const string InvoiceUnderScoreNumber = "Invoice_Number";
        public const string OriginalUnderScoreInvoiceUnderScoreNumber = "Original_Invoice_Number";
        public const string CNUnderScoreNumber = "CN_Number";
        public const string DNUnderScoreNumber = "DN_Number";
        public const string CustomerUnderScoreName = "Customer_Name";
        /// <summary>
        /// The lowercase of inside this name also appears in the place-of-supply pair below, while
        /// Place_Of_Supply near the end uses a capital O, so those two headers differ under an
        /// ordinal comparison.
        /// </summary>
        public const string NatureUnderScoreOfUnderScoreReturn = "Nature_of_Return";
        public const string CustomerUnderScoreGSTIN = "Customer_GSTIN";
        public const string SupplierUnderScoreGSTIN = "Supplier_GSTIN";
        public const string PlaceUnderScoreofUnderScoreSupply = "Place_of_Supply";
        /// <summary>
        /// Spaced form of the underscore header on the line above.
        /// </summary>
        public const string PlaceSpaceofSpaceSupply = "Place of Supply";
        public const string LedgerUnderScoreName = "Ledger_Name";
        public const string CostUnderScoreCentre = "Cost_Centre";
        /// <summary>
        /// Header text that the nameof member Debit_Ledger_Name near the end also produces; the two
        /// are separate constants with equal values.
        /// </summary>
        public const string DebitUnderScoreLedgerUnderScoreName = "Debit_Ledger_Name";
        public const string CreditUnderScoreLedgerUnderScoreName = "Credit_Ledger_Name";
        public const string SupplierUnderScoreName = "Supplier_Name";
        public const string GodownUnderScoreName = "Godown_Name";
        /// <summary>
        /// Manufacturing and expiry date headers; the missing-column messages further down quote
        /// the same texts.
        /// </summary>
        public const string MfgUnderScoreDate = "Mfg_Date";
        public const string ExpiryUnderScoreDate = "Expiry_Date";
        /// <summary>
        /// nameof key without a space; the next line holds the spaced label with the same words.
        /// </summary>
        public const string PurchaseLedger = nameof(PurchaseLedger);
        public const string PurchaseSpaceLedger = "Purchase Ledger";
        public const string PurchaseAndExpenseLedger = nameof(PurchaseAndExpenseLedger);
        public const string SalesAndExpenseLedger = nameof(SalesAndExpenseLedger);
        public const string PurchaseValue = nameof(PurchaseValue);
        /// <summary>
        /// Each tax field's value is its own identifier through nameof, so the digit 1 or 2 is part
        /// of the key; Tax3 would need its own constants.
        /// </summary>
        public const string Tax1Name = nameof(Tax1Name);
        public const string Tax1Rate = nameof(Tax1Rate);
        public const string Tax1Amount = nameof(Tax1Amount);
        public const string Tax2Name = nameof(Tax2Name);
        public const string Tax2Rate = nameof(Tax2Rate);
        public const string Tax2Amount = nameof(Tax2Amount);
        /// <summary>
        /// The value Total differs from TotalAmount and TotalValue elsewhere, so a
        /// StartsWith("Total") check would match all three.
        /// </summary>
        public const string Total = nameof(Total);
        public const string SalesLedger = nameof(SalesLedger);
        public const string AllCostCentres = nameof(AllCostCentres);
        public const string SaleValue = nameof(SaleValue);
        public const string FormalName = nameof(FormalName);
        public const string Name = nameof(Name);
        /// <summary>
        /// Lowercase snake-case key with an abbreviated word; it only matches text in exactly this
        /// form.
        /// </summary>
        public const string OrderUnderScoreNumLower = "order_num";
        public const string Code = nameof(Code);
        public const string DecimalPlaces = nameof(DecimalPlaces);
        public const string ClosingBalance = nameof(ClosingBalance);
        /// <summary>
        /// The column-name messages in this block are plain text with no placeholders, so nothing
        /// is inserted into them.
        /// </summary>
        public const string CompanyNameError = "Please select the company name.";
        /// <summary>
        /// The port range lives only inside this message text; any numeric check has to be kept in
        /// step with it by hand.
        /// </summary>
        public const string InvalidTallyPortNumber = "Tally port number is invalid. Port number is any value between 9000 to 9999";
        public const string BankNameError = "Please select the bank name.";
        public const string FileTypeError = "Please select file type.";
        /// <summary>
        /// Message starting with a lowercase letter, unlike the messages around it; it is shown as
        /// written.
        /// </summary>
        public const string FilePathError = "please provide file path.";
        /// <summary>
        /// Literal with the same text as the field name; the uppercase RECEIPT elsewhere is a
        /// different value.
        /// </summary>
        public const string Receipt = "Receipt";

        #region App Version
        /// <summary>
        /// The message holds a support contact in plain text. The line below carries exactly the
        /// same text as a separate constant, so editing one leaves the other as it is.
        /// </summary>
        public const string SetupExpiredErrorMessage = "PririRa Setup has expired. Kindly Contact on support@helpdesk.example to Buy / Renew License.";
        /// <summary>
        /// Same text as the line above under a different member name.
        /// </summary>
        public const string SetupNotSupportedActivityErrorMessage = "PririRa Setup has expired. Kindly Contact on support@helpdesk.example to Buy / Renew License.";
        /// <summary>
        /// nameof values; Upload and Uploaded differ only by the suffix, so StartsWith(Upload)
        /// matches both.
        /// </summary>
        public const string Upload = nameof(Upload);
        public const string Download = nameof(Download);
        public const string Uploaded = nameof(Uploaded);
        #endregion
        /// <summary>
        /// Inside this class, nameof(DataTable) resolves to this field, which hides any type of
        /// that name, so the value is simply the text DataTable.
        /// </summary>
        public const string DataTable = nameof(DataTable);
        /// <summary>
        /// Raw closing-tag text. As plain text it matches only a tag written in exactly this case
        /// with nothing between the name and the &gt;, since XML tag names are case-sensitive.
        /// </summary>
        public const string LedgerEntriesListClosingTag = "</LEDGERENTRIES.LIST>";
        /// <summary>
        /// Same raw-text rule as the ledger closing tag above.
        /// </summary>
        public const string InvoiceExportListClosingTag = "</INVOICEEXPORTLIST.LIST>";
        /// <summary>
        /// Same raw-text rule as the other closing tags.
        /// </summary>
        public const string BankAllocationsListClosingTag = "</BANKALLOCATIONS.LIST>";

        /// <summary>
        /// nameof key; its value equals the field's identifier.
        /// </summary>
        public const string FileTypeName = nameof(FileTypeName);

        //Inventory
        public const string InventoryUnderScoreName = "Inventory_Name";

        /// <summary>
        /// Underscore headers for inventory lines; the missing-column messages further down quote
        /// them inline.
        /// </summary>
        public const string HSNUnderScoreCode = "HSN_Code";
        public const string BatchUnderScoreNumber = "Batch_Number";
        public const string InventoryUnderScoreQty = "Inventory_Qty";
        public const string InventoryUnderScoreRate = "Inventory_Rate";
        public const string InventoryUnderScoreUOM = "Inventory_UOM";
        public const string InventoryUnderScoreAmount = "Inventory_Amount";
        /// <summary>
        /// The sales and purchase ledger headers on this line and the next differ only in their
        /// first word.
        /// </summary>
        public const string SalesUnderScoreLedgerUnderScoreName = "Sales_Ledger_Name";
        public const string PurchaseUnderScoreLedgerUnderScoreName = "Purchase_Ledger_Name";

        /// <summary>
        /// Message for a row that is reported because of a different invoice in the same input.
        /// </summary>
        public const string AssociatedInvoiceNumberIsInValid = "There is another invoice in inputs has validation issues.";

        /// <summary>
        /// Plain message with no placeholder; the next message ends open for a column name instead.
        /// </summary>
        public const string InSufficientMandatoryFieldsError = "Input file has not sufficient columns.";
        /// <summary>
        /// Ends with a colon and a space so a column name can be appended directly; appending
        /// Invoice_Date makes the text end with column name: Invoice_Date.
        /// </summary>
        public const string MissingColumnError = "Input file does not contains column name: ";
        public const string InvalidTallyLedgerNameError = "Ledger does not exists in tally.";
        /// <summary>
        /// Shorter than the inventory-unit message further down, which adds the word Inventory;
        /// each is its own member.
        /// </summary>
        public const string InvalidTallyInventoryUnitNameError = "Unit does not exists in tally.";
        public const string InvalidTallyStockGroupNameError = "Stock Group does not exists in tally.";
        public const string InvalidTallySupplyTypeNameError = "Supply Type does not exists in tally.";
        public const string InvalidTallyGstApplicableValueError = "Gst Applicable selected value does not exists in tally.";
        /// <summary>
        /// Message for a name that already exists, the opposite case from the does-not-exist
        /// messages above.
        /// </summary>
        public const string AlreadyExistsTallyLedgerNameError = "Ledger already exists in tally.";
        public const string AlreadyExistsInventoryNameError = "Inventory Name already exists in tally.";
        /// <summary>
        /// Same text as InvalidInventoryNameError further down; the two are independent constants.
        /// </summary>
        public const string InvalidTallyInventoryNameError = "Inventory does not exists in tally.";

        /// <summary>
        /// Lowercase unit; InvalidInventoryUnitError further down spells Unit with a capital U, so
        /// the two texts differ by one letter.
        /// </summary>
        public const string InvalidTallyInventoryUnitError = "Inventory unit does not exists in tally.";

        /// <summary>
        /// Same text as InvalidChildVoucherError further down.
        /// </summary>
        public const string InvalidTallySalesChildVoucherTypeError = "Voucher Type does not exists in tally.";
        public const string InvalidTallyNatureOfReturnError = "Nature Of Return does not exists in tally.";

        /// <summary>
        /// States a zero-sum rule: amounts 100 and -100 sum to 0 and satisfy it, while 100 and
        /// -99.50 leave 0.50 and do not.
        /// </summary>
        public const string CreditDebitAmountSumError = "Sum Of Credit and Debit Amount should be 0.";
        /// <summary>
        /// nameof keys for ledger lists; the uppercase snake-case list keys further down are
        /// different strings.
        /// </summary>
        public const string PurchasePartyNameLedgers = nameof(PurchasePartyNameLedgers);
        public const string Godowns = nameof(Godowns);
        public const string ExpenseLedgers = nameof(ExpenseLedgers);
        public const string SalesPartyNameLedgers = nameof(SalesPartyNameLedgers);
        public const string BankOrCashLedgers = nameof(BankOrCashLedgers);
        public const string PurchaseRoundingOffLedgers = nameof(PurchaseRoundingOffLedgers);
        public const string SalesRoundingOffLedgers = nameof(SalesRoundingOffLedgers);
        /// <summary>
        /// Instrument headers; the missing-column messages quote Instrument_Date in the same
        /// spelling.
        /// </summary>
        public const string InstrumentUnderScoreBankUnderScoreName = "Instrument_Bank_Name";
        public const string InstrumentUnderScoreNumber = "Instrument_Number";
        public const string InstrumentUnderScoreDate = "Instrument_Date";

        /// <summary>
        /// Verbatim literal, so the backslashes are literal separators with no escaping. The path
        /// is relative and resolves against the process's current directory.
        /// </summary>
        public const string ZohoSalesSheetFileRelativePath = @"Data\Spreadsheet\Zoho\SalesSheet.xlsx";
        public const string ZohoSalesWithInventorySheetFileRelativePath = @"Data\Spreadsheet\Zoho\SalesWithInventorySheet.xlsx";
        public const string ZohoPurchaseSheetFileRelativePath = @"Data\Spreadsheet\Zoho\PurchaseSheet.xlsx";
        public const string ZohoPurchaseWithInventorySheetFileRelativePath = @"Data\Spreadsheet\Zoho\PurchaseWithInventorySheet.xlsx";
        /// <summary>
        /// All five paths in this group share the same subfolder as literal text, so moving that
        /// folder means editing each of them.
        /// </summary>
        public const string ZohoJournalByRowSheetFileRelativePath = @"Data\Spreadsheet\Zoho\JournalByRow.xlsx";

        /// <summary>
        /// Base templates sit directly under Data\Spreadsheet. Some file names, such as
        /// SalesSheet.xlsx, also appear in the subfolder group above, so only the folder part tells
        /// them apart.
        /// </summary>
        public const string BaseSalesSheetFileRelativePath = @"Data\Spreadsheet\SalesSheet.xlsx";
        public const string BaseSalesWithInventorySheetFileRelativePath = @"Data\Spreadsheet\SalesWithInventorySheet.xlsx";
        public const string BaseCreditNoteInventorySheetFileRelativePath = @"Data\Spreadsheet\CNWithInventorySheet.xlsx";
        public const string BaseDebitNoteInventorySheetFileRelativePath = @"Data\Spreadsheet\DNWithInventorySheet.xlsx";
        /// <summary>
        /// The ByColumn and ByRow journal templates differ only in file name.
        /// </summary>
        public const string BaseJournalByColumnSheetFileRelativePath = @"Data\Spreadsheet\JournalByColumn.xlsx";
        public const string BaseJournalByRowSheetFileRelativePath = @"Data\Spreadsheet\JournalByRow.xlsx";
        public const string BaseJournalWithInventoryByRowSheetFileRelativePath = @"Data\Spreadsheet\JournalWithInventoryByRow.xlsx";
        public const string BasePurchaseWithInventorySheetFileRelativePath = @"Data\Spreadsheet\PurchaseWithInventorySheet.xlsx";
        public const string BasePurchaseWithInventoryWithBatchSheetFileRelativePath = @"Data\Spreadsheet\PurchaseWithInventoryWithBatchSheet.xlsx";
        public const string BaseSalesWithInventoryWithBatchSheetFileRelativePath = @"Data\Spreadsheet\SalesWithInventoryWithBatchSheet.xlsx";
        /// <summary>
        /// The plain and with-currency bank templates on this line and the next differ only in file
        /// name.
        /// </summary>
        public const string BaseBankOrCashSheetFileRelativePath = @"Data\Spreadsheet\BankOrCashSheet.xlsx";
        public const string BaseBankOrCashWithCurrencySheetFileRelativePath = @"Data\Spreadsheet\BankOrCashWithCurrencySheet.xlsx";

        public const string BasePurchaseSheetFileRelativePath = @"Data\Spreadsheet\PurchaseSheet.xlsx";
        public const string BaseDebitNoteSheetFileRelativePath = @"Data\Spreadsheet\DebitNoteSheet.xlsx";
        public const string BaseCreditNoteSheetFileRelativePath = @"Data\Spreadsheet\CreditNoteSheet.xlsx";
        public const string BaseMasterDataImportSheetFileRelativePath = @"Data\Spreadsheet\MasterDataImportSheet.xlsx";
        /// <summary>
        /// Same file name as a base template but in its own subfolder.
        /// </summary>
        public const string ECommerceSalesWithInventorySheetFileRelativePath = @"Data\Spreadsheet\ECommerce\SalesWithInventorySheet.xlsx";
        public const string ZohoToTallyMasterDataImportSheetFileRelativePath = @"Data\Spreadsheet\ZohoToTallyMasterDataImportSheet.xlsx";
        /// <summary>
        /// This path and the base master-data path on the line after next share the subfolder rule:
        /// only the folder part separates files with similar names.
        /// </summary>
        public const string QBToZohoBaseMasterDataImportSheetFileRelativePath = @"Data\Spreadsheet\Zoho\QBToZohoMasterDataImportSheet.xlsx";
        public const string QBToTallyBaseMasterDataImportSheetFileRelativePath = @"Data\Spreadsheet\QBToTallyMasterDataImportSheet.xlsx";
        public const string ZohoBaseMasterDataImportSheetFileRelativePath = @"Data\Spreadsheet\Zoho\ZohoMasterDataImportSheet.xlsx";
        public const string BaseMasterDataInventoryImportSheetFileRelativePath = @"Data\Spreadsheet\MasterDataInventoryImportSheet.xlsx";

        /// <summary>
        /// Tax-return templates; their file names differ in a single character between the 2B and
        /// 2A forms.
        /// </summary>
        public const string BaseGSTR2BPurchaseSheetFileRelativePath = @"Data\Spreadsheet\GSTR2BPurchaseSheet.xlsx";
        public const string BaseGSTR2APurchaseSheetFileRelativePath = @"Data\Spreadsheet\GSTR2APurchaseSheet.xlsx";
        public const string BaseGSTR1SalesSheetFileRelativePath = @"Data\Spreadsheet\GSTR1SalesSheet.xlsx";
        /// <summary>
        /// The message text asks for a retry after a company is created.
        /// </summary>
        public const string NoCompaniesAvailableError = "There are no available companies. Kindly create the company and retry.";
        /// <summary>
        /// Error text from an ODBC driver manager. Comparing it with an exception's Message only
        /// matches when the driver manager reports exactly this English wording, bracketed prefixes
        /// included.
        /// </summary>
        public const string TallyNotAvailableSystemException = "[Microsoft][ODBC Driver Manager] Data source name not found and no default driver specified";
        /// <summary>
        /// Short message text; a Contains check would also accept longer messages that include it,
        /// while equality would not.
        /// </summary>
        public const string TallyNotAvailableSystemOdbcConnectionException = "The connection has been disabled.";
        public const string GeneralApplicationError = "There is some exception while running the application. Kindly contact the support.";
        /// <summary>
        /// The @ prefix changes nothing here because the text holds no backslashes, quotes or line
        /// breaks.
        /// </summary>
        public const string TallyNotAvailableGeneralException = @"PririRa Failed to Establish Contact with Tally.Kindly restart Tally Application or provide correct Port Number.Kindly contact support team, if problem continues.";
        /// <summary>
        /// Ends with a colon and a space for a column name; for a duplicate column named Amount the
        /// result reads Input sheet has duplicate column: Amount.
        /// </summary>
        public const string InputSheetDuplicateColumnException = "Input sheet has duplicate column: ";
        public const string InputSheetMissingColumnException = "Input sheet has missing column: ";
        public const string InvalidLicenceException = "Your Licence is invalid. Kindly contact support team.";
        /// <summary>
        /// Ends ready for an index to be appended; the text does not say whether the index counts
        /// from 0 or 1.
        /// </summary>
        public const string InputSheetBlankColumnException = "Input sheet has blank column. Column Index: ";
        /// <summary>
        /// Composite format with two placeholders: string.Format(TemplateDataLoadException, 3,
        /// "Amount") gives Template data load exception. RowIndex: 3, ColumnName: Amount. Passing
        /// fewer than two arguments throws a FormatException.
        /// </summary>
        public const string TemplateDataLoadException = "Template data load exception. RowIndex: {0}, ColumnName: {1}";
        /// <summary>
        /// Prefix message ending in a colon and space; the sheet-specific duplicate and blank
        /// messages below follow the same shape.
        /// </summary>
        public const string PurchaseSheetDuplicateColumnException = "Purchase sheet has duplicate header: ";
        public const string SalesSheetDuplicateColumnException = "Sales sheet has duplicate header: ";
        /// <summary>
        /// Ends with an index label so the header's position can be appended.
        /// </summary>
        public const string SalesSheetBlankColumnException = "Sales sheet has blank header. Header Index: ";
        public const string PurchaseSheetBlankColumnException = "Purchase sheet has blank header. Header Index: ";
        public const string PurchaseWithInventorySheetDuplicateColumnException = "Purchase With Inventory sheet has duplicate header: ";
        public const string SalesWithInventorySheetDuplicateColumnException = "Sales With Inventory sheet has duplicate header: ";
        /// <summary>
        /// nameof values; Input and Output differ from Import, and each equals its field name.
        /// </summary>
        public const string Input = nameof(Input);
        public const string Output = nameof(Output);
        public const string Import = nameof(Import);
        public const string InvalidPartyNameError = "Kindly select valid party name.";
        public const string InvalidQuickbooksDownloadFolder = "Kindly select valid valid quickbooks download folder.";
        /// <summary>
        /// Mixed-case nameof value; ERROR in uppercase near the top is a separate string.
        /// </summary>
        public const string Error = nameof(Error);
        public const string Warning = nameof(Warning);
        /// <summary>
        /// Uppercase snake-case keys for lists of names. GODOWNS further down is produced by nameof
        /// and so equals its own field name, while the rest of these are literals.
        /// </summary>
        public const string AllUnderScoreLedgersCapsOn = "ALL_LEDGERS";
        public const string AllUnderScoreCostUnderScoreCentresCapsOn = "ALL_COST_CENTRES";
        public const string SalesUnderScorePartyNameUnderScoreLedgersCapsOn = "SALES_PARTYNAME_LEDGERS";
        public const string SalesUnderScoreLedgersCapsOn = "SALES_LEDGERS";
        /// <summary>
        /// Mixed-case underscore form; the uppercase SALES_LEDGERS a line above differs only in
        /// case.
        /// </summary>
        public const string SalesUnderScoreLedgers = "Sales_Ledgers";
        public const string PurchaseUnderScoreLedgers = "Purchase_Ledgers";
        public const string TaxUnderScoreLedgers = "Tax_Ledgers";
        public const string PurchaseUnderScorePartyNameUnderScoreLedgersCapsOn = "PURCHASE_PARTYNAME_LEDGERS";
        public const string GODOWNS = nameof(GODOWNS);
        public const string PurchaseUnderScoreLedgersCapsOn = "PURCHASE_LEDGERS";
        public const string TaxUnderScoreLedgersCapsOn = "TAX_LEDGERS";
        public const string AllUnderScoreGroupUnderScoreNamesCapsOn = "ALL_GROUP_NAMES";
        /// <summary>
        /// The only literal in this block without CapsOn in its member name, though its value is
        /// uppercase like the rest.
        /// </summary>
        public const string AllUnderScoreChartUnderScoreAccounts = "ALL_CHART_ACCOUNTS";
        public const string AllUnderScoreStatesCapsOn = "ALL_STATES";
        public const string GstUnderScoreRegistrationUnderScoreTypesCapsOn = "GST_REGISTRATION_TYPES";
        public const string GstUnderScoreApplicableUnderScoreTypesCapsOn = "GST_APPLICABLE_TYPES";
        public const string InventoryUnderScoreAffectedCapsOn = "INVENTORY_AFFECTED";
        /// <summary>
        /// Differs from the next line only in letter case, so an ordinal comparison keeps the two
        /// headers apart and an ignore-case comparison treats them as one.
        /// </summary>
        public const string GSTUnderScoreRegistrationUnderScoreType = "GST_Registration_Type";
        public const string GstUnderScoreRegistrationUnderScoreType = "Gst_Registration_Type";
        public const string ExpenseUnderScoreLedgersCapsOn = "EXPENSE_LEDGERS";
        public const string PurchaseUnderScoreRoundingUnderScoreOffUnderScoreLedgersCapsOn = "PURCHASE_ROUNDING_OFF_LEDGERS";
        public const string SalesUnderScoreRoundingUnderScoreOffUnderScoreLedgersCapsOn = "SALES_ROUNDING_OFF_LEDGERS";
        /// <summary>
        /// nameof value used as a plain key.
        /// </summary>
        public const string Stocks = nameof(Stocks);
        /// <summary>
        /// HH is the 24-hour clock, so morning and evening times never collide without an AM/PM
        /// marker, and the pattern has no colons or slashes, so the result can go into a file name.
        /// It yields 15 characters: eight date digits, an underscore and six time digits. Because
        /// the day comes first, sorting these names as text groups them by day of month, not in
        /// time order.
        /// </summary>
        public const string FileOutputFormat = "ddMMyyyy_HHmmss";
        /// <summary>
        /// The messages in this block are plain sentences without placeholders.
        /// </summary>
        public const string InvalidCustomerNameError = "Kindly select valid customer name.";
        public const string InvalidNatureOfReturnError = "Kindly select valid Nature Of Return.";
        public const string InvalidCNDateError = "Kindly provide valid CN Date.";
        public const string InvalidDateError = "Kindly provide valid date.";
        public const string InvalidSupplierNameError = "Kindly select valid supplier name.";
        public const string InvalidSupplyTypeError = "Kindly select valid supply type.";
        public const string InvalidStateNameError = "Kindly select valid state name.";
        /// <summary>
        /// This message describes the PririRaDateFormat layout to the user.
        /// </summary>
        public const string InvalidInvoiceDateError = "Invoice Date is not at per DD-MMM-YY format.";
        /// <summary>
        /// Mirrors the invoice-date message above for a different field. None of these texts is
        /// built from the date pattern, so changing the pattern means editing each message by hand,
        /// the order-date one further down included.
        /// </summary>
        public const string InvalidDNDateError = "DN Date is not at per DD-MMM-YY format.";

        /// <summary>
        /// Messages for the master-data import columns; several quote column names with underscores
        /// inline.
        /// </summary>
        public const string InvalidNameError = "Kindly select valid Name.";
        public const string InvalidStockGroupError = "Kindly select valid Stock Group.";
        public const string InvalidIsGstApplicableError = "Kindly select valid IsGstApplicable.";
        public const string InvalidUnitError = "Kindly select valid Unit.";
        /// <summary>
        /// Quotes the column name with its underscores as literal text.
        /// </summary>
        public const string InvalidSellingRatesApplicableFromError = "Kindly select valid Selling_Rates_Applicable_From Date.";
        public const string InvalidCostingRatesApplicableFromError = "Kindly select valid Costing_Rates_Applicable_From Date.";
        /// <summary>
        /// Same text as GstRengistrationTypeColumnDoesNotExistsError further down; editing one does
        /// not change the other.
        /// </summary>
        public const string GstRegistrationTypeColumnDoesNotExistsError = "GST Registration Type column does not exists";
        public const string InvalidParentNameError = "Kindly select valid parent name.";
        public const string InvalidTallyParentNameError = "Kindly select valid tally parent name.";
        public const string InvalidZohoParentNameError = "Kindly select valid zoho parent name.";
        /// <summary>
        /// The entity-exists messages on this line and the next differ only in which system they
        /// name.
        /// </summary>
        public const string AlreadyExistTallyEntityNameError = "Name is already available in tally.";
        public const string AlreadyExistZohoEntityNameError = "Name is already available in Zoho.";
        /// <summary>
        /// Opening-balance messages; the column-missing messages further down cover the headers for
        /// the same values.
        /// </summary>
        public const string InvalidCreditOpeningBalanceError = "Kindly enter valid credit opening balance.";
        public const string InvalidDebitOpeningBalanceError = "Kindly enter valid debit opening balance.";

        /// <summary>
        /// Entry-validation messages; each is a complete sentence without placeholders.
        /// </summary>
        public const string InvalidInvoiceNumberError = "Kindly provide valid Invoice Number.";
        public const string InvalidDNNumberError = "Kindly provide valid DN Number.";
        public const string InvalidLedgerNameError = "Kindly select valid ledger name.";
        public const string InvalidCostCentreNameError = "Kindly select valid cost centre name.";
        public const string InvalidSalesLedgerNameError = "Kindly select valid sales ledger name.";
        public const string InvalidPurchaseLedgerNameError = "Kindly select valid purchase ledger name.";
        /// <summary>
        /// Column-wide variant of the single-row customer message above; it names the Customer_Name
        /// header inline.
        /// </summary>
        public const string InvalidCustomerNameGenericError = "One or more customer name is invalid. Kindly check Customer_Name column.";
        public const string VerificationSuccessfulMessage = "Verification process is completed successfully. No Error found.";
        public const string VerificationFailureMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
        /// <summary>
        /// Message wording tells the user that the missing item is handled at upload; the next line
        /// does the same for stock items.
        /// </summary>
        public const string InvalidTallyLedgerNameErrorWithCorrectedAction = "Ledger does not exists in tally. It will be created when you upload the file.";
        public const string InvalidStockItemErrorWithCorrectedAction = "StockItem does not exists in tally. It will be created when you upload the file.";
        /// <summary>
        /// One message covers both cases, a row with neither amount and a row with both.
        /// </summary>
        public const string InvalidCreditOrDebitAmount = "Kindly provide either credit or debit amount.";
        /// <summary>
        /// The column names quoted in this message and the next are the values of the Status and
        /// StatusComments constants above. Renaming those fields changes the values but not these
        /// texts.
        /// </summary>
        public const string StatusColumnDoesNotExistsError = "Status column does not exists.";
        public const string StatusCommentsColumnDoesNotExistsError = "StatusComments column does not exists.";

        /// <summary>
        /// Each message in this block quotes a header name inline as literal text, not built from
        /// the header constants, so renaming a header leaves its message unchanged.
        /// </summary>
        public const string DateColumnDoesNotExistsError = "Date column does not exists.";
        public const string VoucherUnderScoreNumberColumnDoesNotExistsError = "Voucher_Number column does not exists.";
        public const string InstrumentUnderScoreDateColumnDoesNotExistsError = "Instrument_Date column does not exists.";
        public const string CostUnderScoreCentreColumnDoesNotExistsError = "Cost_Centre column does not exists.";
        public const string TotalColumnDoesNotExistsError = "Total column does not exists.";
        public const string InventoryUnderScoreAmountColumnDoesNotExistsError = "Inventory_Amount column does not exists.";
        public const string HSNUnderScoreCodeColumnDoesNotExistsError = "HSN_Code column does not exists.";
        public const string InventoryUnderScoreQtyColumnDoesNotExistsError = "Inventory_Qty column does not exists.";
        public const string InventoryUnderScoreRateColumnDoesNotExistsError = "Inventory_Rate column does not exists.";
        /// <summary>
        /// Quotes GSTRate, the same letters as the GstRate nameof value further down but in a
        /// different case.
        /// </summary>
        public const string GstRateColumnDoesNotExistsError = "GSTRate column does not exists.";
        public const string OpeningBalanceCreditColumnDoesNotExistsError = "Opening Balance Credit column does not exists.";
        public const string OpeningBalanceDebitColumnDoesNotExistsError = "Opening Balance Debit column does not exists.";
        public const string DiscountColumnDoesNotExistsError = "Discount column does not exists";
        /// <summary>
        /// Quotes the unit header with Uom in mixed case, while the header constant stores
        /// Inventory_UOM in capitals.
        /// </summary>
        public const string InventoryUnderScoreUomColumnDoesNotExistsError = "Inventory_UOM column does not exists.";
        public const string InventoryUnderScoreNameColumnDoesNotExistsError = "Inventory_Name column does not exists.";
        public const string GodownUnderScoreNameColumnDoesNotExistsError = "Godown_Name column does not exists.";
        public const string VoucherUnderScopeTypeColumnDoesNotExistsError = "Voucher_Type column does not exists.";
        public const string ConsigeeUnderScoreAddressColumnDoesNotExistsError = "Consigee_Address column does not exists.";
        public const string ConsigeeUnderScoreGstInColumnDoesNotExistsError = "Consigee_GSTIN column does not exists.";
        public const string RoundOffColumnDoesNotExistsError = "RoundOff column does not exists.";

        /// <summary>
        /// Date-column messages; each quotes the header in the same underscore form as its header
        /// constant.
        /// </summary>
        public const string InvoiceUnderScoreDateColumnDoesNotExistsError = "Invoice_Date column does not exists.";
        public const string OriginalUnderScoreInvoiceUnderScoreDateColumnDoesNotExistsError = "Original_Invoice_Date column does not exists.";
        public const string MfgUnderScoreDateColumnDoesNotExistsError = "Mfg_Date column does not exists.";
        public const string ExpiryUnderScoreDateColumnDoesNotExistsError = "Expiry_Date column does not exists.";
        public const string CNUnderScoreDateColumnDoesNotExistsError = "CN_Date column does not exists.";
        public const string DNUnderScoreDateColumnDoesNotExistsError = "DN_Date column does not exists.";

        //Number
        public const string InvoiceUnderScoreNumberColumnDoesNotExistsError = "Invoice_Number column does not exists";
        /// <summary>
        /// The number-column messages on this line and the next end without a period, unlike the
        /// date ones above.
        /// </summary>
        public const string DNUnderScoreNumberColumnDoesNotExistsError = "DN_Number column does not exists";
        public const string CNUnderScoreNumberColumnDoesNotExistsError = "CN_Number column does not exists";

        //CustomerName
        public const string NarrationColumnDoesNotExistsError = "Narration column does not exists.";
        /// <summary>
        /// Same missing-column pattern as the messages around it, without a closing period.
        /// </summary>
        public const string ReferenceUnderScoreNumberColumnDoesNotExistsError = "Reference_Number column does not exists";
        public const string CustomerUnderScoreNameColumnDoesNotExistsError = "Customer_Name column does not exists.";
        public const string PlaceUnderScoreofUnderScoreSupplyColumnDoesNotExistsError = "Place_of_Supply column does not exists.";
        public const string SupplierUnderScoreNameColumnDoesNotExistsError = "Supplier_Name column does not exists.";
        public const string LedgerUnderScoreNameColumnDoesNotExistsError = "Ledger_Name column does not exists.";
        /// <summary>
        /// Quotes the numbered header Debit_Ledger_Name_1; the header constants with the _1 suffix
        /// sit near the end of the class.
        /// </summary>
        public const string DebitUnderScoreLedgerUnderScoreNameUnderScoreOneColumnDoesNotExistsError = "Debit_Ledger_Name_1 column does not exists.";
        public const string CreditUnderScoreLedgerUnderScoreNameUnderScoreOneColumnDoesNotExistsError = "Credit_Ledger_Name_1 column does not exists.";
        public const string CreditUnderScoreAmountColumnDoesNotExistsError = "Credit_Amount column does not exists.";
        public const string DebitUnderScoreAmountColumnDoesNotExistsError = "Debit_Amount column does not exists.";
        /// <summary>
        /// The amount messages with the _1 suffix pair with the ledger-name messages above for the
        /// same numbered columns.
        /// </summary>
        public const string CreditUnderScoreAmountUnderScoreOneColumnDoesNotExistsError = "Credit_Amount_1 column does not exists.";
        public const string DebitUnderScoreAmountUnderScoreOneColumnDoesNotExistsError = "Debit_Amount_1 column does not exists.";

        /// <summary>
        /// Quotes the same text as the sales ledger header constant in the inventory block.
        /// </summary>
        public const string SalesUnderScoreLedgerUnderScoreNameColumnDoesNotExistsError = "Sales_Ledger_Name column does not exists.";

        public const string PurchaseUnderScoreLedgerUnderScoreNameColumnDoesNotExistsError = "Purchase_Ledger_Name column does not exists.";

        /// <summary>
        /// Quotes Cess, the same text as the nameof value Cess further down.
        /// </summary>
        public const string CessColumnDoesNotExistsError = "Cess column does not exists.";
        /// <summary>
        /// Slash-containing header quoted inside the message; the local and foreign currency
        /// variants below extend it.
        /// </summary>
        public const string PaymentOrWithdrawalColumnDoesNotExistError = "Payment/Withdrawal column does not exists.";
        public const string ReceiptOrDepositColumnDoesNotExistError = "Receipt/Deposit column does not exists.";
        public const string PaymentOrWithdrawalUnderScoreLocalSpaceCurrencyColumnDoesNotExistError = "Payment/Withdrawal_Local Currency column does not exists.";
        public const string ReceiptOrDepositUnderScoreLocalSpaceCurrencyColumnDoesNotExistError = "Receipt/Deposit_Local Currency column does not exists.";
        public const string PaymentOrWithdrawalUnderScoreForeignSpaceCurrencyColumnDoesNotExistError = "Payment/Withdrawal_Foreign Currency column does not exists.";
        public const string ReceiptOrDepositUnderScoreForeignSpaceCurrencyColumnDoesNotExistError = "Receipt/Deposit_Foreign Currency column does not exists.";
        public const string ForeignSpaceCurrencySpaceSymbolColumnDoesNotExistError = "Foreign Currency Symbol column does not exists.";
        public const string NatureUnderScoreOfUnderScoreReturnColumnDoesNotExistError = "Nature_of_Return column does not exists.";
        /// <summary>
        /// Same text as the CN_Date message a block above, under a name ending in Exist instead of
        /// Exists.
        /// </summary>
        public const string CNUnderScoreDateColumnDoesNotExistError = "CN_Date column does not exists.";
        /// <summary>
        /// Names NotStarted and blank as the allowed starting states. NotStarted matches the nameof
        /// status value above, so a rename there has to be mirrored here by hand.
        /// </summary>
        public const string InvalidStatusToStartUpload = "Status value is incorrect. It should be NotStarted or blank.";
        public const string InvalidForeignCurrencySymbolError = "Kindly enter a valid currency symbol.";
        public const string InvalidBlankTotalError = "Total value can not be blank.";
        /// <summary>
        /// Paired with the blank-total message on the line above: one covers an empty cell, this
        /// one a value that does not parse as a decimal.
        /// </summary>
        public const string InvalidDecimalTotalError = "Total value is not a valid decimal.";
        /// <summary>
        /// Composite format with one placeholder. string.Format(TotalDebitNotMatchingError,
        /// 1250.50m) gives Total value is not matching. Total debit amount is: 1250.50 under a
        /// culture with a dot decimal separator, and 1250,50 under one with a comma.
        /// </summary>
        public const string TotalDebitNotMatchingError = "Total value is not matching. Total debit amount is: {0}";
        /// <summary>
        /// Same single-placeholder shape as the debit message above; a call without an argument
        /// throws a FormatException.
        /// </summary>
        public const string TotalCreditNotMatchingError = "Total value is not matching. Total credit amount is: {0}";
        /// <summary>
        /// A warning rather than an error text; it names the RoundOff column, the value of the
        /// nameof member a few lines down.
        /// </summary>
        public const string TotalAdjustmentWarning = "RoundOff column contains total adjustment.";
        /// <summary>
        /// The invalid-sheet messages in this block differ only in the sheet name at the start.
        /// </summary>
        public const string InvalidSalesInputSheet = "Sales sheet is invalid and has does not have column values.";
        public const string InvalidJournalInputSheet = "Journal sheet is invalid and has does not have column values.";
        public const string InvalidPurchaseWithInventoryInputSheet = "Purchase With Inventory sheet is invalid and has does not have column values.";
        public const string InvalidPurchaseInputSheet = "Purchase sheet is invalid and has does not have column values.";
        public const string InvalidMasterDataInputSheet = "Master Data sheet is invalid and has does not have column values.";
        /// <summary>
        /// nameof ledger-type keys; RoundOff and the spaced Round Off two lines down are different
        /// strings.
        /// </summary>
        public const string TaxLedger = nameof(TaxLedger);
        public const string ExpenseLedger = nameof(ExpenseLedger);
        public const string RoundOffLedger = nameof(RoundOffLedger);
        public const string RoundOff = nameof(RoundOff);
        public const string RoundSpaceOff = "Round Off";
        /// <summary>
        /// Title-case names from nameof. The uppercase state list further down holds GUJARAT, which
        /// only an ignore-case comparison treats as the same as the value on the next line.
        /// </summary>
        public const string India = nameof(India);
        public const string Gujarat = nameof(Gujarat);
        /// <summary>
        /// Spaced labels; the next line follows the same form for inventory.
        /// </summary>
        public const string MissingSpaceLedger = "Missing Ledger";
        public const string MissingSpaceInventory = "Missing Inventory";
        public const string Parent = nameof(Parent);
        /// <summary>
        /// The three parent-name headers on this line and the next two differ only in their first
        /// word.
        /// </summary>
        public const string TallyUnderScoreParentUnderScoreName = "Tally_Parent_Name";
        public const string ZohoUnderScoreParentUnderScoreName = "Zoho_Parent_Name";
        public const string QbUnderScoreParentUnderScoreName = "Qb_Parent_Name";

        /// <summary>
        /// Shorter headers without the _Name suffix; they are distinct from the three headers
        /// above.
        /// </summary>
        public const string ZohoUnderScoreParent = "Zoho_Parent";
        public const string QBUnderScoreParent = "QB_Parent";

        /// <summary>
        /// nameof address and contact fields; each value equals its identifier, including the
        /// trailing digit.
        /// </summary>
        public const string Address1 = nameof(Address1);
        public const string Address2 = nameof(Address2);
        public const string Address3 = nameof(Address3);
        public const string Address4 = nameof(Address4);
        public const string Address5 = nameof(Address5);
        public const string PinCode = nameof(PinCode);
        public const string State = nameof(State);
        public const string Country = nameof(Country);
        public const string PartyGSTIN = nameof(PartyGSTIN);
        /// <summary>
        /// Differs from the next line only in case, so ordinal lookups treat GSTRegistrationType
        /// and GstRegistrationType as two keys.
        /// </summary>
        public const string GSTRegistrationType = nameof(GSTRegistrationType);
        public const string GstRegistrationType = nameof(GstRegistrationType);
        /// <summary>
        /// The value with the Gst prefix and the one on the next line without it are separate keys.
        /// </summary>
        public const string GstNatureOfTransaction = nameof(GstNatureOfTransaction);
        public const string NatureOfTransaction = nameof(NatureOfTransaction);
        public const string EmailAddress = nameof(EmailAddress);
        public const string PhoneNumber = nameof(PhoneNumber);

        #region Success Message
        /// <summary>
        /// Success messages for bulk creation; each is a full sentence.
        /// </summary>
        public const string LedgersSuccessfullyCreatedMessage = "Ledgers are created successfully.";
        public const string InventoriesSuccessfullyCreatedMessage = "Inventories are created successfully.";
        public const string UnitsSuccessfullyCreatedMessage = "Units are created successfully.";
        #endregion
        /// <summary>
        /// nameof value used as a status word.
        /// </summary>
        public const string Created = nameof(Created);
        public const string NoMissingSupplierNameLedgers = "There are no missing supplier name ledgers.";

        public const string NoMissingInventoryNames = "There are no missing inventory names.";
        /// <summary>
        /// Group name with a space; the debtors group a few lines down follows the same form.
        /// </summary>
        public const string SundrySpaceCreditors = "Sundry Creditors";
        public const string RoundOffAppliedSuccessfully = "Round Off successfully applied.";
        public const string TotalCheckCompletedSuccessfully = "Total check completed successfully.";
        /// <summary>
        /// Ends with a colon and a space, ready for a value: appending 42 gives Total Records: 42.
        /// </summary>
        public const string TotalSpaceRecords = "Total Records: ";
        /// <summary>
        /// Same colon-and-space ending as the records label above.
        /// </summary>
        public const string TotalSpaceAmount = "Total Amount: ";
        public const string Company = "Company";
        public const string Template = "Template";
        public const string Tally = "Tally";
        public const string StateName = nameof(StateName);
        /// <summary>
        /// Label with a trailing colon and space for an amount appended after it; the
        /// closing-balance label follows the same form.
        /// </summary>
        public const string OpeningSpaceBalance = "Opening Balance: ";
        public const string ClosingSpaceBalance = "Closing Balance: ";
        public const string SundrySpaceDebtors = "Sundry Debtors";
        public const string UnsecuredSpaceLoans = "Unsecured Loans";
        public const string SecuredSpaceLoans = "Secured Loans";
        public const string CapitalSpaceAccount = "Capital Account";
        public const string Investments = "Investments";
        /// <summary>
        /// Same text as LoansSpaceAndSpaceAdvancesAsset further down; the two members are
        /// independent.
        /// </summary>
        public const string LoansSpaceAndSpaceAdvances = "Loans & Advances (Asset)";
        /// <summary>
        /// The slash is part of the abbreviation, so this name only matches text written with it.
        /// </summary>
        public const string SuspenseAccount = "Suspense A/c";
        /// <summary>
        /// Labels ending with a colon and space, in the same form as the totals above.
        /// </summary>
        public const string TotalSpaceDebit = "Total Debit: ";
        public const string TotalSpaceCredit = "Total Credit: ";
        /// <summary>
        /// The decimal-only and date-only messages are plain sentences shown to the user.
        /// </summary>
        public const string OnlyDecimalValuesAreAllowedError = "Only Decimal Values are allowed.";
        public const string OnlyDateValuesAreAllowedError = "Only Date values are allowed.";
        /// <summary>
        /// nameof key; the plural BankOrCashLedgers above is a separate value.
        /// </summary>
        public const string BankOrCashLedger = nameof(BankOrCashLedger);
        public const string PririRaApp = nameof(PririRaApp);
        /// <summary>
        /// Verbatim literal, so each backslash stays a single character. If opened as a registry
        /// subkey, the path has no hive prefix and is relative to whichever root key the caller
        /// opens it under.
        /// </summary>
        public const string PririRaApplicationRegisterKey = @"SOFTWARE\ValvorioEnterprise\PririRaApplication";
        public const string AccessKey = nameof(AccessKey);
        public const string InvalidEmailAddressError = "Kindly enter valid email address.";
        /// <summary>
        /// The message states a ten-digit rule; the check itself sits outside this class.
        /// </summary>
        public const string InvalidPhoneNumberError = "Kindly enter valid 10 digits phone number.";
        public const string InvalidOtpError = "Kindly enter valid otp.";
        public const string RegistarationCompletedSuccessfullyMessage = "Registaration is completed successfully.";
        /// <summary>
        /// The wording follows string.IsNullOrWhiteSpace, which is true for null, empty and
        /// all-whitespace text alike; the next line is the same message for the other direction.
        /// </summary>
        public const string BlankPlainTextError = "Plaintext is null or empty or whitespace.";
        public const string BlankCipherTextError = "Ciphertext is null or empty or whitespace.";
        /// <summary>
        /// Matches the English message text that .NET networking failures commonly report; an
        /// equality check depends on that exact wording.
        /// </summary>
        public const string UnableToConnectRemoteServerError = "Unable to connect to the remote server";
        public const string InternetConnectionError = "Not able to connect to PririRa server. Kindly confirm your internet connection.";
        public const string BlockedClientError = "Kindly contact PririRa support team to purchase the software.";
        /// <summary>
        /// XLSX files are ZIP containers, so a file in the older binary XLS format has a different
        /// signature; the message asks for XLSX accordingly.
        /// </summary>
        public const string InvalidExcelFileSignatureError = "Invalid File Signature. Kindly save your file as XLSX and try again.";
        /// <summary>
        /// Uppercase list keys for stock data; each is a literal, so renaming a member leaves its
        /// value unchanged.
        /// </summary>
        public const string StockUnderScoreNamesCapsOn = "STOCK_NAMES";
        public const string StockUnderScoreUnitsCapsOn = "STOCK_UNITS";
        public const string StockUnderScoreGroupsCapsOn = "STOCK_GROUPS";
        public const string GstUnderScoreApplicableUnderScoreItemsCapsOn = "GST_APPLICABLE_ITEMS";
        public const string SupplyUnderScoreTypesCapsOn = "SUPPLY_TYPES";
        /// <summary>
        /// Child-voucher-type keys; the three on this line and the next two differ only in their
        /// first words.
        /// </summary>
        public const string SalesUnderScoreChildUnderScopeVoucherUnderScoreTypesCapsOn = "SALES_CHILD_VOUCHER_TYPES";
        public const string PurchaseUnderScoreChildUnderScopeVoucherUnderScoreTypesCapsOn = "PURCHASE_CHILD_VOUCHER_TYPES";
        public const string CreditUnderScoreNotesUnderScoreChildUnderScopeVoucherUnderScoreTypesCapsOn = "CREDIT_NOTES_CHILD_VOUCHER_TYPES";
        /// <summary>
        /// Messages for blank connection settings shown to the user.
        /// </summary>
        public const string BlankPortNumberError = "Kindly provide valid Port number.";
        public const string BlankPlatformError = "Kindly provide valid platform number.";
        public const string BlankTallyCompanyNameError = "Kindly select a valid tally company name.";
        /// <summary>
        /// Digits held as text; int.Parse(ThirtyTwoNumber) gives 32. As strings these values sort
        /// by characters, so 1000 comes before 32, 64 and 9000 in an ordinal comparison.
        /// </summary>
        public const string ThirtyTwoNumber = "32";
        public const string SixtyFourNumber = "64";
        public const string NineThousandNumber = "9000";
        public const string OneThousandNumber = "1000";
        /// <summary>
        /// Display text with an exclamation mark included in the value.
        /// </summary>
        public const string ApplicationRefreshedSuccessfullyMessage = "Connectivity Refreshed!";
        /// <summary>
        /// Lowercase with the leading dot, which Path.GetExtension also includes. GetExtension
        /// keeps the file's own case, so a file named REPORT.XLSX matches this value only with an
        /// ignore-case comparison.
        /// </summary>
        public const string XlsxExtension = ".xlsx";
        public const string NoDataToUploadError = "No data found to upload. Kindly enter valid data.";
        /// <summary>
        /// The slash is part of the label, so it is not a path separator here.
        /// </summary>
        public const string BankOrCash = "Bank/Cash";
        public const string BankOrCashSpaceWithSpaceCurrency = "Bank/Cash With Currency";
        public const string BankStatement = "BankStatement";
        /// <summary>
        /// Custom numeric pattern in which each 0 is a required digit: 7.5 formats as 7.50, 0 as
        /// 0.00 and 2.346 as 2.35. It has no group separator, so 1234.5 gives 1234.50, and the
        /// decimal point is the culture's, giving 7,50 under a comma culture.
        /// </summary>
        public const string DecimalNumberFormat = "0.00";
        /// <summary>
        /// Registration kinds from nameof; each value equals its field name.
        /// </summary>
        public const string Composition = nameof(Composition);
        public const string Consumer = nameof(Consumer);
        public const string Regular = nameof(Regular);
        public const string Unregistered = nameof(Unregistered);
        /// <summary>
        /// The message spells the expected layout in capitals inside brackets.
        /// </summary>
        public const string BlankInvoiceDateError = "Kindly provide valid invoice date (DD-MMM-YY).";
        /// <summary>
        /// Blank-field messages; the invalid-value messages below cover values that are present but
        /// unknown.
        /// </summary>
        public const string BlankInventoryNameError = "Kindly provide valid inventory name.";
        public const string BlankGodownNameError = "Kindly provide valid Godown name.";
        public const string BlankInventoryUomError = "Kindly provide valid inventory unit of measurement.";
        public const string BlankVoucherTypeError = "Kindly provide valid voucher type.";
        /// <summary>
        /// Same text as InvalidTallyInventoryNameError earlier in the class.
        /// </summary>
        public const string InvalidInventoryNameError = "Inventory does not exists in tally.";
        /// <summary>
        /// Capital U in Unit, unlike the lowercase unit in the similar message earlier; the two are
        /// different strings.
        /// </summary>
        public const string InvalidInventoryUnitError = "Inventory Unit does not exists in tally.";
        public const string InvalidGodownNameError = "Godown Name does not exists in tally.";
        /// <summary>
        /// Same text as InvalidTallySalesChildVoucherTypeError earlier.
        /// </summary>
        public const string InvalidChildVoucherError = "Voucher Type does not exists in tally.";
        public const string InvalidCountryNameError = "Kindly select valid country name.";
        /// <summary>
        /// Literal with the same text as the field name; StockGroupName on the next line is a
        /// separate key.
        /// </summary>
        public const string StockGroup = "StockGroup";
        public const string StockGroupName = nameof(StockGroupName);
        public const string Unit = nameof(Unit);
        public const string StockName = nameof(StockName);
        /// <summary>
        /// Begins with the U+0004 control character, written as an escape, followed by a space.
        /// Text typed by a user normally lacks it, so an exact comparison with a plain word fails.
        /// string.Trim does not remove U+0004 because it is not whitespace, so trimming does not
        /// make the two equal.
        /// </summary>
        public const string Undefined = "\u0004 Undefined";
        /// <summary>
        /// Carries the same control-character prefix as the line above; the values differ only
        /// after the space.
        /// </summary>
        public const string Applicable = "\u0004 Applicable";
        /// <summary>
        /// Same prefix as the two lines above, followed by two words.
        /// </summary>
        public const string NotSpaceApplicable = "\u0004 Not Applicable";
        /// <summary>
        /// Differs from the next line only in the case of GST, so the two keys are distinct under
        /// ordinal comparison.
        /// </summary>
        public const string IsGstApplicable = nameof(IsGstApplicable);
        public const string IsGSTApplicable = nameof(IsGSTApplicable);
        public const string InventoryAffected = nameof(InventoryAffected);
        /// <summary>
        /// Supply-type values from nameof; the Goods and Services values each equal their
        /// identifiers.
        /// </summary>
        public const string Goods = nameof(Goods);
        public const string Services = nameof(Services);
        public const string SupplyType = nameof(SupplyType);
        /// <summary>
        /// nameof key without symbols; the next line is the header with the percent sign in
        /// brackets.
        /// </summary>
        public const string GstRate = nameof(GstRate);
        public const string GstRateWithPct = "GSTRate(%)";
        public const string OpeningBalance = nameof(OpeningBalance);
        public const string HSNCode = nameof(HSNCode);
        /// <summary>
        /// Carries the same U+0004 prefix as the applicability values above; equality with it needs
        /// that prefix too.
        /// </summary>
        public const string Primary = "\u0004 Primary";
        /// <summary>
        /// Same control-character prefix as the line above.
        /// </summary>
        public const string EncodedAny = "\u0004 Any";
        /// <summary>
        /// Holds the single character U+2122 directly, so its Length is 1. TradeMarkSymbol near the
        /// end of the class holds the same character.
        /// </summary>
        public const string TradeMarkSymbolEncoding = "™"; //Encoded trade mark symbol: https://unicode.org/cldr/utility/character.jsp?a=2122
        /// <summary>
        /// Spaced label; the underscore form Odbc_Port further down is a separate key.
        /// </summary>
        public const string ODBCSpacePort = "ODBC Port";
        /// <summary>
        /// Matched as literal text, so it depends on the exact wording in the response.
        /// </summary>
        public const string TallyProcessingError = "Unknown Request, cannot be processed";
        /// <summary>
        /// Action labels with spaces; the next two lines follow the same form.
        /// </summary>
        public const string CreateSpaceLedger = "Create Ledger";
        public const string CreateSpaceInventory = "Create Inventory";
        public const string CreateSpaceUnit = "Create Unit";
        /// <summary>
        /// OTP messages; the text names the channel the code is sent by.
        /// </summary>
        public const string InvalidNewUserRegisterOtpError = "OTP is incorrect. Kindly enter correct OTP.";
        public const string OtpSentSuccessfullyMessage = "OTP has been sent on registered phone number.";
        /// <summary>
        /// Four rounding-mode labels; they differ only in their first word, so matching on the word
        /// Rounding alone cannot tell them apart.
        /// </summary>
        public const string UpwardSpaceRounding = "Upward Rounding";
        public const string DownwardSpaceRounding = "Downward Rounding";
        public const string NormalSpaceRounding = "Normal Rounding";
        public const string NoSpaceRounding = "No Rounding";

        #region DataBase
        /// <summary>
        /// nameof key; the database file names below are literals with a .db extension.
        /// </summary>
        public const string LocalDb = nameof(LocalDb);
        /// <summary>
        /// Plain file names with no directory part; Path.Combine with a folder gives the full path.
        /// On a case-insensitive file system, names that differ only in case refer to the same
        /// file.
        /// </summary>
        public const string ApplicationUsageDbFile = "ApplicationUsage.db";
        public const string UserInfoDbFile = "UserInfo.db";
        /// <summary>
        /// nameof keys, distinct from the file names around them that add a .db extension.
        /// </summary>
        public const string UserInfo = nameof(UserInfo);
        public const string AppSettings = nameof(AppSettings);
        public const string LedgerNarrationMapFile = "LedgerNarrationMap.db";
        public const string AppSettingsFile = "AppSettings.db";
        public const string TallyParentLedgerMapFile = "TallyParentLedgerMap.db";
        public const string ZohoParentLedgerMapFile = "ZohoParentLedgerMap.db";

        /// <summary>
        /// Settings and field-mapping file names for one channel's B2B and sales-return data. Each
        /// value is a distinct file name, so no two of these settings share a file.
        /// </summary>
        public const string AmazonSettingB2BFile = "AmazonSettingB2B.db";
        public const string AmazonFieldMappingB2BFile = "AmazonFieldMappingB2B.db";
        public const string AmazonSalesReturnSettingB2BFile = "AmazonSalesReturnSettingB2B.db";
        public const string AmazonSalesReturnFieldMappingB2BFile = "AmazonSalesReturnFieldMappingB2B.db";

        /// <summary>
        /// The B2C group follows the same naming scheme with a different channel prefix.
        /// </summary>
        public const string AmazonSettingB2CFile = "AmazonSettingB2C.db";
        public const string ShopifySettingB2CFile = "ShopifySettingB2C.db";
        public const string MeeshoSettingB2CFile = "MeeshoSettingB2C.db";
        public const string AmazonSettingVendorFile = "AmazonSettingVendor.db";
        public const string AmazonFieldMappingB2CFile = "AmazonFieldMappingB2C.db";
        public const string ShopifyFieldMappingB2CFile = "ShopifyFieldMappingB2C.db";
        public const string MeeshoFieldMappingB2CFile = "MeeshoFieldMappingB2C.db";
        public const string AmazonFieldMappingVendorFile = "AmazonFieldMappingVendor.db";
        public const string AmazonSalesReturnSettingB2CFile = "AmazonSalesReturnSettingB2C.db";
        public const string AmazonSalesReturnFieldMappingB2CFile = "AmazonSalesReturnFieldMappingB2C.db";

        /// <summary>
        /// Same four-file scheme as the B2B group above, for another channel.
        /// </summary>
        public const string FlipkartSettingB2BFile = "FlipkartSettingB2B.db";
        public const string FlipkartFieldMappingB2BFile = "FlipkartFieldMappingB2B.db";
        public const string FlipkartSalesReturnSettingB2BFile = "FlipkartSalesReturnSettingB2B.db";
        public const string FlipkartSalesReturnFieldMappingB2BFile = "FlipkartSalesReturnFieldMappingB2B.db";

        public const string FlipkartSettingB2CFile = "FlipkartSettingB2C.db";
        public const string FlipkartFieldMappingB2CFile = "FlipkartFieldMappingB2C.db";
        public const string FlipkartSalesReturnSettingB2CFile = "FlipkartSalesReturnSettingB2C.db";
        public const string FlipkartSalesReturnFieldMappingB2CFile = "FlipkartSalesReturnFieldMappingB2C.db";

        /// <summary>
        /// The file names put Setting at the end, while the member names put Setting in the middle;
        /// only the value matters to the file system.
        /// </summary>
        public const string MargSettingGSTR1File = "MargGSTR1Setting.db";
        public const string MargSettingGSTR2File = "MargGSTR2Setting.db";
        public const string MargSettingGSTR1CreditNotesFile = "MargGSTR1CreditNotesSetting.db";
        public const string MargSettingGSTR2DebitNotesFile = "MargGSTR2DebitNotesSetting.db";

        /// <summary>
        /// Field-mapping file names for contract notes, tax reports and demat charges.
        /// </summary>
        public const string ZerodhaContractNotesFieldMappingFile = "ZerodhaContractNotesFieldMapping.db";
        public const string ZerodhaTaxPnlFieldMappingFile = "ZerodhaTaxPnlFieldMapping.db";
        public const string ZerodhaDpAndAmcFieldMappingFile = "ZerodhaDpAndAmcFieldMapping.db";

        /// <summary>
        /// Template setting files, one per template kind.
        /// </summary>
        public const string PurchaseTemplateSettingFile = "PurchaseTemplateSetting.db";
        public const string SalesTemplateSettingFile = "SalesTemplateSetting.db";
        public const string SalesWithInventoryTemplateSettingFile = "SalesWithInventoryTemplateSetting.db";
        public const string SalesWithInventoryWithBatchTemplateSettingFile = "SalesWithInventoryWithBatchTemplateSetting.db";
        public const string PurchaseWithInventoryTemplateSettingFile = "PurchaseWithInventoryTemplateSetting.db";

        /// <summary>
        /// Field-mapping files for the tax-return-based imports, one per direction and note type.
        /// </summary>
        public const string MargFieldMappingGSTR1File = "MargFieldMappingGSTR1.db";
        public const string MargFieldMappingGSTR2File = "MargFieldMappingGSTR2.db";
        public const string MargFieldMappingGSTR1CreditNotesFile = "MargFieldMappingGSTR1CreditNotes.db";
        public const string MargFieldMappingGSTR2DebitNotesFile = "MargFieldMappingGSTR2DebitNotes.db";
        public const string JioFieldMappingFile = "JioFieldMapping.db";
        public const string JioPaymentSettlementFieldMappingFile = "JioPaymentSettlementFieldMapping.db";
        public const string AmazonPaymentSettlementFieldMappingFile = "AmazonPaymentSettlementFieldMapping.db";
        public const string FlipkartPaymentSettlementFieldMappingFile = "FlipkartPaymentSettlementFieldMapping.db";
        public const string JioSalesReturnFieldMappingFile = "JioSalesReturnFieldMapping.db";

        /// <summary>
        /// One field-mapping file per template kind, named after the template it belongs to.
        /// </summary>
        public const string JournalByColumnTemplateFieldMappingFile = "JournalByColumnTemplateFieldMapping.db";
        public const string JournalByRowTemplateFieldMappingFile = "JournalByRowTemplateFieldMapping.db";
        public const string BankTemplateFieldMappingFile = "BankTemplateFieldMapping.db";
        public const string BankWithForeignCurrencyTemplateFieldMappingFile = "BankWithForeignCurrencyTemplateFieldMapping.db";
        public const string PurchaseTemplateFieldMappingFile = "PurchaseTemplateFieldMapping.db";
        public const string SalesTemplateFieldMappingFile = "SalesTemplateFieldMapping.db";
        public const string SalesByColumnTemplateFieldMappingFile = "SalesByColumnTemplateFieldMapping.db";
        public const string PurchaseByColumnTemplateFieldMappingFile = "PurchaseByColumnTemplateFieldMapping.db";
        public const string CreditNotesByColumnTemplateFieldMappingFile = "CreditNotesByColumnTemplateFieldMapping.db";
        public const string DebitNotesByColumnTemplateFieldMappingFile = "DebitNotesByColumnTemplateFieldMapping.db";
        public const string PurchaseWithInventoryByColumnTemplateFieldMappingFile = "PurchaseWithInventoryByColumnTemplateFieldMapping.db";
        public const string PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingFile = "PurchaseWithInventoryWithBatchByColumnTemplateFieldMapping.db";
        public const string SalesWithInventoryWithBatchByColumnTemplateFieldMappingFile = "SalesWithInventoryWithBatchByColumnTemplateFieldMapping.db";
        public const string SalesWithInventoryByColumnTemplateFieldMappingFile = "SalesWithInventoryByColumnTemplateFieldMapping.db";
        public const string SalesWithInventoryTemplateFieldMappingFile = "SalesWithInventoryTemplateFieldMapping.db";
        public const string SalesWithInventoryWithBatchTemplateFieldMappingFile = "SalesWithInventoryWithBatchTemplateFieldMapping.db";
        public const string PurchaseWithInventoryTemplateFieldMappingFile = "PurchaseWithInventoryTemplateFieldMapping.db";

        /// <summary>
        /// Inventory variants of the field-mapping files, each with a ForInventory suffix so they
        /// never collide with the plain ones.
        /// </summary>
        public const string MargFieldMappingGSTR1ForInventoryFile = "MargFieldMappingGSTR1ForInventory.db";
        public const string MargFieldMappingGSTR2ForInventoryFile = "MargFieldMappingGSTR2ForInventory.db";
        public const string MargFieldMappingGSTR1CreditNotesForInventoryFile = "MargFieldMappingGSTR1CreditNotesForInventory.db";
        public const string MargFieldMappingGSTR2DebitNotesForInventoryFile = "MargFieldMappingGSTR2DebitNotesForInventory.db";
        public const string JioFieldMappingForInventoryFile = "JioFieldMappingForInventory.db";
        public const string JioSalesReturnFieldMappingForInventoryFile = "JioSalesReturnFieldMappingForInventory.db";

        /// <summary>
        /// Ledger-mapping files for fees, tax collected at source and expenses.
        /// </summary>
        public const string JioFeesLedgerMappingFile = "JioFeesLedgerMapping.db";
        public const string JioTcsLedgerMappingFile = "JioTcsLedgerMapping.db";
        public const string AmazonTcsLedgerMappingFile = "AmazonTcsLedgerMapping.db";
        public const string FlipkartTcsLedgerMappingFile = "FlipkartTcsLedgerMapping.db";
        public const string FlipkartExpenseLedgerMappingFile = "FlipkartExpenseLedgerMapping.db";
        
        /// <summary>
        /// The file names use uppercase GSTR while the member names use Gstr; on a case-insensitive
        /// file system that does not change which file opens.
        /// </summary>
        public const string Gstr2BSettingFile = "GSTR2BSettings.db";
        public const string Gstr2ASettingFile = "GSTR2ASettings.db";
        public const string Gstr1EInvoiceSettingFile = "GSTR1EInvoiceSettings.db";
        public const string Gstr1JsonSettingFile = "GSTR1JsonSettings.db";
        /// <summary>
        /// The value includes the word File inside the name before the .db extension.
        /// </summary>
        public const string JioSettingFile = "JioSettingFile.db";
        public const string JioSalesReturnSettingFile = "JioSalesReturnSettingFile.db";

        #endregion

        #region Analytics Event
        /// <summary>
        /// Uppercase snake-case event names written as literals, so unlike the nameof-based event
        /// names further down, renaming these fields leaves the values unchanged.
        /// </summary>
        public const string OpenUnderScoreUploaderUnderScoreFormCapsOn = "OPEN_UPLOADER_FORM";
        /// <summary>
        /// Success and failure events come in pairs that differ only in their last word.
        /// </summary>
        public const string BankUnderScoreCashUnderScoreUploadUnderScoreSuccessCapsOn = "BANK_CASH_UPLOAD_SUCCESS";
        public const string BankUnderScoreCashUnderScoreUploadUnderScoreFailedCapsOn = "BANK_CASH_UPLOAD_FAILED";
        public const string PurchaseUnderScoreUploadUnderScoreSuccessCapsOn = "PURCHASE_UPLOAD_SUCCESS";
        public const string PurchaseUnderScoreUploadUnderScoreFailedCapsOn = "PURCHASE_UPLOAD_FAILED";
        public const string SalesUnderScoreUploadUnderScoreSuccessCapsOn = "SALES_UPLOAD_SUCCESS";
        public const string SalesUnderScoreUploadUnderScoreFailedCapsOn = "SALES_UPLOAD_FAILED";
        public const string PurchaseUnderScoreWithUnderScoreInventoryUnderScoreUploadUnderScoreSuccessCapsOn = "PURCHASE_WITH_INVENTORY_UPLOAD_SUCCESS";
        public const string PurchaseUnderScoreWithUnderScoreInventoryUnderScoreUploadUnderScoreFailedCapsOn = "PURCHASE_WITH_INVENTORY_UPLOAD_FAILED";
        public const string SalesUnderScoreWithUnderScoreInventoryUnderScoreUploadUnderScoreSuccessCapsOn = "SALES_WITH_INVENTORY_UPLOAD_SUCCESS";
        public const string SalesUnderScoreWithUnderScoreInventoryUnderScoreUploadUnderScoreFailedCapsOn = "SALES_WITH_INVENTORY_UPLOAD_FAILED";


        #endregion

        /// <summary>
        /// A question suited to a yes/no prompt; the Yes and No values further down are plain
        /// nameof words.
        /// </summary>
        public const string ConfirmUnsavedFileChanges = "File contains unsaved data. Do you want to save it?";
        public const string SaveSpaceChanges = "Save Changes";
        /// <summary>
        /// Same characters as DecimalNumberFormat, but as a value: decimal.Parse on it gives zero
        /// with scale 2, and it prints back as 0.00 because decimal keeps its scale.
        /// </summary>
        public const string ZeroDecimalString = "0.00";
        /// <summary>
        /// Lowercase folder or name key.
        /// </summary>
        public const string LogsLower = "logs";
        /// <summary>
        /// Account-group names with spaces; each needs an exact match including the space.
        /// </summary>
        public const string PurchaseSpaceAccounts = "Purchase Accounts";
        public const string SalesSpaceAccounts = "Sales Accounts";
        public const string DirectSpaceExpenses = "Direct Expenses";
        public const string IndirectSpaceExpenses = "Indirect Expenses";
        public const string IndirectSpaceIncomes = "Indirect Incomes";
        public const string DirectSpaceIncomes = "Direct Incomes";
        /// <summary>
        /// Two-letter abbreviations; the uppercase CR and DR further down differ from these in
        /// case.
        /// </summary>
        public const string DebitAbbreviation = "Dr";
        public const string CreditAbbreviation = "Cr";
        /// <summary>
        /// A single space: string.Join(Space, new[] { "Sales", "Ledger" }) gives Sales Ledger.
        /// </summary>
        public const string Space = " ";
        /// <summary>
        /// nameof words; their values are Yes and No with a capital first letter.
        /// </summary>
        public const string Yes = nameof(Yes);
        public const string No = nameof(No);
        /// <summary>
        /// Digits held as text; int.Parse turns this into 500 and the next line into 20.
        /// </summary>
        public const string FiveHundredNumber = "500";
        public const string TwentyNumber = "20";
        /// <summary>
        /// Message for an attempt to add a column to the mandatory list.
        /// </summary>
        public const string InsertColumnNotAllowError = "Column is not allowed to insert in mandatory column list";
        /// <summary>
        /// Uses the word and, while DutiesSpaceAndSpaceTaxes further down uses an ampersand; the
        /// two are different strings.
        /// </summary>
        public const string DutiesSpaceAndTaxes = "Duties and Taxes";
        /// <summary>
        /// Spaces around the slash are part of the value.
        /// </summary>
        public const string ExpensesSlashIncome = "Expenses / Income";
        /// <summary>
        /// Rounding Off here differs from the Round Off value earlier in the class.
        /// </summary>
        public const string RoundingSpaceOff = "Rounding Off";
        public const string AccessToken = nameof(AccessToken);

        #region License

        /// <summary>
        /// nameof key for a stored value; its text equals the field name.
        /// </summary>
        public const string LicenceValidTill = nameof(LicenceValidTill);
        /// <summary>
        /// Held as text; it has to be parsed into a number before any date arithmetic.
        /// </summary>
        public const string FreeTrialDays = "30";
        /// <summary>
        /// License messages shown to the user; they hold no placeholders.
        /// </summary>
        public const string LicenceValidDateNotFoundError = "Licence Valid Date is not found for the user. Kindly contact support.";
        public const string FreeLicenceIsAlreadyUsedError = "Your free licence is expired. Kindly contact support for more information.";
        /// <summary>
        /// Composite format with one placeholder. A DateTime passed as argument 0 prints through
        /// its default current-culture ToString unless a format such as {0:dd-MMM-yyyy} is used or
        /// the date is preformatted.
        /// </summary>
        public const string LicenceExpiredErrorMessage = "PririRa Subscription has expired on {0}. Kindly Contact on support@helpdesk.example to Buy / Renew License.";

        #endregion
        /// <summary>
        /// Matches the English message text of a common HTTP client send failure; an equality check
        /// depends on that exact wording.
        /// </summary>
        public const string SendingApiCallRequestException = "An error occurred while sending the request.";
        /// <summary>
        /// Literal keys equal to their field names; renaming a field leaves these values unchanged.
        /// </summary>
        public const string UserKey = "UserKey";
        public const string EmailVerified = "EmailVerified";
        public const string PhoneNumberVerified = "PhoneNumberVerified";
        public const string CreatedDate = "CreatedDate";
        /// <summary>
        /// Underscore form of a created-time key; CreatedDate a line above is a different string.
        /// </summary>
        public const string CreatedUnderScoreAt = "Created_At";
        public const string LastUpdatedDate = "LastUpdatedDate";
        public const string IsActive = "IsActive";
        /// <summary>
        /// Underscore headers for voucher, consignee and party columns.
        /// </summary>
        public const string VoucherUnderScoreType = "Voucher_Type";
        public const string VoucherUnderScoreDate = "Voucher_Date";
        public const string ConsigneeUnderScoreAddress = "Consignee_Address";
        public const string ConsigneeUnderScoreGstIn = "Consignee_GSTIN";
        public const string VoucherUnderScoreNumber = "Voucher_Number";
        public const string ReferenceUnderScoreNumber = "Reference_Number";
        /// <summary>
        /// Underscore header; the spaced and space-free currency-symbol values elsewhere are
        /// separate keys.
        /// </summary>
        public const string CurrencyUnderScoreSymbol = "Currency_Symbol";
        /// <summary>
        /// Buyer and seller headers in parallel sets; each address line carries its own digit
        /// suffix.
        /// </summary>
        public const string BuyerUnderScoreName = "Buyer_Name";
        public const string BuyerUnderScoreAddress1 = "Buyer_Address1";
        public const string BuyerUnderScoreAddress2 = "Buyer_Address2";
        public const string BuyerUnderScoreAddress3 = "Buyer_Address3";
        public const string SellerUnderScoreName = "Seller_Name";
        public const string SellerUnderScoreAddress1 = "Seller_Address1";
        public const string SellerUnderScoreAddress2 = "Seller_Address2";
        public const string SellerUnderScoreAddress3 = "Seller_Address3";
        /// <summary>
        /// Literal equal to the field name.
        /// </summary>
        public const string Discount = "Discount";
        /// <summary>
        /// Progress texts; the first ends without a period, the second with one.
        /// </summary>
        public const string DataValidationInProgress = "Data Validation is in progress";
        public const string CalculationsInProgress = "Calculations are in progress.";
        /// <summary>
        /// Each step label carries its position as n/6 and ends with a colon for appended text.
        /// This line and the next five form one numbered sequence, so inserting a step means
        /// editing the count in every label.
        /// </summary>
        public const string ProcessInventoryNameAndUnitActionName = "RunTimeCalculations: Step 1/6 - ProcessInventoryNameAndUnit:";
        public const string ProcessInventoryAmountForQtyRate = "RunTimeCalculations: Step 2/6 - ProcessInventoryAmountForQtyRate:";
        public const string HighlightMissingSupplierName = "RunTimeCalculations: Step 3/6 - HighlightMissingSupplierName:";
        public const string HighlightMissingPurchaseLedger = "RunTimeCalculations: Step 4/6 - HighlightMissingPurchaseLedger:";
        public const string HighlightMissingInventoryName = "RunTimeCalculations: Step 5/6 - HighlightMissingInventoryName:";
        public const string HighlightMissingInventoryUnit = "RunTimeCalculations: Step 6/6 - HighlightMissingInventoryUnit:";
        /// <summary>
        /// Idle-state text for the same progress display as the step labels above.
        /// </summary>
        public const string NoAction = "No Action In Progress.";
        public const string Calculations = nameof(Calculations);
        public const string RefreshingStatusColumn = "Refreshing Status Column";
        /// <summary>
        /// Action labels with spaces between every word.
        /// </summary>
        public const string RefreshSpaceLedgers = "Refresh Ledgers";
        public const string ViewSpaceParentSpaceMap = "View Parent Map";
        public const string ApplySpaceParentSpaceMap = "Apply Parent Map";
        public const string RemoveSpaceAlreadySpaceAvailableSpaceLedgers = "Remove Already Available Ledgers";
        /// <summary>
        /// GSTIN-based action labels; the three differ only in the field they set.
        /// </summary>
        public const string SetSpaceCustomerSpaceDetailSpaceFromSpaceGSTIN = "Set Customer Detail From GSTIN";
        public const string SetSpaceSupplierSpaceDetailSpaceFromSpaceGSTIN = "Set Supplier Detail From GSTIN";
        public const string SetSpacePlaceSpaceOfSpaceSupplySpaceFromSpaceGSTIN = "Set Place Of Supply From GSTIN";
        /// <summary>
        /// Alias-name action labels; the matching success messages further down repeat the field
        /// name in sentence form.
        /// </summary>
        public const string SetSpaceCustomerSpaceNameSpaceFromSpaceAliasSpaceName = "Set Customer Name From Alias Name";
        public const string SetSpaceSupplierSpaceNameSpaceFromSpaceAliasSpaceName = "Set Supplier Name From Alias Name";
        public const string SetSpaceInventorySpaceNameSpaceFromSpaceAliasSpaceName = "Set Inventory Name From Alias Name";
        public const string TotalSpaceCheck = "Total Check";
        /// <summary>
        /// Trim and calculate action labels.
        /// </summary>
        public const string TrimSpaceInventorySpaceName = "Trim Inventory Name";
        public const string TrimSpaceCustomerSpaceName = "Trim Customer Name";
        public const string CalculateSpaceInventorySpaceAmount = "Calculate Inventory Amount";
        /// <summary>
        /// Labels with a spaced dash; the discount label on the third line has no dash.
        /// </summary>
        public const string InventoryQtyRoundOff = "Inventory Qty - Round Off";
        public const string InventoryRateRoundOff = "Inventory Rate - Round Off";
        public const string DiscountRoundOff = "Discount Round Off";
        /// <summary>
        /// Verbatim relative template paths, resolved against the process's current directory.
        /// </summary>
        public const string BaseLedgerWithNarrationMapSheetFileRelativePath = @"Data\Spreadsheet\LedgerWithNarrationMap.xlsx";
        public const string BaseLedgerMapSheetFileRelativePath = @"Data\Spreadsheet\LedgerMap.xlsx";
        public const string BaseZohoLedgerMapSheetFileRelativePath = @"Data\Spreadsheet\ZohoLedgerMap.xlsx";
        /// <summary>
        /// nameof keys for the mapping sheets and their ledger column.
        /// </summary>
        public const string LedgerWithNarrationMap = nameof(LedgerWithNarrationMap);
        public const string LedgerMap = nameof(LedgerMap);
        public const string LedgerName = nameof(LedgerName);
        public const string PririRaContext = nameof(PririRaContext);
        public const string CreatedBy = nameof(CreatedBy);
        /// <summary>
        /// Success messages for saving mappings.
        /// </summary>
        public const string LedgerNarrationMapSuccessfullyCreatedMessage = "Ledger Narration Map saved successfully.";
        public const string LedgersMapSuccessfullyCreatedMessage = "Ledgers Map saved successfully.";
        /// <summary>
        /// Label for the run-time actions and the matching completion message on the next line.
        /// </summary>
        public const string RunSpaceTimeSpaceActions = "Run Time Actions";
        public const string SuccessfullyCompletedRunTimActions = "Successfully Completed Run Time Actions.";
        public const string ViewSpaceLedgerSpaceNarrationSpaceMap = "View Ledger Narration Map";
        /// <summary>
        /// The text includes the Version: label, so code that needs only the number has to strip
        /// that prefix first.
        /// </summary>
        public const string AppVersion = "Version: 3.4.2.0";
        /// <summary>
        /// nameof keys for ledger and login values.
        /// </summary>
        public const string BankLedgerId = nameof(BankLedgerId);
        public const string LedgersRefreshedSuccessfully = "Ledgers are refreshed successfully.";
        public const string LoginDateTime = nameof(LoginDateTime);
        public const string Keyword = nameof(Keyword);
        /// <summary>
        /// Action and progress labels.
        /// </summary>
        public const string SetSpaceBlankSpaceLedgerSpaceValue = "Set Blank Ledger Value";
        public const string SavingSpaceInProgress = "Saving InProgress";

        /// <summary>
        /// Reason texts prefixed with a zero-padded two-digit number and a dash; the padding keeps
        /// ordinal sorting in numeric order from 01 to 07. Splitting at the first dash gives the
        /// number, such as 04 for the invoice-correction text.
        /// </summary>
        public const string SalesSpaceReturn = "01-Sales Return";
        public const string SalesSpaceReport = "Sales Report";
        public const string PostSpaceSaleSpaceDiscount = "02-Post Sale Discount";
        public const string DeficiencySpaceInSpaceServices = "03-Deficiency in Services";
        public const string CorrectionSpaceInSpaceInvoice = "04-Correction in Invoice";
        public const string ChangeSpaceInSpacePOS = "05-Change in POS";
        public const string FinalizationSpaceofSpaceProvisionalSpaceAssessment = "06-Finalization of Provisional assessment";
        public const string Others = "07-Others";

        /// <summary>
        /// Labels with a spaced dash; the percent sign is literal text here, not a format
        /// specifier.
        /// </summary>
        public const string Tax0Pct = "Tax - 0%";
        public const string Tax3Pct = "Tax - 3%";
        public const string Tax5Pct = "Tax - 5%";
        public const string Tax12Pct = "Tax - 12%";
        public const string Tax18Pct = "Tax - 18%";
        public const string Tax28Pct = "Tax - 28%";
        /// <summary>
        /// Labels for the two state-relation cases.
        /// </summary>
        public const string WithinSpaceState = "Within State";
        public const string OutsideSpaceState = "Outside State";
        /// <summary>
        /// nameof keys; the spaced header forms on the next lines are separate strings.
        /// </summary>
        public const string SalesType = nameof(SalesType);
        public const string CustomerName = nameof(CustomerName);
        public const string CustomerSpaceName = "Customer Name";
        public const string VoucherSpaceType = "Voucher Type";
        public const string SalesSpaceLedger = "Sales Ledger";
        public const string SalesSpaceType = "Sales Type";
        public const string States = nameof(States);
        public const string TaxRate = nameof(TaxRate);
        public const string TaxSpaceRate = "Tax Rate";
        /// <summary>
        /// Tax component names from nameof; the uppercase three-letter values equal their
        /// identifiers.
        /// </summary>
        public const string SGST = nameof(SGST);
        public const string CGST = nameof(CGST);
        public const string IGST = nameof(IGST);
        public const string Cess = nameof(Cess);
        /// <summary>
        /// A single dash; string.Join(Dash, "A", "B") gives A-B, while the spaced form on the next
        /// line gives A - B.
        /// </summary>
        public const string Dash = "-";
        public const string DashWithSpace = " - ";
        /// <summary>
        /// decimal.Parse gives equal values for all three zero forms, since 0m == 0.00m, but their
        /// text differs, so a string comparison against formatted output depends on the pattern
        /// used.
        /// </summary>
        public const string Zero = "0";
        public const string ZeroWithSingleDecimalPoint = "0.0";
        public const string ZeroWithDoubleDecimalPoint = "0.00";
        /// <summary>
        /// Label and the message used when there is nothing to load.
        /// </summary>
        public const string LoadSpaceFailedSpaceEntries = "Load Failed Entries";
        public const string NoFailedRecords = "There are no Failed records in Sheet.";

        /// <summary>
        /// Missing-file messages, one per import kind; each is a complete sentence.
        /// </summary>
        public const string MissingAmazonB2BFileErrorMessage = "Kindly select Amazon B2B File";
        public const string MissingAmazonB2CFileErrorMessage = "Kindly select Amazon B2C File";
        public const string MissingShopifyB2CFileErrorMessage = "Kindly select Shopify B2C File";
        public const string MissingMeeshoB2CFileErrorMessage = "Kindly select Meesho B2C File";
        public const string MissingAmazonVendorFileErrorMessage = "Kindly select Amazon Vendor File";
        public const string MissingAmazonB2BSalesReturnFileErrorMessage = "Kindly select Amazon B2B Sales Return File";
        public const string MissingAmazonB2CSalesReturnFileErrorMessage = "Kindly select Amazon B2C Sales Return File";
        public const string MissingFlipkartB2BSalesReturnFileErrorMessage = "Kindly select Flipkart B2B Sales Return File";
        public const string MissingFlipkartB2CSalesReturnFileErrorMessage = "Kindly select Flipkart B2C Sales Return File";
        public const string MissingBankStatementFileErrorMessage = "Kindly select valid Bank Statement File.";
        public const string MissingTallyBankNameErrorMessage = "Kindly select valid Tally Bank Name.";
        public const string MissingBankNameErrorMessage = "Kindly select valid Bank (Template) Name.";
        public const string MissingFlipkartB2BFileErrorMessage = "Kindly select Flipkart B2B File";
        public const string MissingFlipkartB2CFileErrorMessage = "Kindly select Flipkart B2C File";
        /// <summary>
        /// The credit-notes and debit-notes members that follow hold these same two texts; each is
        /// still a separate constant.
        /// </summary>
        public const string MissingMargGSTR1FileErrorMessage = "Kindly select Marg GSTR1 file.";
        public const string MissingMargGSTR2FileErrorMessage = "Kindly select Marg GSTR2 file.";
        public const string MissingMargGSTR1CreditNotesFileErrorMessage = "Kindly select Marg GSTR1 file.";
        public const string MissingMargGSTR2DebitNotesFileErrorMessage = "Kindly select Marg GSTR2 file.";
        /// <summary>
        /// The with-batch member on the next line holds the same text.
        /// </summary>
        public const string MissingSalesWithInventoryFileErrorMessage = "Kindly select Sales With Inventory file.";
        public const string MissingSalesWithInventoryWithBatchFileErrorMessage = "Kindly select Sales With Inventory file.";
        public const string MissingPurchaseWithInventoryFileErrorMessage = "Kindly select Purchase With Inventory file.";
        public const string MissingPurchaseFileErrorMessage = "Kindly select Purchase file.";
        public const string MissingBankFileErrorMessage = "Kindly select Bank file.";
        public const string MissingNavisionPurchaseFileErrorMessage = "Kindly select Navision Purchase file.";
        public const string MissingNavisionDeliveryChallanPurchaseFileErrorMessage = "Kindly select Navision Delivery Challan Purchase file.";
        public const string MissingNavisionSalesFileErrorMessage = "Kindly select Navision Sales file.";
        public const string MissingJioPaymentFileErrorMessage = "Kindly select Jio Payment file.";
        public const string MissingAmazonPaymentFileErrorMessage = "Kindly select Amazon Payment file.";
        public const string MissingFlipkartPaymentFileErrorMessage = "Kindly select Flipkart Payment file.";
        public const string MissingJournalFileErrorMessage = "Kindly select Journal file.";
        /// <summary>
        /// The by-column sales member on the next line holds the same text as this one.
        /// </summary>
        public const string MissingSalesFileErrorMessage = "Kindly select Sales file.";
        public const string MissingSalesByColumnFileErrorMessage = "Kindly select Sales file.";
        public const string MissingPurchaseByColumnFileErrorMessage = "Kindly select Purchase file.";
        public const string MissingCreditNotesByColumnFileErrorMessage = "Kindly select Credit Notes file.";
        public const string MissingDebitNotesByColumnFileErrorMessage = "Kindly select Debit Notes file.";
        public const string MissingPurchaseWithInventoryByColumnFileErrorMessage = "Kindly select Purchase file.";
        public const string MissingPurchaseWithInventoryWithBatchByColumnFileErrorMessage = "Kindly select Purchase file.";
        public const string MissingSalesWithInventoryWithBatchByColumnFileErrorMessage = "Kindly select Sales file.";
        public const string MissingSalesWithInventoryByColumnFileErrorMessage = "Kindly select Sales file.";
        /// <summary>
        /// Tax-return file messages; they differ only in the return name.
        /// </summary>
        public const string MissingGSTR2BFileErrorMessage = "Kindly select GSTR 2B File";
        public const string MissingGSTR2AFileErrorMessage = "Kindly select GSTR 2A File";
        public const string MissingGSTR1FileErrorMessage = "Kindly select GSTR1 File";
        public const string MissingGSTR1EInvoiceFileErrorMessage = "Kindly select GSTR1 E-Invoice File";
        public const string MissingGSTR1JsonFileErrorMessage = "Kindly select GSTR1 Json File";
        public const string MissingJioFileErrorMessage = "Kindly select Jio file.";
        /// <summary>
        /// Spaced headers read from marketplace reports.
        /// </summary>
        public const string SellerSpaceGstin = "Seller Gstin";
        public const string InvoiceSpaceNumber = "Invoice Number";
        public const string CreatedSpaceat = "Created at";

        /// <summary>
        /// Lowercase snake-case headers. An ordinal comparison does not match the capitalised
        /// Order_Date further down.
        /// </summary>
        public const string OrderUnderScoreDateLower = "order_date";
        public const string OrderUnderScoreStatusLower = "order_status";
        public const string QuantityLower = "quantity";
        /// <summary>
        /// The word after the space is lowercase, so this matches only headers written in exactly
        /// this case.
        /// </summary>
        public const string LineitemSpacesku = "Lineitem sku";
        public const string LineitemSpacequantity = "Lineitem quantity";
        public const string LineitemSpacename = "Lineitem name";
        /// <summary>
        /// Lowercase snake-case keys; each matches only text in the same form.
        /// </summary>
        public const string HsnUnderScoreCodeLower = "hsn_code";
        public const string TcsUnderScoreTaxableUnderScoreAmountLower = "tcs_taxable_amount";
        public const string EndUnderScoreCustomerUnderScoreStateLower = "end_customer_state";
        public const string MeeshoUnderScorePriceLower = "meesho_price";
        /// <summary>
        /// The province headers on this line and the next differ by the trailing Name.
        /// </summary>
        public const string ShippingSpaceProvince = "Shipping Province";
        public const string ShippingSpaceProvinceSpaceName = "Shipping Province Name";
        public const string LineitemSpaceprice = "Lineitem price";
        public const string BillingSpaceName = "Billing Name";
        /// <summary>
        /// Invoice date with a lowercase d, while InvoiceSpaceDate a few lines down has a capital
        /// D; an ordinal comparison keeps them apart.
        /// </summary>
        public const string InvoiceSpaceID = "Invoice ID";
        public const string InvoiceSpacedate = "Invoice date";
        /// <summary>
        /// Same text as the Buyer Invoice ID constant near the end of the class, whose member name
        /// ends in uppercase ID.
        /// </summary>
        public const string BuyerSpaceInvoiceSpaceId = "Buyer Invoice ID";
        public const string BuyerSpaceInvoiceSpaceDate = "Buyer Invoice Date";
        public const string InvoiceSpaceDate = "Invoice Date";
        public const string CreditSpaceNoteSpaceDate = "Credit Note Date";
        public const string CreditSpaceNoteSpaceNo = "Credit Note No";
        public const string ShipmentSpaceId = "Shipment Id";
        /// <summary>
        /// Short nameof headers equal to their identifiers.
        /// </summary>
        public const string SKU = nameof(SKU);
        public const string HSN = nameof(HSN);
        public const string Quantity = nameof(Quantity);
        public const string ItemSpaceQuantity = "Item Quantity";
        public const string TotalQuantity = nameof(TotalQuantity);
        public const string ItemSpaceDescription = "Item Description";
        public const string ItemSpaceTitle = "Item Title";
        /// <summary>
        /// Mixed-case with a slash; the HSN Code header on the next line is a separate string.
        /// </summary>
        public const string HsnSlashSac = "Hsn/sac";
        public const string HsnSpaceCode = "HSN Code";
        public const string ProductSpaceTitleSlashDescription = "Product Title/Description";
        public const string ShipSpaceToSpaceState = "Ship To State";
        public const string TaxSpaceExclusiveSpaceGross = "Tax Exclusive Gross";
        public const string PrincipalSpaceAmountSpaceBasis = "Principal Amount Basis";
        public const string ItemSpaceCost = "Item Cost";
        public const string PrincipalSpaceAmount = "Principal Amount";
        /// <summary>
        /// Tax-component headers with a space before Tax.
        /// </summary>
        public const string CgstSpaceTax = "Cgst Tax";
        public const string SgstSpaceTax = "Sgst Tax";
        public const string IgstSpaceTax = "Igst Tax";
        public const string UtgstSpaceTax = "Utgst Tax";
        public const string TotalSpaceTaxSpaceAmount = "Total Tax Amount";
        /// <summary>
        /// Same text as SGSTSpaceAmountSpaceUTGSTSpaceAmount further down.
        /// </summary>
        public const string SGSTSpaceAmountOrSpaceUTGSTAmount = "SGST Amount (Or UTGST as applicable)";
        /// <summary>
        /// Shipping and gift-wrap headers; the Basis suffix separates otherwise equal names.
        /// </summary>
        public const string ShippingSpaceAmount = "Shipping Amount";
        public const string ShippingSpaceAmountSpaceBasis = "Shipping Amount Basis";
        public const string ShippingSpacePromoSpaceDiscountSpaceBasis = "Shipping Promo Discount Basis";
        public const string GiftSpaceWrapSpaceAmountSpaceBasis = "Gift Wrap Amount Basis";
        public const string GiftSpaceWrapSpacePromoSpaceDiscountSpaceBasis = "Gift Wrap Promo Discount Basis";
        public const string CustomerSpaceBillSpaceToSpaceGstid = "Customer Bill To Gstid";
        /// <summary>
        /// Lowercase single word; only an ignore-case comparison matches GSTIN further down.
        /// </summary>
        public const string GstinLower = "gstin";
        public const string ShippingSpaceCharges = "Shipping Charges";
        public const string BuyerSpaceName = "Buyer Name";

        /// <summary>
        /// Uppercase extensions with the dot; comparing with
        /// Path.GetExtension(path).ToUpperInvariant() matches any casing, so data.csv becomes .CSV
        /// and matches. A StartsWith or Contains test on .XLS also accepts .XLSX names, so equality
        /// is the test that tells them apart.
        /// </summary>
        public const string DotXlsCapsOn = ".XLS";
        public const string DotXlsxCapsOn = ".XLSX";
        public const string DotCsvCapsOn = ".CSV";
        /// <summary>
        /// Message for decimal parsing failures.
        /// </summary>
        public const string InvalidDecimalValues = "Decimal values are invalid.";
        /// <summary>
        /// Identifier-style forms from nameof. The spaced forms with a percent sign follow, and the
        /// spaced 0% form sits much further down.
        /// </summary>
        public const string Purchase0Pct = nameof(Purchase0Pct);
        public const string Purchase5Pct = nameof(Purchase5Pct);
        public const string Purchase3Pct = nameof(Purchase3Pct);
        public const string Purchase12Pct = nameof(Purchase12Pct);
        public const string Purchase18Pct = nameof(Purchase18Pct);
        public const string Purchase28Pct = nameof(Purchase28Pct);
        /// <summary>
        /// Spaced labels with a literal percent sign; the 0% counterpart is PurchaseDash0Pct
        /// further down.
        /// </summary>
        public const string PurchaseDash3Pct = "Purchase - 3%";
        public const string PurchaseDash5Pct = "Purchase - 5%";
        public const string PurchaseDash12Pct = "Purchase - 12%";
        public const string PurchaseDash18Pct = "Purchase - 18%";
        public const string PurchaseDash28Pct = "Purchase - 28%";
        /// <summary>
        /// Labels that pair a place word with sale or purchase.
        /// </summary>
        public const string LocalSpaceSale = "Local Sale";
        public const string InterstateSpaceSale = "Interstate Sale";
        public const string LocalSpacePurchase = "Local Purchase";
        public const string InterstateSpacePurchase = "Interstate Purchase";
        /// <summary>
        /// nameof key.
        /// </summary>
        public const string TaxType = nameof(TaxType);
        /// <summary>
        /// nameof forms; the spaced forms below put the percentage before the word Rate, the
        /// reverse of these names.
        /// </summary>
        public const string Rate3Pct = nameof(Rate3Pct);
        public const string Rate5Pct = nameof(Rate5Pct);
        public const string Rate12Pct = nameof(Rate12Pct);
        public const string Rate18Pct = nameof(Rate18Pct);
        public const string Rate28Pct = nameof(Rate28Pct);
        public const string RateDash3Pct = "3% Rate";
        public const string RateDash5Pct = "5% Rate";
        public const string RateDash12Pct = "12% Rate";
        public const string RateDash18Pct = "18% Rate";
        public const string RateDash28Pct = "28% Rate";
        /// <summary>
        /// Uppercase nameof values; the lowercase b2b two lines down is a separate key.
        /// </summary>
        public const string B2B = nameof(B2B);
        public const string B2A = nameof(B2A);
        /// <summary>
        /// Lowercase twin of B2B; ordinal comparison keeps them apart, and the sheet-missing
        /// message below names this lowercase form as a sheet name.
        /// </summary>
        public const string b2b = nameof(b2b);
        public const string LessColonSpaceCreditSlashDebitSpaceNoteSpaceAndSpaceRefundSpaceVouche = "Less: Credit/Debit Note & Refund Vouche";
        /// <summary>
        /// One string that contains commas, not a list. As a sheet-name lookup it matches only a
        /// sheet whose whole name is these characters, and splitting it on Comma yields parts with
        /// a leading space, such as " sez".
        /// </summary>
        public const string GSTR1EInvoiceSheetName = "b2b, sez, de";
        /// <summary>
        /// Names both sheet titles: the combined one above and the plain lowercase b2b value.
        /// </summary>
        public const string GSTR1EInvoiceSheetDoesNotExistsError = "Excel does not contains sheet with name b2b, sez, de or b2b";
        /// <summary>
        /// nameof key for a style.
        /// </summary>
        public const string HeaderStyle = nameof(HeaderStyle);
        /// <summary>
        /// Tax-return headers; letter case inside them, such as the lowercase of, is part of the
        /// value.
        /// </summary>
        public const string GSTINSpaceofSpacesupplier = "GSTIN of supplier";
        public const string GSTINSlashUINSpaceofSpaceRecipient = "GSTIN/UIN of Recipient";
        public const string TradeSlashLegalSpacenameSpaceofSpacetheSpaceSupplier = "Trade/Legal name of the Supplier";
        /// <summary>
        /// This line and the next hold two different spellings of the same word, and each only
        /// matches text spelled the same way.
        /// </summary>
        public const string RecieverSpaceName = "Reciever Name";
        public const string ReceiverSpaceName = "Receiver Name";
        /// <summary>
        /// Underscore form of the receiver header.
        /// </summary>
        public const string ReceiverUnderScoreName = "Receiver_Name";
        public const string TradeSlashLegalSpacename = "Trade/Legal name";
        /// <summary>
        /// Uppercase state names. Every name without a space comes from nameof, so it equals its
        /// field name; names with spaces are literals because an identifier cannot hold a space.
        /// The title-case list further down writes some names differently, for example AND here
        /// against &amp; there, so even an ignore-case comparison does not pair every entry.
        /// </summary>
        public const string JAMMUSpaceANDSpaceKASHMIR = "JAMMU AND KASHMIR";
        public const string HIMACHALSpacePRADESH = "HIMACHAL PRADESH";
        public const string PUNJAB = nameof(PUNJAB);
        public const string CHANDIGARH = nameof(CHANDIGARH);
        public const string UTTARAKHAND = nameof(UTTARAKHAND);
        public const string HARYANA = nameof(HARYANA);
        public const string DELHI = nameof(DELHI);
        public const string RAJASTHAN = nameof(RAJASTHAN);
        public const string UTTARSpacePRADESH = "UTTAR PRADESH";
        public const string BIHAR = nameof(BIHAR);
        public const string SIKKIM = nameof(SIKKIM);
        public const string ARUNACHALSpacePRADESH = "ARUNACHAL PRADESH";
        public const string NAGALAND = nameof(NAGALAND);
        public const string MANIPUR = nameof(MANIPUR);
        public const string MIZORAM = nameof(MIZORAM);
        public const string TRIPURA = nameof(TRIPURA);
        public const string MEGHALAYA = nameof(MEGHALAYA);
        public const string ASSAM = nameof(ASSAM);
        public const string WESTSpaceBENGAL = "WEST BENGAL";
        public const string JHARKHAND = nameof(JHARKHAND);
        public const string ODISHA = nameof(ODISHA);
        /// <summary>
        /// Spelled with one h after the C, while the title-case entry further down has two, so
        /// these two never match, even ignoring case.
        /// </summary>
        public const string CHATTISGARH = nameof(CHATTISGARH);
        public const string MADHYASpacePRADESH = "MADHYA PRADESH";
        public const string GUJARAT = nameof(GUJARAT);
        /// <summary>
        /// Both the combined name and the shorter two-part name on the next line are in this
        /// uppercase list; the title-case list further down has only the combined form, written
        /// with ampersands.
        /// </summary>
        public const string DADRASpaceANDSpaceNAGARSpaceHAVELISpaceANDSpaceDAMANSpaceANDSpaceDIU = "DADRA AND NAGAR HAVELI AND DAMAN & DIU";
        public const string DAMANSpaceANDSpaceDIU = "DAMAN AND DIU";
        public const string MAHARASHTRA = nameof(MAHARASHTRA);
        public const string KARNATAKA = nameof(KARNATAKA);
        public const string GOA = nameof(GOA);
        public const string LAKSHADWEEP = nameof(LAKSHADWEEP);
        public const string KERALA = nameof(KERALA);
        public const string TAMILSpaceNADU = "TAMIL NADU";
        public const string PUDUCHERRY = nameof(PUDUCHERRY);
        public const string ANDAMANSpaceANDSpaceNICOBARSpaceISLANDS = "ANDAMAN AND NICOBAR ISLANDS";
        public const string TELANGANA = nameof(TELANGANA);
        public const string ANDHRASpacePRADESH = "ANDHRA PRADESH";
        public const string LADAKH = nameof(LADAKH);
        /// <summary>
        /// Non-state entries at the end of the uppercase list; they are literals because they
        /// contain spaces.
        /// </summary>
        public const string OTHERSpaceTERRITORY = "OTHER TERRITORY";
        public const string CENTRESpaceJURISDICTION = "CENTRE JURISDICTION";
        /// <summary>
        /// Rates as text without decimals. The WithDoubleDecimalPoint forms below hold the same
        /// numbers with two decimals: 3 and 3.00 parse to equal decimals, yet the strings differ,
        /// and decimal.ToString keeps the scale, printing the second as 3.00.
        /// </summary>
        public const string Three = "3";
        public const string Five = "5";
        public const string Twelve = "12";
        public const string Eighteen = "18";
        public const string TwentyEight = "28";
        /// <summary>
        /// Two-decimal forms, matching what the 0.00 pattern produces for these whole-number rates.
        /// </summary>
        public const string ThreeWithDoubleDecimalPoint = "3.00";
        public const string FiveWithDoubleDecimalPoint = "5.00";
        public const string TwelveWithDoubleDecimalPoint = "12.00";
        public const string EighteenWithDoubleDecimalPoint = "18.00";
        public const string TwentyEightWithDoubleDecimalPoint = "28.00";
        /// <summary>
        /// Has a space before the bracket; RateCommaPct two lines down has none, so the two headers
        /// differ.
        /// </summary>
        public const string RateSpaceCommaPct = "Rate (%)";
        public const string Rate = nameof(Rate);
        public const string RateCommaPct = "Rate(%)";
        /// <summary>
        /// Spaced and underscore taxable-amount headers on this line and the next.
        /// </summary>
        public const string TaxableSpaceAmount = "Taxable Amount";
        public const string TaxableUnderScoreAmount = "Taxable_Amount";
        /// <summary>
        /// Contains the rupee sign U+20B9, so the source file has to be saved in an encoding that
        /// keeps it; a single-byte code page would turn it into a different character.
        /// </summary>
        public const string TaxableSpaceValueWithSymbol = "Taxable Value (₹)";
        public const string TaxableSpaceValue = "Taxable Value";
        /// <summary>
        /// Two spaces before the bracket, while IntegratedSpaceTaxWithSymbol further down has none;
        /// each matches only its own spacing.
        /// </summary>
        public const string IntegratedSpaceTaxSpaceWithSymbol = "Integrated Tax  (₹)";
        public const string CentralSpaceTaxSpaceWithSymbol = "Central Tax (₹)";
        public const string StateSpaceTaxSpaceWithSymbol = "State/UT tax (₹)";
        public const string InvoiceSpaceValueSpaceSymbol = "Invoice Value (₹)";
        public const string IntegratedSpaceTax = "Integrated Tax";
        public const string StateSlashUTSpaceTax = "State/UT Tax";
        public const string InvoiceSpacevalue = "Invoice value";
        public const string InvoiceSpaceValueSymbol = "Invoice Value(₹)";
        /// <summary>
        /// Two spaces before the bracket, unlike the next line, which has none.
        /// </summary>
        public const string CessSpaceSymbol = "Cess  (₹)";
        public const string CessSymbol = "Cess(₹)";
        public const string CessSpaceAmount = "Cess Amount";
        /// <summary>
        /// Invoice number with a lowercase n; the capitalised form earlier is a separate string.
        /// </summary>
        public const string InvoiceSpacenumber = "Invoice number";
        /// <summary>
        /// Spaced 0% label, the counterpart of the other spaced purchase labels.
        /// </summary>
        public const string PurchaseDash0Pct = "Purchase - 0%";
        /// <summary>
        /// Opening and closing tags as raw text. A start tag written with attributes does not
        /// contain this exact text, so a plain text search for it misses such tags.
        /// </summary>
        public const string BillAllocationStartTag = "<BILLALLOCATIONS.LIST>";
        public const string BillAllocationEndTag = "</BILLALLOCATIONS.LIST>";
        /// <summary>
        /// Threshold labels; the third ends with a percent sign as literal text.
        /// </summary>
        public const string HighlightSpaceTotalSpaceDifference = "Highlight Total Difference";
        public const string ThreshouldSpaceActualSpaceValue = "Threshold Actual Value";
        public const string ThresholdSpacePercentage = "Threshold %";
        /// <summary>
        /// No space before the bracket, unlike the integrated-tax header with the symbol earlier.
        /// </summary>
        public const string IntegratedSpaceTaxWithSymbol = "Integrated Tax(₹)";
        public const string CentralSpaceTaxWithSymbol = "Central Tax(₹)";
        public const string StateSpaceTaxWithSymbol = "State/UT tax(₹)";
        /// <summary>
        /// nameof keys for journal and chart data.
        /// </summary>
        public const string Journal = nameof(Journal);
        public const string AllGroupNames = nameof(AllGroupNames);
        public const string AllChartAccounts = nameof(AllChartAccounts);
        
        /// <summary>
        /// Missing-column messages for master-data headers, each quoting its header inline.
        /// </summary>
        public const string ParentNameColumnDoesNotExistsError = "Parent Name column does not exists.";
        public const string TallyUnderScoreParentUnderScoreNameColumnDoesNotExistsError = "Tally_Parent_Name column does not exists.";
        public const string QBUnderScoreParentNameColumnDoesNotExistsError = "QB_Parent Name column does not exists.";
        public const string ZohoUnderScoreParentUnderScoreNameColumnDoesNotExistsError = "Zoho_Parent_Name column does not exists.";
        public const string StockGroupColumnDoesNotExistsError = "Stock Group column does not exists.";
        public const string NameColumnDoesNotExistsError = "Name column does not exists.";
        public const string StateColumnDoesNotExistsError = "State column does not exists";
        public const string UnitColumnDoesNotExistsError = "Unit column does not exists";
        public const string CountryColumnDoesNotExistsError = "Country column does not exists";
        public const string HSNCodeColumnDoesNotExistsError = "HSNCode column does not exists";

        /// <summary>
        /// Quotes the opening-stock headers in the same underscore form as their header constants.
        /// </summary>
        public const string OpeningStockColumnDoesNotExistsError = "Opening_Stock column does not exists";
        public const string OpeningRateColumnDoesNotExistsError = "Opening_Rate column does not exists";
        public const string OpeningValueColumnDoesNotExistsError = "Opening_Value column does not exists";

        /// <summary>
        /// Standard-rate column messages; each quotes its underscore header inline.
        /// </summary>
        public const string StandardSellingRateColumnDoesNotExistsError = "Standard_Selling_Rate column does not exists";
        public const string StandardCostingRateColumnDoesNotExistsError = "Standard_Costing_Rate column does not exists";
        public const string SellingRatesApplicableFromColumnDoesNotExistsError = "Selling_Rates_Applicable_From column does not exists";
        public const string CostingRatesApplicableFromColumnDoesNotExistsError = "Costing_Rates_Applicable_From column does not exists";
        /// <summary>
        /// Same text as GstRegistrationTypeColumnDoesNotExistsError earlier; the two members are
        /// independent.
        /// </summary>
        public const string GstRengistrationTypeColumnDoesNotExistsError = "GST Registration Type column does not exists";
        public const string IsGstApplicableColumnDoesNotExistsError = "Is GST Applicable column does not exists";
        public const string SupplyTypeColumnDoesNotExistsError = "Supply Type column does not exists";
        public const string InventoryAffectedColumnDoesNotExistsError = "Inventory Affected column does not exists";
        /// <summary>
        /// nameof keys for entity and opening-balance values; the spaced labels on the next lines
        /// use a spaced dash.
        /// </summary>
        public const string EntityName = nameof(EntityName);
        public const string CreditOpeningBalance = nameof(CreditOpeningBalance);
        public const string DebitOpeningBalance = nameof(DebitOpeningBalance);
        public const string OpeningSpaceBalanceDashCredit = "Opening Balance - Credit";
        public const string OpeningSpaceBalanceDashDebit = "Opening Balance - Debit";
        /// <summary>
        /// Title-case names with &amp; where the uppercase list uses AND. Names with &amp; or a
        /// space are literals; the single-word names come from nameof.
        /// </summary>
        public const string AndamanAndNicobarAndIslands = "Andaman & Nicobar Islands";
        public const string AndhraSpacePradesh = "Andhra Pradesh";
        public const string ArunachalSpacePradesh = "Arunachal Pradesh";
        public const string Assam = nameof(Assam);
        public const string Bihar = nameof(Bihar);
        public const string Chandigarh = nameof(Chandigarh);
        public const string Chhattisgarh = nameof(Chhattisgarh);
        public const string DadraAndNagarAndHaveliAndDamanAndDiu = "Dadra & Nagar Haveli and Daman & Diu";
        public const string Delhi = nameof(Delhi);
        public const string Haryana = nameof(Haryana);
        public const string HimachalSpacePradesh = "Himachal Pradesh";
        public const string JammuAndKashmir = "Jammu & Kashmir";
        public const string Jharkhand = nameof(Jharkhand);
        public const string Karnataka = nameof(Karnataka);
        public const string Kerala = nameof(Kerala);
        public const string Ladakh = nameof(Ladakh);
        public const string Lakshadweep = nameof(Lakshadweep);
        public const string MadhyaSpacePradesh = "Madhya Pradesh";
        public const string Maharashtra = nameof(Maharashtra);
        public const string Manipur = nameof(Manipur);
        public const string Meghalaya = nameof(Meghalaya);
        public const string Mizoram = nameof(Mizoram);
        public const string Nagaland = nameof(Nagaland);
        public const string Odisha = nameof(Odisha);
        public const string Puducherry = nameof(Puducherry);
        public const string Punjab = nameof(Punjab);
        public const string Rajasthan = nameof(Rajasthan);
        public const string Sikkim = nameof(Sikkim);
        public const string TamilSpaceNadu = "Tamil Nadu";
        public const string Telangana = nameof(Telangana);
        public const string Tripura = nameof(Tripura);
        public const string Uttarakhand = nameof(Uttarakhand);
        public const string UttarSpacePradesh = "Uttar Pradesh";
        public const string WestSpaceBengal = "West Bengal";
        /// <summary>
        /// Gujarat appears earlier in the general block rather than in this list.
        /// </summary>
        public const string Goa = nameof(Goa);
        /// <summary>
        /// Non-state entries in title case, matching the uppercase pair only under an ignore-case
        /// comparison.
        /// </summary>
        public const string OtherSpaceTerritory = "Other Territory";
        public const string CentreSpaceJurisdiction = "Centre Jurisdiction";
   
        /// <summary>
        /// Underscore headers pairing ledger names across two systems.
        /// </summary>
        public const string TallyUnderScoreLedgerUnderScoreName = "Tally_Ledger_Name";
        public const string ZohoUnderScoreLedgerUnderScoreName = "Zoho_Ledger_Name";
        /// <summary>
        /// Configuration messages; the text refers to each field by its display name.
        /// </summary>
        public const string InvalidOrganizationIdErrorMessage = "Kindly enter valid Organization Id.";
        public const string InvalidClientIdErrorMessage = "Kindly enter valid Client Id.";
        public const string InvalidClientSecretErrorMessage = "Kindly enter valid Client Secret.";
        public const string InvalidCodeErrorMessage = "Kindly enter valid Code.";
        public const string InvalidAccessTokenErrorMessage = "Kindly enter valid Access Token.";
        public const string InvalidRefreshTokenErrorMessage = "Kindly enter valid Refresh Token.";
        public const string ZohoConfigurationSavedSuccessfully = "Zoho Configuration Saved Successfully in Memory.";
        /// <summary>
        /// Standard HTTP header name; HTTP compares header names case-insensitively, so this casing
        /// is conventional, not required.
        /// </summary>
        public const string Authorization = "Authorization";
        /// <summary>
        /// Scheme prefix ending in a space, so appending a token directly after it leaves exactly
        /// one space between scheme and token; trimming this value before use would join the two.
        /// </summary>
        public const string ZohoDashoauthtoken = "Zoho-oauthtoken ";
        public const string NoZohoLedgersAvailableErrorMessage = "No Ledgers available in Zoho.";
        /// <summary>
        /// Matches the English WebException text for an HTTP 401 response; an equality check
        /// depends on that exact wording.
        /// </summary>
        public const string ZohoUnAuthorizedError = "The remote server returned an error: (401) Unauthorized.";
        /// <summary>
        /// User-facing texts shown in place of the raw server message.
        /// </summary>
        public const string UnauthorizedErrorMesssageForZoho = "Invalid Zoho Credentials.";
        public const string InvalidOrganizationIdInConfigurationErrorMessage = "Organization Id is invalid in Zoho Master Configuration.";
        public const string InvalidAccessTokenInConfigurationErrorMessage = "Access Token is invalid in Zoho Master Configuration.";
        /// <summary>
        /// Account-group names with spaces; the lowercase snake-case forms on the following lines
        /// are API-style keys.
        /// </summary>
        public const string AccountsSpaceReceivable = "Accounts Receivable";
        public const string AccountsSpacePayable = "Accounts Payable";
        /// <summary>
        /// Lowercase snake-case keys; each matches only text in exactly this form.
        /// </summary>
        public const string AccountsUnderScorePayableLower = "accounts_payable";
        public const string AccountsUnderScoreReceivableLower = "accounts_receivable";
        public const string CustomerLower = "customer";
        public const string VendorLower = "vendor";
        public const string PettySpaceCash = "Petty Cash";
        /// <summary>
        /// Same text as CashDashInDashHand further down.
        /// </summary>
        public const string CashDashinDashHand = "Cash-in-Hand";
        public const string InventorySpaceAsset = "Inventory Asset";
        public const string StockDashinDashHand = "Stock-in-Hand";
        /// <summary>
        /// Underscore headers for opening stock and standard rates; the missing-column messages
        /// quote the same names.
        /// </summary>
        public const string OpeningUnderScoreStock = "Opening_Stock";
        public const string OpeningUnderScoreRate = "Opening_Rate";
        public const string OpeningUnderScoreValue = "Opening_Value";
        public const string StandardUnderScoreSellingUnderScoreRate = "Standard_Selling_Rate";
        public const string SellingUnderScoreRatesUnderScoreApplicableUnderScoreFrom = "Selling_Rates_Applicable_From";
        public const string StandardUnderScoreCostingUnderScoreRate = "Standard_Costing_Rate";
        public const string CostingUnderScoreRatesUnderScoreApplicableUnderScoreFrom = "Costing_Rates_Applicable_From";
        /// <summary>
        /// Each unit value is a code, a dash and a name; splitting at the first dash yields the
        /// code, so KGS-KILOGRAMS gives KGS. The code is three letters in every entry except
        /// UNIT-UNITS, so code extraction has to split on the dash rather than take a fixed length.
        /// </summary>
        public const string KLRDASHKILOLITRE = "KLR-KILOLITRE";
        public const string MLTDASHMILILITRE = "MLT-MILILITRE";
        public const string KGSDASHKILOGRAMS = "KGS-KILOGRAMS";
        public const string GMSDASHGRAMMES = "GMS-GRAMMES";
        /// <summary>
        /// The name part can contain spaces; only the first dash separates code from name.
        /// </summary>
        public const string SQFDASHSQUARESPACEFEET = "SQF-SQUARE FEET";
        public const string CBMDASHCUBICSPACEMETERS = "CBM-CUBIC METERS";
        public const string MTRDASHMETERS = "MTR-METERS";
        public const string YDSDASHYARDS = "YDS-YARDS";
        public const string CMSDASHCENTIMETERS = "CMS-CENTIMETERS";
        public const string TONDASHTONNES = "TON-TONNES";
        public const string SQYDASHSQUARESPACEYARDS = "SQY-SQUARE YARDS";
        public const string SQMDASHSQUARESPACEMETERS = "SQM-SQUARE METERS";
        public const string BAGDASHBAGS = "BAG-BAGS";
        public const string BALDASHBALE = "BAL-BALE";
        public const string BDLDASHBUNDLES = "BDL-BUNDLES";
        public const string BKLDASHBUCKLES = "BKL-BUCKLES";
        public const string BOUDASHBILLIONSPACEOFSPACEUNITS = "BOU-BILLION OF UNITS";
        public const string BOXDASHBOX = "BOX-BOX";
        public const string BTLDASHBOTTLES = "BTL-BOTTLES";
        public const string BUNDASHBUNCHES = "BUN-BUNCHES";
        public const string CANDASHCANS = "CAN-CANS";
        public const string CCMDASHCUBICSPACECENTIMETERS = "CCM-CUBIC CENTIMETERS";
        public const string CTNDASHCARTONS = "CTN-CARTONS";
        public const string DOZDASHDOZENS = "DOZ-DOZENS";
        public const string DRMDASHDRUMS = "DRM-DRUMS";
        public const string GGKDASHGREATSPACEGROSS = "GGK-GREAT GROSS";
        public const string GRSDASHGROSS = "GRS-GROSS";
        public const string GYDDASHGROSSSPACEYARDS = "GYD-GROSS YARDS";
        public const string KMEDASHKILOMETRE = "KME-KILOMETRE";
        public const string LTRDASHLITRES = "LTR-LITRES";
        public const string MTSDASHMETRICSPACETON = "MTS-METRIC TON";
        public const string NOSDASHNUMBERS = "NOS-NUMBERS";
        public const string OTHDASHOTHERS = "OTH-OTHERS";
        public const string PACDASHPACKS = "PAC-PACKS";
        public const string PRSDASHPAIRS = "PRS-PAIRS";
        public const string QTLDASHQUINTAL = "QTL-QUINTAL";
        public const string ROLDASHROLLS = "ROL-ROLLS";
        public const string SETDASHSETS = "SET-SETS";
        /// <summary>
        /// Shares the SQM code with the SQUARE METERS entry above, so matching on the code alone
        /// maps both to one unit, while full-text matching keeps them apart.
        /// </summary>
        public const string SQMDASHSQUARESPACEMETERES = "SQM-SQUARE METERES";
        public const string TBSDASHTABLETS = "TBS-TABLETS";
        public const string TGMDASHTENSPACEGROSS = "TGM-TEN GROSS";
        public const string THDDASHTHOUSANDS = "THD-THOUSANDS";
        public const string TUBDASHTUBES = "TUB-TUBES";
        public const string UGSDASHUSSPACEGALLONS = "UGS-US GALLONS";
        /// <summary>
        /// The only entry with a four-letter code.
        /// </summary>
        public const string UNITDASHUNITS = "UNIT-UNITS";

        /// <summary>
        /// Transaction-nature labels. Many share a stem and differ only in the ending, such as
        /// Taxable, Exempt and Nil Rated, so StartsWith checks cannot tell them apart.
        /// </summary>
        public const string BranchSpaceTransferSpaceOutward = "Branch Transfer Outward";
        public const string DeemedSpaceExportsSpaceExempt = "Deemed Exports Exempt";
        public const string DeemedSpaceExportsSpaceNilSpaceRated = "Deemed Exports Nil Rated";
        public const string DeemedSpaceExportsSpaceTaxable = "Deemed Exports Taxable";
        public const string ExportsSpaceExempt = "Exports Exempt";
        public const string ExportsSpaceLUTSlashBond = "Exports LUT/Bond";
        public const string ExportsSpaceTaxable = "Exports Taxable";
        public const string InterstateSpaceSalesSpaceExempt = "Interstate Sales Exempt";
        public const string InterstateSpaceSalesSpaceNilSpaceRated = "Interstate Sales Nil Rated";
        public const string InterstateSpaceSalesSpaceTaxable = "Interstate Sales Taxable";
        /// <summary>
        /// The slash in Embassy/UN is part of the label.
        /// </summary>
        public const string InterstateSpaceSalesSpacetoSpaceEmbassySlashUNSpaceBodySpaceExempt = "Interstate Sales to Embassy/UN Body Exempt";
        public const string InterstateSpaceSalesSpacetoSpaceEmbassySlashUNSpaceNilSpaceRated = "Interstate Sales to Embassy/UN Nil Rated";
        public const string InterstateSpaceSalesSpacetoSpaceEmbassySlashUNSpaceTaxable = "Interstate Sales to Embassy/UN Taxable";
        public const string IntrastateSpaceDeemedSpaceExportsSpaceExempt = "Intrastate Deemed Exports Exempt";
        public const string IntrastateSpaceDeemedSpaceExportsSpaceNilSpaceRated = "Intrastate Deemed Exports Nil Rated";
        public const string IntrastateSpaceDeemedSpaceExportsSpaceTaxable = "Intrastate Deemed Exports Taxable";
        public const string SalesSpaceExempt = "Sales Exempt";
        public const string SalesSpaceNilSpaceRated = "Sales Nil Rated";
        public const string SalesSpaceTaxable = "Sales Taxable";
        /// <summary>
        /// These consumer and SEZ labels use a spaced dash before their ending, unlike the plain
        /// labels above.
        /// </summary>
        public const string SalesSpacetoSpaceConsumerSpaceDashSpaceExempt = "Sales to Consumer - Exempt";
        public const string SalesSpacetoSpaceConsumerSpaceDashSpaceNilSpaceRated = "Sales to Consumer - Nil Rated";
        public const string SalesSpacetoSpaceConsumerSpaceDashSpaceTaxable = "Sales to Consumer - Taxable";
        public const string SalesSpacetoSpaceSEZSpaceDashSpaceExempt = "Sales to SEZ - Exempt";
        public const string SalesSpacetoSpaceSEZSpaceDashSpaceLUTSlashBond = "Sales to SEZ - LUT/Bond";
        public const string SalesSpacetoSpaceSEZSpaceDashSpaceNilSpaceRated = "Sales to SEZ - Nil Rated";
        public const string SalesSpacetoSpaceSEZSpaceDashSpaceTaxable = "Sales to SEZ - Taxable";

        /// <summary>
        /// Messages and labels for bank-statement import.
        /// </summary>
        public const string QBToTallyBankStatmentImportErrorMessage = "Kindly select valid bank statement file.";
        public const string QBNoBankTransactionsAvailable = "No Bank Transactions are available.";
        public const string RefSpaceNo = "Ref No.";
        public const string InValidQuickBooksConfiguration = "Kindly provide valid Quick Books configuration.";
        public const string InValidZohoConfiguration = "Kindly provide valid Zoho configuration.";
        /// <summary>
        /// Compact marker text with a dash before the status number.
        /// </summary>
        public const string UnauthorizedDash401 = "Unauthorized-401";
        public const string InvalidQuickBooksToken = "Kindly provide valid Realm Id and Access Token. It is invalid.";
        /// <summary>
        /// Expense and income labels; the numbered expense labels end in a digit as text.
        /// </summary>
        public const string MiscSpaceExpense = "Misc Expense";
        public const string Income = nameof(Income);
        public const string MiscSpaceExpSpaceOne = "Misc Exp 1";
        public const string MiscSpaceExpSpaceTwo = "Misc Exp 2";
        /// <summary>
        /// Labels with the party type in brackets.
        /// </summary>
        public const string AccountsSpacePayableCreditors = "Accounts Payable (Creditors)";
        public const string AccountsSpaceReceivableDebtors = "Accounts Receivable (Debtors)";

        /// <summary>
        /// Message for a date range whose end is not after its start.
        /// </summary>
        public const string EndDateShouldBeAfterStartDateErrorMessage = "End Date should be greater than Start Date.";
        /// <summary>
        /// nameof value; ControlSpaceCheck earlier holds the spaced form.
        /// </summary>
        public const string ControlCheck = nameof(ControlCheck);

        #region Analytics Event CapsOn

        /// <summary>
        /// Event names from nameof, so each value equals its field identifier; renaming a field
        /// changes the value every caller receives.
        /// </summary>
        public const string QB_TO_TALLY = nameof(QB_TO_TALLY);
        public const string QB_BANK_TO_TALLY = nameof(QB_BANK_TO_TALLY);
        public const string QB_CONFIGURATION = nameof(QB_CONFIGURATION);
        public const string QB_DOWNLOAD_ATTACHMENTS = nameof(QB_DOWNLOAD_ATTACHMENTS);
        public const string QB_JOURNAL_TO_TALLY = nameof(QB_JOURNAL_TO_TALLY);
        public const string QB_LEDGERS_MIGRATION_TO_TALLY = nameof(QB_LEDGERS_MIGRATION_TO_TALLY);
        public const string QB_PURCHASE_TO_TALLY = nameof(QB_PURCHASE_TO_TALLY);
        public const string QB_PURCHASE_WITH_INVENTORY_TO_TALLY = nameof(QB_PURCHASE_WITH_INVENTORY_TO_TALLY);
        public const string QB_SALES_TO_TALLY = nameof(QB_SALES_TO_TALLY);
        public const string QB_SALES_WITH_INVENTORY_TO_TALLY = nameof(QB_SALES_WITH_INVENTORY_TO_TALLY);
        public const string ZOHO_TO_TALLY = nameof(ZOHO_TO_TALLY);
        public const string EXCEL_TO_TALLY = nameof(EXCEL_TO_TALLY);
        public const string PDF_TO_TALLY = nameof(PDF_TO_TALLY);
        public const string QB_TO_ZOHO = nameof(QB_TO_ZOHO);
        public const string AMAZON_TO_TALLY = nameof(AMAZON_TO_TALLY);
        public const string SHOPIFY_TO_TALLY = nameof(SHOPIFY_TO_TALLY);
        public const string MEESHO_TO_TALLY = nameof(MEESHO_TO_TALLY);
        public const string AMAZON_VENDOR_TO_TALLY = nameof(AMAZON_VENDOR_TO_TALLY);
        public const string GSTR_TO_TALLY = nameof(GSTR_TO_TALLY);
        public const string GSTR1_EINVOICE_TO_TALLY = nameof(GSTR1_EINVOICE_TO_TALLY);
        public const string GSTR1_JSON_TO_TALLY = nameof(GSTR1_JSON_TO_TALLY);
        public const string GSTR2A_TO_TALLY = nameof(GSTR2A_TO_TALLY);
        public const string GSTR2B_TO_TALLY = nameof(GSTR2B_TO_TALLY);
        public const string NAVISION_PURCHASE_TO_TALLY = nameof(NAVISION_PURCHASE_TO_TALLY);
        public const string NAVISION_SALES_TO_TALLY = nameof(NAVISION_SALES_TO_TALLY);
        public const string NAVISION_TO_TALLY = nameof(NAVISION_TO_TALLY);
        public const string TALLY_BI_REPORTS = nameof(TALLY_BI_REPORTS);
        public const string TALLY_PURCHASE_BI_REPORTS = nameof(TALLY_PURCHASE_BI_REPORTS);
        public const string TALLY_SALES_BI_REPORTS = nameof(TALLY_SALES_BI_REPORTS);
        public const string FLIPKART_TO_TALLY = nameof(FLIPKART_TO_TALLY);
        public const string PURCHASE_TEMPLATE_TO_TALLY = nameof(PURCHASE_TEMPLATE_TO_TALLY);
        public const string SALES_TEMPLATE_TO_TALLY = nameof(SALES_TEMPLATE_TO_TALLY);
        public const string CREDIT_NOTES_TEMPLATE_TO_TALLY = nameof(CREDIT_NOTES_TEMPLATE_TO_TALLY);
        public const string DEBIT_NOTES_TEMPLATE_TO_TALLY = nameof(DEBIT_NOTES_TEMPLATE_TO_TALLY);
        public const string PURCHASE_WITH_INVENTORY_TEMPLATE_TO_TALLY = nameof(PURCHASE_WITH_INVENTORY_TEMPLATE_TO_TALLY);
        public const string SALES_WITH_INVENTORY_TEMPLATE_TO_TALLY = nameof(SALES_WITH_INVENTORY_TEMPLATE_TO_TALLY);
        public const string JOURNAL_BY_COLUMN_TEMPLATE_TO_TALLY = nameof(JOURNAL_BY_COLUMN_TEMPLATE_TO_TALLY);
        public const string MARG_TO_TALLY = nameof(MARG_TO_TALLY);
        public const string JIO_TO_TALLY = nameof(JIO_TO_TALLY);
        /// <summary>
        /// Message for users without access.
        /// </summary>
        public const string UserFriendlyAccessMessage = "You do not have an access. Kindly contact support to get an access.";
        #endregion

        /// <summary>
        /// Lowercase snake-case account-type keys; each matches only text in this form.
        /// </summary>
        public const string LongUnderScoreTermUnderScoreLiabilityLower = "long_term_liability";
        /// <summary>
        /// Standard HTTP header name; HTTP compares header names case-insensitively.
        /// </summary>
        public const string ContentDashType = "Content-Type";
        /// <summary>
        /// nameof currency code.
        /// </summary>
        public const string INR = nameof(INR);
        /// <summary>
        /// Success texts matched against server responses depend on the exact wording returned.
        /// </summary>
        public const string ZohoChartOfAccountCreatedSuccessMessage = "The account has been created.";
        public const string ZohoOpeningBalanceUpdateSuccessMessage = "The opening balances are saved!";
        public const string Zoho = nameof(Zoho);
        public const string IncomeLower = "income";
        public const string OtherUnderScoreIncomeLower = "other_income";
        /// <summary>
        /// Singular and plural forms on this line and the next are two distinct keys.
        /// </summary>
        public const string OtherUnderScoreExpenseLower = "other_expense";
        public const string OtherUnderScoreExpensesLower = "other_expenses";
        public const string OtherUnderScoreCurrentUnderScoreLiabilityLower = "other_current_liability";
        public const string GstUnderScorePayableLower = "gst_payable";
        /// <summary>
        /// Spaced label; the lowercase snake-case key on the line above is its API-style form.
        /// </summary>
        public const string GSTSpacePayable = "GST Payable";
        public const string OtherUnderScoreCurrentUnderScoreAssetLower = "other_current_asset";
        public const string InputUnderScoreTaxUnderScoreCreditsLower = "input_tax_credits";
        public const string CostUnderScoreOfUnderScoreGoodsUnderScoreSoldLower = "cost_of_goods_sold";
        /// <summary>
        /// Plural and singular forms on this line and the next are distinct keys.
        /// </summary>
        public const string ExpensesLower = "expenses";
        public const string ExpenseLower = "expense";
        public const string OtherSpaceCharges = "Other Charges";
        /// <summary>
        /// Uses an ampersand, unlike the and-form earlier in the class.
        /// </summary>
        public const string DutiesSpaceAndSpaceTaxes = "Duties & Taxes";
        /// <summary>
        /// Tax-name labels; Integarted on the third line is spelled as it stands and only matches
        /// that spelling.
        /// </summary>
        public const string StateSpaceTax = "State Tax";
        public const string CentralSpaceTax = "Central Tax";
        public const string IntegartedSpaceTax = "Integarted Tax";
        /// <summary>
        /// Spaced label and nameof key on the next line.
        /// </summary>
        public const string GstSpaceType = "GST Type";
        public const string GstType = nameof(GstType);
        /// <summary>
        /// Success text matched against a server response.
        /// </summary>
        public const string ZohoContactsSuccessfullyAdded = "The contact has been added.";
        /// <summary>
        /// Registration descriptions with a spaced dash between business kind and type.
        /// </summary>
        public const string RegisteredSpaceBusinessSpaceDashSpaceRegular = "Registered Business - Regular";
        public const string RegisteredSpaceBusinessSpaceDashSpaceComposition = "Registered Business - Composition";
        public const string UnregisteredSpaceBusiness = "Unregistered Businesss";
        public const string Overseas = nameof(Overseas);
        public const string SpecialSpaceEconimicSpaceZone = "Special Econimic Zone";
        public const string DeemedSpaceExport = "Deemed Export";
        public const string TaxSpaceDeductor = "Tax Deductor";
        public const string SEZSpaceDeveloper = "SEZ Developer";
        public const string ZohoAccountsSuccessfullyCreated = "The account has been created.";
        public const string ZohoItemSuccessfullyCreated = "The item has been added.";
        /// <summary>
        /// Messages for names missing on the other system; several share their text with each
        /// other.
        /// </summary>
        public const string ZohoMissingInventoryNameError = "Inventory does not exists in Zoho.";
        public const string ZohoInvalidChildVoucherError = "Voucher Type does not exists in Zoho.";
        public const string InvalidZohoLedgerNameError = "Ledger does not exists in Zoho.";
        public const string InvalidZohoInventoryNameError = "Inventory does not exists in Zoho.";
        public const string InvalidZohoInventoryUnitError = "Inventory unit does not exists in Zoho.";
        public const string InvalidZohoSalesChildVoucherTypeError = "Voucher Type does not exists in Zoho.";
        public const string ZohoInvoiceSuccessfullyCreated = "The invoice has been created.";
        /// <summary>
        /// Group labels with spaces.
        /// </summary>
        public const string CurrentSpaceLiabilities = "Current Liabilities";
        public const string CurrentSpaceAssets = "Current Assets";
        /// <summary>
        /// Lowercase key; the spaced label Bank Accounts and the nameof value BankAccount are
        /// separate strings.
        /// </summary>
        public const string BankLower = "bank";
        public const string BankSpaceAccounts = "Bank Accounts";
        public const string BankAccount = nameof(BankAccount);
        /// <summary>
        /// Lowercase snake-case key for fixed assets.
        /// </summary>
        public const string FixedUnderScoreAssetLower = "fixed_asset";
        public const string FixedSpaceAssets = "Fixed Assets";
        public const string EquityLower = "equity";
        public const string EmployeeSpaceAdvance = "Employee Advance";
        /// <summary>
        /// Same text as LoansSpaceAndSpaceAdvances earlier.
        /// </summary>
        public const string LoansSpaceAndSpaceAdvancesAsset = "Loans & Advances (Asset)";
        public const string InputSpaceTaxSpaceCredits = "Input Tax Credits";
        public const string CashDashInDashHand = "Cash-in-Hand";
        public const string OtherUnderScoreLiabilityLower = "other_liability";
        /// <summary>
        /// nameof account-type keys; each equals its identifier.
        /// </summary>
        public const string OtherCurrentLiability = nameof(OtherCurrentLiability);
        public const string Expense = nameof(Expense);
        public const string Bank = nameof(Bank);
        public const string BankWithForeignCurrency = nameof(BankWithForeignCurrency);
        public const string OtherExpense = nameof(OtherExpense);
        public const string CostofGoodsSold = nameof(CostofGoodsSold);
        public const string OtherCurrentAsset = nameof(OtherCurrentAsset);
        public const string FixedAsset = nameof(FixedAsset);
        public const string Equity = nameof(Equity);
        public const string AccountsPayable = nameof(AccountsPayable);
        public const string AccountsReceivable = nameof(AccountsReceivable);
        /// <summary>
        /// Messages for duplicate tax-rate rows.
        /// </summary>
        public const string DuplicateTaxRateErrorMessage = "Tax Rate is duplicate. Kindly correct it.";
        public const string DuplicateStateNameTaxRateErrorMessage = "State Name and Tax Rate combination is duplicate. Kindly correct it.";
        /// <summary>
        /// Rate headers with a space; the SGST header on the fifth line spells out the alternative
        /// tax in brackets.
        /// </summary>
        public const string CgstSpaceRate = "Cgst Rate";
        public const string SgstSpaceRate = "Sgst Rate";
        public const string UtgstSpaceRate = "Utgst Rate";
        public const string IgstSpaceRate = "Igst Rate";
        /// <summary>
        /// Same text as SGSTSpaceRateSpaceUTGSTSpaceRate further down.
        /// </summary>
        public const string SGSTSpaceRateOrUTGSTRate = "SGST Rate (or UTGST as applicable)";
        /// <summary>
        /// Value headers; the order SGST, CGST, IGST differs from the rate headers above.
        /// </summary>
        public const string SgstSpaceValue = "Sgst Value";
        public const string CgstSpaceValue = "Cgst Value";
        public const string IgstSpaceValue = "Igst Value";
        /// <summary>
        /// Ship-from header; pairs with the ship-to header earlier.
        /// </summary>
        public const string ShipSpaceFromSpaceState = "Ship From State";
        /// <summary>
        /// Underscore order headers; the lowercase order_date earlier is a separate string.
        /// </summary>
        public const string OrderUnderScoreDate = "Order_Date";
        public const string OrderUnderScoreNumber = "Order_Number";
        public const string OrderUnderScoreId = "Order_Id";
        /// <summary>
        /// Spaced order headers; the ID spelled in capitals further down is a separate value.
        /// </summary>
        public const string OrderSpaceId = "Order Id";
        public const string OrderSpaceDate = "Order Date";
        /// <summary>
        /// Spells the date layout in capitals like the other date messages; it is not built from
        /// the pattern.
        /// </summary>
        public const string InvalidOrderDateError = "Order Date is not at per DD-MMM-YY format.";
        public const string InvalidOrderNumberError = "Kindly provide valid Order Number.";
        public const string OrderUnderScoreDateColumnDoesNotExistsError = "Order_Date column does not exists.";
        public const string OrderUnderScoreNumberColumnDoesNotExistsError = "Order_Number column does not exists";
        /// <summary>
        /// Base address without a trailing slash, so a relative path appended to it needs its own
        /// leading slash; the next line is the other environment's base in the same form.
        /// </summary>
        public const string QuickBooksSandBoxUrl = "https://sandbox-quickbooks.api.intuit.com";
        public const string QuickBooksProductionUrl = "https://quickbooks.api.intuit.com";
        /// <summary>
        /// Digits held as text.
        /// </summary>
        public const string SixtyFive = "65";
        /// <summary>
        /// Lowercase environment word; comparisons in other casing need an ignore-case check.
        /// </summary>
        public const string ProductionLower = "production";
        public const string Miscellaneous = nameof(Miscellaneous);
        public const string DownloadDocumentsSuccessMessage = "Documents are downloaded successfully.";
        /// <summary>
        /// A single underscore; string.Join(UnderScore, "A", "B") gives A_B.
        /// </summary>
        public const string UnderScore = "_";
        /// <summary>
        /// Authentication failure message shown to the user.
        /// </summary>
        public const string QuickBooksOnlineFailedToAuthenticateMessage = "Quickbooks Online failed to authenticate.";
        /// <summary>
        /// Dealer-form messages; each names the field it checks.
        /// </summary>
        public const string DealerSuccessfullySaved = "Dealer information is successfully saved.";
        public const string InValidDealerFirstNameErrorMessage = "Kindly provide valid First Name";
        public const string InValidDealerLastNameErrorMessage = "Kindly provide valid Last Name";
        public const string InValidDealerCompanyNameErrorMessage = "Kindly provide valid Company Name";
        public const string InValidDealerEmailAddressErrorMessage = "Kindly provide valid Email Address";
        public const string InValidDealerPhoneNumberErrorMessage  = "Kindly provide valid Phone Number";
        /// <summary>
        /// Success messages matching the alias-name action labels earlier.
        /// </summary>
        public const string SetCustomerNameFromAliasNameSuccessMessage = "Customer Name is successfully set from Alias Name.";
        public const string SetSupplierNameFromAliasNameSuccessMessage = "Supplier Name is successfully set from Alias Name.";

        public const string SetInventoryNameFromAliasNameSuccessMessage = "Inventory Name is successfully set from Alias Name.";

        /// <summary>
        /// Validation-list labels.
        /// </summary>
        public const string NoMoreValidationErrorExists = "There are no more validation errors.";
        public const string ShowSpaceValidationSpaceErrors = "Show Validation Errors";
        /// <summary>
        /// The percent sign and age are part of each header name; the _Amount headers extend them.
        /// </summary>
        public const string SGSTUnderScorePercentage = "SGST_%age";
        public const string SGSTUnderScorePercentageUnderScoreAmount = "SGST_%age_Amount";
        public const string CGSTUnderScorePercentage = "CGST_%age";
        public const string CGSTUnderScorePercentageUnderScoreAmount = "CGST_%age_Amount";
        public const string IGSTUnderScorePercentage = "IGST_%age";
        public const string IGSTUnderScorePercentageUnderScoreAmount = "IGST_%age_Amount";
        /// <summary>
        /// Has no leading space, unlike the small-invoice value on the next line.
        /// </summary>
        public const string B2CLargeInvoice = "B2C (Large) Invoice";
        /// <summary>
        /// The leading space is part of the value, so equality needs it too; trimming the input
        /// before comparison strips it from one side only and breaks the match.
        /// </summary>
        public const string B2CSmallInvoice = " B2C (Small) Invoice"; //No Missing Space
        /// <summary>
        /// nameof values; GSTIN equals its identifier.
        /// </summary>
        public const string GSTIN = nameof(GSTIN);
        /// <summary>
        /// Serial-number header with a dot; other serial headers further down differ in
        /// punctuation.
        /// </summary>
        public const string SDotNo = "S.No";
        public const string Desc = nameof(Desc);
        public const string InvoiceSpaceNoDot = "Invoice No.";
        public const string InvoiceSpaceType = "Invoice Type";
        /// <summary>
        /// Lowercase r on this line and capital R on the next make two distinct values.
        /// </summary>
        public const string NilSpacerated = "Nil rated";
        public const string NilSpaceRated = "Nil Rated";
        /// <summary>
        /// Invoice-type labels.
        /// </summary>
        public const string ExportSpaceInvoices = "Export Invoices";
        public const string ITCSpaceReversal = "ITC Reversal";
        public const string ImportSpaceofSpaceGoodsSpaceInvoices = "Import of Goods Invoices";
        public const string ImportSpaceofSpaceServicesSpaceInvoices = "Import of Services Invoices";
        /// <summary>
        /// nameof keys for the local-or-central choice.
        /// </summary>
        public const string LocalOrCentral = nameof(LocalOrCentral);
        public const string Local = nameof(Local);

        /// <summary>
        /// Setting keys in underscore form; each row-count key names the import kind first.
        /// </summary>
        public const string OdbcUnderScorePort = "Odbc_Port";
        public const string BankUnderScoreMaxUnderScoreRowUnderScoreCount = "Bank_Max_Row_Count";
        public const string SalesUnderScoreMaxUnderScoreRowUnderScoreCount = "Sales_Max_Row_Count";
        public const string SalesWithInventoryUnderScoreMaxUnderScoreRowUnderScoreCount = "SalesWithInventory_Max_Row_Count";
        public const string PurchaseUnderScoreMaxUnderScoreRowUnderScoreCount = "Purchase_Max_Row_Count";
        public const string PurchaseWithInventoryUnderScoreMaxUnderScoreRowUnderScoreCount = "PurchaseWithInventory_Max_Row_Count";
        /// <summary>
        /// Success message for settings.
        /// </summary>
        public const string PririRaAppSettingsSavedSuccessfully = "AppSettings are saved successfully.";
        /// <summary>
        /// The four-letter text null, not a null reference: string.Equals(null, NullLowerCase) is
        /// false, and it matches only text that literally reads null.
        /// </summary>
        public const string NullLowerCase = "null";
        /// <summary>
        /// Spaced header and nameof key for the same words.
        /// </summary>
        public const string TxnSpaceDate = "Txn Date";
        public const string TxnDate = nameof(TxnDate);
        /// <summary>
        /// Spaces in this pattern are literals, while MMM takes the culture's abbreviated month
        /// name.
        /// </summary>
        public const string SbiDateFormat = "dd MMM yyyy";
        /// <summary>
        /// nameof value and its uppercase twin on the next line.
        /// </summary>
        public const string Description = nameof(Description);
        public const string DescriptionCapsOn = "DESCRIPTION";
        /// <summary>
        /// Three near-identical headers that differ only in the spaces around No. and Cheque; each
        /// matches only its own spacing.
        /// </summary>
        public const string SbiRefCheckNumber = "Ref No./Cheque No.";
        public const string SbiPdfRefCheckNumber = "Ref No./ChequeNo.";
        public const string SbiCurrentAccountPdfRefCheckNumber = "RefNo./ChequeNo.";
        /// <summary>
        /// Another cheque-reference header with different wording.
        /// </summary>
        public const string ChequeSpaceNoSlashReferenceSpaceNo = "Cheque No/Reference No";
        /// <summary>
        /// This line and the next differ only in the case of Id.
        /// </summary>
        public const string InstrDotSpaceId = "Instr. Id";
        public const string InstrDotSpaceID = "Instr. ID";

        #region Bank Name

        /// <summary>
        /// Display names of banks, with a bracketed account type where one bank has several
        /// statement layouts; the bracket text is part of the value, so a name without it is a
        /// separate entry.
        /// </summary>
        public const string HdfcSpaceBank = "HDFC Bank";
        public const string CitySpaceUnionSpaceBank = "City Union Bank";
        public const string StateSpaceBankSpaceOfSpaceIndia = "State Bank Of India";
        public const string StateSpaceBankSpaceOfSpaceIndiaSavings = "State Bank Of India (Savings)";
        public const string StateSpaceBankSpaceOfSpaceIndiaCurrentAccount = "State Bank Of India (Current)";
        public const string UnionSpaceBankSpaceOfSpaceIndia = "Union Bank Of India";
        public const string BankSpaceOfSpaceBarodaCurrent = "Bank Of Baroda (Current)";
        public const string BankSpaceOfSpaceIndiaCurrent = "Bank Of India (Current)";
        public const string RblSpaceBankSavings = "RBL Bank (Savings)";
        public const string CanaraBankCurrent = "Canara Bank (Current)";
        public const string CanaraBankSavings = "Canara Bank (Savings)";
        public const string FederalBankCurrent = "Federal Bank (Current)";
        public const string HdfcSpaceBankSavings = "HDFC Bank (Savings)";
        public const string UnionSpaceBankSpaceOfSpaceIndiaSavings = "Union Bank Of India (Savings)";
        public const string UnionSpaceBankSpaceOfSpaceIndiaCurrent = "Union Bank Of India (Current)";
        public const string IdfcSpaceFirstSpaceBankCurrent = "IDFC First Bank (Current)";
        public const string UCOBankCurrent = "UCO Bank (Current)";
        public const string AxisSpaceBankSavings = "Axis Bank (Savings)";
        public const string AxisSpaceBankCurrent = "Axis Bank (Current)";
        public const string YesSpaceBlankSavings = "Yes Bank (Savings)";
        /// <summary>
        /// Reference header with dots and a slash, matched exactly.
        /// </summary>
        public const string HdfcRefCheckNumber = "Chq./Ref.No.";
        /// <summary>
        /// Abbreviated amount headers ending in a dot.
        /// </summary>
        public const string WithdrawalAmtShort = "Withdrawal Amt.";
        public const string DepositAmtShort = "Deposit Amt.";
        public const string BankSpaceOfSpaceIndia = "Bank Of India";
        /// <summary>
        /// Short cheque-number headers; they differ in dots and spaces.
        /// </summary>
        public const string NumberShort = "No.";
        public const string ChequeNumberShort = "ChequeNo.";
        public const string ChequeSpaceNumberShort = "Cheque No.";
        public const string ChequeSpaceNo = "Cheque No";
        public const string ChequeDotSpaceNoDotSlashRefDotNoDot = "Cheque. No./Ref. No.";
        public const string ChequeNo = nameof(ChequeNo);
        public const string ChequeNumber = nameof(ChequeNumber);
        /// <summary>
        /// Two spaces after the slash are part of the value.
        /// </summary>
        public const string ChequenoSlashSpaceRefNo = "Chequeno/  RefNo";
        /// <summary>
        /// Uppercase with a space; the mixed-case forms above do not match it ordinally.
        /// </summary>
        public const string ChequeSpaceNoCapsOn = "CHEQUE NO";
        public const string ChequeSpaceNumber = "Cheque Number";
        /// <summary>
        /// Spaced header and nameof key on the next line.
        /// </summary>
        public const string TransactionSpaceRemarks = "Transaction Remarks";
        public const string TransactionRemarks = nameof(TransactionRemarks);
        /// <summary>
        /// This line and the next hold the same two abbreviations in opposite order, so each
        /// matches only one ordering.
        /// </summary>
        public const string CrDr = "Cr/Dr";
        public const string DrCr  = "Dr/Cr";
        /// <summary>
        /// nameof values CR and DR, and dotted forms on the next two lines.
        /// </summary>
        public const string CR = nameof(CR);
        public const string DR = nameof(DR);
        public const string CRDot = "CR.";
        public const string DRDot = "DR.";
        /// <summary>
        /// No space before the bracket here; the next line has one.
        /// </summary>
        public const string AmountINR = "Amount(INR)";
        public const string AmountSpaceINR = "Amount (INR)";
        /// <summary>
        /// nameof sheet names for the two bank layouts.
        /// </summary>
        public const string BankOrCashSheet = nameof(BankOrCashSheet);
        public const string BankOrCashWithCurrencySheet = nameof(BankOrCashWithCurrencySheet);
        /// <summary>
        /// Bank display names with a bracketed account type.
        /// </summary>
        public const string ICICISpaceBankCC = "ICICI Bank (CC)";

        public const string ICICISpaceBankCAA = "ICICI Bank (CAA)";
        public const string ICICISpaceBankSpaceSavings = "ICICI Bank (Savings)";
        public const string ICICISpaceBankSpaceWealthManagementSavings = "ICICI Bank Wealth Management (Savings)";
        public const string ICICISpaceBankSpaceCurrent = "ICICI Bank (Current)";
        /// <summary>
        /// Transaction headers in several spellings; Tran. Id with a dot differs from Tran Id
        /// earlier.
        /// </summary>
        public const string TransactionSpaceID = "Transaction ID";
        public const string TranDotSpaceId = "Tran. Id";
        public const string TxnSpacePostedSpaceDate = "Txn Posted Date";
        public const string TransactionSpaceDate = "Transaction Date";
        public const string TransactionDate = nameof(TransactionDate);
        public const string TranSpaceDate = "Tran Date";
        /// <summary>
        /// Uppercase single word with no space.
        /// </summary>
        public const string TransDateCapsOn = "TRANSDATE";
        /// <summary>
        /// Lowercase space inside the member name, while the value reads Transaction Amount(INR).
        /// </summary>
        public const string TransactionspaceAmountINR = "Transaction Amount(INR)";
        #endregion

        #region Template
        /// <summary>
        /// Template file messages; this line and the next hold the same text as separate members.
        /// </summary>
        public const string MissingBankTemplateFileErrorMessage = "Kindly select a bank file.";
        public const string MissingBankWithForeignCurrencyTemplateFileErrorMessage = "Kindly select a bank file.";
        public const string MissingPurchaseTemplateFileErrorMessage = "Kindly select a purchase file.";
        public const string MissingSalesTemplateFileErrorMessage = "Kindly select a sales file.";
        public const string MissingSalesByColumnTemplateFileErrorMessage = "Kindly select a sales file.";
        public const string MissingPurchaseByColumnTemplateFileErrorMessage = "Kindly select a purchase file.";
        public const string MissingCreditNotesByColumnTemplateFileErrorMessage = "Kindly select a Credit Notes file.";
        public const string MissingDebitNotesByColumnTemplateFileErrorMessage = "Kindly select a Debit Notes file.";
        public const string MissingPurchaseWithInventoryByColumnTemplateFileErrorMessage = "Kindly select a purchase file.";
        public const string MissingPurchaseWithInventoryWithBatchByColumnTemplateFileErrorMessage = "Kindly select a purchase file.";
        public const string MissingSalesWithInventoryWithBatchByColumnTemplateFileErrorMessage = "Kindly select a sales file.";
        public const string MissingSalesWithInventoryByColumnTemplateFileErrorMessage = "Kindly select a sales file.";
        /// <summary>
        /// The with-batch message on the next line repeats this text.
        /// </summary>
        public const string MissingSalesWithInventoryTemplateFileErrorMessage = "Kindly select a sales with inventory file.";
        public const string MissingSalesWithInventoryWithBatchTemplateFileErrorMessage = "Kindly select a sales with inventory file.";
        public const string MissingPurchaseWithInventoryTemplateFileErrorMessage = "Kindly select a purchase with inventory file.";
        public const string MissingJournalTemplateFileErrorMessage = "Kindly select a journal file.";
        /// <summary>
        /// Name message for saving a template; the name-rule messages further down cover the other
        /// cases.
        /// </summary>
        public const string InvalidTemplateNameErrorMessage = "Kindly provide valid template name and save it.";
        /// <summary>
        /// Or-load messages ask the user to both select and load a file.
        /// </summary>
        public const string MissingPurchaseTemplateFileOrLoadErrorMessage = "Kindly select a purchase file and load it.";
        public const string MissingBankTemplateFileOrLoadErrorMessage = "Kindly select a bank file and load it.";
        public const string MissingBankWithForeignCurrencyTemplateFileOrLoadErrorMessage = "Kindly select a bank file and load it.";
        public const string MissingSalesTemplateFileOrLoadErrorMessage = "Kindly select a sales file and load it.";
        public const string MissingSalesByColumnTemplateFileOrLoadErrorMessage = "Kindly select a sales file and load it.";
        public const string MissingPurchaseByColumnTemplateFileOrLoadErrorMessage = "Kindly select a purchase file and load it.";
        public const string MissingCreditNotesByColumnTemplateFileOrLoadErrorMessage = "Kindly select a credit notes file and load it.";
        public const string MissingDebitNotesByColumnTemplateFileOrLoadErrorMessage = "Kindly select a debit notes file and load it.";
        public const string MissingPurchaseWithInventoryByColumnTemplateFileOrLoadErrorMessage = "Kindly select a purchase file and load it.";
        public const string MissingSalesWithInventoryTemplateFileOrLoadErrorMessage = "Kindly select a sales with inventory file and load it.";
        public const string MissingPurchaseWithInventoryTemplateFileOrLoadErrorMessage = "Kindly select a purchase with inventory file and load it.";
        public const string MissingPurchaseWithInventoryWithBatchTemplateFileOrLoadErrorMessage = "Kindly select a purchase with inventory file and load it.";
        public const string MissingSalesWithInventoryWithBatchTemplateFileOrLoadErrorMessage 
            = "Kindly select a sales with inventory file and load it.";
        /// <summary>
        /// Quotes the journal template kind in the message.
        /// </summary>
        public const string MissingJournalByColumnnTemplateFileOrLoadErrorMessage = "Kindly select a journal by column file and load it.";
        /// <summary>
        /// Template-name validation messages; the third rejects special characters.
        /// </summary>
        public const string InvalidTemplateName = "Kindly provide valid template name.";
        public const string TemplateNameAlreadyExists = "Template is already exists. Kindly select different template name.";
        public const string InvalidTemplateNameDueToSpecialChars = "Special characters are not allowed in template name.";
        /// <summary>
        /// Column-mapping messages; each names one mapped column.
        /// </summary>
        public const string InvalidCgstRateColumn = "Kindly provide valid CGST Rate Column.";
        public const string InvalidIgstRateColumn = "Kindly provide valid IGST Rate Column.";
        public const string InvalidSgstRateColumn = "Kindly provide valid SGST Rate Column.";
        public const string InvalidCgstValueColumn = "Kindly provide valid CGST Value Column.";
        public const string InvalidIgstValueColumn = "Kindly provide valid IGST Value Column.";
        public const string InvalidSgstValueColumn = "Kindly provide valid SGST Value Column.";
        public const string InvalidInvoiceNumberValue = "Kindly provide valid Invoice Number Column.";
        public const string InvalidLocalOrCentralValue = "Kindly provide valid Local Or Central Column.";
        public const string InvalidTaxableAmountValue = "Kindly provide valid Taxable Amount Column.";
        public const string InvalidInventoryAmountValue = "Kindly provide valid Inventory Amount Column.";
        /// <summary>
        /// Bank template column messages; local and foreign variants follow.
        /// </summary>
        public const string InvalidTransactionDateColumn = "Kindly provide valid Transaction Date Column.";
        public const string InvalidLedgerNameColumn = "Kindly provide valid Ledger Name Column.";
        public const string InvalidDepositAmountColumn = "Kindly provide valid Deposit Amount Column.";
        public const string InvalidWithdrawalAmountColumn = "Kindly provide valid Withdrawal Amount Column.";
        public const string InvalidLocalDepositAmountColumn = "Kindly provide valid Local Deposit Amount Column.";
        public const string InvalidLocalWithdrawalAmountColumn = "Kindly provide valid Local Withdrawal Amount Column.";
        public const string InvalidForeignDepositAmountColumn = "Kindly provide valid Foreign Deposit Amount Column.";
        public const string InvalidForeignWithdrawalAmountColumn = "Kindly provide valid Foreign Withdrawal Amount Column.";
        public const string InvalidInstrumentNumberColumn = "Kindly provide valid Instrument Number Column.";
        public const string InvalidInstrumentDateColumn = "Kindly provide valid Instrument Date Column.";
        public const string InvalidInstrumentBankNameColumn = "Kindly provide valid Instrument Bank Name Column.";
        public const string InvalidNarrationColumn = "Kindly provide valid Narration Column.";

        /// <summary>
        /// Underscore rate headers; the value headers follow.
        /// </summary>
        public const string SGSTUnderScoreRate = "SGST_Rate";
        public const string IGSTUnderScoreRate = "IGST_Rate";
        public const string CGSTUnderScoreRate = "CGST_Rate";

        public const string SGSTUnderScoreValue = "SGST_Value";
        public const string CGSTUnderScoreValue = "CGST_Value";
        public const string IGSTUnderScoreValue = "IGST_Value";
        public const string CessUnderScoreValue = "Cess_Value";

        /// <summary>
        /// Save, create and delete messages per template kind. Each is a separate member even where
        /// texts coincide, so editing one kind's message does not alter another's.
        /// </summary>
        public const string BankTemplateSaveSuccessfully = "Bank Template saved Successfully.";
        public const string BankTemplateCreatedSuccessfully = "Bank Template created Successfully.";
        public const string BankTemplateDeletedSuccessfully = "Bank Template deleted Successfully.";
        /// <summary>
        /// Same three texts as the bank template messages above.
        /// </summary>
        public const string BankWithForeignCurrencyTemplateSaveSuccessfully = "Bank Template saved Successfully.";
        public const string BankWithForeignCurrencyTemplateCreatedSuccessfully = "Bank Template created Successfully.";
        public const string BankWithForeignCurrencyTemplateDeletedSuccessfully = "Bank Template deleted Successfully.";

        public const string PurchaseTemplateSaveSuccessfully = "Purchase Template saved Successfully.";
        public const string PurchaseTemplateCreatedSuccessfully = "Purchase Template created Successfully.";
        public const string PurchaseTemplateDeletedSuccessfully = "Purchase Template deleted Successfully.";

        public const string SalesTemplateSaveSuccessfully = "Sales Template saved Successfully.";
        public const string SalesTemplateCreatedSuccessfully = "Sales Template created Successfully.";
        public const string SalesTemplateDeletedSuccessfully = "Sales Template deleted Successfully.";

        public const string SalesByColumnTemplateSaveSuccessfully = "Sales Template saved Successfully.";
        public const string SalesByColumnTemplateCreatedSuccessfully = "Sales Template created Successfully.";
        public const string SalesByColumnTemplateDeletedSuccessfully = "Sales Template deleted Successfully.";

        public const string PurchaseByColumnTemplateSaveSuccessfully = "Purchase Template saved Successfully.";
        public const string PurchaseByColumnTemplateCreatedSuccessfully = "Purchase Template created Successfully.";
        public const string PurchaseByColumnTemplateDeletedSuccessfully = "Purchase Template deleted Successfully.";

        public const string CreditNotesByColumnTemplateSaveSuccessfully = "Credit Notes Template saved Successfully.";
        public const string CreditNotesByColumnTemplateCreatedSuccessfully = "Credit Notes Template created Successfully.";
        public const string CreditNotesByColumnTemplateDeletedSuccessfully = "Credit Notes Template deleted Successfully.";

        public const string DebitNotesByColumnTemplateSaveSuccessfully = "Debit Notes Template saved Successfully.";
        public const string DebitNotesByColumnTemplateCreatedSuccessfully = "Debit Notes Template created Successfully.";
        public const string DebitNotesByColumnTemplateDeletedSuccessfully = "Debit Notes Template deleted Successfully.";

        /// <summary>
        /// By-column inventory messages carry the full template kind in their text.
        /// </summary>
        public const string PurchaseWithInventoryByColumnTemplateSaveSuccessfully = "Purchase With Inventory By Column Template saved Successfully.";
        public const string PurchaseWithInventoryByColumnTemplateCreatedSuccessfully = "Purchase With Inventory By Column Template created Successfully.";
        public const string PurchaseWithInventoryByColumnTemplateDeletedSuccessfully = "Purchase With Inventory By Column Template deleted Successfully.";

        public const string PurchaseWithInventoryWithBatchByColumnTemplateSaveSuccessfully = "Purchase With Inventory With Batch By Column Template saved Successfully.";
        public const string PurchaseWithInventoryWithBatchByColumnTemplateCreatedSuccessfully = "Purchase With Inventory With Batch By Column Template created Successfully.";
        public const string PurchaseWithInventoryWithBatchByColumnTemplateDeletedSuccessfully = "Purchase With Inventory With Batch By Column Template deleted Successfully.";

        public const string SalesWithInventoryWithBatchByColumnTemplateSaveSuccessfully = "Sales With Inventory With Batch By Column Template saved Successfully.";
        public const string SalesWithInventoryWithBatchByColumnTemplateCreatedSuccessfully = "Sales With Inventory With Batch By Column Template created Successfully.";
        public const string SalesWithInventoryWithBatchByColumnTemplateDeletedSuccessfully = "Sales With Inventory With Batch By Column Template deleted Successfully.";

        public const string SalesWithInventoryByColumnTemplateSaveSuccessfully = "Sales With Inventory Template saved Successfully.";
        public const string SalesWithInventoryByColumnTemplateCreatedSuccessfully = "Sales With Inventory Template created Successfully.";
        public const string SalesWithInventoryByColumnTemplateDeletedSuccessfully = "Sales With Inventory Template deleted Successfully.";

        public const string SalesWithInventoryTemplateSaveSuccessfully = "Sales With Inventory Template saved Successfully.";
        public const string SalesWithInventoryTemplateCreatedSuccessfully = "Sales With Inventory Template created Successfully.";
        public const string SalesWithInventoryTemplateDeletedSuccessfully = "Sales With Inventory Template deleted Successfully.";


        /// <summary>
        /// Same texts as the plain sales-with-inventory messages above.
        /// </summary>
        public const string SalesWithInventoryWithBatchTemplateSaveSuccessfully = "Sales With Inventory Template saved Successfully.";
        public const string SalesWithInventoryWithBatchTemplateCreatedSuccessfully = "Sales With Inventory Template created Successfully.";
        public const string SalesWithInventoryWithBatchTemplateDeletedSuccessfully = "Sales With Inventory Template deleted Successfully.";


        /// <summary>
        /// Purchase-with-inventory save message; the with-batch version on the second line below
        /// holds the same text.
        /// </summary>
        public const string PurchaseWithInventoryTemplateSaveSuccessfully = "Purchase With Inventory Template saved Successfully.";

        public const string PurchaseWithInventoryWithBatchTemplateSaveSuccessfully = "Purchase With Inventory Template saved Successfully.";

        public const string PurchaseWithInventoryTemplateCreatedSuccessfully = "Purchase With Inventory Template created Successfully.";
        public const string PurchaseWithInventoryTemplateDeletedSuccessfully = "Purchase With Inventory Template deleted Successfully.";

        /// <summary>
        /// Journal messages; the texts are shown exactly as written.
        /// </summary>
        public const string JournalByColumnTemplateDeletedSuccessfully = "Journa Template deleted Successfully.";
        public const string JournalByColumnTemplateCreatedSuccessfully = "Journal Template created Successfully.";
        public const string JournaByColumnTemplateSaveSuccessfully = "Journal Template saved Successfully.";

        /// <summary>
        /// The by-row journal messages hold the same texts as the by-column ones above.
        /// </summary>
        public const string JournalByRowTemplateDeletedSuccessfully = "Journal Template deleted Successfully.";
        public const string JournalByRowTemplateCreatedSuccessfully = "Journal Template created Successfully.";
        public const string JournaByRowTemplateSaveSuccessfully = "Journal Template saved Successfully.";

        /// <summary>
        /// Serial-number headers in several forms.
        /// </summary>
        public const string SSpaceNoShort = "S No.";
        public const string SDotNDot = "S.N.";
        /// <summary>
        /// Statement headers matched exactly, spaces included.
        /// </summary>
        public const string ValueSpaceDate = "Value Date";
        public const string LegendsSpaceUsedSpaceinSpaceAccountSpaceStatement = "Legends Used in Account Statement";
        /// <summary>
        /// A space before the closing bracket is part of this header and the next.
        /// </summary>
        public const string WithdrawalSpaceAmountINRSpace = "Withdrawal Amount (INR )";
        public const string DepositSpaceAmountINRSpace = "Deposit Amount (INR )";
        /// <summary>
        /// No space before the closing bracket here, unlike the two headers above.
        /// </summary>
        public const string WithdrawalSpaceAmtINR = "Withdrawal Amt (INR)";
        public const string DepositSpaceAmtINR = "Deposit Amt (INR)";
        /// <summary>
        /// A single colon; string.Join(Colon, "A", "B") gives A:B.
        /// </summary>
        public const string Colon = ":";
        /// <summary>
        /// Uppercase with a space before the colon; both lines are matched letter for letter.
        /// </summary>
        public const string OpeningBalanceColon = "OPENING BALANCE :";
        public const string CarryForwardBalanceColon = "CARRY FORWARD BALANCE :";
        /// <summary>
        /// Holds two spaces, the same characters as TransactionSpaceSpaceDetails earlier.
        /// </summary>
        public const string TransactionSpaceDetails = "Transaction  Details";
        /// <summary>
        /// Two spaces after the dot; the next three headers are other spellings of the same
        /// abbreviation.
        /// </summary>
        public const string ChqDotSpaceSpaceNoDot = "Chq.  No.";
        public const string ChqSpaceNo = "Chq No";
        public const string ChqDotNoDot = "Chq.No.";
        public const string ChqDotSpaceno = "Chq. no";
        /// <summary>
        /// Serial-number header with two dots.
        /// </summary>
        public const string SrDotNoDot = "Sr.No.";
        /// <summary>
        /// Two spaces before the bracket and after In.
        /// </summary>
        public const string AmountSpaceSpaceInRsDot = "Amount  (In  Rs.)";
        public const string BalanceSpaceSpaceInRsDot = "Balance  (In  Rs.)";
        /// <summary>
        /// Bank display names with a bracketed account type.
        /// </summary>
        public const string PunjabNationalBankSavings = "Punjab National Bank (Savings)";
        public const string IdfcFirstBankSavings = "IDFC First Bank (Savings)";
        /// <summary>
        /// nameof header.
        /// </summary>
        public const string Particulars = nameof(Particulars);
        /// <summary>
        /// Uppercase headers; the mixed-case forms elsewhere only match with an ignore-case
        /// comparison.
        /// </summary>
        public const string TransactionSpaceDetailsCapsOn = "TRANSACTION DETAILS";
        public const string ChqDotNoDotCapsOn = "CHQ.NO.";
        public const string BankOfBarodaSavings = "Bank Of Baroda (Savings)";
        public const string KotakMahindraBankSavings = "Kotak Mahindra Bank (Savings)";
        public const string KotakMahindraBankCurrent = "Kotak Mahindra Bank (Current)";
        public const string IdbiCapsOnBankCurrent = "IDBI Bank (Current)";
        /// <summary>
        /// Uppercase CR in brackets, unlike Deposit(Cr) earlier.
        /// </summary>
        public const string DepositCR = "Deposit(CR)";
        public const string WithdrawalDR = "Withdrawal(DR)";
        /// <summary>
        /// Bank display names with bracketed account types.
        /// </summary>
        public const string IndianBankSavings = "Indian Bank (Savings)";
        public const string IndianBankCurrent = "Indian Bank (Current)";
        public const string IndusBankCurrent = "Indus Bank (Current)";
        public const string KotakBankCurrent = "Kotak Bank (Current)";
        public const string KotakBankCurrentPrepaid = "Kotak Bank (Current/Prepaid)";
        /// <summary>
        /// File-signature message without the XLSX hint of the earlier one.
        /// </summary>
        public const string InvalidFileSignatureErrorMessage = "Invalid file signature.";
        /// <summary>
        /// Underscore amount headers and their spaced forms on the following lines.
        /// </summary>
        public const string DepositUnderScoreAmount = "Deposit_Amount";
        public const string WithdrawalUnderScoreAmount = "Withdrawal_Amount";
        public const string WithdrawalSpaceAmount = "Withdrawal Amount";
        public const string DepositSpaceAmount = "Deposit Amount";
        /// <summary>
        /// Local and foreign amount headers for bank templates with currency.
        /// </summary>
        public const string LocalUnderScoreDepositUnderScoreAmount = "Local_Deposit_Amount";
        public const string LocalUnderScoreWithdrawalUnderScoreAmount = "Local_Withdrawal_Amount";
        public const string ForeignUnderScoreDepositUnderScoreAmount = "Foreign_Deposit_Amount";
        public const string ForeignUnderScoreWithdrawalUnderScoreAmount = "Foreign_Withdrawal_Amount";
        /// <summary>
        /// Underscore transaction-date header.
        /// </summary>
        public const string TransactionUnderScoreDate = "Transaction_Date";
        /// <summary>
        /// Serial headers with a dot and space.
        /// </summary>
        public const string SlDotSpaceNoDot = "Sl. No.";
        public const string SrDotSpaceNoDot = "Sr. No.";
        /// <summary>
        /// Spaces around the slash are part of the value.
        /// </summary>
        public const string CheqSlashRefNo = "Chq / Ref No.";
        public const string ChequeDetails = nameof(ChequeDetails);
        public const string ChqSpaceSlashSpaceRefSpacenumber = "Chq / Ref number";
        /// <summary>
        /// Lowercase b in balance, unlike the Opening Balance labels elsewhere.
        /// </summary>
        public const string OpeningSpacebalance = "Opening balance";

        /// <summary>
        /// nameof header.
        /// </summary>
        public const string Srl = nameof(Srl);
        /// <summary>
        /// Starts with a dash and no space, so EndsWith(DashTotal) matches text such as
        /// Purchase-Total but not Purchase - Total.
        /// </summary>
        public const string DashTotal = "-Total";

        #endregion

        /// <summary>
        /// Uppercase statement headers.
        /// </summary>
        public const string DateCapsOn = "DATE";
        public const string BalanceCapsOn = "BALANCE";
        public const string AbbreviationsCapsOn = "ABBREVIATIONS";
        public const string NarrationCapsOn = "NARRATION";
        /// <summary>
        /// Uppercase with a space before the bracket.
        /// </summary>
        public const string WithdrawalSpaceDr = "WITHDRAWAL (DR)";
        public const string DepositSpaceCr = "DEPOSIT (CR)";

        #region User Action
        /// <summary>
        /// nameof action names; each equals its identifier, so a rename changes the value.
        /// </summary>
        public const string BANK_TO_TALLY = nameof(BANK_TO_TALLY);
        public const string SALES_TO_TALLY = nameof(SALES_TO_TALLY);
        public const string PURCHASE_TO_TALLY = nameof(PURCHASE_TO_TALLY);
        public const string PURCHASE_WITH_INVENTORY_TO_TALLY = nameof(PURCHASE_WITH_INVENTORY_TO_TALLY);
        public const string SALES_WITH_INVENTORY_TO_TALLY = nameof(SALES_WITH_INVENTORY_TO_TALLY);
        public const string JOURNAL_WITH_INVENTORY_TO_TALLY = nameof(JOURNAL_WITH_INVENTORY_TO_TALLY);
        public const string DEBIT_NOTES_TO_TALLY = nameof(DEBIT_NOTES_TO_TALLY);
        public const string CREDIT_NOTES_TO_TALLY = nameof(CREDIT_NOTES_TO_TALLY);
        public const string DEBIT_NOTES_WITH_INVENTORY_TO_TALLY = nameof(DEBIT_NOTES_WITH_INVENTORY_TO_TALLY);
        public const string CREDIT_NOTES_WITH_INVENTORY_TO_TALLY = nameof(CREDIT_NOTES_WITH_INVENTORY_TO_TALLY);
        public const string JOURNAL_TO_TALLY = nameof(JOURNAL_TO_TALLY);
        public const string CREATE_BULK_LEGDERS = nameof(CREATE_BULK_LEGDERS);
        public const string CREATE_BULK_STOCKS = nameof(CREATE_BULK_STOCKS);
        public const string BANK_TEMPLATE_TO_TALLY = nameof(BANK_TEMPLATE_TO_TALLY);
        #endregion
        /// <summary>
        /// Date-range and company messages.
        /// </summary>
        public const string InvalidFromDate = "Kindly enter valid From Date.";
        public const string InvalidToDate = "Kindly enter valid To Date.";
        public const string InvalidCompanyName = "Kindly provide valid Company Name.";
        /// <summary>
        /// nameof forms for sales rates; spaced forms with a percent sign follow.
        /// </summary>
        public const string Sales0Pct = nameof(Sales0Pct);
        public const string Sales5Pct = nameof(Sales5Pct);
        public const string Sales3Pct = nameof(Sales3Pct);
        public const string Sales12Pct = nameof(Sales12Pct);
        public const string Sales18Pct = nameof(Sales18Pct);
        public const string Sales28Pct = nameof(Sales28Pct);
        /// <summary>
        /// Spaced labels with a literal percent sign, in the same form as the purchase labels.
        /// </summary>
        public const string SalesDash0Pct = "Sales - 0%";
        public const string SalesDash3Pct = "Sales - 3%";
        public const string SalesDash5Pct = "Sales - 5%";
        public const string SalesDash12Pct = "Sales - 12%";
        public const string SalesDash18Pct = "Sales - 18%";
        public const string SalesDash28Pct = "Sales - 28%";

        /// <summary>
        /// nameof values that are also .NET month specifiers: MMMM gives the full month name, MMM
        /// the abbreviated name and MM the zero-padded month number, so the third month formats as
        /// 03 with MM.
        /// </summary>
        public const string MMMM = nameof(MMMM);
        public const string MMM = nameof(MMM);
        public const string MM = nameof(MM);
        /// <summary>
        /// Raw closing-tag text, matched case-sensitively like the other tag constants.
        /// </summary>
        public const string ServiceTaxDetailsDotListCapsOnEndTag = "</SERVICETAXDETAILS.LIST>";
        /// <summary>
        /// Culture name for CultureInfo; with it, N2 groups digits in threes and then twos, so
        /// 1234567 formats as 12,34,567.00.
        /// </summary>
        public const string enDashIN = "en-IN";
        /// <summary>
        /// Composite format applying the currency format to argument 0. Without an explicit
        /// provider, string.Format uses the current culture's symbol and grouping, so passing the
        /// en-IN culture above is what fixes the output.
        /// </summary>
        public const string CurrencyFormat = "{0:C}";


        /// <summary>
        /// Journal template column messages.
        /// </summary>
        public const string InvalidVoucherDateColumn = "Kindly provide valid Voucher Date Column.";
        public const string InvalidDebitLedgerNameColumn = "Kindly provide valid Debit Ledger Name Column.";
        public const string InvalidCreditLedgerNameColumn = "Kindly provide valid Credit Ledger Name Column.";

        /// <summary>
        /// Ledger-name messages per tax component.
        /// </summary>
        public const string InvalidIgstDebitLedgerName = "Kindly provide valid IGST Debit Ledger Name.";
        public const string InvalidSgstDebitLedgerName = "Kindly provide valid SGST Debit Ledger Name.";
        public const string InvalidCgstDebitLedgerName = "Kindly provide valid CGST Debit Ledger Name.";
        public const string InvalidDebitLedgerName = "Kindly provide valid Debit Ledger Name.";
        public const string InvalidCreditLedgerName = "Kindly provide valid Credit Ledger Name.";

        /// <summary>
        /// Amount column messages.
        /// </summary>
        public const string InvalidAmountColumn = "Kindly provide valid Amount Column.";
        public const string InvalidCreditAmountColumn = "Kindly provide valid Credit Amount Column.";
        public const string InvalidDebitAmountColumn = "Kindly provide valid Debit Amount Column.";

        /// <summary>
        /// Same text as DebitUnderScoreLedgerUnderScoreName near the top. Here nameof makes the
        /// value follow this field's name, while the earlier one is a literal.
        /// </summary>
        public const string Debit_Ledger_Name = nameof(Debit_Ledger_Name);
        public const string Credit_Ledger_Name = nameof(Credit_Ledger_Name);
        public const string Debit_Amount = nameof(Debit_Amount);
        public const string Credit_Amount = nameof(Credit_Amount);
        /// <summary>
        /// Date-range rule message.
        /// </summary>
        public const string InvalidDateRange = "Kindly make sure FromDate should be less than or equal to ToDate";
        /// <summary>
        /// Progress text for attachment downloads.
        /// </summary>
        public const string QuickBooksGettingSpaceAttachments = "Getting Attachments..";
        /// <summary>
        /// Numbered headers quoted by the _1 missing-column messages earlier.
        /// </summary>
        public const string DebitUnderScoreLedgerUnderScoreNameUnderScoreOne = "Debit_Ledger_Name_1";
        public const string CreditUnderScoreLedgerUnderScoreNameUnderScoreOne = "Credit_Ledger_Name_1";
        public const string DebitUnderScoreAmountUnderScoreOne = "Debit_Amount_1";
        public const string CreditUnderScoreAmountUnderScoreOne = "Credit_Amount_1";
        /// <summary>
        /// Progress labels for creating missing items.
        /// </summary>
        public const string CreatingSpaceMissingSpaceLedgers = "Creating Missing Ledgers";
        public const string CreatingSpaceMissingSpaceInventories = "Creating Missing Inventories";
        /// <summary>
        /// Status label with a space.
        /// </summary>
        public const string BlockedSpaceClient = "Blocked Client";
        /// <summary>
        /// Same texts on this line and the next as SGSTSpaceRateOrUTGSTRate and
        /// SGSTSpaceAmountOrSpaceUTGSTAmount earlier.
        /// </summary>
        public const string SGSTSpaceRateSpaceUTGSTSpaceRate = "SGST Rate (or UTGST as applicable)";
        public const string SGSTSpaceAmountSpaceUTGSTSpaceAmount = "SGST Amount (Or UTGST as applicable)";
        /// <summary>
        /// Capital-letter rate headers; the mixed-case Cgst Rate earlier is a separate string.
        /// </summary>
        public const string CGSTSpaceRate = "CGST Rate";
        public const string IGSTSpaceRate = "IGST Rate";
        /// <summary>
        /// Marketplace report headers matched exactly.
        /// </summary>
        public const string ShipmentSpaceNumber = "Shipment Number";
        public const string OrderSpaceID = "Order ID";
        public const string OrderSpaceItemSpaceID = "Order Item ID";
        /// <summary>
        /// Capital O in Of, unlike Place_of_Supply earlier; an ordinal comparison treats them as
        /// different.
        /// </summary>
        public const string PlaceUnderScoreOfUnderScoreSupply = "Place_Of_Supply";
        /// <summary>
        /// The apostrophe is part of each customer header.
        /// </summary>
        public const string CustomersSpaceDeliverySpaceState = "Customer's Delivery State";
        public const string CustomersSpaceBillingSpaceState = "Customer's Billing State";
        public const string CustomersSpaceBillingSpacePincode = "Customer's Billing Pincode";
        public const string CustomersSpaceDeliverySpacePincode = "Customer's Delivery Pincode";
        public const string CGSTSpaceAmount = "CGST Amount";
        public const string IGSTSpaceAmount = "IGST Amount";
        public const string OrderSpaceShippedSpaceFromState = "Order Shipped From (State)";
        /// <summary>
        /// The value continues on the next line; the line break is outside the quotes, so the text
        /// itself has no newline.
        /// </summary>
        public const string PriceSpaceafterSpacediscountPriceSpacebeforeSpacediscountMinusTotalSpacediscount =
            "Price after discount (Price before discount-Total discount)";
        /// <summary>
        /// Same text as TaxableSpaceValueFinalSpaceInvoiceSpaceAmountSpaceMinusTaxes further down.
        /// </summary>
        public const string TaxableSpaceValueFinalSpaceInvoiceSpaceAmount =
            "Taxable Value (Final Invoice Amount -Taxes)";
        /// <summary>
        /// nameof value.
        /// </summary>
        public const string Type = nameof(Type);
        public const string IsUnderScoreIntegratedUnderScoreTax = "Is_Integrated_Tax";
        /// <summary>
        /// Fee headers follow one scheme: a fee name followed by _Ledger_Name, _SGST, _CGST or
        /// _IGST, and each of the eight fee names has all four. Joining a fee name and a suffix
        /// reproduces these values, so Fixed_Fee plus _IGST gives Fixed_Fee_IGST.
        /// </summary>
        public const string SellerUnderScoreCommissionUnderScoreFeeUnderScoreLedgerUnderScoreName =
            "Seller_Commission_Fee_Ledger_Name";
        public const string SellerUnderScoreCommissionUnderScoreFeeUnderScoreSGST =
            "Seller_Commission_Fee_SGST";
        public const string SellerUnderScoreCommissionUnderScoreFeeUnderScoreCGST =
            "Seller_Commission_Fee_CGST";
        public const string SellerUnderScoreCommissionUnderScoreFeeUnderScoreIGST =
            "Seller_Commission_Fee_IGST";
        public const string FixedUnderScoreFeeUnderScoreLedgerUnderScoreName =
            "Fixed_Fee_Ledger_Name";
        public const string FixedUnderScoreFeeUnderScoreSGST = "Fixed_Fee_SGST";
        public const string FixedUnderScoreFeeUnderScoreCGST = "Fixed_Fee_CGST";
        public const string FixedUnderScoreFeeUnderScoreIGST = "Fixed_Fee_IGST";
        public const string CollectionUnderScoreFeeUnderScoreLedgerUnderScoreName =
            "Collection_Fee_Ledger_Name";
        public const string CollectionUnderScoreFeeUnderScoreSGST = "Collection_Fee_SGST";
        public const string CollectionUnderScoreFeeUnderScoreCGST = "Collection_Fee_CGST";
        public const string CollectionUnderScoreFeeUnderScoreIGST = "Collection_Fee_IGST";
        public const string ShippingUnderScoreFeeUnderScoreLedgerUnderScoreName =
            "Shipping_Fee_Ledger_Name";
        public const string ShippingUnderScoreFeeUnderScoreSGST = "Shipping_Fee_SGST";
        public const string ShippingUnderScoreFeeUnderScoreCGST = "Shipping_Fee_CGST";
        public const string ShippingUnderScoreFeeUnderScoreIGST = "Shipping_Fee_IGST";
        public const string CancellationUnderScoreFeeUnderScoreLedgerUnderScoreName =
            "Cancellation_Fee_Ledger_Name";
        public const string CancellationUnderScoreFeeUnderScoreSGST = "Cancellation_Fee_SGST";
        public const string CancellationUnderScoreFeeUnderScoreCGST = "Cancellation_Fee_CGST";
        public const string CancellationUnderScoreFeeUnderScoreIGST = "Cancellation_Fee_IGST";
        public const string ShippingUnderScorePenaltyUnderScoreFeeUnderScoreLedgerUnderScoreName =
            "Shipping_Penalty_Fee_Ledger_Name";
        public const string ShippingUnderScorePenaltyUnderScoreFeeUnderScoreSGST =
            "Shipping_Penalty_Fee_SGST";
        public const string ShippingUnderScorePenaltyUnderScoreFeeUnderScoreCGST =
            "Shipping_Penalty_Fee_CGST";
        public const string ShippingUnderScorePenaltyUnderScoreFeeUnderScoreIGST =
            "Shipping_Penalty_Fee_IGST";
        public const string PickUnderScorePackUnderScoreFeeUnderScoreLedgerUnderScoreName =
            "Pick_Pack_Fee_Ledger_Name";
        public const string PickUnderScorePackUnderScoreFeeUnderScoreSGST =
            "Pick_Pack_Fee_SGST";

        public const string PickUnderScorePackUnderScoreFeeUnderScoreCGST =
            "Pick_Pack_Fee_CGST";
        public const string PickUnderScorePackUnderScoreFeeUnderScoreIGST =
            "Pick_Pack_Fee_IGST";
        public const string ReverseUnderScoreShippingUnderScoreFeeUnderScoreLedgerUnderScoreName =
            "Reverse_Shipping_Fee_Ledger_Name";
        public const string ReverseUnderScoreShippingUnderScoreFeeUnderScoreSGST =
            "Reverse_Shipping_Fee_SGST";
        public const string ReverseUnderScoreShippingUnderScoreFeeUnderScoreCGST =
            "Reverse_Shipping_Fee_CGST";
        public const string ReverseUnderScoreShippingUnderScoreFeeUnderScoreIGST =
            "Reverse_Shipping_Fee_IGST";

        #region Channel Setting
        /// <summary>
        /// One message per fee header above, in the same order. The word Fee appears only in each
        /// kind's ledger-name message; the tax messages drop it, and Pick &amp; Pack uses an
        /// ampersand where the header uses an underscore.
        /// </summary>
        public const string InvalidSellerCommissionFeeLedgerName = "Kindly enter valid Seller Commission Fee Ledger Name";
        public const string InvalidSellerCommissionFeeSGST = "Kindly enter valid Seller Commission SGST Ledger Name";
        public const string InvalidSellerCommissionFeeCGST = "Kindly enter valid Seller Commission CGST Ledger Name";
        public const string InvalidSellerCommissionFeeIGST = "Kindly enter valid Seller Commission IGST Ledger Name";
        public const string InvalidFixedFeeLedgerName = "Kindly enter valid Fixed Fee Ledger Name";
        public const string InvalidFixedFeeSGST = "Kindly enter valid Fixed SGST Ledger Name";
        public const string InvalidFixedFeeCGST = "Kindly enter valid Fixed CGST Ledger Name";
        public const string InvalidFixedFeeIGST = "Kindly enter valid Fixed IGST Ledger Name";
        public const string InvalidCollectionFeeLedgerName = "Kindly enter valid Collection Fee Ledger Name";
        public const string InvalidCollectionFeeSGST = "Kindly enter valid Collection SGST Ledger Name";
        public const string InvalidCollectionFeeCGST = "Kindly enter valid Collection CGST Ledger Name";
        public const string InvalidCollectionFeeIGST = "Kindly enter valid Collection IGST Ledger Name";
        public const string InvalidShippingFeeLedgerName = "Kindly enter valid Shipping Fee Ledger Name";
        public const string InvalidShippingFeeSGST = "Kindly enter valid Shipping SGST Ledger Name";
        public const string InvalidShippingFeeCGST = "Kindly enter valid Shipping CGST Ledger Name";
        public const string InvalidShippingFeeIGST = "Kindly enter valid Shipping IGST Ledger Name";
        public const string InvalidCancellationFeeLedgerName = "Kindly enter valid Cancellation Fee Ledger Name";
        public const string InvalidCancellationFeeSGST = "Kindly enter valid Cancellation SGST Ledger Name";
        public const string InvalidCancellationFeeCGST = "Kindly enter valid Cancellation CGST Ledger Name";
        public const string InvalidCancellationFeeIGST = "Kindly enter valid Cancellation IGST Ledger Name";
        public const string InvalidShippingPenaltyFeeLedgerName = "Kindly enter valid Shipping Penalty Fee Ledger Name";
        public const string InvalidShippingPenaltyFeeSGST = "Kindly enter valid Shipping Penalty SGST Ledger Name";
        public const string InvalidShippingPenaltyFeeCGST = "Kindly enter valid Shipping Penalty CGST Ledger Name";
        public const string InvalidShippingPenaltyFeeIGST = "Kindly enter valid Shipping Penalty IGST Ledger Name";
        public const string InvalidPickAndPackFeeLedgerName = "Kindly enter valid Pick & Pack Fee Ledger Name";
        public const string InvalidPickAndPackFeeSGST = "Kindly enter valid Pick & Pack SGST Ledger Name";
        public const string InvalidPickAndPackFeeCGST = "Kindly enter valid Pick & Pack CGST Ledger Name";
        public const string InvalidPickAndPackFeeIGST = "Kindly enter valid Pick & Pack IGST Ledger Name";
        public const string InvalidReverseShippingFeeLedgerName = "Kindly enter valid Reverse Shipping Fee Ledger Name";
        public const string InvalidReverseShippingFeeSGST = "Kindly enter valid Reverse Shipping SGST Ledger Name";
        public const string InvalidReverseShippingFeeCGST = "Kindly enter valid Reverse Shipping CGST Ledger Name";
        public const string InvalidReverseShippingFeeIGST = "Kindly enter valid Reverse Shipping IGST Ledger Name";
        #endregion

        /// <summary>
        /// Messages for fee and tax-collected report files.
        /// </summary>
        public const string InvalidJioFeesFile = "Kindly enter a valid Jio Fees file.";
        public const string InvalidFlipkartExpenseFile = "Kindly enter a valid Flipkart expense file.";
        public const string InvalidJioTCSSlashTDSFile = "Kindly enter a valid Jio TCS/TDS file.";
        public const string InvalidAmazonTCSSlashTDSFile = "Kindly enter a valid Amazon TCS/TDS file.";
        public const string InvalidFlipkartTCSSlashTDSFile = "Kindly enter a valid Flipkart TCS/TDS file.";
        /// <summary>
        /// Spaces after each slash are part of the header.
        /// </summary>
        public const string RecordSpaceTypeShipmentSlashCancellationSlashReturn = "Record Type (Shipment/ Cancellation/ Return)";
        public const string SellerSpacecommission = "Seller commission";
        /// <summary>
        /// Lowercase underscore form with a spaced GST suffix, unlike the spaced headers around it.
        /// </summary>
        public const string SellerUnderScorecommissionSpaceGST = "seller_commission GST";
        public const string FixedSpacefee = "Fixed fee";
        public const string FixedSpacefeeSpaceGST = "Fixed fee GST";
        public const string CollectionSpacefee = "Collection fee";
        public const string CollectionSpacefeeSpaceGST = "Collection fee GST";
        public const string ShippingSpacefee = "Shipping fee";
        public const string ShippingSpacefeeSpaceGST = "Shipping fee GST";
        public const string ReverseSpaceshippingSpacefee = "Reverse shipping fee";
        /// <summary>
        /// The fee headers and their GST variants differ only by the trailing GST word.
        /// </summary>
        public const string ReverseSpacesshippingSpacesfeeSpacesGST = "Reverse shipping fee GST";
        public const string CancellationSpacecharges = "Cancellation charges";
        public const string CancellationSpacechargesSpaceGST = "Cancellation charges GST";
        public const string ShippingSpacepenalty = "Shipping penalty";
        public const string ShippingSpacepenaltySpaceGST = "Shipping penalty GST";
        public const string PickSpaceAndSpacePackSpaceFee = "Pick And Pack Fee";
        public const string PickSpaceAndSpacePackSpaceFeeSpaceGST = "Pick And Pack Fee GST";
        /// <summary>
        /// Marketplace report headers.
        /// </summary>
        public const string InvoiceSpaceCreatedSpaceAt = "Invoice Created At";
        public const string ServiceSpaceInvoiceSpaceNumber = "Service Invoice Number";
        public const string PaymentSpaceMode = "Payment Mode";
        /// <summary>
        /// Tax-collected amount headers; UtGST on the fifth line uses mixed case.
        /// </summary>
        public const string TCSSpaceIGSTSpaceAmount = "TCS IGST Amount";
        public const string TCSSpaceCGSTSpaceAmount = "TCS CGST Amount";
        public const string TCSSpaceSGSTSpaceAmount = "TCS SGST Amount";
        public const string TotalSpaceTCSSpaceDeducted = "Total TCS Deducted";
        public const string TCSSpaceUtGSTSpaceAmount = "TCS UtGST Amount";
        public const string BuyerSpaceInvoiceSpaceID = "Buyer Invoice ID";

        /// <summary>
        /// Order header; the TCS ledger headers follow in underscore form.
        /// </summary>
        public const string OrderSpaceType = "Order Type";
        public const string TCSUnderScorePartyUnderScoreNameUnderScoreLedgerUnderScoreName = "TCS_Party_Name_Ledger_Name";
        public const string TDSUnderScoreDeductedUnderScoreLedgerUnderScoreName = "TDS_Deducted_Ledger_Name";
        public const string IGSTUnderScoreTCSUnderScoreLedgerUnderScoreName = "IGST_TCS_Ledger_Name";
        public const string SGSTUnderScoreTCSUnderScoreLedgerUnderScoreName = "SGST_TCS_Ledger_Name";
        public const string CGSTUnderScoreTCSUnderScoreLedgerUnderScoreName = "CGST_TCS_Ledger_Name";
        public const string UTGSTUnderScoreTCSUnderScoreLedgerUnderScoreName = "UTGST_TCS_Ledger_Name";
        /// <summary>
        /// Note-type labels with a space.
        /// </summary>
        public const string CreditSpaceNote = "Credit Note";
        public const string DebitSpaceNote = "Debit Note";
        /// <summary>
        /// Document labels that end with a colon, or a colon and dash.
        /// </summary>
        public const string NameSpaceAndSpaceAddressSpaceofSpacetheSpaceSupplierSpaceColon =
            "Name & Address of the Supplier :";
        public const string SupplierSpaceGSTSpaceColonDash = "Supplier GST :-";
        /// <summary>
        /// Short headers; each matches its own punctuation only.
        /// </summary>
        public const string SlDotNo = "Sl.No";
        public const string QtyDot = "Qty.";
        public const string UomCapsOn = "UOM";
        public const string AltSpaceUOM = "Alt UOM";
        /// <summary>
        /// Vendor invoice headers.
        /// </summary>
        public const string VendorSpaceInvoiceSpaceNoDot = "Vendor Invoice No.";
        public const string VendorSpaceInvoiceSpaceDate = "Vendor Invoice Date";
        public const string ShipSpaceTo = "Ship To";
        /// <summary>
        /// Labels ending in a spaced colon.
        /// </summary>
        public const string GSTINSpaceNoDotSpaceColon = "GSTIN No. :";
        public const string PlaceSpaceofSpaceSupplySpaceColon = "Place of Supply :";
        public const string DescriptionSpaceofSpaceGoods = "Description of Goods";
        public const string Qty = nameof(Qty);
        /// <summary>
        /// Labels ending in a colon and dash.
        /// </summary>
        public const string InvoiceSpaceNoDotSpaceColonDash = "Invoice No. :-";
        public const string DatedSpaceColonDash = "Dated :-";
        /// <summary>
        /// nameof labels.
        /// </summary>
        public const string Consignee = nameof(Consignee);
        public const string Dated = nameof(Dated);
        public const string ChallanSpaceNoDot = "Challan No.";
        public const string GSTSpaceColonDash = "GST :-";
        /// <summary>
        /// A single comma: string.Split(',') on a, b yields a and " b", so parts keep their spaces
        /// unless trimmed.
        /// </summary>
        public const string Comma = ",";
        /// <summary>
        /// nameof value.
        /// </summary>
        public const string TDS = nameof(TDS);
        /// <summary>
        /// Default location and batch labels.
        /// </summary>
        public const string MainSpaceLocation = "Main Location";
        public const string PrimarySpaceBatch = "Primary Batch";
        /// <summary>
        /// Company-mismatch messages; the first adds a save instruction.
        /// </summary>
        public const string TallyAndPririRaCompanyMismatchWithFileSaveErrorMessage = "Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.";
        public const string TallyAndPririRaCompanyMismatchErrorMessage = "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.";
        /// <summary>
        /// Underscore headers for shipment, document and note fields.
        /// </summary>
        public const string ShipmentUnderScoreNumber = "Shipment_Number";
        public const string DocumentUnderScoreNumber = "Document_Number";
        /// <summary>
        /// Same text as SalesSpaceReturn earlier.
        /// </summary>
        public const string IndexDashSalesSpaceReturn = "01-Sales Return";
        public const string CreditUnderScoreNoteUnderScoreDate = "Credit_Note_Date";
        public const string CreditUnderScoreNoteUnderScoreNumber = "Credit_Note_Number";
        public const string DebitUnderScoreNoteUnderScoreDate = "Debit_Note_Date";
        public const string DebitUnderScoreNoteUnderScoreNumber = "Debit_Note_Number";
        /// <summary>
        /// Space-free header; the spaced form earlier is a separate string.
        /// </summary>
        public const string ForeignCurrencySymbol = "ForeignCurrencySymbol";
        /// <summary>
        /// nameof duplicate-handling keys; the spaced labels on the following lines are separate
        /// strings.
        /// </summary>
        public const string DupCombine = nameof(DupCombine);
        public const string DupIgnoreCombine = nameof(DupIgnoreCombine);
        public const string DupModify = nameof(DupModify);
        public const string IgnoreSpaceDuplicates = "Ignore Duplicates";
        public const string CombineSpaceOpeningSpaceBalances = "Combine Opening Balances";
        public const string ModifySpaceWithSpaceNewSpaceData = "Modify With New Data";
        /// <summary>
        /// nameof event words.
        /// </summary>
        public const string Refund = nameof(Refund);
        public const string Cancel = nameof(Cancel);
        /// <summary>
        /// Lowercase hyphenated keys; each matches only this exact form.
        /// </summary>
        public const string OrderDashIdLower = "order-id";
        public const string ReserveSpaceBalance = "Reserve Balance";
        public const string PriceDashAmountLower = "price-amount";
        public const string ItemDashRelatedDashFeeDashAmountLower = "item-related-fee-amount";
        public const string MiscDashFeeDashAmountLower = "misc-fee-amount";
        public const string OtherDashFeeDashAmountLower = "other-fee-amount";
        public const string DirectDashPaymentDashAmountLower = "direct-payment-amount";
        public const string OtherDashAmountLower = "other-amount";
        public const string DepositDashDateLower = "deposit-date";
        /// <summary>
        /// Event header and the nameof value Sale.
        /// </summary>
        public const string EventSpaceType = "Event Type";
        public const string Sale = nameof(Sale);
        /// <summary>
        /// Same text as TaxableSpaceValueFinalSpaceInvoiceSpaceAmount earlier.
        /// </summary>
        public const string TaxableSpaceValueFinalSpaceInvoiceSpaceAmountSpaceMinusTaxes =
            "Taxable Value (Final Invoice Amount -Taxes)";

        /// <summary>
        /// Uppercase header with a space.
        /// </summary>
        public const string NeftSpaceIdCapsOn = "NEFT ID";
        public const string Orders = nameof(Orders);
        /// <summary>
        /// The SUM expression is plain text inside the header; because the value does not start
        /// with =, a spreadsheet stores it as text, not as a formula.
        /// </summary>
        public const string BankSettlementValueRsSUMJQ = "Bank Settlement Value (Rs.) = SUM(J:Q)";
        /// <summary>
        /// A single newline character; splitting Windows text that uses CRLF on it leaves a
        /// trailing carriage return on each part.
        /// </summary>
        public const string Slashn = "\n";
        /// <summary>
        /// Payment date header.
        /// </summary>
        public const string PaymentSpaceDate = "Payment Date";

        /// <summary>
        /// Fee report headers; the tax header uses a slash.
        /// </summary>
        public const string CommissionSpaceInvoiceSpaceTransactions = "Commission Invoice Transactions";
        public const string FeeSpaceAmountRs = "Fee Amount (Rs.)";
        public const string SGSTSlashUTGSTSpaceAmount = "SGST/UTGST Amount";
        public const string FeeSpaceName = "Fee Name";
        /// <summary>
        /// A question suited to a yes/no prompt.
        /// </summary>
        public const string BlankTemplateNameConfirmation = "Template Name is not set. Do you want to save the template?";
        public const string Confirm = nameof(Confirm);
        /// <summary>
        /// Spaced header.
        /// </summary>
        public const string IFSCSpaceCode = "IFSC Code";
        public const string HdfcUnderScorePdfUnderScoreToUnderScoreExcel = "Hdfc_Pdf_To_Excel";
        /// <summary>
        /// Uppercase with a trailing colon and dash; the next line is the mixed-case form without
        /// them.
        /// </summary>
        public const string StatementSpaceSummaryPointCapsOn = "STATEMENT SUMMARY:-";
        public const string StatementSpaceSummary = "Statement Summary";
        /// <summary>
        /// nameof event key.
        /// </summary>
        public const string ZERODHA_TO_TALLY = nameof(ZERODHA_TO_TALLY);
        /// <summary>
        /// Mismatch messages for the credit and debit sides.
        /// </summary>
        public const string CreditAmountAndInventoryAmountMisMatchError = "Credit Amount and Inventory Amount are not matching.";
        public const string DebitAmountAndInventoryAmountMisMatchError = "Debit Amount and Inventory Amount are not matching.";
        /// <summary>
        /// Messages for the three trading report files.
        /// </summary>
        public const string MissingZerodhaContractNotesFileErrorMessage = "Kindly provide valid Zerodha Contact Notes file.";
        public const string MissingZerodhaTaxPnlFileErrorMessage = "Kindly provide valid Zerodha Tax Pnl file.";
        public const string MissingZerodhaDpAndAmcFileErrorMessage = "Kindly provide valid Zerodha DP and AMC file.";
        /// <summary>
        /// Contract-note headers matched exactly.
        /// </summary>
        public const string OrderSpaceNoDot = "Order No.";
        public const string SecuritySlashContractSpaceDescription = "Security/Contract Description";
        public const string NetSpaceRateSpaceperSpaceUnitRs = "Net Rate per Unit (Rs)";
        public const string NetSpaceTotalBeforeSpaceLeviesSpaceRs = "Net Total (Before Levies) (Rs)";
        /// <summary>
        /// nameof values; B and S each equal their one-letter identifiers.
        /// </summary>
        public const string Nos = nameof(Nos);
        public const string DematSpaceDashSpaceZerodha = "Demat - Zerodha";
        public const string B = nameof(B);
        public const string S = nameof(S);
        /// <summary>
        /// Brackets and spaced slash are part of the header.
        /// </summary>
        public const string BuyOrSell = "Buy(B) / Sell(S)";
        public const string SettlementSpaceNoDot = "Settlement No.";
        /// <summary>
        /// Uppercase label ending in a colon and a space.
        /// </summary>
        public const string ContractSpaceNoteSpaceNoColonSpaceCapsOn = "CONTRACT NOTE NO: ";
        public const string TradeSpaceDateColon = "Trade Date:";
        /// <summary>
        /// The asterisk and brackets are literal here; passed to Regex they would act as quantifier
        /// and group, so such a use needs Regex.Escape.
        /// </summary>
        public const string BrokerageStar = "Brokerage(*)";
        public const string BrokerageStarCapsOn = "BROKERAGE(*)";
        public const string Brokerage = nameof(Brokerage);
        /// <summary>
        /// Lowercase and capitalised wording on this line and the next make two distinct values,
        /// and the uppercase form follows.
        /// </summary>
        public const string SecuritiesSpacetransactionSpacetax = "Securities transaction tax";
        public const string SecuritiesSpaceTransactionSpaceTax = "Securities Transaction Tax";
        public const string SecuritiesSpaceTransactionSpaceTaxCapsOn = "SECURITIES TRANSACTION TAX";
        /// <summary>
        /// Charge headers with uppercase twins.
        /// </summary>
        public const string ExchangeSpaceTransactionSpaceCharges = "Exchange Transaction Charges";
        public const string ExchangeSpaceTransactionSpaceChargesCapsOn = "EXCHANGE TRANSACTION CHARGES";
        public const string ClearingSpaceCharges = "Clearing Charges";
        public const string ClearingSpaceChargesCapsOn = "CLEARING CHARGES";
        /// <summary>
        /// The first three tax headers have two spaces after GST and the next three have one, so
        /// each matches only its own spacing even with an ignore-case comparison.
        /// </summary>
        public const string IntegratedSpaceGST18PctSpaceofSpaceBrokerageSpaceSEBISpaceandSpaceTransactionSpaceCharges = "Integrated GST  (@18% of Brokerage, SEBI and Transaction Charges)";
        public const string CentralSpaceGST9PctSpaceofSpaceBrokerageSpaceSEBISpaceandSpaceTransactionSpaceCharges = "Central GST  (@9% of Brokerage, SEBI and Transaction Charges)";
        public const string StateSpaceGST9PctSpaceofSpaceBrokerageSpaceSEBISpaceandSpaceTransactionSpaceCharges = "State GST  (@9% of Brokerage, SEBI and Transaction Charges)";
        public const string IntegratedSpaceGST18PctSpaceofSpaceBrokerageSpaceandSpaceTransactionSpaceCharges = "Integrated GST (@18% of Brokerage and Transaction Charges)";
        public const string CentralSpaceGST9PctSpaceofSpaceBrokerageSpaceandSpaceTransactionSpaceCharges = "Central GST (@9% of Brokerage and Transaction Charges)";
        public const string StateSpaceGST9PctSpaceofSpaceBrokerageSpaceandSpaceTransactionSpaceCharges = "State GST (@9% of Brokerage and Transaction Charges)";
        /// <summary>
        /// Uppercase twins of the six headers above, with the same spacing differences.
        /// </summary>
        public const string IntegratedSpaceGST18PctSpaceofSpaceBrokerageSpaceSEBISpaceandSpaceTransactionSpaceChargesCapsOn = "INTEGRATED GST  (@18% OF BROKERAGE, SEBI AND TRANSACTION CHARGES)";
        public const string CentralSpaceGST9PctSpaceofSpaceBrokerageSpaceSEBISpaceandSpaceTransactionSpaceChargesCapsOn = "CENTRAL GST  (@9% OF BROKERAGE, SEBI AND TRANSACTION CHARGES)";
        public const string StateSpaceGST9PctSpaceofSpaceBrokerageSpaceSEBISpaceandSpaceTransactionSpaceChargesCapsOn = "STATE GST  (@9% OF BROKERAGE, SEBI AND TRANSACTION CHARGES)";
        public const string IntegratedSpaceGST18PctSpaceofSpaceBrokerageSpaceandSpaceTransactionSpaceChargesCapsOn = "INTEGRATED GST (@18% OF BROKERAGE AND TRANSACTION CHARGES)";
        public const string CentralSpaceGST9PctSpaceofSpaceBrokerageSpaceandSpaceTransactionSpaceChargesCapsOn = "CENTRAL GST (@9% OF BROKERAGE AND TRANSACTION CHARGES)";
        public const string StateSpaceGST9PctSpaceofSpaceBrokerageSpaceandSpaceTransactionSpaceChargesCapsOn = "STATE GST (@9% OF BROKERAGE AND TRANSACTION CHARGES)";
        /// <summary>
        /// Short tax labels.
        /// </summary>
        public const string IntegratedSpaceGST = "Integrated GST";
        public const string CentralSpaceGST = "Central GST";
        public const string StateSpaceGST = "State GST";
        /// <summary>
        /// Fee headers with uppercase twins.
        /// </summary>
        public const string SEBISpaceTurnoverSpaceFees = "SEBI Turnover Fees";
        public const string SEBISpaceTurnoverSpaceFeesCapsOn = "SEBI TURNOVER FEES";
        public const string StampSpaceDuty = "Stamp Duty";
        public const string StampSpaceDutyCapsOn = "STAMP DUTY";
        public const string Zerodha = nameof(Zerodha);
        /// <summary>
        /// Brackets and slash are part of the header; the uppercase twin follows.
        /// </summary>
        public const string NetSpaceamountSpaceReceivableSpacebySpaceClientSpaceSlashSpacePayableSpacebySpaceClient = "Net amount Receivable by Client / (Payable by Client)";
        public const string NetSpaceamountSpaceReceivableSpacebySpaceClientSpaceSlashSpacePayableSpacebySpaceClientCapsOn = "NET AMOUNT RECEIVABLE BY CLIENT / (PAYABLE BY CLIENT)";
        /// <summary>
        /// Suffix with a spaced dash in front and a spaced slash behind; appended to ABC it gives
        /// ABC - EQ / , keeping the trailing space unless trimmed.
        /// </summary>
        public const string ZerodhaEquityPostfix = " - EQ / ";
        public const string ZerodhaBPostfix = " - B / ";
        public const string ZerodhaAPostfix = " - A / ";
        /// <summary>
        /// Report key words from nameof and literals.
        /// </summary>
        public const string Intraday = nameof(Intraday);
        /// <summary>
        /// Underscore gain headers; the values read as written.
        /// </summary>
        public const string ShortUnderScoreTermUnderScoreCapitalUnderScoreGaiin = "Short_Term_Capital_Gain";
        public const string LongUnderScoreTermUnderScoreCapitalUnderScoreGain = "Long_Term_Capital_Gain";
        /// <summary>
        /// Profit report headers.
        /// </summary>
        public const string Symbol = nameof(Symbol);
        public const string ExitSpaceDate = "Exit Date";
        public const string Profit = nameof(Profit);
        public const string PeriodSpaceofSpaceHolding = "Period of Holding";
        /// <summary>
        /// Report titles and the no-data message.
        /// </summary>
        public const string TotalSalesAmountMonthAndYearWiseReport = "Total Sales Amount Per Month-Year";
        public const string TotalSalesAmountPerYearWiseReport = "Total Sales Amount By Year";
        public const string NoSalesDataAvailableError = "No Sales Data available. Kindly select valid date range.";
        /// <summary>
        /// Space-free and uppercase, unlike DP Charges three lines down.
        /// </summary>
        public const string DpCharges = "DPCharges";
        public const string AMC = nameof(AMC);
        public const string NetSpacesettlementSpaceforSpaceEquity = "Net settlement for Equity";
        public const string DPSpaceCharges = "DP Charges";
        /// <summary>
        /// nameof values.
        /// </summary>
        public const string Funds = nameof(Funds);
        public const string Cash = nameof(Cash);
        /// <summary>
        /// Bank statement headers.
        /// </summary>
        public const string PostingSpaceDate = "Posting Date";
        public const string SlSpaceNo = "Sl No";
        /// <summary>
        /// Uppercase headers; the REF/CHQ.NO form has no spaces.
        /// </summary>
        public const string WithdrawsCapsOn = "WITHDRAWS";
        public const string DepositCapsOn = "DEPOSIT";
        public const string RefSlashChqDotNoCapsON = "REF/CHQ.NO";

        /// <summary>
        /// Reference headers with dots, slashes and a hash sign, each matched exactly.
        /// </summary>
        public const string ChqDotSlashRefDotSpaceNo = "Chq./Ref. No";
        public const string ChequeSlashReferenceHashCapsOn = "CHEQUE/REFERENCE#";
        /// <summary>
        /// Spaced header.
        /// </summary>
        public const string GSTSpaceRate = "GST Rate";
        /// <summary>
        /// Literal percent sign. Inside a .NET numeric pattern the same character multiplies by
        /// 100, so 0.18 with pattern 0% gives 18%, while appending this constant to formatted text
        /// only adds the sign.
        /// </summary>
        public const string Percentage = "%";
        /// <summary>
        /// Rupee abbreviation with a dot.
        /// </summary>
        public const string RsDot = "Rs.";
        /// <summary>
        /// Leading space, so appending it to 1,250.00 gives 1,250.00 Cr, and an EndsWith test with
        /// it also checks the space.
        /// </summary>
        public const string SpaceCr = " Cr";
        public const string SpaceDr = " Dr";
        /// <summary>
        /// Message after a reload.
        /// </summary>
        public const string TemplateFileRefreshedSuccessfully = "File data are refreshed and reloaded.";
        /// <summary>
        /// Same character as TradeMarkSymbolEncoding earlier.
        /// </summary>
        public const string TradeMarkSymbol = "™";
        /// <summary>
        /// Report headers for tax names and values.
        /// </summary>
        public const string NetSpaceTotal = "Net Total";
        public const string TaxSpace1SpaceName = "Tax 1 Name";
        public const string TaxSpace1SpaceValue = "Tax 1 Value";
        public const string TaxSpace2SpaceName = "Tax 2 Name";
        /// <summary>
        /// Uppercase header and nameof key for the same word.
        /// </summary>
        public const string MrpCapsOn = "MRP";
        public const string MrpRate = nameof(MrpRate);
        /// <summary>
        /// nameof value.
        /// </summary>
        public const string Alias = nameof(Alias);
        /// <summary>
        /// Lowercase snake-case report keys; each matches only text in exactly this form.
        /// </summary>
        public const string StateLower = "state";
        public const string ResellerUnderScoreStateLower = "reseller_state";
        public const string GstUnderScoreRateLower = "gst_rate";
        public const string GstUnderScoreAmountLower = "gst_amount";
        #endregion
    }
}

/*
 * Gathers the string names the batch-wise purchase screen uses, in nested static classes.
 * Constants holds column, ledger-group and status names, and each value equals its identifier.
 * DynamicMasterConfig holds template placeholders, each "@" plus a name without underscores.
 * LedgerType mirrors four of the ledger-group constants, so a member's ToString() equals the
 * matching string.
 */
namespace JaldeTix
{
    public partial class PurchaseWithInventoryWithBatchForm
    {
        /// <summary>
        /// Names this screen reads: sheet and result columns, ledger groups and the statuses.
        /// </summary>
        private static class Constants
        {
            /// <summary>
            /// Changing any value here changes the column or key it matches; each identifier equals
            /// its text.
            /// </summary>
            public const string Batch_Number = "Batch_Number";
            public const string CompanyName = "CompanyName";
            public const string ExpenseLedger = "ExpenseLedger";
            /// <summary>
            /// Differs from ExpenseLedger only by the trailing "s"; ExpenseLedgers is also a
            /// LedgerType member.
            /// </summary>
            public const string ExpenseLedgers = "ExpenseLedgers";
            public const string Expiry_Date = "Expiry_Date";
            /// <summary>
            /// Failed and Success are status values, while Status and StatusComments match the
            /// property names of TallyResponse.
            /// </summary>
            public const string Failed = "Failed";
            public const string Godown_Name = "Godown_Name";
            public const string Inventory_Amount = "Inventory_Amount";
            public const string Inventory_Name = "Inventory_Name";
            public const string Inventory_Qty = "Inventory_Qty";
            public const string Inventory_Rate = "Inventory_Rate";
            public const string Inventory_UOM = "Inventory_UOM";
            public const string Invoice_Date = "Invoice_Date";
            public const string Invoice_Number = "Invoice_Number";
            public const string Mfg_Date = "Mfg_Date";
            public const string Narration = "Narration";
            public const string Place_of_Supply = "Place_of_Supply";
            public const string PurchaseAndExpenseLedger = "PurchaseAndExpenseLedger";
            public const string PurchaseLedger = "PurchaseLedger";
            /// <summary>
            /// PurchasePartyNameLedgers has no LedgerType member, unlike the four ledger groups
            /// that enum lists.
            /// </summary>
            public const string PurchasePartyNameLedgers = "PurchasePartyNameLedgers";
            public const string PurchaseRoundingOffLedgers = "PurchaseRoundingOffLedgers";
            public const string Purchase_Ledger_Name = "Purchase_Ledger_Name";
            public const string RoundOffLedger = "RoundOffLedger";
            /// <summary>
            /// The Status and StatusComments values are the same text as the TallyResponse property
            /// names.
            /// </summary>
            public const string Status = "Status";
            public const string StatusComments = "StatusComments";
            public const string Success = "Success";
            public const string Supplier_GSTIN = "Supplier_GSTIN";
            public const string Supplier_Name = "Supplier_Name";
            public const string TaxLedger = "TaxLedger";
            public const string Total = "Total";
            public const string Voucher_Type = "Voucher_Type";

            /// <summary>
            /// The placeholders of the request templates.
            /// </summary>
            public static class DynamicMasterConfig
            {
                public const string BatchNumber = "@BatchNumber";
                public const string BuyerAddress = "@BuyerAddress";
                public const string BuyerAddress1 = "@BuyerAddress1";
                public const string BuyerAddress2 = "@BuyerAddress2";
                public const string BuyerAddress3 = "@BuyerAddress3";
                public const string BuyerAddress4 = "@BuyerAddress4";
                public const string BuyerEmail = "@BuyerEmail";
                public const string BuyerState = "@BuyerState";
                public const string CompanyGSTIN = "@CompanyGSTIN";
                public const string CompanyName = "@CompanyName";
                public const string CompanyState = "@CompanyState";
                public const string ExpiryDate = "@ExpiryDate";
                public const string GodownName = "@GodownName";
                public const string InventoryAmount = "@InventoryAmount";
                public const string InventoryName = "@InventoryName";
                public const string InventoryQty = "@InventoryQty";
                public const string InventoryRate = "@InventoryRate";
                public const string InventoryUOM = "@InventoryUOM";
                public const string InvoiceDate = "@InvoiceDate";
                public const string InvoiceNumber = "@InvoiceNumber";
                public const string MfgDate = "@MfgDate";
                public const string Narration = "@Narration";
                public const string PlaceOfSupply = "@PlaceOfSupply";
                public const string PurchaseAmount = "@PurchaseAmount";
                public const string PurchaseLedgerName = "@PurchaseLedgerName";
                public const string SupplierAddress = "@SupplierAddress";
                public const string SupplierAddress1 = "@SupplierAddress1";
                public const string SupplierCreditAmount = "@SupplierCreditAmount";
                public const string SupplierGSTIN = "@SupplierGSTIN";
                public const string SupplierName = "@SupplierName";
                public const string SupplierState = "@SupplierState";
                public const string VoucherType = "@VoucherType";
            }
        }

        private static class CommonValues
        {
            /// <summary>
            /// Named values for 0 and 1.
            /// </summary>
            public const int ZERO_INT = 0;
            public const int INT_1 = 1;
        }

        /// <summary>
        /// The ledger groups of ledgersMap; each name is also its key.
        /// </summary>
        private enum LedgerType
        {
            /// <summary>
            /// Each member name must stay equal to the Constants string of the same name, so that
            /// ToString() produces that key.
            /// </summary>
            ExpenseLedgers,
            PurchaseLedger,
            PurchaseRoundingOffLedgers,
            TaxLedger
        }
    }
}

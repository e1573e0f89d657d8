// Stands in for the QuickBooks Online SDK's data entities (Intuit.Ipp.Data): only the entities and
// properties the program reads, filled from the JSON the service sends.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Intuit.Ipp.Data
{
    public enum AccountTypeEnum { Bank, AccountsReceivable, OtherCurrentAsset, FixedAsset, OtherAsset, AccountsPayable, CreditCard, OtherCurrentLiability, LongTermLiability, Equity, Income, OtherIncome, CostofGoodsSold, Expense, OtherExpense }

    public enum PostingTypeEnum { Debit, Credit }

    public enum LineDetailTypeEnum { SalesItemLineDetail, ItemBasedExpenseLineDetail, AccountBasedExpenseLineDetail, JournalEntryLineDetail, TaxLineDetail, TDSLineDetail, SubTotalLineDetail, DiscountLineDetail }

    public class ReferenceType
    {
        public string Value { get; set; }
        public string name { get; set; }
        public string type { get; set; }
    }

    public class MemoRef { public string Value { get; set; } }

    public class UOMRef { public string Unit { get; set; } }

    public class ModificationMetaData
    {
        public DateTime CreateTime { get; set; }
        public DateTime LastUpdatedTime { get; set; }
    }

    public class IntuitEntity
    {
        public string Id { get; set; }
        public ModificationMetaData MetaData { get; set; }
    }

    public class Account : IntuitEntity
    {
        public string Name { get; set; }
        public AccountTypeEnum AccountType { get; set; }
        public decimal CurrentBalance { get; set; }
    }

    public class TaxRate : IntuitEntity
    {
        public string Name { get; set; }
        public decimal RateValue { get; set; }
    }

    public class Customer : IntuitEntity
    {
        public string DisplayName { get; set; }
        public string GSTRegistrationType { get; set; }
        public string GSTIN { get; set; }
    }

    public class Vendor : Customer { }

    public class Line
    {
        public string Description { get; set; }
        public decimal Amount { get; set; }
        public LineDetailTypeEnum DetailType { get; set; }
        [JsonIgnore]
        public object AnyIntuitObject { get; set; }

        // The service sends the detail under a property named after DetailType.
        [JsonExtensionData]
        private IDictionary<string, JToken> _details;

        [OnDeserialized]
        private void SetDetail(StreamingContext context)
        {
            Type detailType = Type.GetType(typeof(Line).Namespace + "." + DetailType);
            // A DetailType with no class in this namespace, such as SubTotalLineDetail or
            // DiscountLineDetail, leaves AnyIntuitObject null in this stub, whereas the SDK has
            // classes for those details and fills them in.
            if (_details != null && detailType != null && _details.TryGetValue(DetailType.ToString(), out JToken detail)) AnyIntuitObject = detail.ToObject(detailType);
        }
    }

    public class SalesItemLineDetail
    {
        public ReferenceType ItemRef { get; set; }
        public ReferenceType ItemAccountRef { get; set; }
        public UOMRef UOMRef { get; set; }
        public decimal Qty { get; set; }
        [JsonProperty("UnitPrice")]
        public object AnyIntuitObject { get; set; }
    }

    public class ItemBasedExpenseLineDetail
    {
        public ReferenceType ItemRef { get; set; }
        public UOMRef UOMRef { get; set; }
        public decimal Qty { get; set; }
        [JsonProperty("UnitPrice")]
        public object AnyIntuitObject { get; set; }
    }

    public class AccountBasedExpenseLineDetail { public ReferenceType AccountRef { get; set; } }

    public class JournalEntryLineDetail
    {
        public PostingTypeEnum PostingType { get; set; }
        public ReferenceType AccountRef { get; set; }
    }

    public class TaxLineDetail
    {
        public ReferenceType TaxRateRef { get; set; }
        public decimal NetAmountTaxable { get; set; }
    }

    public class TDSLineDetail { }

    public class TxnTaxDetail { public Line[] TaxLine { get; set; } }

    public class Transaction : IntuitEntity
    {
        public DateTime TxnDate { get; set; }
        public string DocNumber { get; set; }
        public Line[] Line { get; set; }
        public TxnTaxDetail TxnTaxDetail { get; set; }
    }

    public class Invoice : Transaction
    {
        public ReferenceType CustomerRef { get; set; }
        public MemoRef CustomerMemo { get; set; }
        public decimal DiscountRate { get; set; }
    }

    public class SalesReceipt : Invoice { }

    public class Bill : Transaction
    {
        public ReferenceType VendorRef { get; set; }
        public string Memo { get; set; }
    }

    public class JournalEntry : Transaction { }

    public class AttachableRef { public ReferenceType EntityRef { get; set; } }

    public class Attachable : IntuitEntity
    {
        public string FileName { get; set; }
        public string FileAccessUri { get; set; }
        public string TempDownloadUri { get; set; }
        public AttachableRef[] AttachableRef { get; set; }
    }

    public class Report { public Row[] Rows { get; set; } }

    public class Row
    {
        /// <summary>
        /// Only a data row's ColData is read here: a section row's Header, nested Rows and Summary
        /// are dropped, so such a row keeps AnyIntuitObjects null, while the SDK puts them in this
        /// array.
        /// </summary>
        [JsonIgnore]
        public object[] AnyIntuitObjects { get; set; }

        // A data row's cells arrive as ColData and are kept as the row's first object.
        [JsonProperty]
        private ColData[] ColData { set => AnyIntuitObjects = new object[] { value }; }
    }

    public class ColData
    {
        public string id { get; set; }
        public string value { get; set; }
    }
}

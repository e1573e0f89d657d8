/*
 * Holds one-value wrapper types for the grid drop-downs. Each constructor stores a single string
 * in a settable property. Only UnitMaster overrides equality. The other types keep reference
 * equality, so two instances holding the same text are not equal.
 */
namespace JaldeTix.Helper.Entity
{
    // Rows of the grid drop-downs filled by the selectors; each column names the property it shows.

    public class TaxLedgerMaster { public TaxLedgerMaster(string name) { Name = name; } public string Name { get; set; } }

    public class PurchaseLedgerMaster { public PurchaseLedgerMaster(string name) { Name = name; } public string Name { get; set; } }

    public class SalesLedgerMaster { public SalesLedgerMaster(string name) { Name = name; } public string Name { get; set; } }

    public class ParentLedger { public ParentLedger(string name) { Name = name; } public string Name { get; set; } }

    public class TaxRateMaster { public TaxRateMaster(string name) { Name = name; } public string Name { get; set; } }

    public class GstTypeMaster { public GstTypeMaster(string name) { Name = name; } public string Name { get; set; } }

    public class InventoryAffectedMaster { public InventoryAffectedMaster(string name) { Name = name; } public string Name { get; set; } }

    /// <summary>
    /// Its property is VoucherType, not Name, so a column showing it must name VoucherType.
    /// </summary>
    public class VoucherTypeMaster { public VoucherTypeMaster(string voucherType) { VoucherType = voucherType; } public string VoucherType { get; set; } }

    public class CustomerNameMaster { public CustomerNameMaster(string customerName) { CustomerName = customerName; } public string CustomerName { get; set; } }

    public class StateMaster { public StateMaster(string stateName) { StateName = stateName; } public string StateName { get; set; } }

    public class StockGroupMaster { public StockGroupMaster(string stockGroupName) { StockGroupName = stockGroupName; } public string StockGroupName { get; set; } }

    public class SupplyTypeMaster { public SupplyTypeMaster(string supplyType) { SupplyType = supplyType; } public string SupplyType { get; set; } }

    public class GstApplicableMaster { public GstApplicableMaster(string isGstApplicable) { IsGstApplicable = isGstApplicable; } public string IsGstApplicable { get; set; } }

    public class GstRegistrationTypeMaster { public GstRegistrationTypeMaster(string gstRegistrationType) { GstRegistrationType = gstRegistrationType; } public string GstRegistrationType { get; set; } }

    public class GstNatureOfTransactionMaster { public GstNatureOfTransactionMaster(string natureOfTransaction) { NatureOfTransaction = natureOfTransaction; } public string NatureOfTransaction { get; set; } }

    public class CodeUnit { public CodeUnit(string code) { Code = code; } public string Code { get; set; } }

    /// <summary>
    /// Equal by unit, so the unit selectors list each unit once.
    /// </summary>
    public class UnitMaster
    {
        /// <summary>
        /// A null unit is accepted and kept as it is.
        /// </summary>
        public UnitMaster(string unit) { Unit = unit; }
        public string Unit { get; set; }
        /// <summary>
        /// Uses string ==, which compares ordinally and case-sensitively, so "Nos" and "NOS" are
        /// different units. Two null units are equal.
        /// </summary>
        public override bool Equals(object obj) => obj is UnitMaster other && other.Unit == Unit;
        /// <summary>
        /// Must agree with Equals, or Distinct and hash sets would keep duplicates. Equal units
        /// give equal hashes, and a null unit hashes to 0.
        /// </summary>
        public override int GetHashCode() => Unit?.GetHashCode() ?? 0;
    }
}

namespace BusinessEntity.ViewModel
{
    /// <summary>
    /// A ledger as shown in a selection list: id, name, parent group and closing balance.
    /// </summary>
    public class LedgerViewModel
    {
        public string LedgerId { get; set; }

        public string Name { get; set; }

        public string Parent { get; set; }

        public decimal ClosingBalance { get; set; }
    }
}

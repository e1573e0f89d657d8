/*
 * Pairs a reference number with an amount, both kept as the raw strings given to the constructor,
 * with no parsing or checks.
 */
namespace BusinessEntity
{
    public class BankSettlementEntity
    {
        public BankSettlementEntity(string referenceNumber, string amount)
        {
            ReferenceNumber = referenceNumber;
            Amount = amount;
        }

        public string Amount { get; set; }

        public string ReferenceNumber { get; set; }
    }
}

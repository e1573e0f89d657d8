/*
 * Holds one mapping from a PririRa column name to a payment settlement column name, together with
 * creation audit fields.
 */
using System;

namespace BusinessEntity.ECommerce.Flipkart
{
    /// <summary>
    /// Pairs an PririRa column with a Flipkart payment settlement column.
    /// </summary>
    public class FlipkartPaymentSettlementFieldMapping
    {
        public string PririRaColumnName { get; set; }
        /// <summary>
        /// FlipkartFieldMapping uses this same property name, so only the type tells a settlement
        /// mapping apart.
        /// </summary>
        public string FlipkartColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public FlipkartPaymentSettlementFieldMapping() { }

        public FlipkartPaymentSettlementFieldMapping(string pririRaColumnName, string flipkartColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            FlipkartColumnName = flipkartColumnName;
        }
    }
}

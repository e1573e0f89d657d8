/*
 * Holds one mapping from a PririRa column name to a payment settlement column name, with creation
 * audit fields.
 */
using System;

namespace BusinessEntity.ECommerce.Amazon
{
    /// <summary>
    /// Pairs an PririRa column with an Amazon payment settlement column.
    /// </summary>
    public class AmazonPaymentSettlementFieldMapping
    {
        public string PririRaColumnName { get; set; }
        /// <summary>
        /// AmazonFieldMapping uses the same property name, so only the type tells a settlement
        /// mapping apart.
        /// </summary>
        public string AmazonColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public AmazonPaymentSettlementFieldMapping() { }

        public AmazonPaymentSettlementFieldMapping(string pririRaColumnName, string amazonColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            AmazonColumnName = amazonColumnName;
        }
    }
}

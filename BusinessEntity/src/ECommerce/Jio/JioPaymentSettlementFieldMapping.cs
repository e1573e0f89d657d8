/*
 * Holds one mapping from a PririRa column name to a Jio payment settlement column name, together
 * with creation audit fields.
 */
using System;

namespace BusinessEntity.ECommerce.Jio
{
    /// <summary>
    /// Pairs an PririRa column with a Jio payment settlement column.
    /// </summary>
    public class JioPaymentSettlementFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string JioColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public JioPaymentSettlementFieldMapping() { }

        public JioPaymentSettlementFieldMapping(string pririRaColumnName, string JioColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            // The parameter has the same name as the property, so this. is required; without it
            // the parameter is assigned to itself and JioColumnName stays null.
            this.JioColumnName = JioColumnName;
        }
    }
}

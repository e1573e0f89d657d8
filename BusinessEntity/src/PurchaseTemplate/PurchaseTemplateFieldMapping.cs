/*
 * Pairs a PririRa column name with a purchase template column name and adds audit fields.
 */
using System;

namespace BusinessEntity.PurchaseTemplate
{
    public class PurchaseTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string PurchaseTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public PurchaseTemplateFieldMapping() { }
        /// <summary>
        /// Only the two names are set here, so CreatedBy stays null and CreatedDate stays
        /// DateTime.MinValue.
        /// </summary>
        public PurchaseTemplateFieldMapping(string pririRaColumnName, string purchaseTemplateColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            PurchaseTemplateColumnName = purchaseTemplateColumnName;
        }
    }
}

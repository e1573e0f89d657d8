/*
 * Holds one mapping from a PririRa column name to a bank template column name, together with who
 * created the mapping and when.
 */
using System;

namespace BusinessEntity.BankTemplate
{
    /// <summary>
    /// Pairs an PririRa column with a bank statement template column.
    /// </summary>
    public class BankTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string BankTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public BankTemplateFieldMapping() { }

        /// <summary>
        /// Stores both names exactly as given and does not check for null or empty values;
        /// CreatedBy stays null and CreatedDate stays default(DateTime).
        /// </summary>
        public BankTemplateFieldMapping(string pririRaColumnName, string bankTemplateColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            BankTemplateColumnName = bankTemplateColumnName;
        }
    }
}

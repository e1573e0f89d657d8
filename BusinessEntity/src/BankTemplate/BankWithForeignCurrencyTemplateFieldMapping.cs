using System;

namespace BusinessEntity.BankTemplate
{
    /// <summary>
    /// Pairs an PririRa column with a column of a bank template that carries foreign currency.
    /// </summary>
    public class BankWithForeignCurrencyTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string BankWithForeignCurrencyTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public BankWithForeignCurrencyTemplateFieldMapping() { }

        /// <summary>
        /// The parameter is named bankTemplateColumnName but fills
        /// BankWithForeignCurrencyTemplateColumnName.
        /// </summary>
        public BankWithForeignCurrencyTemplateFieldMapping(string pririRaColumnName, string bankTemplateColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            BankWithForeignCurrencyTemplateColumnName = bankTemplateColumnName;
        }
    }
}

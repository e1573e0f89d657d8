/*
 * Declares local storage for bank templates with foreign-currency field mappings: save a list
 * along with a user name, clear through a parameterless delete, fetch the mappings, and list
 * template names.
 */
using BusinessEntity.BankTemplate;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.BankTemplate
{
    public interface IBankWithForeignCurrencyTemplateFieldMappingDl
    {
        void AddBankWithForeignCurrencyTemplateFieldMapping(List<BankWithForeignCurrencyTemplateFieldMapping> bankWithForeignCurrencyTemplateFieldMappings, string userName);

        void DeleteBankWithForeignCurrencyTemplateFieldMappings();

        List<BankWithForeignCurrencyTemplateFieldMapping> GetBankWithForeignCurrencyTemplateFieldMappings();

        /// <summary>
        /// Returns bare names as strings, separate from the full mapping objects that the getter
        /// above returns.
        /// </summary>
        List<string> GetTemplateNames();
    }
}

/*
 * Defines storage of foreign-currency bank template field mappings, with the same four operations
 * as the plain bank template contract but its own mapping type. Template names are returned as
 * plain strings.
 */
using System.Collections.Generic;
using BusinessEntity.BankTemplate;

namespace LocalDbBusinessLayer.Interface.BankTemplate
{
    public interface IBankWithForeignCurrencyTemplateFieldMappingBl
    {
        void DeleteBankWithForeignCurrencyTemplateFieldMappings();
        void AddBankWithForeignCurrencyTemplateFieldMapping(List<BankWithForeignCurrencyTemplateFieldMapping> bankWithForeignCurrencyTemplateFieldMappings, string userName);
        List<BankWithForeignCurrencyTemplateFieldMapping> GetBankWithForeignCurrencyTemplateFieldMappings();
        List<string> GetBankWithForeignCurrencyTemplateNames();
    }
}

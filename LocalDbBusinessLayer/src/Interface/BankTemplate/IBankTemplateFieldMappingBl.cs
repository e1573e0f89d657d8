/*
 * Defines storage of bank template field mappings: a parameterless delete, an add that takes a
 * list plus user name, a read of all mappings, and template names.
 */
using System.Collections.Generic;
using BusinessEntity.BankTemplate;

namespace LocalDbBusinessLayer.Interface.BankTemplate
{
    public interface IBankTemplateFieldMappingBl
    {
        void DeleteBankTemplateFieldMappings();
        void AddBankTemplateFieldMapping(List<BankTemplateFieldMapping> bankTemplateFieldMappings, string userName);
        List<BankTemplateFieldMapping> GetBankTemplateFieldMappings();
        List<string> GetBankTemplateNames();
    }
}

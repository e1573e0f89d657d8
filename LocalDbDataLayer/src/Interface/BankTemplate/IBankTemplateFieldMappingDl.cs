/*
 * Declares local-database operations for bank template field mappings: store a list with a user
 * name, delete without any filter argument, read the list back, and list template names.
 */
using BusinessEntity.BankTemplate;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.BankTemplate
{
    public interface IBankTemplateFieldMappingDl
    {
        void AddBankTemplateFieldMapping(List<BankTemplateFieldMapping> BankTemplateFieldMappings, string userName);

        void DeleteBankTemplateFieldMappings();

        List<BankTemplateFieldMapping> GetBankTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}

using System.Collections.Generic;
using BusinessEntity.CreditNotesByColumnTemplate;

namespace LocalDbBusinessLayer.Interface.CreditNotesByColumnTemplate
{
    /// <summary>
    /// Contract for one company's stored credit notes by column template field mappings.
    /// </summary>
    public interface ICreditNotesByColumnTemplateFieldMappingBl
    {
        void AddCreditNotesByColumnTemplateFieldMapping(List<CreditNotesByColumnTemplateFieldMapping> creditNotesByColumnTemplateFieldMappings, string userName);

        void DeleteCreditNotesByColumnTemplateFieldMappings();

        List<CreditNotesByColumnTemplateFieldMapping> GetCreditNotesByColumnTemplateFieldMappings();

        List<string> GetCreditNotesByColumnTemplateNames();
    }
}

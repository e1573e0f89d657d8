using System.Collections.Generic;
using BusinessEntity.DebitNotesByColumnTemplate;

namespace LocalDbBusinessLayer.Interface.DebitNotesByColumnTemplate
{
    /// <summary>
    /// Contract for one company's stored debit notes by column template field mappings.
    /// </summary>
    public interface IDebitNotesByColumnTemplateFieldMappingBl
    {
        void AddDebitNotesByColumnTemplateFieldMapping(List<DebitNotesByColumnTemplateFieldMapping> debitNotesByColumnTemplateFieldMappings, string userName);

        void DeleteDebitNotesByColumnTemplateFieldMappings();

        List<DebitNotesByColumnTemplateFieldMapping> GetDebitNotesByColumnTemplateFieldMappings();

        List<string> GetDebitNotesByColumnTemplateNames();
    }
}

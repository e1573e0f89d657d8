/*
 * Declares local storage for credit-notes-by-column template field mappings: a list is saved with
 * the user's name, cleared by a delete that takes no arguments, and read back whole.
 */
using BusinessEntity.CreditNotesByColumnTemplate;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.CreditNotesByColumnTemplate
{
    public interface ICreditNotesByColumnTemplateFieldMappingDl
    {
        void AddCreditNotesByColumnTemplateFieldMapping(List<CreditNotesByColumnTemplateFieldMapping> creditNotesTemplateFieldMappings, string userName);

        void DeleteCreditNotesByColumnTemplateFieldMappings();

        List<CreditNotesByColumnTemplateFieldMapping> GetCreditNotesByColumnTemplateFieldMappings();

        /// <summary>
        /// Gives only the template names as strings, without loading the mapping objects.
        /// </summary>
        List<string> GetTemplateNames();
    }
}

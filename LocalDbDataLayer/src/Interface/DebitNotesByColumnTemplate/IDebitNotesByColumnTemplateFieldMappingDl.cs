/*
 * Declares local storage for debit-notes-by-column template field mappings, in the same shape as
 * the credit-notes interface: add a list with a user name, delete without arguments, and read
 * back.
 */
using BusinessEntity.DebitNotesByColumnTemplate;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.DebitNotesByColumnTemplate
{
    public interface IDebitNotesByColumnTemplateFieldMappingDl
    {
        void AddDebitNotesByColumnTemplateFieldMapping(List<DebitNotesByColumnTemplateFieldMapping> creditNotesTemplateFieldMappings, string userName);

        void DeleteDebitNotesByColumnTemplateFieldMappings();

        List<DebitNotesByColumnTemplateFieldMapping> GetDebitNotesByColumnTemplateFieldMappings();

        /// <summary>
        /// Returns template names as plain strings rather than mapping objects.
        /// </summary>
        List<string> GetTemplateNames();
    }
}

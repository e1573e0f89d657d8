using System.Collections.Generic;
using BusinessEntity.JournalByColumnTemplate;

namespace LocalDbDataLayer.Interface.JournalByColumnTemplate
{
    /// <summary>
    /// Contract for one company's stored journal by column template field mappings.
    /// </summary>
    public interface IJournalByColumnTemplateFieldMappingDl
    {
        void AddJournalByColumnTemplateFieldMapping(List<JournalByColumnTemplateFieldMapping> journalByColumnTemplateFieldMappings, string userName);

        void DeleteJournalByColumnTemplateFieldMappings();

        List<JournalByColumnTemplateFieldMapping> GetJournalByColumnTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}

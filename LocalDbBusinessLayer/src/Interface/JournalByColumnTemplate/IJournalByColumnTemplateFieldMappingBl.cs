using System.Collections.Generic;
using BusinessEntity.JournalByColumnTemplate;

namespace LocalDbBusinessLayer.Interface.JournalByColumnTemplate
{
    /// <summary>
    /// Contract for one company's stored journal by column template field mappings.
    /// </summary>
    public interface IJournalByColumnTemplateFieldMappingBl
    {
        void AddJournalByColumnTemplateFieldMapping(List<JournalByColumnTemplateFieldMapping> JournalByColumnTemplateFieldMappings, string userName);

        void DeleteJournalByColumnTemplateFieldMappings();

        List<JournalByColumnTemplateFieldMapping> GetJournalByColumnTemplateFieldMappings();

        List<string> GetJournalByColumnTemplateNames();
    }
}

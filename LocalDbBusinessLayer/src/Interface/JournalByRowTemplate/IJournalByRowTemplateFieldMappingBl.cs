using System.Collections.Generic;
using BusinessEntity.JournalByRowTemplate;

namespace LocalDbBusinessLayer.Interface.JournalByRowTemplate
{
    /// <summary>
    /// Contract for one company's stored journal by row template field mappings.
    /// </summary>
    public interface IJournalByRowTemplateFieldMappingBl
    {
        void AddJournalByRowTemplateFieldMapping(List<JournalByRowTemplateFieldMapping> JournalByRowTemplateFieldMappings, string userName);

        void DeleteJournalByRowTemplateFieldMappings();

        List<JournalByRowTemplateFieldMapping> GetJournalByRowTemplateFieldMappings();

        List<string> GetJournalByRowTemplateNames();
    }
}

using System.Collections.Generic;
using BusinessEntity.JournalByRowTemplate;

namespace LocalDbDataLayer.Interface.JournalByRowTemplate
{
    /// <summary>
    /// Contract for one company's stored journal by row template field mappings.
    /// </summary>
    public interface IJournalByRowTemplateFieldMappingDl
    {
        void AddJournalByRowTemplateFieldMapping(List<JournalByRowTemplateFieldMapping> JournalByRowTemplateFieldMappings, string userName);

        void DeleteJournalByRowTemplateFieldMappings();

        List<JournalByRowTemplateFieldMapping> GetJournalByRowTemplateFieldMappings();

        List<string> GetTemplateNames();
    }
}

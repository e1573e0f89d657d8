/*
 * Pairs a PririRa column name with a journal-by-row template column name and adds audit fields.
 */
using System;

namespace BusinessEntity.JournalByRowTemplate
{
    public class JournalByRowTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string JournalByRowTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public JournalByRowTemplateFieldMapping() { }
        /// <summary>
        /// Only the two names are set here, so CreatedBy stays null and CreatedDate stays
        /// DateTime.MinValue.
        /// </summary>
        public JournalByRowTemplateFieldMapping(string pririRaColumnName, string journalByRowTemplateColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            JournalByRowTemplateColumnName = journalByRowTemplateColumnName;
        }
    }
}

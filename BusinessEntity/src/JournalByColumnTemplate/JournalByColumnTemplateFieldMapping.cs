/*
 * Pairs a PririRa column name with a journal-by-column template column name and adds audit fields.
 */
using System;

namespace BusinessEntity.JournalByColumnTemplate
{
    public class JournalByColumnTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string JournalByColumnTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public JournalByColumnTemplateFieldMapping() { }
        /// <summary>
        /// Only the two names are set here, so CreatedBy stays null and CreatedDate stays
        /// DateTime.MinValue.
        /// </summary>
        public JournalByColumnTemplateFieldMapping(string pririRaColumnName, string journalByColumnTemplateColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            JournalByColumnTemplateColumnName = journalByColumnTemplateColumnName;
        }
    }
}

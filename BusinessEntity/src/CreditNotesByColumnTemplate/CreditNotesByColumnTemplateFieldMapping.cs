/*
 * Holds one mapping from a PririRa column name to a credit-note template column name, together
 * with audit fields recording who created the mapping and when.
 */
using System;

namespace BusinessEntity.CreditNotesByColumnTemplate
{
    /// <summary>
    /// Pairs an PririRa column with a credit-note template column.
    /// </summary>
    public class CreditNotesByColumnTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string CreditNotesByColumnTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public CreditNotesByColumnTemplateFieldMapping() { }

        /// <summary>
        /// The creditNotesTemplateColumnName argument goes into
        /// CreditNotesByColumnTemplateColumnName; neither name is checked, and the audit fields
        /// keep their defaults.
        /// </summary>
        public CreditNotesByColumnTemplateFieldMapping(string pririRaColumnName, string creditNotesTemplateColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            CreditNotesByColumnTemplateColumnName = creditNotesTemplateColumnName;
        }
    }
}

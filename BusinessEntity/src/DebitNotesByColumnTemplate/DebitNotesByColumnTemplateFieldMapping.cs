/*
 * Holds one mapping from a PririRa column name to a debit-note template column name, together with
 * audit fields recording who created the mapping and when.
 */
using System;

namespace BusinessEntity.DebitNotesByColumnTemplate
{
    /// <summary>
    /// Pairs an PririRa column with a debit-note template column.
    /// </summary>
    public class DebitNotesByColumnTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string DebitNotesByColumnTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public DebitNotesByColumnTemplateFieldMapping() { }

        /// <summary>
        /// The debitNotesTemplateColumnName argument goes into
        /// DebitNotesByColumnTemplateColumnName; neither name is checked, and the audit fields keep
        /// their defaults.
        /// </summary>
        public DebitNotesByColumnTemplateFieldMapping(string pririRaColumnName, string debitNotesTemplateColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            DebitNotesByColumnTemplateColumnName = debitNotesTemplateColumnName;
        }
    }
}

using System;

namespace BusinessEntity.SalesTemplate
{
    /// <summary>
    /// Maps a tool column name to a sales template column.
    /// </summary>
    public class SalesTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string SalesTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}

using System;

namespace BusinessEntity.SalesWithInventoryByColumnTemplate
{
    /// <summary>
    /// Maps a tool column name to a column of the by-column sales-with-inventory template.
    /// </summary>
    public class SalesWithInventoryByColumnTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string SalesWithInventoryByColumnTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}

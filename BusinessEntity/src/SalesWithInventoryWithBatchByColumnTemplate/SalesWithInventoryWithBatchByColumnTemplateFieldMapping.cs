using System;

namespace BusinessEntity.SalesWithInventoryWithBatchByColumnTemplate
{
    /// <summary>
    /// Maps a tool column name to a column of the by-column sales-with-inventory-and-batch template.
    /// </summary>
    public class SalesWithInventoryWithBatchByColumnTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string SalesWithInventoryWithBatchByColumnTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}

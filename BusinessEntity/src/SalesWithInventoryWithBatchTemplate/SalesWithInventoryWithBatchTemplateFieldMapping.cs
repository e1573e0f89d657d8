using System;

namespace BusinessEntity.SalesWithInventoryWithBatchTemplate
{
    /// <summary>
    /// Maps a tool column name to a sales-with-inventory-and-batch template column.
    /// </summary>
    public class SalesWithInventoryWithBatchTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string SalesWithInventoryWithBatchTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}

using System;

namespace BusinessEntity.SalesWithInventoryTemplate
{
    /// <summary>
    /// Maps a tool column name to a sales-with-inventory template column.
    /// </summary>
    public class SalesWithInventoryTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string SalesWithInventoryTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}

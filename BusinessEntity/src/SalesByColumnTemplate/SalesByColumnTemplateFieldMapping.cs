using System;

namespace BusinessEntity.SalesByColumnTemplate
{
    /// <summary>
    /// Maps a tool column name to a column of the by-column sales template.
    /// </summary>
    public class SalesByColumnTemplateFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string SalesByColumnTemplateColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}

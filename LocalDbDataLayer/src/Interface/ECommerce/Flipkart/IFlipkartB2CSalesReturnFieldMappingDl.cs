using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2C sales return field mappings.
    /// </summary>
    public interface IFlipkartB2CSalesReturnFieldMappingDl
    {
        void AddFlipkartB2CSalesReturnFieldMapping(List<FlipkartFieldMapping> flipkartSalesReturnFieldMappings, string userName);

        void DeleteFlipkartB2CSalesReturnFieldMappings();

        List<FlipkartFieldMapping> GetFlipkartB2CSalesReturnFieldMappings();
    }
}

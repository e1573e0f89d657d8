using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbBusinessLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2B sales return field mappings.
    /// </summary>
    public interface IFlipkartB2BSalesReturnFieldMappingBl
    {
        void AddFlipkartB2BSalesReturnFieldMapping(List<FlipkartFieldMapping> flipkartSalesReturnFieldMappings, string userName);

        void DeleteFlipkartB2BSalesReturnFieldMappings();

        List<FlipkartFieldMapping> GetFlipkartB2BSalesReturnFieldMappings();
    }
}

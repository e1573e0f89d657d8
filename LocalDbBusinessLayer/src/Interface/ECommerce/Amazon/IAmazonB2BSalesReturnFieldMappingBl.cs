using System.Collections.Generic;
using BusinessEntity.ECommerce.Amazon;

namespace LocalDbBusinessLayer.Interface.ECommerce.Amazon
{
    /// <summary>
    /// Contract for one company's stored Amazon B2B sales return field mappings.
    /// </summary>
    public interface IAmazonB2BSalesReturnFieldMappingBl
    {
        void AddAmazonB2BSalesReturnFieldMapping(List<AmazonFieldMapping> amazonSalesReturnFieldMappings, string userName);

        void DeleteAmazonB2BSalesReturnFieldMappings();

        List<AmazonFieldMapping> GetAmazonB2BSalesReturnFieldMappings();
    }
}

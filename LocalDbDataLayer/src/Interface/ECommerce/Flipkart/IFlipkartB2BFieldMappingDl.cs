using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2B field mappings.
    /// </summary>
    public interface IFlipkartB2BFieldMappingDl
    {
        void AddFlipkartB2BFieldMapping(List<FlipkartFieldMapping> flipkartFieldMappings, string userName);

        void DeleteFlipkartB2BFieldMappings();

        List<FlipkartFieldMapping> GetFlipkartB2BFieldMappings();
    }
}

using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart B2C field mappings.
    /// </summary>
    public interface IFlipkartB2CFieldMappingDl
    {
        void AddFlipkartB2CFieldMapping(List<FlipkartFieldMapping> flipkartFieldMappings, string userName);

        void DeleteFlipkartB2CFieldMappings();

        List<FlipkartFieldMapping> GetFlipkartB2CFieldMappings();
    }
}

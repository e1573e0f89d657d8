/*
 * Declares add, read and parameterless delete of Amazon B2B field mappings held as
 * AmazonFieldMapping lists, with the user name passed on add.
 */
using BusinessEntity.ECommerce.Amazon;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Amazon
{
    public interface IAmazonB2BFieldMappingDl
    {
        void AddAmazonB2BFieldMapping(List<AmazonFieldMapping> amazonFieldMappings, string userName);

        List<AmazonFieldMapping> GetAmazonB2BFieldMappings();

        void DeleteAmazonB2BFieldMappings();
    }
}

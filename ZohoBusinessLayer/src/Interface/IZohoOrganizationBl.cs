/*
 * Declares one call that returns organization detail for a given configuration.
 */
using BusinessEntity.Interface;
using ZohoResponseEntity;

namespace ZohoBusinessLayer.Interface
{
    public interface IZohoOrganizationBl
    {
        OrganizationObject GetZohoOrganizationDetail(IZohoConfiguration zohoConfiguration);
    }
}

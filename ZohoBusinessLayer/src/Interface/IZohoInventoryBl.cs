/*
 * Declares inventory operations: reading items as StockItem entities, and creating one from a
 * request object, which returns the Zoho create-inventory response.
 */
using System.Collections.Generic;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using ZohoResponseEntity;

namespace ZohoBusinessLayer.Interface
{
    public interface IZohoInventoryBl
    {
        List<StockItem> GetZohoInventories(IZohoConfiguration zohoConfiguration);
        CreateInventoryResponse CreateZohoInventory(IZohoConfiguration zohoConfiguration, CreateInventoryRequestObject createInventoryRequestObject);
    }
}

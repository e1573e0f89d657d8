using System.Collections.Generic;
using System.Data;
using BusinessEntity;
using BusinessEntity.Interface;
using Ledger = BusinessEntity.Ledger;

namespace ZohoBusinessLayer.Interface
{
    /// <summary>
    /// Contract for reading and creating invoices.
    /// </summary>
    public interface IZohoInvoiceBl
    {
        void GetZohoInvoices(IZohoConfiguration zohoConfiguration);
        /// <summary>
        /// Creates an invoice from a single data row.
        /// </summary>
        void CreateZohoInvoice(IZohoConfiguration zohoConfiguration, DataRow row);
        /// <summary>
        /// Creates a bill from a single purchase data row.
        /// </summary>
        void CreateZohoBill(IZohoConfiguration zohoConfiguration, DataRow row);
        /// <summary>
        /// Builds one bill from several purchase rows with items, looking up the supplier in the
        /// supplied list.
        /// </summary>
        ZohoResponseEntity.CreateBillResponse CreateZohoBillForPurchaseWithInventory(IZohoConfiguration zohoConfiguration, List<DataRow> rows, List<Ledger> purchasePartyNameLedgers);
        /// <summary>
        /// Builds one invoice from several rows, looking up parties and stock items in the supplied
        /// lists.
        /// </summary>
        ZohoResponseEntity.CreateInvoiceResponse CreateZohoInvoiceForSalesWithInventory(IZohoConfiguration zohoConfiguration,List<DataRow> rows,List<Ledger> salesPartyNameLedgers, List<StockItem> stockItems);
    }
}

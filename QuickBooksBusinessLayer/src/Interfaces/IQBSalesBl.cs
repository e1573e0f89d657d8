/*
 * Contract for reading QuickBooks sales: filtered invoices, filtered invoices with inventory line
 * detail, and unfiltered sales orders; QBSalesBl implements it.
 */
using BusinessEntity;
using BusinessEntity.QuickBooks;
using System.Collections.Generic;

namespace QuickBooksBusinessLayer.Interfaces
{
  public interface IQBSalesBl
  {
    List<SalesEntity> GetSalesInvoices(FilterCriteria filterCriteria);
    List<SalesWithInventoryEntity> GetSalesOrders();
    List<SalesWithInventoryEntity> GetSalesWithInventoryInvoices(FilterCriteria filterCriteria);
  }
}

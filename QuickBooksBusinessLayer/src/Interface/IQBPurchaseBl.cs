/*
 * Contract for reading QuickBooks purchase invoices that match filter criteria, either with
 * inventory item detail or as plain purchase entries.
 */
using BusinessEntity;
using BusinessEntity.QuickBooks;
using System.Collections.Generic;

namespace QuickBooksBusinessLayer.Interface
{
  public interface IQBPurchaseBl
  {
    List<PurchaseWithInventoryEntity> GetPurchaseWithInventoryInvoices(FilterCriteria filterCriteria);
    List<PurchaseEntity> GetPurchaseInvoices(FilterCriteria filterCriteria);
  }
}

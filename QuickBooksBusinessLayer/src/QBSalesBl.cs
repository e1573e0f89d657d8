/*
 * Turns QuickBooks sales receipts and invoices into flat sales entities, fetching them through a
 * QuickBooksService built from the injected configuration on each call. GetSalesOrders yields one
 * entity per receipt. The two invoice methods yield one entity per sales-item line and copy the
 * invoice header onto each. For invoice lines, a tax line is attached when its taxable amount
 * equals the line amount and its rate is found by Id in the shared QuickBookData.TaxEntities
 * collection. Taxes are attached only for rates that collection already holds. Every method logs
 * any exception and rethrows it.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using Intuit.Ipp.Data;
using log4net;
using QuickBooksBusinessLayer.Interfaces;
using QuickBooksServiceLayer;
using QuickBooksServiceLayer.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Utility;

namespace QuickBooksBusinessLayer
{
  public class QBSalesBl : IQBSalesBl
  {
    /// <summary>
    /// The setter is public, so the configuration can be replaced after construction; each method
    /// reads it at the moment it creates its service.
    /// </summary>
    public IQuickBooksConfiguration QuickBooksConfiguration { get; set; }
    /// <summary>
    /// Logger named after this class, found through reflection on the declaring type.
    /// </summary>
    private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public QBSalesBl(IQuickBooksConfiguration quickBooksConfiguration)
    {
      QuickBooksConfiguration = quickBooksConfiguration;
    }

    /// <summary>
    /// Builds one entity per sales receipt. When a receipt has several sales-item lines, each line
    /// overwrites the inventory fields, so the entity ends up with the last line's values. Lines of
    /// other detail types are ignored.
    /// </summary>
    public List<SalesWithInventoryEntity> GetSalesOrders()
    {
      try
      {
        IQuickBooksService quickBooksService = new QuickBooksService(QuickBooksConfiguration);
        List<SalesReceipt> salesReceipts = quickBooksService.GetSalesDetails();

        List<SalesWithInventoryEntity> salesEntities = new List<SalesWithInventoryEntity>();
        foreach (SalesReceipt salesReceipt in salesReceipts)
        {
          SalesWithInventoryEntity invoice = new SalesWithInventoryEntity();
          invoice.InvoiceDate = salesReceipt.TxnDate;
          invoice.InvoiceNumber = salesReceipt.DocNumber;
          invoice.CustomerName = salesReceipt.CustomerRef?.name;
          invoice.Narration = salesReceipt.CustomerMemo?.Value;
          invoice.Discount = salesReceipt.DiscountRate;
          var taxPercent = (salesReceipt.TxnTaxDetail.TaxLine[0].AnyIntuitObject as TaxLineDetail).TaxRateRef.Value;

          // A null or empty line list leaves the receipt's entity with only its header fields, and
          // it is still added.
          if (salesReceipt.Line != null && salesReceipt.Line.Any())
          {
            foreach (Line transactionLine in salesReceipt.Line)
            {
              if (LineDetailTypeEnum.SalesItemLineDetail.Equals(transactionLine.DetailType))
              {
                invoice.InventoryAmount = transactionLine.Amount;

                if (transactionLine.AnyIntuitObject is SalesItemLineDetail purchaseItemLineDetail)
                {
                  invoice.InventoryQty = purchaseItemLineDetail.Qty;
                  invoice.InventoryName = purchaseItemLineDetail.ItemRef?.name;
                  invoice.UnitOfMeasurement = purchaseItemLineDetail.UOMRef?.Unit;
                  // TryParse returns false for null or non-numeric text, which leaves
                  // InventoryRate at its default; parsing uses the current culture.
                  if (decimal.TryParse(purchaseItemLineDetail.AnyIntuitObject?.ToString(), out var rate))
                  {
                    invoice.InventoryRate = rate;
                  }

                  invoice.SalesLedgerName = purchaseItemLineDetail.ItemAccountRef?.name;
                }
              }
            }
          }
          salesEntities.Add(invoice);
        }

        // On failure, the bare throw below rethrows the original exception with its stack trace
        // after it has been logged.
        return salesEntities;
      }
      catch (Exception ex)
      {
        _logger.Error($"Exception while getting account details. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
        throw;
      }
    }

    /// <summary>
    /// Builds one entity per sales-item line. An invoice with three item lines gives three entities
    /// that share date, number, customer, memo and discount. Invoices with null or empty line lists
    /// add nothing.
    /// </summary>
    public List<SalesWithInventoryEntity> GetSalesWithInventoryInvoices(FilterCriteria filterCriteria)
    {
      try
      {
        IQuickBooksService quickBooksService = new QuickBooksService(QuickBooksConfiguration);
        List<Invoice> invoices = quickBooksService.GetSalesWithInventoryInvoices(filterCriteria);

        List<SalesWithInventoryEntity> salesEntities = new List<SalesWithInventoryEntity>();
        foreach (Invoice invoice in invoices)
        {
          if (invoice.Line != null && invoice.Line.Any())
          {
            foreach (Line transactionLine in invoice.Line)
            {
              if (LineDetailTypeEnum.SalesItemLineDetail.Equals(transactionLine.DetailType))
              {
                SalesWithInventoryEntity salesEntity = new SalesWithInventoryEntity();
                salesEntity.InvoiceDate = invoice.TxnDate;
                salesEntity.InvoiceNumber = invoice.DocNumber;
                salesEntity.CustomerName = invoice.CustomerRef?.name;
                salesEntity.Narration = invoice.CustomerMemo?.Value;
                salesEntity.Discount = invoice.DiscountRate;

                salesEntity.InventoryAmount = transactionLine.Amount;
                // TotalAmount starts at the new entity's default, adds the line amount, then adds
                // each matched tax amount. For example, a line of 100 with a tax line taxable on
                // 100 and amount 18 gives 118.
                salesEntity.TotalAmount += transactionLine.Amount;

                if (transactionLine.AnyIntuitObject is SalesItemLineDetail purchaseItemLineDetail)
                {
                  salesEntity.InventoryQty = purchaseItemLineDetail.Qty;
                  salesEntity.InventoryName = purchaseItemLineDetail.ItemRef?.name;
                  // Unlike GetSalesOrders, a missing unit becomes an empty string here.
                  salesEntity.UnitOfMeasurement = purchaseItemLineDetail.UOMRef?.Unit ?? string.Empty;
                  if (decimal.TryParse(purchaseItemLineDetail.AnyIntuitObject?.ToString(), out var rate))
                  {
                    salesEntity.InventoryRate = rate;
                  }

                  salesEntity.SalesLedgerName = purchaseItemLineDetail.ItemAccountRef?.name;
                  // Tax lines are searched only when the line detail is a SalesItemLineDetail; a
                  // line of another shape gets no taxes.
                  if (invoice.TxnTaxDetail != null && invoice.TxnTaxDetail.TaxLine != null)
                  {
                    foreach (Line taxTransaction in invoice.TxnTaxDetail.TaxLine)
                    {
                      var taxLineDetail = taxTransaction.AnyIntuitObject as TaxLineDetail;
                      if (taxLineDetail != null)
                      {
                        // A tax line belongs to this sales line only when its taxable amount
                        // equals the line amount. Two lines with equal amounts both pick up the
                        // same tax line. A tax line whose taxable amount is the sum of several
                        // lines matches none of them.
                        if (taxLineDetail.NetAmountTaxable.Equals(transactionLine.Amount))
                        {
                          // The rate is looked up by Id in the shared static
                          // QuickBookData.TaxEntities. With no match, the tax is neither attached
                          // nor added to the total.
                          TaxEntity matchingTaxEntity = QuickBookData.TaxEntities.FirstOrDefault(te => te.Id.Equals(taxLineDetail?.TaxRateRef?.Value));
                          if (matchingTaxEntity != null)
                          {
                            // A new TaxEntity is built from the matched one, so TaxAmount is set
                            // on the new object and not on the entry held in
                            // QuickBookData.TaxEntities.
                            var taxEntity = new TaxEntity(matchingTaxEntity);
                            taxEntity.TaxAmount = taxTransaction.Amount;
                            salesEntity.TotalAmount += taxTransaction.Amount;
                            salesEntity.TaxEntities.Add(taxEntity);
                          }
                        }
                      }
                    }
                  }
                }

                // The entity is added even when the detail is not a SalesItemLineDetail; in that
                // case only the header and amount fields are set.
                salesEntities.Add(salesEntity);
              }
            }
          }
        }

        return salesEntities;
      }
      catch (Exception ex)
      {
        _logger.Error($"Exception while getting sales invoices. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
        throw;
      }
    }

    /// <summary>
    /// Uses the same per-line expansion and tax matching as GetSalesWithInventoryInvoices. It
    /// records the line's ledger name and amount as a SalesLedgerEntity in place of inventory
    /// fields, and it sets no discount.
    /// </summary>
    public List<SalesEntity> GetSalesInvoices(FilterCriteria filterCriteria)
    {
      try
      {
        IQuickBooksService quickBooksService = new QuickBooksService(QuickBooksConfiguration);
        List<Invoice> invoices = quickBooksService.GetSalesInvoices(filterCriteria);

        List<SalesEntity> salesEntities = new List<SalesEntity>();
        foreach (Invoice invoice in invoices)
        {
          if (invoice.Line != null && invoice.Line.Any())
          {
            foreach (Line transactionLine in invoice.Line)
            {
              if (LineDetailTypeEnum.SalesItemLineDetail.Equals(transactionLine.DetailType))
              {
                SalesEntity salesEntity = new SalesEntity();
                salesEntity.InvoiceDate = invoice.TxnDate;
                salesEntity.InvoiceNumber = invoice.DocNumber;
                salesEntity.CustomerName = invoice.CustomerRef?.name;
                salesEntity.Narration = invoice.CustomerMemo?.Value;
                // The total starts from the line amount and then takes matched tax amounts, as in
                // the inventory variant.
                salesEntity.TotalAmount += transactionLine.Amount;

                if (transactionLine.AnyIntuitObject is SalesItemLineDetail purchaseItemLineDetail)
                {
                  // Each entity gets at most one ledger entry, since a new entity is made for
                  // every line.
                  salesEntity.SalesLedgerEntities.Add(new SalesLedgerEntity(purchaseItemLineDetail.ItemAccountRef?.name, transactionLine.Amount));
                  if (invoice.TxnTaxDetail != null && invoice.TxnTaxDetail.TaxLine != null)
                  {
                    foreach (Line taxTransaction in invoice.TxnTaxDetail.TaxLine)
                    {
                      var taxLineDetail = taxTransaction.AnyIntuitObject as TaxLineDetail;
                      if (taxLineDetail != null)
                      {
                        if (taxLineDetail.NetAmountTaxable.Equals(transactionLine.Amount))
                        {
                          TaxEntity matchingTaxEntity = QuickBookData.TaxEntities.FirstOrDefault(te => te.Id.Equals(taxLineDetail?.TaxRateRef?.Value));
                          if (matchingTaxEntity != null)
                          {
                            var taxEntity = new TaxEntity(matchingTaxEntity);
                            taxEntity.TaxAmount = taxTransaction.Amount;
                            salesEntity.TotalAmount += taxTransaction.Amount;
                            salesEntity.TaxEntities.Add(taxEntity);
                          }
                        }
                      }
                    }
                  }
                }

                salesEntities.Add(salesEntity);
              }
            }
          }
        }

        return salesEntities;
      }
      catch (Exception ex)
      {
        _logger.Error($"Exception while getting sales invoices. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
        throw;
      }
    }
  }
}

/*
 * Turns bills fetched through QuickBooksService into two report shapes.
 * GetPurchaseWithInventoryInvoices emits one entity for each item-based line and repeats the
 * bill's header on each. GetPurchaseInvoices emits one entity for each bill, with a ledger row for
 * each expense or TDS line. Both build a new service from the stored configuration, pass the
 * filter criteria through, and attach taxes by pairing each bill tax line with every expense line
 * whose amount equals the tax line's taxable amount. Tax rates are looked up by id in the shared
 * list BusinessEntity.QuickBookData.TaxEntities, and tax lines whose rate id has no entry there
 * are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using log4net;
using Intuit.Ipp.Data;
using QuickBooksBusinessLayer.Interface;
using QuickBooksServiceLayer;
using QuickBooksServiceLayer.Interface;
using Utility;

namespace QuickBooksBusinessLayer
{
    /// <summary>
    /// Defines the <see cref="QBPurchaseBl" />
    /// </summary>
    public class QBPurchaseBl : IQBPurchaseBl
    {
        #region Public Properties
        public IQuickBooksConfiguration QuickBooksConfiguration { get; set; }
        #endregion

        #region Constructors
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        public QBPurchaseBl(IQuickBooksConfiguration quickBooksConfiguration)
        {
            QuickBooksConfiguration = quickBooksConfiguration;
        }
        #endregion
        /// <summary>
        /// Gets the purchase with inventory entities.
        /// </summary>
        /// <returns></returns>
        ///
        public List<PurchaseWithInventoryEntity> GetPurchaseWithInventoryInvoices(FilterCriteria filterCriteria)
        {
            try
            {
                IQuickBooksService quickBooksService = new QuickBooksService(QuickBooksConfiguration);
                // This is the same service call that GetPurchaseInvoices makes, so both reports
                // read the same bills for the same filter.
                var bills = quickBooksService.GetPurchaseInvoices(filterCriteria);
                var purchaseWithInventoryEntities = new List<PurchaseWithInventoryEntity>();

                foreach (var bill in bills)
                {
                    // A bill with a null or empty Line collection contributes nothing to this
                    // report.
                    if (bill.Line != null && bill.Line.Any())
                    {
                        foreach (var line in bill.Line)
                        {
                            //Get Purchase with inventory invoices
                            if (LineDetailTypeEnum.ItemBasedExpenseLineDetail.Equals(line.DetailType))
                            {
                                // A fresh entity is made for each item line, so a bill with three
                                // item lines gives three entities sharing date, number, supplier
                                // and memo. Account-based and TDS lines are ignored in this
                                // report.
                                PurchaseWithInventoryEntity purchaseWithInventoryEntity = new PurchaseWithInventoryEntity();
                                purchaseWithInventoryEntity.InvoiceDate = bill.TxnDate;
                                purchaseWithInventoryEntity.InvoiceNumber = bill.DocNumber;
                                purchaseWithInventoryEntity.SupplierName = bill.VendorRef?.name;
                                purchaseWithInventoryEntity.Narration = bill.Memo ?? string.Empty;
                                purchaseWithInventoryEntity.InventoryAmount = line.Amount;
                                // TotalAmount starts from this line's amount and then grows by
                                // every matched tax amount. For a line of 1000 with two matched
                                // tax lines of 90 each, TotalAmount ends at 1180 while
                                // InventoryAmount stays 1000.
                                purchaseWithInventoryEntity.TotalAmount += line.Amount;
                                var itemBasedExpenseLineDetail = line.AnyIntuitObject as ItemBasedExpenseLineDetail;
                                if (itemBasedExpenseLineDetail != null)
                                {
                                    purchaseWithInventoryEntity.InventoryQty = itemBasedExpenseLineDetail.Qty;
                                    // ItemRef and UOMRef may be absent, in which case the item
                                    // name is null and the unit is an empty string.
                                    purchaseWithInventoryEntity.InventoryName = itemBasedExpenseLineDetail.ItemRef?.name;
                                    purchaseWithInventoryEntity.UnitOfMeasurement = itemBasedExpenseLineDetail.UOMRef?.Unit ?? string.Empty;
                                    // The rate is read from the detail's AnyIntuitObject text; if
                                    // it is null or the text does not parse, the rate is left at
                                    // its default.
                                    if (decimal.TryParse(itemBasedExpenseLineDetail.AnyIntuitObject?.ToString(), out decimal rate))
                                    {
                                        purchaseWithInventoryEntity.InventoryRate = rate;
                                    }

                                    // The purchase ledger name is the item name, the same value as
                                    // InventoryName.
                                    purchaseWithInventoryEntity.PurchaseLedgerName = itemBasedExpenseLineDetail.ItemRef?.name;

                                    //Tax Details
                                    if (bill.TxnTaxDetail != null && bill.TxnTaxDetail.TaxLine != null)
                                    {
                                        // Every tax line of the bill is scanned for each item
                                        // line, so the work grows with the number of lines times
                                        // the number of tax lines.
                                        foreach (var taxLine in bill.TxnTaxDetail.TaxLine)
                                        {
                                            var taxLineDetail = taxLine.AnyIntuitObject as TaxLineDetail;
                                            if (taxLineDetail != null)
                                            {
                                                // A tax line is tied to an item line only by amount.
                                                // Decimal equality means 1000.00 matches 1000, and a
                                                // tax line whose taxable amount equals the amounts
                                                // of two lines is attached to both.
                                                if (taxLineDetail.NetAmountTaxable.Equals(line.Amount))
                                                {
                                                    // The rate id is looked up in a shared static list.
                                                    // If no entry has that id, the tax line is skipped
                                                    // and adds nothing to TotalAmount.
                                                    TaxEntity matchedTaxEntity = BusinessEntity.QuickBookData.TaxEntities.FirstOrDefault(te => te.Id.Equals(taxLineDetail?.TaxRateRef?.Value));

                                                    if (matchedTaxEntity != null)
                                                    {
                                                        // TaxAmount is set on a new TaxEntity built from the
                                                        // match, not on the shared list's entry.
                                                        TaxEntity taxEntity = new TaxEntity(matchedTaxEntity);
                                                        taxEntity.TaxAmount = taxLine.Amount;
                                                        purchaseWithInventoryEntity.TotalAmount += taxLine.Amount;
                                                        purchaseWithInventoryEntity.TaxEntities.Add(taxEntity);

                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                                // The entity is added even when the detail is not an
                                // ItemBasedExpenseLineDetail. Such an entity has header fields and
                                // amounts but no quantity, item, rate or taxes.
                                purchaseWithInventoryEntities.Add(purchaseWithInventoryEntity);
                            }
                        }
                    }
                }
                return purchaseWithInventoryEntities;

            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting purchase with inventory invoices. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the purchase invoices
        /// </summary>
        /// <returns><see cref="PurchaseEntity"/></returns>
        public List<PurchaseEntity> GetPurchaseInvoices(FilterCriteria filterCriteria)
        {
            try
            {
                IQuickBooksService quickBooksService = new QuickBooksService(QuickBooksConfiguration);
                var bills = quickBooksService.GetPurchaseInvoices(filterCriteria);
                var purchaseEntities = new List<PurchaseEntity>();

                foreach (var bill in bills)
                {
                    // One entity is made for each bill and added even when the bill has no lines.
                    // In that case its total is 0 and no ledger or tax entries are added.
                    PurchaseEntity purchaseEntity = new PurchaseEntity();
                    purchaseEntity.InvoiceDate = bill.TxnDate;
                    purchaseEntity.InvoiceNumber = bill.DocNumber;
                    purchaseEntity.SupplierName = bill.VendorRef?.name;

                    //Get Purchase Lines
                    if (bill.Line != null && bill.Line.Any())
                    {
                        foreach (var line in bill.Line)
                        {
                            if (LineDetailTypeEnum.ItemBasedExpenseLineDetail.Equals(line.DetailType))
                            {
                                //Get Narration in Collaction of Purchase Entity line niarration 
                                purchaseEntity.Narration += line.Description ?? string.Empty;
                                // Description and amount are taken for any item-based line, even
                                // one whose detail cast fails below. Descriptions are joined with
                                // no separator, so "Freight" then "Packing" give "FreightPacking".
                                purchaseEntity.TotalAmount += line.Amount;

                                // A ledger row and taxes are added only when the detail casts to
                                // ItemBasedExpenseLineDetail.
                                var itemBasedExpenseLineDetail = line.AnyIntuitObject as ItemBasedExpenseLineDetail;
                                if (itemBasedExpenseLineDetail != null)
                                {
                                    // One ledger row is added per line, named after the item and
                                    // carrying the line's amount before tax.
                                    purchaseEntity.PurchaseLedgerEntities.Add(new PurchaseLedgerEntity(itemBasedExpenseLineDetail.ItemRef?.name, line.Amount));

                                    //Tax Details
                                    if (bill.TxnTaxDetail != null && bill.TxnTaxDetail.TaxLine != null)
                                    {
                                        foreach (var taxLine in bill.TxnTaxDetail.TaxLine)
                                        {
                                            var taxLineDetail = taxLine.AnyIntuitObject as TaxLineDetail;
                                            if (taxLineDetail != null)
                                            {
                                                if (taxLineDetail.NetAmountTaxable.Equals(line.Amount))
                                                {
                                                    TaxEntity matchedTaxEntity = BusinessEntity.QuickBookData.TaxEntities.FirstOrDefault(te => te.Id.Equals(taxLineDetail?.TaxRateRef?.Value));

                                                    if (matchedTaxEntity != null)
                                                    {
                                                        TaxEntity taxEntity = new TaxEntity(matchedTaxEntity);
                                                        taxEntity.TaxAmount = taxLine.Amount;
                                                        // The bill total gains tax once for each matching
                                                        // expense line. A bill with an item line of 1000, an
                                                        // account line of 200, and two tax lines of 90 on a
                                                        // taxable 1000 totals 1000 + 90 + 90 + 200 = 1380.
                                                        purchaseEntity.TotalAmount += taxLine.Amount;

                                                        purchaseEntity.TaxEntities.Add(taxEntity);

                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (LineDetailTypeEnum.AccountBasedExpenseLineDetail.Equals(line.DetailType))
                            {
                                //Get Narration in Collaction of Purchase Entity line niarration 
                                purchaseEntity.Narration += line.Description ?? string.Empty;
                                // Account-based lines follow the same steps as item lines, but the
                                // ledger row is named after the account rather than an item.
                                purchaseEntity.TotalAmount += line.Amount;
                                var accountBasedExpenseLine = line.AnyIntuitObject as AccountBasedExpenseLineDetail;
                                if (accountBasedExpenseLine != null)
                                {
                                    // AccountRef may be absent, which gives a ledger row with a
                                    // null name.
                                    purchaseEntity.PurchaseLedgerEntities.Add(new PurchaseLedgerEntity(accountBasedExpenseLine.AccountRef?.name, line.Amount));

                                    //Tax Details
                                    if (bill.TxnTaxDetail != null && bill.TxnTaxDetail.TaxLine != null)
                                    {
                                        foreach (var taxLine in bill.TxnTaxDetail.TaxLine)
                                        {
                                            var taxLineDetail = taxLine.AnyIntuitObject as TaxLineDetail;
                                            if (taxLineDetail != null)
                                            {
                                                // Pairing is by amount only, so an item line and an
                                                // account line of equal amount would each pick up
                                                // the same tax line.
                                                if (taxLineDetail.NetAmountTaxable.Equals(line.Amount))
                                                {
                                                    TaxEntity matchedTaxEntity = BusinessEntity.QuickBookData.TaxEntities.FirstOrDefault(te => te.Id.Equals(taxLineDetail?.TaxRateRef?.Value));

                                                    if (matchedTaxEntity != null)
                                                    {
                                                        TaxEntity taxEntity = new TaxEntity(matchedTaxEntity);
                                                        taxEntity.TaxAmount = taxLine.Amount;
                                                        purchaseEntity.TotalAmount += taxLine.Amount;

                                                        purchaseEntity.TaxEntities.Add(taxEntity);

                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            //Get TDS
                            else if (LineDetailTypeEnum.TDSLineDetail.Equals(line.DetailType))
                            {
                                //Get Narration in Collaction of Purchase Entity line niarration 
                                purchaseEntity.Narration += line.Description ?? string.Empty;
                                // The TDS line's amount is added to the total with whatever sign
                                // it carries; no sign is flipped here.
                                purchaseEntity.TotalAmount += line.Amount;
                                // A TDS line adds to narration and total even if its detail cast
                                // fails; only the ledger row needs the cast.
                                var tdsLineDetail = line.AnyIntuitObject as TDSLineDetail;
                                if (tdsLineDetail != null)
                                {
                                    // TDS rows use the fixed ledger name "TDS" and carry no taxes.
                                    purchaseEntity.PurchaseLedgerEntities.Add(new PurchaseLedgerEntity("TDS", line.Amount));
                                }
                            }
                        }
                    }
                    purchaseEntities.Add(purchaseEntity);
                }
                // Output order follows the bills as returned by the service.
                return purchaseEntities;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting purchase invoices. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                // The exception is rethrown with its original stack trace after logging.
                throw;
            }
        }
    }
}

/*
 * Declares the QuickBooks read operations the service layer offers: accounts, sales receipts and
 * invoices, bills, tax rates, customers, vendors, journal entries and attachments. Filtered reads
 * take a FilterCriteria, and balance reads take an opening-balance date. Most results are Intuit
 * data types; trial, customer and vendor balances come back as the project's own entity types.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using Intuit.Ipp.Data;
using System;
using System.Collections.Generic;

namespace QuickBooksServiceLayer.Interface
{
    public interface IQuickBooksService
    {
        IQuickBooksConfiguration QuickBooksConfiguration { get; set; }

        List<Account> GetAccountDetails();

        /// <summary>
        /// Returns balance entities as of the given opening-balance date.
        /// </summary>
        List<TrialBalanceEntity> GetTrialBalances(DateTime openingBalanceDateTime);

        List<SalesReceipt> GetSalesDetails();

        List<Invoice> GetSalesInvoices(FilterCriteria filterCriteria);

        List<Invoice> GetSalesWithInventoryInvoices(FilterCriteria filterCriteria);

        List<TaxRate> GetTaxRateDetails();

        List<Bill> GetPurchaseWithInventoryInvoices(FilterCriteria filterCriteria);

        List<Bill> GetPurchaseInvoices(FilterCriteria filterCriteria);

        List<Customer> GetCustomerData();

        List<CustomerBalanceEntity> GetCustomerBalanceData(DateTime openingBalanceDateTime);

        List<VendorBalanceEntity> GetVendorBalanceData(DateTime openingBalanceDateTime);

        List<Vendor> GetVendorData();

        List<JournalEntry> GetJournalEntries(FilterCriteria filterCriteria);

        List<Attachable> GetAttachments(FilterCriteria filterCriteria);
    }
}

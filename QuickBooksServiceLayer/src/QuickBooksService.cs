/*
 * Reads data for one QuickBooks Online company (the realm) through the Intuit SDK and returns it
 * as SDK entity lists or as flattened balance entities. Each public method builds its own service
 * context from the injected configuration: access token, realm id, minor version and base URL. It
 * then either pages through an entity query (a COUNT query first, then pages of 1000 rows) or runs
 * a named report and turns its data rows into entities. The configuration and the logger are the
 * only state the methods share, so they can be called in any order. Every method logs a failure
 * with its exception details and rethrows the original exception.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.OAuth2PlatformClient;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.ReportService;
using Intuit.Ipp.Security;
using log4net;
using QuickBooksServiceLayer.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
namespace QuickBooksServiceLayer
{
    /// <summary>
    /// Implements IQuickBooksService; all connection details come from QuickBooksConfiguration,
    /// which is read again on every call.
    /// </summary>
    public class QuickBooksService : IQuickBooksService
    {
        /// <summary>
        /// Publicly settable, and read anew by each method rather than cached in a context, so a
        /// replaced configuration or refreshed access token takes effect on the next call.
        /// </summary>
        public IQuickBooksConfiguration QuickBooksConfiguration { get; set; }
        /// <summary>
        /// log4net logger named after the declaring type, used only in the catch blocks.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only stores the configuration. With no null check, a null configuration throws inside
        /// the first method's try block, where it is logged and rethrown.
        /// </summary>
        public QuickBooksService(IQuickBooksConfiguration quickBooksConfiguration)
        {
            QuickBooksConfiguration = quickBooksConfiguration;

        }

        /// <summary>
        /// Get Account Details
        /// </summary>
        /// <returns></returns>
        public List<Account> GetAccountDetails()
        {
            try
            {
                // Wraps the current access token in an OAuth2 validator that signs the requests
                // made through this context.
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                // Binds the context to the configured realm id, so every query below runs against
                // that one company.
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator);
                // The minor version and base URL must be set before the QueryService is created
                // from this context, because that service sends its requests through the context.
                serviceContext.IppConfiguration.MinorVersion.Qbo = QuickBooksConfiguration.MinorVersion;
                serviceContext.IppConfiguration.BaseUrl.Qbo = QuickBooksConfiguration.QuickBooksUrl;
                List<Account> accounts = new List<Account>();
                // Typed query service; the entity type must match the FROM clause of the query
                // strings.
                var queryService = new QueryService<Account>(serviceContext);
                // Gets the total row count first, because the loop below needs it to know how many
                // pages to fetch.
                var count = queryService.ExecuteIdsQueryForCount("SELECT COUNT(*) FROM Account");
                // Pages of 1000 rows: for a count of 2500, i runs 0, 1 and 2 (3000 is not below
                // 2500), so three pages are fetched. A count of 1000 gives one page, and a count
                // of 0 gives no query and an empty list.
                for (int i = 0; (i * 1000) < count; i++)
                {
                    // STARTPOSITION is 1-based, so i * 1000 + 1 gives 1, 1001, 2001 and so on.
                    // Each page is appended in the order the pages are fetched.
                    accounts.AddRange(queryService.ExecuteIdsQuery($"SELECT * FROM Account STARTPOSITION {i * 1000 + 1} MAXRESULTS 1000").ToList());
                }
                return accounts;
            }
            catch (Exception ex)
            {
                // Logs the full exception detail, then uses a bare throw so the caller gets the
                // original exception and stack trace.
                _logger.Error($"Exception while getting accounting details. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Trial Balances
        /// </summary>
        /// <returns></returns>
        public List<TrialBalanceEntity> GetTrialBalances(DateTime openingBalanceDateTime)
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                // Object-initializer form of the same setup: it sets the nested MinorVersion.Qbo
                // and BaseUrl.Qbo on the context's existing IppConfiguration instead of replacing
                // it.
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator)
                {
                    IppConfiguration =
                    {
                        MinorVersion =
                        {
                            Qbo = QuickBooksConfiguration.MinorVersion
                        },
                        BaseUrl =
                        {
                            Qbo = QuickBooksConfiguration.QuickBooksUrl
                        }
                    }
                };

                // The report covers a fixed start date literal through the opening balance date.
                // Only the date part is sent, in yyyy-MM-dd form, so the time of day in the
                // argument has no effect.
                ReportService reportService = new ReportService(serviceContext)
                {
                    start_date = "2015-03-01",
                    end_date = openingBalanceDateTime.ToString("yyyy-MM-dd")
                };
                // A single report call with no paging; all rows come back in one Report object.
                Report report = reportService.ExecuteReport("TrialBalance");
                List<TrialBalanceEntity> trialBalanceCollection = new List<TrialBalanceEntity>();
                // Rows that are null or carry no objects are skipped. This loop reads only the
                // top-level Rows collection and does not descend into nested row groups.
                foreach (Row summary in report.Rows)
                {
                    if (summary != null && summary.AnyIntuitObjects != null && summary.AnyIntuitObjects.Any())
                    {
                        // The first object of a data row is expected to be its ColData array. The
                        // "as" cast gives null for any other kind of row, and that row is then
                        // skipped.
                        ColData[] columns = summary.AnyIntuitObjects[0] as ColData[];
                        // Only rows with exactly three cells (account, debit, credit) become
                        // entities, so any row with another cell count is dropped.
                        if (columns != null && columns.Count() == 3)
                        {
                            TrialBalanceEntity trialBalance = new TrialBalanceEntity();
                            // The first cell holds both the account id and the account name.
                            trialBalance.AccountId = columns[0].id;
                            trialBalance.AccountName = columns[0].value;
                            decimal debitAmount = default(decimal);
                            // If TryParse fails, on an empty cell or any non-numeric text, the
                            // amount is left at 0. A row with only a credit therefore still gets a
                            // DebitAmount of 0 and is still added.
                            decimal.TryParse(columns[1].value, out debitAmount);
                            trialBalance.DebitAmount = debitAmount;
                            decimal creditAmount = default(decimal);
                            decimal.TryParse(columns[2].value, out creditAmount);
                            trialBalance.CreditAmount = creditAmount;

                            // Rows are added in report order; the list is not sorted afterwards.
                            trialBalanceCollection.Add(trialBalance);
                        }
                    }
                }
                return trialBalanceCollection;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting trial balances details. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Sales With Inventory Invoices
        /// </summary>
        /// <param name="filterCriteria"></param>
        /// <returns></returns>
        public List<Invoice> GetSalesWithInventoryInvoices(FilterCriteria filterCriteria)
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator);
                serviceContext.IppConfiguration.MinorVersion.Qbo = QuickBooksConfiguration.MinorVersion;
                serviceContext.IppConfiguration.BaseUrl.Qbo = QuickBooksConfiguration.QuickBooksUrl;
                List<Invoice> invoices = new List<Invoice>();
                var queryService = new QueryService<Invoice>(serviceContext);
                // Counts invoices whose TxnDate falls in the range, inclusive at both ends. Only
                // the date part of each bound is sent, so a start time late in the day still
                // includes that whole day.
                var count = queryService.ExecuteIdsQueryForCount("SELECT COUNT(*) FROM Invoice WHERE TxnDate >= '" + filterCriteria.StartDateTime.ToString("yyyy-MM-dd") + "' AND TxnDate <= '" + filterCriteria.EndDateTime.ToString("yyyy-MM-dd") + "'");
                for (int i = 0; (i * 1000) < count; i++)
                {
                    // This WHERE clause must stay identical to the one in the count query;
                    // otherwise the number of pages fetched would not match the rows being paged.
                    invoices.AddRange(queryService.ExecuteIdsQuery($"SELECT * FROM Invoice WHERE TxnDate >= '{filterCriteria.StartDateTime.ToString("yyyy-MM-dd")}' AND TxnDate <= '{filterCriteria.EndDateTime.ToString("yyyy-MM-dd")}' STARTPOSITION {i * 1000 + 1} MAXRESULTS 1000").ToList());
                }
                // LINQ OrderBy is a stable sort, so invoices with the same TxnDate keep the order
                // in which the pages returned them.
                invoices = invoices.OrderBy(x => x.TxnDate).ToList();
                return invoices;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales with inventories invoices. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Attachment
        /// </summary>
        /// <param name="filterCriteria"></param>
        /// <returns></returns>
        public List<Attachable> GetAttachments(FilterCriteria filterCriteria)
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator);
                serviceContext.IppConfiguration.MinorVersion.Qbo = QuickBooksConfiguration.MinorVersion;
                serviceContext.IppConfiguration.BaseUrl.Qbo = QuickBooksConfiguration.QuickBooksUrl;
                // Attachables are fetched without any filter, so the list holds every attachment
                // record in the company.
                List<Attachable> attachables = new List<Attachable>();
                var queryService = new QueryService<Attachable>(serviceContext);
                // The count and page queries both use the lower-case entity name "attachable".
                var count = queryService.ExecuteIdsQueryForCount("SELECT COUNT(*) FROM attachable");
                for (int i = 0; (i * 1000) < count; i++)
                {
                    // Pages the same way as the account query: 1000 rows per page with a 1-based
                    // start position.
                    attachables.AddRange(queryService.ExecuteIdsQuery($"SELECT * FROM attachable STARTPOSITION {i * 1000 + 1} MAXRESULTS 1000").ToList());
                }
                // Returned in the order the pages were fetched, without sorting.
                return attachables;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting invoice attachments. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Sales Invoices
        /// </summary>
        /// <param name="filterCriteria"></param>
        /// <returns></returns>
        public List<Invoice> GetSalesInvoices(FilterCriteria filterCriteria)
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator);
                serviceContext.IppConfiguration.MinorVersion.Qbo = QuickBooksConfiguration.MinorVersion;
                serviceContext.IppConfiguration.BaseUrl.Qbo = QuickBooksConfiguration.QuickBooksUrl;
                List<Invoice> salesInvoices = new List<Invoice>();
                var queryService = new QueryService<Invoice>(serviceContext);
                // Same inclusive TxnDate window as the sales-with-inventory query, formatted the
                // same way from the filter's start and end.
                var count = queryService.ExecuteIdsQueryForCount("SELECT COUNT(*) FROM Invoice WHERE TxnDate >= '" + filterCriteria.StartDateTime.ToString("yyyy-MM-dd") + "' AND TxnDate <= '" + filterCriteria.EndDateTime.ToString("yyyy-MM-dd") + "'");
                for (int i = 0; (i * 1000) < count; i++)
                {
                    // Paged with the same filter text as the count query above.
                    salesInvoices.AddRange(queryService.ExecuteIdsQuery($"SELECT * FROM Invoice WHERE TxnDate >= '{filterCriteria.StartDateTime.ToString("yyyy-MM-dd")}' AND TxnDate <= '{filterCriteria.EndDateTime.ToString("yyyy-MM-dd")}' STARTPOSITION {i * 1000 + 1} MAXRESULTS 1000").ToList());
                }
                // Stable sort by transaction date before returning.
                salesInvoices = salesInvoices.OrderBy(x => x.TxnDate).ToList();
                return salesInvoices;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales invoices. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Journal Entriess
        /// </summary>
        /// <param name="filterCriteria"></param>
        /// <returns></returns>
        public List<JournalEntry> GetJournalEntries(FilterCriteria filterCriteria)
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator)
                {
                    IppConfiguration =
                    {
                        MinorVersion =
                        {
                            Qbo = QuickBooksConfiguration.MinorVersion
                        },
                        BaseUrl =
                        {
                            Qbo = QuickBooksConfiguration.QuickBooksUrl
                        }
                    }
                };
                // Journal entries use a typed QueryService declared with its explicit type; the
                // paging logic is the same as for the other entities.
                QueryService<JournalEntry> queryService = new QueryService<JournalEntry>(serviceContext);
                // Counts journal entries within the inclusive TxnDate range given by the filter.
                var count = queryService.ExecuteIdsQueryForCount("SELECT COUNT(*) FROM JournalEntry WHERE TxnDate >= '" + filterCriteria.StartDateTime.ToString("yyyy-MM-dd") + "' AND TxnDate <= '" + filterCriteria.EndDateTime.ToString("yyyy-MM-dd") + "'");
                List<JournalEntry> journalEntriess = new List<JournalEntry>();
                for (int i = 0; (i * 1000) < count; i++)
                {
                    // Each page repeats the count query's WHERE clause, so pages and count refer
                    // to the same set of rows.
                    journalEntriess.AddRange(queryService.ExecuteIdsQuery($"SELECT * FROM JournalEntry WHERE TxnDate >= '{filterCriteria.StartDateTime.ToString("yyyy-MM-dd")}' AND TxnDate <= '{filterCriteria.EndDateTime.ToString("yyyy-MM-dd")}' STARTPOSITION {i * 1000 + 1} MAXRESULTS 1000").ToList());
                }
                // Sorted by TxnDate; entries on the same date keep their fetched order.
                journalEntriess = journalEntriess.OrderBy(x => x.TxnDate).ToList();
                return journalEntriess;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting journal entries. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;

            }
        }

        /// <summary>
        /// Get Sales Details
        /// </summary>
        /// <returns></returns>
        public List<SalesReceipt> GetSalesDetails()
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                // Same context setup as the other methods, written with an object initializer.
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator)
                {
                    IppConfiguration =
                    {
                        MinorVersion =
                        {
                            Qbo = QuickBooksConfiguration.MinorVersion
                        },
                        BaseUrl =
                        {
                            Qbo = QuickBooksConfiguration.QuickBooksUrl
                        }
                    }
                };
                QueryService<SalesReceipt> queryService = new QueryService<SalesReceipt>(serviceContext);

                // Sales receipts are paged the same way as accounts, and the result is not sorted.
                var count = queryService.ExecuteIdsQueryForCount("SELECT COUNT(*) FROM SalesReceipt");
                List<SalesReceipt> salesReceipts = new List<SalesReceipt>();
                for (int i = 0; (i * 1000) < count; i++)
                {
                    // Fetches every sales receipt with no date or update-time filter.
                    salesReceipts.AddRange(queryService.ExecuteIdsQuery($"SELECT * FROM SalesReceipt STARTPOSITION {i * 1000 + 1} MAXRESULTS 1000").ToList());
                }
                return salesReceipts;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting accounting details. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;

            }
        }

        /// <summary>
        /// Get Tax Rates
        /// </summary>
        /// <returns></returns>
        public List<TaxRate> GetTaxRateDetails()
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator)
                {
                    IppConfiguration =
                    {
                        MinorVersion =
                        {
                            Qbo = QuickBooksConfiguration.MinorVersion
                        },
                        BaseUrl =
                        {
                            Qbo = QuickBooksConfiguration.QuickBooksUrl
                        }
                    }
                };
                // Tax rates are read with the same count-then-page pattern.
                QueryService<TaxRate> queryService = new QueryService<TaxRate>(serviceContext);
                var count = queryService.ExecuteIdsQueryForCount("SELECT COUNT(*) FROM TaxRate");
                List<TaxRate> taxRates = new List<TaxRate>();
                for (int i = 0; (i * 1000) < count; i++)
                {
                    // Pages of 1000 rows, starting at positions 1, 1001, and so on.
                    taxRates.AddRange(queryService.ExecuteIdsQuery($"SELECT * FROM TaxRate STARTPOSITION {i * 1000 + 1} MAXRESULTS 1000").ToList());
                }
                // Returned unsorted, in page order.
                return taxRates;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting tax rates details. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Purchase With Inventory Invoices
        /// </summary>
        /// <param name="filterCriteria"></param>
        /// <returns></returns>
        public List<Bill> GetPurchaseWithInventoryInvoices(FilterCriteria filterCriteria)
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator);
                serviceContext.IppConfiguration.MinorVersion.Qbo = QuickBooksConfiguration.MinorVersion;
                serviceContext.IppConfiguration.BaseUrl.Qbo = QuickBooksConfiguration.QuickBooksUrl;
                List<Bill> invoices = new List<Bill>();
                var queryService = new QueryService<Bill>(serviceContext);
                // This count has no WHERE clause, so it counts every bill in the company.
                var count = queryService.ExecuteIdsQueryForCount("SELECT COUNT(*) FROM Bill");
                for (int i = 0; (i * 1000) < count; i++)
                {
                    // The page query is likewise unfiltered, matching the count so the page
                    // arithmetic lines up.
                    invoices.AddRange(queryService.ExecuteIdsQuery($"SELECT * FROM Bill STARTPOSITION {i * 1000 + 1} MAXRESULTS 1000").ToList());
                }
                // Bills are sorted by TxnDate with a stable sort before returning.
                invoices = invoices.OrderBy(b => b.TxnDate).ToList();
                return invoices;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales invoices. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Purchase Invoices
        /// </summary>
        /// <param name="filterCriteria"></param>
        /// <returns></returns>
        public List<Bill> GetPurchaseInvoices(FilterCriteria filterCriteria)
        {
            try
            {

                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator);
                serviceContext.IppConfiguration.MinorVersion.Qbo = QuickBooksConfiguration.MinorVersion;
                serviceContext.IppConfiguration.BaseUrl.Qbo = QuickBooksConfiguration.QuickBooksUrl;
                List<Bill> invoices = new List<Bill>();
                var queryService = new QueryService<Bill>(serviceContext);
                // Counts bills within the filter's inclusive TxnDate range, sending only the date
                // part of each bound.
                var count = queryService.ExecuteIdsQueryForCount("SELECT COUNT(*) FROM Bill WHERE TxnDate >= '" + filterCriteria.StartDateTime.ToString("yyyy-MM-dd") + "' AND TxnDate <= '" + filterCriteria.EndDateTime.ToString("yyyy-MM-dd") + "'");
                for (int i = 0; (i * 1000) < count; i++)
                {
                    // Uses the same WHERE clause as the count, with the usual 1000-row paging.
                    invoices.AddRange(queryService.ExecuteIdsQuery($"SELECT * FROM Bill WHERE TxnDate >= '{filterCriteria.StartDateTime.ToString("yyyy-MM-dd")}' AND TxnDate <= '{filterCriteria.EndDateTime.ToString("yyyy-MM-dd")}' STARTPOSITION {i * 1000 + 1} MAXRESULTS 1000").ToList());
                }
                // Stable sort by transaction date.
                invoices = invoices.OrderBy(b => b.TxnDate).ToList();
                return invoices;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting sales invoices. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Customers
        /// </summary>
        /// <returns></returns>
        public List<Customer> GetCustomerData()
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator);
                serviceContext.IppConfiguration.MinorVersion.Qbo = QuickBooksConfiguration.MinorVersion;
                serviceContext.IppConfiguration.BaseUrl.Qbo = QuickBooksConfiguration.QuickBooksUrl;
                List<Customer> customers = new List<Customer>();
                var queryService = new QueryService<Customer>(serviceContext);
                // Selects customers whose last-updated time is strictly later than a fixed date
                // literal. The filter is on update time, not creation time.
                var count = queryService.ExecuteIdsQueryForCount("SELECT COUNT(*) FROM Customer WHERE MetaData.LastUpdatedTime >'2015-03-01'");
                for (int i = 0; (i * 1000) < count; i++)
                {
                    // The page query repeats the same update-time filter as the count.
                    customers.AddRange(queryService.ExecuteIdsQuery($"SELECT * FROM Customer WHERE MetaData.LastUpdatedTime >'2015-03-01' STARTPOSITION {i * 1000 + 1} MAXRESULTS 1000").ToList());
                }
                // Returned in page order, without sorting.
                return customers;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting customers. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Customers Balance
        /// </summary>
        /// <param name="openingBalanceDateTime"></param>
        /// <returns></returns>
        public List<CustomerBalanceEntity> GetCustomerBalanceData(DateTime openingBalanceDateTime)
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator)
                {
                    IppConfiguration =
                    {
                        MinorVersion =
                        {
                            Qbo = QuickBooksConfiguration.MinorVersion
                        },
                        BaseUrl =
                        {
                            Qbo = QuickBooksConfiguration.QuickBooksUrl
                        }
                    }
                };

                ReportService reportService = new ReportService(serviceContext);
                // A balance report takes a single as-of date (report_date) instead of a start and
                // end range. It is the opening balance date formatted as yyyy-MM-dd.
                reportService.report_date = openingBalanceDateTime.ToString("yyyy-MM-dd");
                // Runs the CustomerBalance report; its rows are flattened below the same way as
                // the trial balance rows.
                Report report = reportService.ExecuteReport("CustomerBalance");
                List<CustomerBalanceEntity> customerBalances = new List<CustomerBalanceEntity>();
                foreach (Row summary in report.Rows)
                {
                    // Skips null rows and rows with no objects, reading only the top-level rows.
                    if (summary != null && summary.AnyIntuitObjects != null && summary.AnyIntuitObjects.Any())
                    {
                        ColData[] columns = summary.AnyIntuitObjects[0] as ColData[];
                        // Only two-cell rows (name, balance) are kept; any row with a different
                        // cell count is skipped.
                        if (columns != null && columns.Count() == 2)
                        {
                            CustomerBalanceEntity customerBalance = new CustomerBalanceEntity();
                            customerBalance.CustomerName = columns[0].value;
                            // The balance is kept as the report's raw cell text and is not parsed
                            // into a number, unlike the trial balance amounts.
                            customerBalance.CustomerBalance = columns[1].value;

                            // Added in report order.
                            customerBalances.Add(customerBalance);
                        }
                    }
                }
                return customerBalances;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting customers balances. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Vendors Balance
        /// </summary>
        /// <param name="openingBalanceDateTime"></param>
        /// <returns></returns>
        public List<VendorBalanceEntity> GetVendorBalanceData(DateTime openingBalanceDateTime)
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator)
                {
                    IppConfiguration =
                    {
                        MinorVersion =
                        {
                            Qbo = QuickBooksConfiguration.MinorVersion
                        },
                        BaseUrl =
                        {
                            Qbo = QuickBooksConfiguration.QuickBooksUrl
                        }
                    }
                };

                ReportService reportService = new ReportService(serviceContext);
                // The vendor balance is taken as of the opening balance date, in the same format
                // as the customer report.
                reportService.report_date = openingBalanceDateTime.ToString("yyyy-MM-dd");
                // Runs the VendorBalance report and applies the same row rules as the customer
                // balance report.
                Report report = reportService.ExecuteReport("VendorBalance");
                List<VendorBalanceEntity> customerBalances = new List<VendorBalanceEntity>();
                foreach (Row summary in report.Rows)
                {
                    if (summary != null && summary.AnyIntuitObjects != null && summary.AnyIntuitObjects.Any())
                    {
                        ColData[] columns = summary.AnyIntuitObjects[0] as ColData[];
                        // Keeps only rows whose first object is a two-cell ColData array.
                        if (columns != null && columns.Count() == 2)
                        {
                            VendorBalanceEntity vendorBalance = new VendorBalanceEntity();
                            vendorBalance.VendorName = columns[0].value;
                            // The balance stays as the report's raw text.
                            vendorBalance.VendorBalance = columns[1].value;

                            customerBalances.Add(vendorBalance);
                        }
                    }
                }
                return customerBalances;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting vendor balances. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Vendors
        /// </summary>
        /// <returns></returns>
        public List<Vendor> GetVendorData()
        {
            try
            {
                OAuth2RequestValidator oauthValidator = new OAuth2RequestValidator(QuickBooksConfiguration.AccessToken);
                ServiceContext serviceContext = new ServiceContext(QuickBooksConfiguration.RealmId, IntuitServicesType.QBO, oauthValidator);
                serviceContext.IppConfiguration.MinorVersion.Qbo = QuickBooksConfiguration.MinorVersion;
                serviceContext.IppConfiguration.BaseUrl.Qbo = QuickBooksConfiguration.QuickBooksUrl;
                List<Vendor> customers = new List<Vendor>();
                var queryService = new QueryService<Vendor>(serviceContext);
                // Vendors are filtered on last-updated time strictly after the same fixed date
                // literal used for customers.
                var count = queryService.ExecuteIdsQueryForCount("SELECT COUNT(*) FROM Vendor WHERE MetaData.LastUpdatedTime >'2015-03-01'");
                for (int i = 0; (i * 1000) < count; i++)
                {
                    // Each page repeats that filter, 1000 rows per page.
                    customers.AddRange(queryService.ExecuteIdsQuery($"SELECT * FROM Vendor WHERE MetaData.LastUpdatedTime >'2015-03-01' STARTPOSITION {i * 1000 + 1} MAXRESULTS 1000").ToList());
                }
                // Returned in page order, without sorting.
                return customers;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting vendors. Exception: { ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}

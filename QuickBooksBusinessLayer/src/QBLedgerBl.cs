/*
 * Maps accounts, customers and vendors fetched through QuickBooksService into ledger, customer and
 * vendor entities, and passes trial balances straight through. Every method builds a new service
 * from the configuration given to the constructor, makes its calls, and on any exception logs and
 * rethrows. The customer and vendor methods each make two service calls, one for the parties and
 * one for their balances at the given date. They then join the two lists by display name in
 * memory.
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
    /// Defines the <see cref="QBLedgerBl" />.
    /// </summary>
    /// 
    public class QBLedgerBl : IQBLedgerBl
    {
        #region Public Properties
        /// <summary>
        /// Gets ar sets the quick books configurations.
        /// </summary>
        public IQuickBooksConfiguration QuickBooksConfiguration { get; set; }
        #endregion

        #region Constructors
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        public QBLedgerBl(IQuickBooksConfiguration quickBooksConfiguration)
        {
            QuickBooksConfiguration = quickBooksConfiguration;
        }
        #endregion

        /// <summary>
        /// Gets the all the account details.
        /// </summary>
        /// <returns>
        /// Returns list of <see cref="Ledger" />
        /// </returns>
        public List<Ledger> GetAccountDetails()
        {
            try
            {
                var quickBooksService = new QuickBooksService(QuickBooksConfiguration);
                List<Account> accounts = quickBooksService.GetAccountDetails();

                List<Ledger> accountDetails = new List<Ledger>();
                // One Ledger is built for each account, in the order the service returned them.
                foreach (var account in accounts)
                {
                    Ledger ledger = new Ledger();
                    ledger.Name = account.Name;
                    // Parent holds the account type's enum name, so an account of type Bank gets
                    // the string "Bank", not the name of a parent account.
                    ledger.Parent = account.AccountType.ToString();
                    // CurrentBalance is copied as the closing balance with no date applied here.
                    ledger.ClosingBalance = account.CurrentBalance;   
                    accountDetails.Add(ledger);
                }
                return accountDetails;

            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting account details. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the Trial Balances
        /// </summary>
        /// <returns>
        /// Returns list of <see cref="TrialBalanceEntity" />
        /// </returns>
        /// 
        public List<TrialBalanceEntity> GetTrialBalances(DateTime openingBalanceDateTime)
        {
            try
            {
                var quickBooksService = new QuickBooksService(QuickBooksConfiguration);
                // No mapping is done: the service's list, built for the given opening-balance
                // date, is returned as is.
                return quickBooksService.GetTrialBalances(openingBalanceDateTime);
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting trial balances. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the customers' data from Quickbooks along with their opening balance.
        /// </summary>
        /// <returns>
        /// Returns list of <see cref="CustomerEntity" />
        /// </returns>
        /// 
        public List<CustomerEntity> GetCustomerData(DateTime openingBalanceDateTime)
        {
            try
            {
                IQuickBooksService quickBooksService = new QuickBooksService(QuickBooksConfiguration);
                var customers = quickBooksService.GetCustomerData();
                var customerBalances = quickBooksService.GetCustomerBalanceData(openingBalanceDateTime);

                var customersEntity = new List<CustomerEntity>();
                // A null customer list yields an empty result.
                if (customers != null)
                {
                    foreach (var customer in customers)
                    {
                        CustomerEntity customerEntity = new CustomerEntity();
                        customerEntity.Name = customer.DisplayName;
                        // The join is an exact, case-sensitive string comparison of the customer's
                        // DisplayName with the balance row's CustomerName, and the first match
                        // wins. A customer absent from the balance list keeps a balance of 0.
                        var matchedCustomer = customerBalances.FirstOrDefault(c => c.CustomerName.Equals(customerEntity.Name));
                        Decimal balance = 0;
                        // The balance arrives as text. TryParse uses the current culture and sets
                        // balance to 0 when parsing fails, so under an en-US culture "1,250.50"
                        // becomes 1250.50, while an unparseable value such as "-" becomes 0.
                        if (matchedCustomer != null) { decimal.TryParse(matchedCustomer.CustomerBalance, out balance); }
                        customerEntity.OpeningBalance = balance;
                        // GST registration type and GSTIN are copied from the customer as is.
                        customerEntity.GstRegisterationType = customer.GSTRegistrationType;
                        customerEntity.GstIn = customer.GSTIN;

                        customersEntity.Add(customerEntity);
                    }

                }
                // Output order follows the customer list, and each customer in it appears once,
                // with or without a matched balance.
                return customersEntity;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting customers. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the vendors' data from Quickbooks along with their openng balance.
        /// </summary>
        /// <returns>
        /// Returns list of <see cref="VendorEntity" />
        /// </returns>
        /// 
        public List<VendorEntity> GetVendorData(DateTime openingBalanceDateTime)
        {
            try
            {
                IQuickBooksService quickBooksService = new QuickBooksService(QuickBooksConfiguration);
                var vendors = quickBooksService.GetVendorData();
                // Balances are fetched once before the loop, so every vendor is matched against
                // the same in-memory list.
                var vendorBalances = quickBooksService.GetVendorBalanceData(openingBalanceDateTime);


                var vendorsEntity = new List<VendorEntity>();
                if (vendors != null)
                {
                    foreach (var vendor in vendors)
                    {
                        VendorEntity vendorEntity = new VendorEntity();
                        vendorEntity.Name = vendor.DisplayName;
                        // Matching works as for customers: DisplayName is compared exactly and
                        // case-sensitively with VendorName, the first match wins, and no match
                        // leaves the balance at 0.
                        var matchedVendor = vendorBalances.FirstOrDefault(v => v.VendorName.Equals(vendorEntity.Name));
                        Decimal balance = 0;
                        // Unparseable balance text leaves balance at 0, because TryParse writes 0
                        // to its out argument on failure.
                        if (matchedVendor != null) { decimal.TryParse(matchedVendor.VendorBalance, out balance); }
                        vendorEntity.OpeningBalance = balance;
                        vendorEntity.GstRegisterationType = vendor.GSTRegistrationType;
                        vendorEntity.GstIn = vendor.GSTIN;

                        vendorsEntity.Add(vendorEntity);
                    }

                }
                return vendorsEntity;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting vendors. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                // The exception is rethrown with its original stack trace after logging.
                throw;
            }
        }
    }
}

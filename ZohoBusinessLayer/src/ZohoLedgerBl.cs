/*
 * Reads and writes Zoho chart-of-accounts data as Ledger objects. GetChartOfAccounts is the base
 * read: it fetches every account through ZohoChartAccountService and maps the name, parent name,
 * account type and id. Most other getters call it again and filter by account type, parent or
 * name, so each getter makes its own request and nothing is cached. GetTaxLedgers reads the
 * separate tax list instead. AddChartOfAccounts creates an account from a data row and then sets
 * its opening balance in a second request. Failures are logged and rethrown throughout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using Newtonsoft.Json;
using log4net;
using Utility;
using ZohoBusinessLayer.Interface;
using ZohoResponseEntity;
using ZohoServiceLayer.ChartOfAccounts;

namespace ZohoBusinessLayer
{
    /// <summary>
    /// Zoho ledger business layer.
    /// </summary>
    /// <seealso cref="ZohoBusinessLayer.Interface.IZohoLedgerBl" />
    public class ZohoLedgerBl : IZohoLedgerBl
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the chart of accounts.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of Ledgers</returns>
        public List<Ledger> GetChartOfAccounts(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                string responseString = new ZohoChartAccountService(zohoConfiguration).GetZohoChartOfAccounts();
                var chartOfAccountsRootObject = JsonConvert.DeserializeObject<ChartOfAccountsRootObject>(responseString);
                var ledgers = new List<Ledger>();
                // A null root or a missing account array gives an empty list, so the filtering
                // getters below then return nothing.
                if (chartOfAccountsRootObject != null && chartOfAccountsRootObject.chartofaccounts != null)
                {
                    foreach (var chartofaccount in chartOfAccountsRootObject.chartofaccounts)
                    {
                        var ledger = new Ledger();
                        ledger.Name = chartofaccount.account_name;
                        ledger.Parent = chartofaccount.parent_account_name;
                        // ZohoAccountType keeps Zoho's raw account type string. Every filter below
                        // compares it exactly and with case sensitivity.
                        ledger.ZohoAccountType = chartofaccount.account_type;
                        ledger.LedgerId = chartofaccount.account_id;
                        ledgers.Add(ledger);
                    }
                }
                return ledgers;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting chart of acccounts. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the sales ledger.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of Ledgers</returns>
        public List<Ledger> GetSalesLedger(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                // Sales ledgers are the accounts whose type is exactly "income". Accounts of type
                // other_income go to the expense list instead.
                var salesLedgers = GetChartOfAccounts(zohoConfiguration).Where(c => "income".Equals(c.ZohoAccountType)).ToList();
                return salesLedgers;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting sales legers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the expense legers.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of Ledgers</returns>
        public List<Ledger> GetExpenseLedgers(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                // The list holds both other_income and other_expense accounts, and both the sales
                // and the purchase combinations below include it.
                var salesLedgers = GetChartOfAccounts(zohoConfiguration).Where(c =>
                    "other_income".Equals(c.ZohoAccountType) || 
                    "other_expense".Equals(c.ZohoAccountType)).ToList();
                return salesLedgers;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting expense legers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the sales and expense ledger.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of Ledgers</returns>
        public List<Ledger> GetSalesAndExpenseLedger(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                var chartOfAccountLedgers = GetChartOfAccounts(zohoConfiguration);
                var salesLedgers = GetSalesLedger(zohoConfiguration);
                var expenseLedgers = GetExpenseLedgers(zohoConfiguration);

                // Sales ledgers come first, then expense ledgers. The two filters pick disjoint
                // types, so no account is added twice.
                var ledgers = new List<Ledger>();

                // The filters return lists, so these checks only skip adding empty ones.
                if (salesLedgers != null && salesLedgers.Any())
                {
                    ledgers.AddRange(salesLedgers);
                }
                if (expenseLedgers != null && expenseLedgers.Any())
                {
                    ledgers.AddRange(expenseLedgers);
                }
                return ledgers;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting sales and expense legers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the purchase and expense ledger.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of Ledgers</returns>
        public List<Ledger> GetPurchaseAndExpenseLedger(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                var chartOfAccountLedgers = GetChartOfAccounts(zohoConfiguration);
                var purchaseLedgers = GetPurchaseLedgers(zohoConfiguration);
                var expenseLedgers = GetExpenseLedgers(zohoConfiguration);

                var ledgers = new List<Ledger>();

                // Purchase ledgers (expense and cost_of_goods_sold) come first, then other_income
                // and other_expense. The type sets don't overlap, so no account appears twice.
                if (purchaseLedgers != null && purchaseLedgers.Any())
                {
                    ledgers.AddRange(purchaseLedgers);
                }
                if (expenseLedgers != null && expenseLedgers.Any())
                {
                    ledgers.AddRange(expenseLedgers);
                }
                return ledgers;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting sales and expense legers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Gets all sales taxes ledgers.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of Ledgers</returns>
        public List<Ledger> GetAllSalesTaxesLedgers(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                // Sales tax accounts are current liabilities whose parent name is exactly "GST
                // Payable"; both comparisons are case sensitive.
                return
                    GetChartOfAccounts(zohoConfiguration)
                        .Where(c =>
                            "other_current_liability".Equals(c.ZohoAccountType) && "GST Payable".Equals(c.Parent)
                            ).ToList();
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting sales taxes legers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the tax ledgers.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of Ledgers</returns>
        public List<Ledger> GetTaxLedgers(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                // This reads the tax list, not the account list. LedgerId therefore holds a tax
                // id, ZohoAccountType holds the tax type, and Parent stays unset.
                string responseString = new ZohoChartAccountService(zohoConfiguration).GetZohoTaxLedgers();
                var getTaxAccountsResponse = JsonConvert.DeserializeObject<GetTaxAccountsResponse>(responseString);
                var ledgers = new List<Ledger>();
                if (getTaxAccountsResponse != null && getTaxAccountsResponse.taxes != null)
                {
                    foreach (var chartofaccount in getTaxAccountsResponse.taxes)
                    {
                        var ledger = new Ledger();
                        ledger.Name = chartofaccount.tax_name;
                        ledger.ZohoAccountType = chartofaccount.tax_type;
                        ledger.LedgerId = chartofaccount.tax_id;
                        ledgers.Add(ledger);
                    }
                }
                return ledgers;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting sales taxes legers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the GST payable ledger.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>Ledger Object</returns>
        public Ledger GetGstPayableLedger(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                // Matches by exact name and returns null when no account is called "GST Payable".
                var gstPayableLedger =
                    GetChartOfAccounts(zohoConfiguration)
                        .FirstOrDefault(l => "GST Payable".Equals(l.Name));
                return gstPayableLedger;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting GST Payable ledger. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Gets all purchase taxes ledgers.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of Ledgers</returns>
        public List<Ledger> GetAllPurchaseTaxesLedgers(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                // Purchase tax accounts are current assets whose parent name is exactly
                // "input_tax_credits".
                return
                    GetChartOfAccounts(zohoConfiguration)
                        .Where(c =>
                            "other_current_asset".Equals(c.ZohoAccountType) && "input_tax_credits".Equals(c.Parent)
                        ).ToList();
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting purchase taxes legers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the zoho purchase ledgers.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>Purchase Ledgers</returns>
        public List<Ledger> GetPurchaseLedgers(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                // The inner catch logs and rethrows, and the outer catch then logs the same
                // exception again, so one failure writes two error entries.
                try
                {
                    // Purchase ledgers are the accounts whose type is expense or
                    // cost_of_goods_sold.
                    var purchaseLedgers = GetChartOfAccounts(zohoConfiguration).Where(c =>
                            "expense".Equals(c.ZohoAccountType) ||
                            "cost_of_goods_sold".Equals(c.ZohoAccountType)
                        ).ToList();
                    return purchaseLedgers;
                }
                catch (Exception e)
                {
                    _logger.Error($"Exception while getting sales legers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                    throw;
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting purchase legers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Gets the other charges ledger.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of Ledgers</returns>
        public List<Ledger> GetOtherChargesLedger(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                // Every income account named exactly "Other Charges" is returned, so the list can
                // be empty.
                return GetChartOfAccounts(zohoConfiguration).Where(c =>
                    "income".Equals(c.ZohoAccountType) &&
                    "Other Charges".Equals(c.Name)).ToList();
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting other charges legers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Adds the chart of accounts.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <param name="row">The row.</param>
        /// <param name="openingBalanceDate">The opening balance date.</param>
        public void AddChartOfAccounts(IZohoConfiguration zohoConfiguration, DataRow row, DateTime openingBalanceDate)
        {
            try
            {
                var zohoCurrencyBl = new ZohoCurrencyBl();
                // All currencies are fetched to find INR. If none has that code, the currency
                // fields below are sent as empty strings; the call does not fail.
                var zohoCurrencies = zohoCurrencyBl.GetZohoCurrencies(zohoConfiguration);
                var currency = zohoCurrencies.FirstOrDefault(c => "INR".Equals(c.currency_code));

                ZohoChartAccountService zohoChartAccountService = new ZohoChartAccountService(zohoConfiguration);


                ChartOfAccountsRequestObject chartOfAccountsRequestObject = new ChartOfAccountsRequestObject();

                // The row's Name column is also reused as the account_name of the opening balance
                // entry.
                chartOfAccountsRequestObject.account_name = row["Name"].ToString();
                chartOfAccountsRequestObject.account_code = "";
                // The row's Zoho_Parent column supplies the Zoho account type, not a parent
                // account; parent_account_id is left empty.
                chartOfAccountsRequestObject.account_type = row["Zoho_Parent"].ToString();
                chartOfAccountsRequestObject.description = "";
                chartOfAccountsRequestObject.can_show_in_ze = false;
                chartOfAccountsRequestObject.show_on_dashboard = false;
                chartOfAccountsRequestObject.currency_id = currency?.currency_id ?? string.Empty;
                chartOfAccountsRequestObject.parent_account_id = "";


                _logger.Info("Start Creating the Chart of Accounts.");

                // The row is passed along with the request. The returned account id is what the
                // opening balance update refers to.
                CreateLedgerResponseObject createChartOfAccountResponseRootobject = zohoChartAccountService.AddZohoChartOfAccounts(chartOfAccountsRequestObject, row);

                _logger.Info("Successfully Created the Chart of Accounts.");

                _logger.Info("Start Updating the chart of accounts Opening Balance.");

                UpdateOpeningBalanceRequestRootObject updateOpeningBalanceRequestRootObject = new UpdateOpeningBalanceRequestRootObject();
                // Only the date part of openingBalanceDate is sent, formatted as yyyy-MM-dd.
                updateOpeningBalanceRequestRootObject.date = openingBalanceDate.Date.ToString("yyyy-MM-dd");
                // The request carries a single entry, for the account just created.
                updateOpeningBalanceRequestRootObject.accounts = new UpdateOpeningBalanceRequestAccount[1];

                updateOpeningBalanceRequestRootObject.accounts[0] = new UpdateOpeningBalanceRequestAccount();
                // If the create response or its chart_of_account is null, account_id becomes null
                // and the update goes on with it.
                updateOpeningBalanceRequestRootObject.accounts[0].account_id =
                    createChartOfAccountResponseRootobject?.chart_of_account?.account_id;


                string credit = row["Credit"].ToString();
                string debit = row["Debit"].ToString();
                string debitOrCredit = string.Empty;

                decimal number1 = default(decimal);
                decimal number2 = default(decimal);

                // Credit takes precedence. A parseable Credit cell decides the side even when
                // Debit also holds a number, and Debit is read only when Credit is blank or not a
                // number. Example: Credit "500" and Debit "300" give credit 500; Credit "" and
                // Debit "300" give debit 300. A Credit of "0" still counts as credit, with amount
                // 0.
                if (!string.IsNullOrWhiteSpace(credit) && decimal.TryParse(credit, out number1))
                {
                    // The side is stored lowercased, as "credit" or "debit", and sent in that form
                    // as debit_or_credit.
                    debitOrCredit = "Credit".ToLower();
                }
                else if (!string.IsNullOrWhiteSpace(debit) && decimal.TryParse(debit, out number2))
                {
                    debitOrCredit = "Debit".ToLower();
                }


                // When neither column parses, the account stays created without an opening balance
                // and the method returns normally.
                if (string.IsNullOrWhiteSpace(debitOrCredit))
                {
                    _logger.Info("No Credit and Debit Amount Found. Skip the process for creating opening balance.");
                    return;
                }


                updateOpeningBalanceRequestRootObject.accounts[0].debit_or_credit = debitOrCredit;

                decimal amount = default(decimal);

                // The amount comes from the number parsed for the chosen side; the other number
                // stays zero.
                if ("Credit".ToLower().Equals(debitOrCredit))
                {
                    amount = number1;
                }
                else if ("Debit".ToLower().Equals(debitOrCredit))
                {
                    amount = number2;
                }

                updateOpeningBalanceRequestRootObject.accounts[0].account_name = row["Name"].ToString();
                // With the exchange rate fixed at 1, bcy_amount is set equal to amount.
                updateOpeningBalanceRequestRootObject.accounts[0].exchange_rate = 1;
                updateOpeningBalanceRequestRootObject.accounts[0].amount = amount;
                updateOpeningBalanceRequestRootObject.accounts[0].bcy_amount = amount;
                updateOpeningBalanceRequestRootObject.accounts[0].currency_id = currency?.currency_id ?? string.Empty;
                updateOpeningBalanceRequestRootObject.accounts[0].currency_code = currency?.currency_code ?? string.Empty;

                // The update goes through the same service instance that created the account, and
                // the row is passed along again.
                zohoChartAccountService.UpdateZohoOpeningBalance(updateOpeningBalanceRequestRootObject, row);

                _logger.Info("Successfully updated the chart of accounts opening balance.");

            }
            catch(Exception e)
            {
                // A failure in the opening balance step is also logged and rethrown, but the
                // account created before it is not removed.
                _logger.Error($"Exception while adding chart of account. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Adds the zoho ledgers.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <param name="createLedgerRequestObject">The create ledger request object.</param>
        /// <returns>CreateLedgerResponseObject object</returns>
        public CreateLedgerResponseObject AddZohoLedgers(IZohoConfiguration zohoConfiguration, CreateLedgerRequestObject createLedgerRequestObject)
        {
            try
            {
                // The request goes straight to the service, which returns the typed response
                // itself, so no JSON is handled here.
                return new ZohoChartAccountService(zohoConfiguration).AddZohoLedgers(createLedgerRequestObject);
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while adding zoho ledgers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }
    }
}

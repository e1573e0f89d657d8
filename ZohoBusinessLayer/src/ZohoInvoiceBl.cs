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
using ZohoServiceLayer.Invoice;

namespace ZohoBusinessLayer
{
    /// <summary>
    /// Zoho invoice business layer.
    /// </summary>
    /// <seealso cref="ZohoBusinessLayer.Interface.IZohoInvoiceBl" />
    public class ZohoInvoiceBl : IZohoInvoiceBl
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the zoho invoices.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        public void GetZohoInvoices(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                string responseString = new ZohoInvoiceService(zohoConfiguration).GetZohoInvoices();

            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting zoho invoices. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Creates the zoho invoice.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <param name="row">The row.</param>
        public void CreateZohoInvoice(IZohoConfiguration zohoConfiguration, DataRow row)
        {
            try
            {
                var invoiceRequestObject = GenerateCreateInvoiceRequestObject(zohoConfiguration, row);
                string responseString = new ZohoInvoiceService(zohoConfiguration).CreateZohoInvoice(invoiceRequestObject);

            }
            catch (Exception e)
            {
                _logger.Error($"Exception while creating zoho invoice. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Creates the zoho bill of a purchase row: one line a purchase or expense column, each taxed
        /// with the Zoho tax whose rate the purchase tax columns make of the lines.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <param name="row">The row.</param>
        public void CreateZohoBill(IZohoConfiguration zohoConfiguration, DataRow row)
        {
            try
            {
                var billRequestObject = GenerateCreateBillRequestObject(row, new ZohoContactBl().GetZohoContacts(zohoConfiguration));
                ZohoLedgerBl zohoLedgerBl = new ZohoLedgerBl();
                var lines = GetLedgerAmounts(row, zohoLedgerBl.GetPurchaseAndExpenseLedger(zohoConfiguration));
                string taxId = GetZohoTaxId(zohoConfiguration, GetLedgerAmounts(row, zohoLedgerBl.GetAllPurchaseTaxesLedgers(zohoConfiguration)), lines.Sum(l => l.Value));
                billRequestObject.line_items = lines.Select(l => new CreateBillRequestObject.Line_Items { account_id = Convert.ToInt64(l.Key.LedgerId), rate = l.Value, quantity = 1, tax_id = taxId }).ToArray();
                new ZohoInvoiceService(zohoConfiguration).CreateZohoBill(billRequestObject);
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while creating zoho bill. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Creates one zoho bill of the rows of a purchase with inventory, a line a row.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <param name="rows">The rows.</param>
        /// <param name="purchasePartyNameLedgers">The purchase party name ledgers.</param>
        /// <returns>CreateBillResponse</returns>
        /// <exception cref="Exception">purchaseLedger does not exists.</exception>
        public CreateBillResponse CreateZohoBillForPurchaseWithInventory(IZohoConfiguration zohoConfiguration, List<DataRow> rows, List<Ledger> purchasePartyNameLedgers)
        {
            try
            {
                // Supplier, invoice number and date are read from the first row; the rows are
                // taken as lines of one bill, each taxed with the tax its row's tax columns make.
                var billRequestObject = GenerateCreateBillRequestObject(rows[0], purchasePartyNameLedgers);
                ZohoLedgerBl zohoLedgerBl = new ZohoLedgerBl();
                var chartOfAccountLedgers = zohoLedgerBl.GetChartOfAccounts(zohoConfiguration);
                var purchaseTaxLedgers = zohoLedgerBl.GetAllPurchaseTaxesLedgers(zohoConfiguration);

                var lineItems = new CreateBillRequestObject.Line_Items[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    string purchaseLedgerName = rows[i]["Purchase_Ledger_Name"].ToString();
                    var purchaseLedger = chartOfAccountLedgers.FirstOrDefault(l => purchaseLedgerName.Equals(l.Name, StringComparison.OrdinalIgnoreCase));
                    if (purchaseLedger == null)
                    {
                        throw new Exception("purchaseLedger does not exists.");
                    }

                    lineItems[i] = new CreateBillRequestObject.Line_Items();
                    lineItems[i].name = rows[i]["Inventory_Name"].ToString();
                    lineItems[i].quantity = Convert.ToDecimal(rows[i]["Inventory_Qty"]);
                    lineItems[i].rate = Convert.ToDecimal(rows[i]["Inventory_Rate"]);
                    lineItems[i].account_id = Convert.ToInt64(purchaseLedger.LedgerId);
                    lineItems[i].tax_id = GetZohoTaxId(zohoConfiguration, GetLedgerAmounts(rows[i], purchaseTaxLedgers), lineItems[i].quantity * lineItems[i].rate);
                }
                billRequestObject.line_items = lineItems;

                string responseString = new ZohoInvoiceService(zohoConfiguration).CreateZohoBill(billRequestObject);

                return JsonConvert.DeserializeObject<CreateBillResponse>(responseString);
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while creating zoho bill for purchase with inventories. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Creates the zoho invoice for sales with inventory.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <param name="rows">The rows.</param>
        /// <param name="salesPartyNameLedgers">The sales party name ledgers.</param>
        /// <param name="stockItems">The stock items.</param>
        /// <returns>CreateInvoiceResponse</returns>
        /// <exception cref="Exception">
        /// Customer_Name is null, empty or whitespace.
        /// or
        /// Inventory_Name is null, empty or whitespace.
        /// or
        /// stockItem does not exists.
        /// or
        /// Sales_Ledger_Name is null, empty or whitespace.
        /// or
        /// salesLedger does not exists.
        /// </exception>
        public CreateInvoiceResponse CreateZohoInvoiceForSalesWithInventory(IZohoConfiguration zohoConfiguration, List<DataRow> rows, List<Ledger> salesPartyNameLedgers, List<StockItem> stockItems)
        {
            try
            {
                // The generated object starts empty; every field the request needs is set below.
                var invoiceRequestObject = GenerateCreateInvoiceRequestObjectForSalesWithInventory(rows);

                // Customer, sales ledger, invoice number, date, place of supply and narration are
                // all read from the first row only; the rows are taken as lines of one invoice.
                string customerName = rows[0]["Customer_Name"].ToString();
                if (string.IsNullOrWhiteSpace(customerName))
                {
                    throw new Exception("Customer_Name is null, empty or whitespace.");
                }

                string inventoryName = rows[0]["Inventory_Name"].ToString();
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    throw new Exception("Inventory_Name is null, empty or whitespace.");
                }

                // Name matching is exact and case sensitive; each line looks up its own stock item.
                var stockItem = stockItems.FirstOrDefault(s => inventoryName.Equals(s.Name));
                if (stockItem == null)
                {
                    throw new Exception("stockItem does not exists.");
                }

                string salesLedgerName = rows[0]["Sales_Ledger_Name"].ToString();
                if (string.IsNullOrWhiteSpace(salesLedgerName))
                {
                    throw new Exception("Sales_Ledger_Name is null, empty or whitespace.");
                }

                ZohoLedgerBl zohoLedgerBl = new ZohoLedgerBl();

                // The chart of accounts is fetched again for each invoice, which costs one extra
                // service call per invoice.
                var chartOfAccountLedgers = zohoLedgerBl.GetChartOfAccounts(zohoConfiguration);
                var salesLedger = chartOfAccountLedgers.FirstOrDefault(l => salesLedgerName.Equals(l.Name));
                if (salesLedger == null)
                {
                    throw new Exception("salesLedger does not exists.");
                }

                var salesTaxLedgers = zohoLedgerBl.GetAllSalesTaxesLedgers(zohoConfiguration);

                // There is no null check here, unlike stock item and sales ledger; an unknown
                // customer name ends in a null reference at the next statement.
                var customerLedger = salesPartyNameLedgers.FirstOrDefault(s => customerName.Equals(s.Name));

                StringUtility stringUtility = new StringUtility();

                // LedgerId must be a numeric string or Convert.ToInt64 throws.
                invoiceRequestObject.customer_id = Convert.ToInt64(customerLedger.LedgerId);
                invoiceRequestObject.invoice_number = rows[0]["Invoice_Number"].ToString();

                invoiceRequestObject.place_of_supply = rows[0]["Place_of_Supply"].ToString();
                invoiceRequestObject.gst_treatment = "business_gst";

                // The date is parsed with the current culture and sent as yyyy-MM-dd; a value the
                // culture cannot parse throws.
                invoiceRequestObject.date = Convert.ToDateTime(rows[0]["Invoice_Date"].ToString()).ToString("yyyy-MM-dd");
                invoiceRequestObject.discount = 0;
                invoiceRequestObject.is_discount_before_tax = true;
                invoiceRequestObject.discount_type = "item_level";
                invoiceRequestObject.is_inclusive_tax = false;
                invoiceRequestObject.exchange_rate = 1;

                // One line item per row, kept in row order through item_order.
                var lineItems = new CreateZohoSalesWithInventoryInvoiceRequestObject.Line_Items[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    lineItems[i] = new CreateZohoSalesWithInventoryInvoiceRequestObject.Line_Items();

                    string lineInventoryName = rows[i]["Inventory_Name"].ToString();
                    var lineStockItem = stockItems.FirstOrDefault(s => lineInventoryName.Equals(s.Name));
                    if (lineStockItem == null)
                    {
                        throw new Exception("stockItem does not exists.");
                    }

                    lineItems[i].item_id = Convert.ToInt64(lineStockItem.Id);
                    lineItems[i].item_order = i;

                    // The same rate goes to the base currency rate and the line rate, matching the
                    // exchange rate of 1 set above.
                    lineItems[i].bcy_rate = Convert.ToDecimal(rows[i]["Inventory_Rate"]);
                    lineItems[i].rate = Convert.ToDecimal(rows[i]["Inventory_Rate"]);
                    lineItems[i].quantity = Convert.ToDecimal(rows[i]["Inventory_Qty"]);
                    lineItems[i].unit = rows[i]["Inventory_UOM"].ToString();
                    lineItems[i].discount_amount = System.Convert.ToDecimal(0);
                    lineItems[i].discount = System.Convert.ToDecimal(0);
                    lineItems[i].account_id = Convert.ToInt64(salesLedger.LedgerId);
                    // Each line takes the Zoho tax that its row's tax columns make of its quantity x rate.
                    lineItems[i].tax_id = GetZohoTaxId(zohoConfiguration, GetLedgerAmounts(rows[i], salesTaxLedgers), lineItems[i].quantity * lineItems[i].rate);
                }
                invoiceRequestObject.line_items = lineItems;
                invoiceRequestObject.allow_partial_payments = true;
                // Notes and terms both take the narration text after special character handling.
                invoiceRequestObject.notes = stringUtility.HandleSpecialCharacterForRequest(rows[0]["Narration"].ToString());
                invoiceRequestObject.terms = stringUtility.HandleSpecialCharacterForRequest(rows[0]["Narration"].ToString());
                invoiceRequestObject.shipping_charge = System.Convert.ToInt64(0);

                string responseString = new ZohoInvoiceService(zohoConfiguration).CreateZohoInvoice(invoiceRequestObject);

                return JsonConvert.DeserializeObject<CreateInvoiceResponse>(responseString);

            }
            catch (Exception e)
            {
                _logger.Error($"Exception while creating zoho invoice for sales with inventories. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Only allocates an empty request object; the caller fills in every field.
        /// </summary>
        private CreateZohoSalesWithInventoryInvoiceRequestObject GenerateCreateInvoiceRequestObjectForSalesWithInventory(List<DataRow> rows)
        {
            try
            {
                CreateZohoSalesWithInventoryInvoiceRequestObject createZohoSalesWithInventoryInvoiceRequestObject =
                    new CreateZohoSalesWithInventoryInvoiceRequestObject();

                return createZohoSalesWithInventoryInvoiceRequestObject;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while generating creating invoice request object. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Builds the invoice of a sales row: one line a sales or expense column, each taxed with
        /// the Zoho tax whose rate the tax columns (accounts under GST Payable) make of the lines.
        /// </summary>
        /// <exception cref="Exception">
        /// Customer_Name does not exists.
        /// or
        /// No sales ledger amount found.
        /// or
        /// tax does not exists.
        /// </exception>
        private CreateInvoiceRequestObject GenerateCreateInvoiceRequestObject(IZohoConfiguration zohoConfiguration, DataRow row)
        {
            try
            {
                CreateInvoiceRequestObject createInvoiceRequestObject = new CreateInvoiceRequestObject();

                string customerName = row["Customer_Name"].ToString();
                var customerLedger = new ZohoContactBl().GetZohoContacts(zohoConfiguration).FirstOrDefault(c => customerName.Equals(c.Name, StringComparison.OrdinalIgnoreCase));
                if (customerLedger == null)
                {
                    throw new Exception("Customer_Name does not exists.");
                }

                createInvoiceRequestObject.customer_id = Convert.ToInt64(customerLedger.LedgerId);
                createInvoiceRequestObject.invoice_number = row["Invoice_Number"].ToString();
                createInvoiceRequestObject.place_of_supply = row["Place_of_Supply"].ToString();
                createInvoiceRequestObject.date = Convert.ToDateTime(row["Invoice_Date"]).ToString("yyyy-MM-dd");
                createInvoiceRequestObject.notes = new StringUtility().HandleSpecialCharacterForRequest(row["Narration"].ToString());

                ZohoLedgerBl zohoLedgerBl = new ZohoLedgerBl();
                var lines = GetLedgerAmounts(row, zohoLedgerBl.GetSalesAndExpenseLedger(zohoConfiguration));
                var taxes = GetLedgerAmounts(row, zohoLedgerBl.GetAllSalesTaxesLedgers(zohoConfiguration));
                if (!lines.Any())
                {
                    throw new Exception("No sales ledger amount found.");
                }

                string taxId = GetZohoTaxId(zohoConfiguration, taxes, lines.Sum(l => l.Value));

                createInvoiceRequestObject.line_items = lines.Select(l => new CreateInvoiceRequestObject.Line_Items { account_id = Convert.ToInt64(l.Key.LedgerId), rate = l.Value, quantity = 1, tax_id = taxId }).ToArray();

                return createInvoiceRequestObject;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while generating creating invoice request object. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// The id of the Zoho tax whose rate the tax amounts make of the amount; null without tax
        /// amounts.
        /// </summary>
        /// <exception cref="Exception">tax does not exists.</exception>
        private string GetZohoTaxId(IZohoConfiguration zohoConfiguration, List<KeyValuePair<Ledger, decimal>> taxes, decimal amount)
        {
            if (!taxes.Any())
            {
                return null;
            }

            // Several tax columns (CGST and SGST) make a tax group, one (IGST) a tax.
            decimal taxPercentage = Math.Round(taxes.Sum(t => t.Value) * 100 / amount, 2);
            string taxType = taxes.Count > 1 ? "tax_group" : "tax";
            var zohoTaxes = JsonConvert.DeserializeObject<GetTaxAccountsResponse>(new ZohoChartAccountService(zohoConfiguration).GetZohoTaxLedgers()).taxes;
            var tax = zohoTaxes.FirstOrDefault(t => taxPercentage == t.tax_percentage && taxType.Equals(t.tax_type));
            if (tax == null)
            {
                throw new Exception($"tax of {taxPercentage}% does not exists.");
            }
            return tax.tax_id;
        }

        /// <summary>
        /// Builds the bill of a purchase row: vendor from Supplier_Name among the given contacts,
        /// bill number and date.
        /// </summary>
        /// <exception cref="Exception">Supplier_Name does not exists.</exception>
        private CreateBillRequestObject GenerateCreateBillRequestObject(DataRow row, List<Ledger> purchasePartyNameLedgers)
        {
            try
            {
                CreateBillRequestObject createBillRequestObject = new CreateBillRequestObject();

                string supplierName = row["Supplier_Name"].ToString();
                var supplierLedger = purchasePartyNameLedgers.FirstOrDefault(s => supplierName.Equals(s.Name, StringComparison.OrdinalIgnoreCase));
                if (supplierLedger == null)
                {
                    throw new Exception("Supplier_Name does not exists.");
                }

                createBillRequestObject.vendor_id = Convert.ToInt64(supplierLedger.LedgerId);
                createBillRequestObject.bill_number = row["Invoice_Number"].ToString();
                createBillRequestObject.date = Convert.ToDateTime(row["Invoice_Date"]).ToString("yyyy-MM-dd");

                return createBillRequestObject;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while generating creating bill request object. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// The amounts of the row's columns named after the given ledgers (ignoring case), by
        /// ledger; blank and zero cells are left out.
        /// </summary>
        private List<KeyValuePair<Ledger, decimal>> GetLedgerAmounts(DataRow row, List<Ledger> ledgers)
        {
            var amounts = new List<KeyValuePair<Ledger, decimal>>();
            foreach (DataColumn column in row.Table.Columns)
            {
                var ledger = ledgers.FirstOrDefault(l => column.ColumnName.Equals(l.Name, StringComparison.OrdinalIgnoreCase));
                decimal amount;
                if (ledger != null && decimal.TryParse(row[column].ToString(), out amount) && amount != 0)
                {
                    amounts.Add(new KeyValuePair<Ledger, decimal>(ledger, amount));
                }
            }
            return amounts;
        }
    }
}

/*
 * Draws two column charts of purchased stock items over a chosen date range: one ranks items by
 * total quantity and the other by total amount. Clicking Load checks the company name and fills an
 * embedded XML request template with the company and dates. It sends the request through the UI
 * helper, deserializes the XML reply and turns every inventory entry of every voucher into one
 * row. Those rows are then grouped, ranked and trimmed before each chart is bound. Helper methods
 * log and rethrow, while the two event handlers catch, log the detail and show only a generic
 * error box.
 */
using BusinessEntity.Interface;
using BusinessEntity.Reports.Purchase;
using JaldeTix.Helper.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Utility;
using Utility.Interface;

namespace JaldeTix.Reports.Purchase
{
    public partial class PurchaseInventoryReportForm : Form
    {
        /// <summary>
        /// Supplies the company name that both validation and the request template depend on; it is
        /// read at click time, not cached.
        /// </summary>
        private readonly IEntityMetadata EntityMetadata;
        private readonly IStringUtility stringUtility;
        private readonly IUIHelper uiHelper;
        /// <summary>
        /// One logger per declaring type, shared by every method here for both error and info
        /// entries.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public PurchaseInventoryReportForm(IEntityMetadata entityMetadata, IUIHelper uiHelper)
        {
            // Controls must exist before the dependencies are stored, since the Load handler
            // touches them once the form is shown.
            InitializeComponent();
            EntityMetadata = entityMetadata;
            this.uiHelper = uiHelper;
            this.stringUtility = new StringUtility();
        }

        #region Common

        /// <summary>
        /// With the default false, the caller's text goes only to the log and the user sees a fixed
        /// generic message; pass true to show the message itself.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(exception))}");
                // Rethrows after logging, so a failure here escapes into whichever handler called
                // it.
                throw;
            }
        }

        #endregion Common

        #region LoadEvents

        private void PurchaseInventoryReportForm_Load(object sender, EventArgs e)
        {
            try
            {
                DateTime now = DateTime.Now;

                // Only the from-date is moved, to the first day of the current month; the to-date
                // keeps the picker's default value.
                dtpFromDate.Value = new DateTime(now.Year, now.Month, 1);

                // Both charts stay hidden until a load binds data, so empty charts are never shown
                // at startup.
                purchaseInventoryUnitChart.Visible = false;
                purchaseInventoryAmountChart.Visible = false;
            }
            catch (Exception exception)
            {
                string errorMessage = $"Exception while loading the Purchase Inventory Report Form. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(exception))}";
                _logger.Error(errorMessage);

                // Uses the default flag, so the user sees only the generic message while the full
                // detail goes to the log.
                this.ShowErrorMessage(errorMessage);
            }
        }

        #endregion LoadEvents

        #region Validation

        private bool ValidateInputCriteria()
        {
            try
            {
                DateTime fromDate = dtpFromDate.Value;
                DateTime toDate = dtpToDate.Value;

                // The company name is the only thing that blocks the request; the two dates are
                // read but not compared, so a from-date later than the to-date still goes out.
                if (String.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // Passes true so the user sees this exact text rather than the generic
                    // message.
                    this.ShowErrorMessage("Kindly provide valid Company Name.", true);
                    return false;
                }

                return true;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while validating input report criteria. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(exception))}");
                throw;
            }
        }

        #endregion Validation

        #region LoadReport

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.ValidateInputCriteria())
                {
                    return;
                }

                string request = GetPurchaseInventoryReportRequest();
                // The reply comes back as raw XML text, which GetPurchaseInventoryReports parses.
                string response = uiHelper.SendTallyRequest(request);

                var purchaseInventoriesData = GetPurchaseInventoryReports(response);

                // When no rows come back, the method returns before touching the charts, so charts
                // from an earlier load stay visible with their old data.
                if (purchaseInventoriesData == null || !purchaseInventoriesData.Any())
                {
                    _logger.Info($"No data available for purchase inventories.");
                    return;
                }

                // Caps the ranking at the smaller of the raw entry count and the box value. For
                // example, 3 entries with the box at 10 gives 3, while 40 entries with the box at
                // 10 gives 10. The count is taken before grouping, so it can exceed the number of
                // distinct items.
                int numberOfInventoryToBeDisplayed = Math.Min(purchaseInventoriesData.Count(), (int)txtInventoryCount.Value);

                // Entries with zero or negative quantity are dropped, and the rest are merged by
                // name. The summed quantity is cast to int, which drops any fraction: 2.5 plus
                // 1.25 gives 3.
                var purchaseInventoriesUnitData = purchaseInventoriesData
                    .Where(p => p.Quantity > 0)
                    .GroupBy(g => g.InventoryName)
                    .Select(g => new PurchaseInventoryData
                    {
                        InventoryName = g.Key,
                        TotalQuantity = (int)g.Sum(p => p.Quantity)
                    })
                    .OrderByDescending(s => s.TotalQuantity)
                    .Take(numberOfInventoryToBeDisplayed)
                    .ToList();

                // Uses the same quantity filter as the unit chart but ranks separately, so the two
                // charts can list different items. Amounts are negated before summing, so entries
                // of -1200.5 and -300 total 1500 after the int cast truncates.
                var purchaseInventoriesAmountData = purchaseInventoriesData
                    .Where(p => p.Quantity > 0)
                    .GroupBy(g => g.InventoryName)
                    .Select(g => new PurchaseInventoryData
                    {
                        InventoryName = g.Key,
                        TotalAmount = (int)g.Sum(p => -1 * p.Amount)
                    })
                    .OrderByDescending(s => s.TotalAmount)
                    .Take(numberOfInventoryToBeDisplayed)
                    .ToList();

                // Each binder clears its chart's series first, so repeated clicks replace the data
                // rather than stacking new columns on the old ones.
                this.BindPurchaseInventoryUnitChartControl(purchaseInventoriesUnitData);
                this.BindPurchaseInventoryAmountChartControl(purchaseInventoriesAmountData);

                purchaseInventoryUnitChart.Visible = true;
                purchaseInventoryAmountChart.Visible = true;
            }
            catch (Exception exception)
            {
                string errorMessage = $"Exception while generating the Purchase Inventory Report Form. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(exception))}";
                _logger.Error(errorMessage);

                this.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Builds one stacking-column series bound to TotalQuantity and gives every point a label
        /// made from the item name and its quantity. A failure is logged and rethrown to the click
        /// handler.
        /// </summary>
        private void BindPurchaseInventoryUnitChartControl(List<PurchaseInventoryData> PurchaseInventoriesData)
        {
            try
            {
                purchaseInventoryUnitChart.Series.Clear();

                Syncfusion.Windows.Forms.Chart.ChartDataBindModel dataBindModel = new Syncfusion.Windows.Forms.Chart.ChartDataBindModel();
                dataBindModel.DataSource = PurchaseInventoriesData;
                // Only the Y value is named, so points are plotted in list order, which is the
                // descending quantity order from the caller.
                dataBindModel.YNames = new string[] { nameof(PurchaseInventoryData.TotalQuantity) };

                Syncfusion.Windows.Forms.Chart.ChartSeries injectedSeries = new Syncfusion.Windows.Forms.Chart.ChartSeries();

                injectedSeries.Type = Syncfusion.Windows.Forms.Chart.ChartSeriesType.StackingColumn;
                injectedSeries.SeriesModel = dataBindModel;
                injectedSeries.Style.DisplayText = true;

                for (int i = 0; i < PurchaseInventoriesData.Count; i++)
                {
                    // Labels use at most the first 10 characters of the name, so "Steel Rod 12mm"
                    // becomes "Steel Rod " followed by the quantity in brackets. Styles is indexed
                    // by the same position as the data list.
                    injectedSeries.Styles[i].Text = $"{PurchaseInventoriesData[i].InventoryName.Substring(0, Math.Min(10, PurchaseInventoriesData[i].InventoryName.Length))} ({PurchaseInventoriesData[i].TotalQuantity.ToString()})";
                }

                //ShowToolTips
                this.purchaseInventoryUnitChart.ShowToolTips = true;

                //Add to the Series collection of ChartControl
                this.purchaseInventoryUnitChart.Series.Add(injectedSeries);

                purchaseInventoryUnitChart.Legend.Visible = false;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while binding inventory unit chart controls. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(exception))}");
                throw;
            }
        }

        /// <summary>
        /// Mirrors the unit chart binder but plots TotalAmount and labels each point with a
        /// currency-formatted amount.
        /// </summary>
        private void BindPurchaseInventoryAmountChartControl(List<PurchaseInventoryData> purchaseInventoriesData)
        {
            try
            {
                purchaseInventoryAmountChart.Series.Clear();

                Syncfusion.Windows.Forms.Chart.ChartDataBindModel dataBindModel = new Syncfusion.Windows.Forms.Chart.ChartDataBindModel();
                dataBindModel.DataSource = purchaseInventoriesData;
                dataBindModel.YNames = new string[] { nameof(PurchaseInventoryData.TotalAmount) };

                Syncfusion.Windows.Forms.Chart.ChartSeries injectedSeries = new Syncfusion.Windows.Forms.Chart.ChartSeries();

                injectedSeries.Type = Syncfusion.Windows.Forms.Chart.ChartSeriesType.StackingColumn;
                injectedSeries.SeriesModel = dataBindModel;
                injectedSeries.Style.DisplayText = true;

                for (int i = 0; i < purchaseInventoriesData.Count; i++)
                {
                    // The en-IN culture groups digits the Indian way with two decimals, so 150000
                    // is shown as 1,50,000.00 with that culture's currency symbol, whatever the
                    // machine's own culture is.
                    injectedSeries.Styles[i].Text = $"{purchaseInventoriesData[i].InventoryName.Substring(0, Math.Min(10, purchaseInventoriesData[i].InventoryName.Length))} ({String.Format(new System.Globalization.CultureInfo("en-IN"), "{0:C}", purchaseInventoriesData[i].TotalAmount)})";
                }

                //ShowToolTips
                this.purchaseInventoryAmountChart.ShowToolTips = true;

                //Add to the Series collection of ChartControl
                this.purchaseInventoryAmountChart.Series.Add(injectedSeries);

                purchaseInventoryAmountChart.Legend.Visible = false;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while binding inventory amount chart controls. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(exception))}");
                throw;
            }
        }

        /// <summary>
        /// Flattens the reply into one row per inventory entry per voucher, without merging
        /// duplicate item names; merging happens later in the click handler. A missing envelope,
        /// body, data list or entry list yields fewer rows or an empty list rather than an error.
        /// </summary>
        private List<PurchaseInventoryReport> GetPurchaseInventoryReports(string response)
        {
            try
            {
                var purchaseInventoryReport = new List<PurchaseInventoryReport>();

                var envelopeData = ParseTallyReponse(response);

                if (envelopeData != null && envelopeData.BODY != null && envelopeData.BODY.DATA != null)
                {
                    foreach (var tallyMessage in envelopeData.BODY.DATA)
                    {
                        if (tallyMessage != null && tallyMessage.VOUCHER != null && tallyMessage.VOUCHER.ALLINVENTORYENTRIESLIST != null)
                        {
                            foreach (var inventoryData in tallyMessage.VOUCHER.ALLINVENTORYENTRIESLIST)
                            {
                                var purchaseInventory = new PurchaseInventoryReport();

                                purchaseInventory.InventoryName = inventoryData.STOCKITEMNAME;
                                // Quantity and rate arrive as text and go through GetDecimal,
                                // which takes the leading number; the amount is assigned as the
                                // deserializer typed it.
                                purchaseInventory.Quantity = this.GetDecimal(inventoryData.ACTUALQTY);
                                purchaseInventory.Rate = this.GetDecimal(inventoryData.RATE);
                                purchaseInventory.Amount = inventoryData.AMOUNT;

                                purchaseInventoryReport.Add(purchaseInventory);
                            }
                        }
                    }
                }

                return purchaseInventoryReport;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting Purchase inventory reports. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(exception))}");
                throw;
            }
        }

        private decimal GetDecimal(string s)
        {
            try
            {
                // Null, empty or whitespace-only input returns 0 without entering the prefix loop.
                if (String.IsNullOrWhiteSpace(s))
                {
                    return 0;
                }

                int length = s.Length;
                decimal decimalValue = 0;
                // Tries ever shorter prefixes, starting with the whole string,
                // and keeps the first that parses. For example, "5 Nos" fails whole and as "5 No" and "5 N",
                // then "5 " parses to 5. If no prefix parses, TryParse has left 0 in decimalValue.
                for (int i = length; i >= 0; i--)
                {
                    if (decimal.TryParse(s.Substring(0, i), out decimalValue))
                    {
                        break;
                    }
                }

                // The loop's last try is the empty prefix, which never parses, so text with no
                // numeric start ends as 0.
                return decimalValue;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting decimal. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(exception))}");
                throw;
            }
        }

        /// <summary>
        /// Deserializes the whole reply into the envelope type in a single pass. Malformed XML
        /// makes the serializer throw; the error is logged here and reaches the click handler's
        /// generic error box.
        /// </summary>
        private PurchaseVoucherReportResponse.ENVELOPE ParseTallyReponse(string response)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PurchaseVoucherReportResponse.ENVELOPE));
                using (System.IO.TextReader reader = new System.IO.StringReader(response))
                {
                    return (PurchaseVoucherReportResponse.ENVELOPE)serializer.Deserialize(reader);
                }
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while parsing tally response. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(exception))}");
                throw;
            }
        }

        private string GetPurchaseInventoryReportRequest()
        {
            try
            {
                // The template is an embedded resource looked up by its full manifest name. If
                // that name does not match, the stream is null and building the reader throws.
                System.IO.StreamReader sr = new System.IO.StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.Reports.Vouchers.VoucherReport.xml"));

                string xmlRequest = string.Empty;

                using (sr)
                {
                    xmlRequest = sr.ReadToEnd();
                }

                string companyName = EntityMetadata.CompanyName;
                // Dates are written as a four-digit year, two-digit month and two-digit day with
                // no separators.
                string fromDate = dtpFromDate.Value.ToString("yyyyMMdd");
                string toDate = dtpToDate.Value.ToString("yyyyMMdd");

                // Each Replace swaps every occurrence of its placeholder. Only the company name is
                // passed through the special-character handler, since it is free text, while the
                // dates and the fixed voucher type are not.
                xmlRequest = xmlRequest.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                xmlRequest = xmlRequest.Replace("@FromDate", fromDate);
                xmlRequest = xmlRequest.Replace("@ToDate", toDate);
                xmlRequest = xmlRequest.Replace("@VoucherType", "Purchase");

                return xmlRequest;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting Purchase inventory report request. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(exception))}");
                throw;
            }
        }

        #endregion LoadReport
    }
}

/*
 * Builds a sales dashboard from voucher data for a chosen company and date range. Clicking Load
 * checks the company name and fills an embedded XML request template with the company and the two
 * picker dates. It sends the request through the UI helper, deserializes the XML reply and
 * flattens it into one row per inventory entry. Those rows become top items by units and by
 * amount, top customers by amount, and monthly totals, which feed five charts and two total
 * labels. The helpers that btnLoad_Click calls log and rethrow, so that handler is where a failure
 * turns into a message box.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Reports.Sales;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Chart;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.Input;
using Utility;
using Utility.Interface;

namespace JaldeTix.Reports.Sales
{
    public partial class SalesInventoryReportForm : Form
    {
        /// <summary>
        /// Supplies the company name for both the validation check and the request template. It is
        /// read again on every Load click, so a change takes effect on the next click.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Created here rather than injected; the company name passes through
        /// HandleSpecialCharacterForRequest before it goes into the request template.
        /// </summary>
        private IStringUtility stringUtility;
        /// <summary>
        /// Logger named after this form's type, shared by every catch block below.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);        
        /// <summary>
        /// Sends the filled request and returns the raw XML reply that GetSalesInventoryReports
        /// parses.
        /// </summary>
        private IUIHelper uiHelper;
        public SalesInventoryReportForm(IEntityMetadata entityMetadata, IUIHelper uiHelper)
        {
            // Builds the controls and wires the Load event, btnLoad.Click and the year chart's
            // axis-label event to the handlers below.
            InitializeComponent();
            this.EntityMetadata = entityMetadata;
            this.uiHelper = uiHelper;
            this.stringUtility = new StringUtility();
        }

        /// <summary>
        /// The passed message is shown only when showDetailException is true. Otherwise the user
        /// sees a fixed support message, and the event handlers, which pass false, leave their
        /// detailed text only in the log.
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
            catch (Exception ex)
            {
                // If the dialog itself cannot be shown, the failure is logged and rethrown.
                // Because callers invoke this from inside their catch blocks, it escapes those
                // handlers.
                this._logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SalesInventoryReportForm_Load(object sender, EventArgs e)
        {
            try
            {
                var currentDate = DateTime.Now;
                // Defaults the range start to the first day of the current month, so on the 17th
                // it becomes the 1st of that month. The to-date picker keeps its default of the
                // current date.
                dtpFromDate.Value = new DateTime(currentDate.Year, currentDate.Month, 1);
                // Kept hidden so empty charts and blank totals stay out of sight until a load
                // succeeds.
                this.panelSalesReport.Visible = false;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while loading the sales Inventory Report Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, showDetailException: false);
            }
        }

        private bool ValidateInputCriteria()
        {
            try
            {
                var demo = dtpFromDate.Value;
                var to = dtpToDate.Value;

                // The company name is the only value that can fail validation; passing true shows
                // this exact text instead of the generic message.
                if (string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    ShowErrorMessage("Kindly provide valid Company Name.", true);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while validating input report criteria. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown so that btnLoad_Click's catch block reports it.
                throw;
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateInputCriteria())
                {
                    return;
                }

                // Building, sending and parsing all run before any chart is touched. An exception
                // here jumps to the catch below and leaves the previous load's charts in place.
                string requestFromTally = this.GetSalesInventoryReportRequest();

                string tallyResponse = this.uiHelper.SendTallyRequest(requestFromTally);

                var salesInventories = this.GetSalesInventoryReports(tallyResponse);

                // GetSalesInventoryReports returns an empty list rather than null when the reply
                // holds no data, so the Any test is what catches an empty range. The panel keeps
                // its previous visibility in that case.
                if (salesInventories == null || !salesInventories.Any())
                {
                    this._logger.Info("No data available for sales inventories.");

                    MessageBox.Show("No Sales Data available. Kindly select valid date range.", "Warning");

                    return;
                }
                // Caps the top-N lists at the number in the inventory box, which the designer
                // limits to 0..10000 with a default of 10. The cap is compared with the raw row
                // count, and Take returns fewer groups when fewer exist: 3 rows and 10 requested
                // give 3, and 0 gives empty lists.
                var itemCountToFetch = Math.Min(salesInventories.Count(), (int)this.txtInventoryCount.Value.Value);

                // Rows with zero or negative quantity are dropped before grouping, here and in the
                // three lists below. Units are summed per item name and cast to int, which
                // truncates fractions: 2.5 and 1.75 sum to 4.25 and give 4.
                List<SalesInventoryData> salesInventoryUnitData = salesInventories.Where(s => s.Quantity > 0).GroupBy(g => g.InventoryName).
                                                                Select(g => new SalesInventoryData()
                                                                {
                                                                    InventoryName = g.Key,
                                                                    TotalQuantity = (int)g.Sum(s => s.Quantity)
                                                                }).OrderByDescending(s => s.TotalQuantity).
                                                                Take(itemCountToFetch).
                                                                ToList();
                // Same item grouping, ranked by summed amount instead. The int cast drops the
                // fractional part, so 1999.99 becomes 1999.
                List<SalesInventoryData> salesInventoryAmountData = salesInventories.Where(s => s.Quantity > 0).GroupBy(g => g.InventoryName).
                                                                Select(g => new SalesInventoryData()
                                                                {
                                                                    InventoryName = g.Key,
                                                                    TotalAmount = (int)g.Sum(s => s.Amount)
                                                                }).OrderByDescending(s => s.TotalAmount).
                                                                Take(itemCountToFetch).
                                                                ToList();
                // Keys each row by the first day of its month, so two invoices in the same March
                // fall into one group. Every month is kept without Take, sorted oldest first,
                // because both line-chart binders walk the months in that order.
                List<SalesInventoryData> salesInventoryAmountDataByTenor =
                                    salesInventories.Where(s => s.Quantity > 0).GroupBy(g => new DateTime(g.InvoiceDate.Year, g.InvoiceDate.Month, 1)).
                                                                Select(g => new SalesInventoryData()
                                                                {
                                                                    InvoiceDate = g.Key,
                                                                    TotalAmount = (int)g.Sum(s => s.Amount)
                                                                }).OrderBy(s => s.InvoiceDate).
                                                                ToList();

                // Customers are ranked by summed amount and capped like the item lists.
                List<SalesInventoryData> topCustomerAmountData = salesInventories.Where(s => s.Quantity > 0).GroupBy(g => g.CustomerName).
                                                                Select(g => new SalesInventoryData()
                                                                {
                                                                    CustomerName = g.Key,
                                                                    TotalAmount = (int)g.Sum(s => s.Amount)
                                                                }).OrderByDescending(s => s.TotalAmount).
                                                                Take(itemCountToFetch).
                                                                ToList();


                // These totals sum every row, including the zero- or negative-quantity rows that
                // the chart lists filter out, and without the int truncation.
                this.lblTotalSalesAmount.Text = salesInventories.Sum(s => s.Amount).ToKMB();
                this.lblTotalUnitsSold.Text = salesInventories.Sum(s => s.Quantity).ToKMB();

                this.BindSalesInventoryUnitChartControl(salesInventoryUnitData);
                this.BindSalesInventoryAmountChartControl(salesInventoryAmountData);
                this.BindTopCustomerAmountChartControl(topCustomerAmountData);
                // The monthly list feeds both line charts. One plots it against calendar dates;
                // the other overlays each year on a January-to-December axis.
                this.BindSalesInventoryAmountByTenorChartControl(salesInventoryAmountDataByTenor);
                this.BindSalesInventoryAmountByYearChartControl(salesInventoryAmountDataByTenor);

                // Shown only after all five charts have bound. An exception in any binder leaves
                // the panel's visibility as it was.
                this.panelSalesReport.Visible = true;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while generating the sales Inventory Report Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                // Only the fixed support message is displayed; the detailed text goes to the log.
                this.ShowErrorMessage(errorMessage, showDetailException: false);
            }
        }

        /// <summary>
        /// Rebuilds the units pie on each load by clearing the old series first. The data model
        /// yields one slice per list element in list order, and its YNames entry must match the
        /// property name on SalesInventoryData.
        /// </summary>
        private void BindSalesInventoryUnitChartControl(List<SalesInventoryData> salesInventoryData)
        {
            try
            {
                salesInventoryUnitChart.Series.Clear();

                ChartDataBindModel chartModel = new ChartDataBindModel
                {
                    DataSource = salesInventoryData,
                    YNames = new string[] { "TotalQuantity" }
                };

                ChartSeries series = new ChartSeries();

                series.Type = ChartSeriesType.Pie;
                series.SeriesModel = chartModel;
                series.Style.DisplayText = true;

                for (int i = 0; i < salesInventoryData.Count; i++)
                {
                    // Labels are set by index to match the bound order: the item name cut to at
                    // most 10 characters, then the unit count. For example, "Steel Rod 12mm" with
                    // 40 units gives "Steel Rod  (40)". Math.Min keeps Substring from throwing on
                    // names shorter than 10.
                    series.Styles[i].Text = $"{salesInventoryData[i].InventoryName.Substring(0, Math.Min(10, salesInventoryData[i].InventoryName.Length))} ({salesInventoryData[i].TotalQuantity.ToString()})";
                }

                salesInventoryUnitChart.ShowToolTips = true;
                salesInventoryUnitChart.Series.Add(series);
                salesInventoryUnitChart.Legend.Visible = false;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while binding inventory units chart controls. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void BindSalesInventoryAmountChartControl(List<SalesInventoryData> salesInventoryData)
        {
            try
            {
                salesInventoryAmountChart.Series.Clear();

                ChartDataBindModel chartModel = new ChartDataBindModel
                {
                    DataSource = salesInventoryData,
                    YNames = new string[] { "TotalAmount" }
                };

                ChartSeries series = new ChartSeries();

                series.Type = ChartSeriesType.Pie;
                series.SeriesModel = chartModel;
                series.Style.DisplayText = true;

                for (int i = 0; i < salesInventoryData.Count; i++)
                {
                    // Amount labels use the en-IN culture's currency format whatever the machine
                    // culture is. So 150000 shows with Indian digit grouping as 1,50,000.00 after
                    // the currency symbol.
                    series.Styles[i].Text = $"{salesInventoryData[i].InventoryName.Substring(0, Math.Min(10, salesInventoryData[i].InventoryName.Length))} ({string.Format(new System.Globalization.CultureInfo("en-IN"), "{0:C}", salesInventoryData[i].TotalAmount)})";
                }

                salesInventoryAmountChart.ShowToolTips = true;
                salesInventoryAmountChart.Series.Add(series);
                salesInventoryAmountChart.Legend.Visible = false;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while binding inventory amount chart controls. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void BindSalesInventoryAmountByTenorChartControl(List<SalesInventoryData> salesInventoryData)
        {
            try
            {
                // The X axis holds dates shown as abbreviated month and two-digit year, with
                // labels rotated to fit many months.
                salesInventoryAmountByTenorChart.PrimaryXAxis.ValueType = Syncfusion.Windows.Forms.Chart.ChartValueType.DateTime;
                salesInventoryAmountByTenorChart.PrimaryXAxis.DateTimeFormat = "MMM-yy";
                salesInventoryAmountByTenorChart.PrimaryXAxis.LabelRotate = true;
                salesInventoryAmountByTenorChart.PrimaryXAxis.LabelRotateAngle = 90;

                // The earliest and latest month keys are taken before the series are built; they
                // later set the visible axis span.
                DateTime min = salesInventoryData.Min(s => s.InvoiceDate); DateTime max = salesInventoryData.Max(s => s.InvoiceDate);
                salesInventoryAmountByTenorChart.Series.Clear();

                // Builds one line series per calendar year, named with the year so the legend
                // shows it. The year's position j also picks the series colour.
                var salesInventoryAmountByYear = salesInventoryData.GroupBy(s => s.InvoiceDate.Year).Select(s => new { Year = s.Key, Data = s }).ToList();
                for (int j = 0; j < salesInventoryAmountByYear.Count(); j++)
                {
                    ChartSeries series = new ChartSeries(salesInventoryAmountByYear[j].Year.ToString());
                    // MonthNames has thirteen entries, the last empty for twelve-month calendars,
                    // so the filter leaves twelve. The list sets the number of months the loop
                    // below walks.
                    List<string> listOfMonths = DateTimeFormatInfo.CurrentInfo.MonthNames.Where(m => !string.IsNullOrWhiteSpace(m)).Select(m => m.Substring(0, 3)).ToList();
                    series.Type = ChartSeriesType.Line;
                    series.Style.Border.Width = 3;
                    series.Style.Interior = new BrushInfo(Syncfusion.Drawing.PatternStyle.Horizontal, Color.White, this.GetSeriesColor(j));
                    List<SalesInventoryData> salesInventoryAmountByYearData = salesInventoryAmountByYear[j].Data.OrderBy(d => d.InvoiceDate).ToList();
                    // ctr walks the year's sorted monthly totals while i walks January to
                    // December. With totals only in March and May: Jan and Feb get 0, Mar gets its
                    // total, Apr gets 0, May gets its total, then June to December are padded with
                    // 0. That makes 12 points.
                    int ctr = 0;
                    for (int i = 0; i < listOfMonths.Count(); i++)
                    {
                        // A month matches when the month number of the total's date equals the
                        // position of the month in the list.
                        if (salesInventoryAmountByYearData[ctr].InvoiceDate.Month != i + 1)
                        {
                            series.Points.Add(new DateTime(salesInventoryAmountByYear[j].Year, i + 1, 1), 0);
                        }
                        else
                        {
                            series.Points.Add(salesInventoryAmountByYearData[ctr].InvoiceDate, (double)salesInventoryAmountByYearData[ctr].TotalAmount);
                            ctr++;
                            // Once the last total is placed, the remaining months are padded with
                            // zeros and the loop exits, so ctr never indexes past the list.
                            if (ctr >= salesInventoryAmountByYearData.Count())
                            {
                                for (int k = i + 1; k < listOfMonths.Count(); k++)
                                {
                                    var iterationMonth = listOfMonths[k];
                                    series.Points.Add(new DateTime(salesInventoryAmountByYear[j].Year, k + 1, 1), 0);
                                }
                                break;
                            }
                        }
                    }

                    series.Style.DisplayText = true;
                    // {0:C} formats point labels with the current culture's currency, unlike the
                    // fixed en-IN format in the pie labels.
                    series.Style.TextFormat = "{0:C}";
                    salesInventoryAmountByTenorChart.Series.Add(series);
                };

                salesInventoryAmountByTenorChart.PrimaryXAxis.RangeType = ChartAxisRangeType.Set;
                // The visible axis runs from the earliest month to two months after the latest,
                // one tick per month. With data from March to May of one year it spans March to
                // July, so zero-padded months before the first sale fall outside it.
                salesInventoryAmountByTenorChart.PrimaryXAxis.DateTimeRange = new ChartDateTimeRange(min, max.AddMonths(2), 1, ChartDateTimeIntervalType.Months);

                salesInventoryAmountByTenorChart.EnableXZooming = true;
                salesInventoryAmountByTenorChart.Legend.Visible = true;

                salesInventoryAmountByTenorChart.Redraw(true);
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while binding inventory amount by tenor chart controls. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Maps a series position to a fixed colour. Positions 0 to 6 each get their own colour,
        /// and any other position falls back to blue, the same as 0, so an eighth year repeats the
        /// first year's colour.
        /// </summary>
        private Color GetSeriesColor(int i)
        {
            try
            {
                var seriesColor = Color.Blue;
                switch (i)
                {
                    case 0:
                        seriesColor = Color.Blue;
                        break;
                    case 1:
                        seriesColor = Color.Green;
                        break;
                    case 2:
                        seriesColor = Color.Brown;
                        break;
                    case 3:
                        seriesColor = Color.AliceBlue;
                        break;
                    case 4:
                        seriesColor = Color.Violet;
                        break;
                    case 5:
                        seriesColor = Color.DarkGray;
                        break;
                    case 6:
                        seriesColor = Color.DarkMagenta;
                        break;
                    default:
                        seriesColor = Color.Blue;
                        break;
                }

                return seriesColor;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting series color. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Plots the same monthly totals, but X is the plain month number 1 to 12, so each year's
        /// line overlays the others on one scale. Month names on that axis come from
        /// salesAmountByYearChartControl_ChartFormatAxisLabel.
        /// </summary>
        private void BindSalesInventoryAmountByYearChartControl(List<SalesInventoryData> salesInventoryData)
        {
            try
            {
                DateTime min = salesInventoryData.Min(s => s.InvoiceDate); DateTime max = salesInventoryData.Max(s => s.InvoiceDate);
                salesAmountByYearChartControl.PrimaryXAxis.ValueType = Syncfusion.Windows.Forms.Chart.ChartValueType.Double;
                salesAmountByYearChartControl.PrimaryXAxis.LabelRotate = true;
                salesAmountByYearChartControl.PrimaryXAxis.LabelRotateAngle = 90;

                salesAmountByYearChartControl.ShowToolTips = true;
                salesAmountByYearChartControl.Series.Clear();

                var salesInventoryAmountByYear = salesInventoryData.GroupBy(s => s.InvoiceDate.Year).Select(s => new { Year = s.Key, Data = s }).ToList();
                for (int j = 0; j < salesInventoryAmountByYear.Count(); j++)
                {
                    ChartSeries series = new ChartSeries(salesInventoryAmountByYear[j].Year.ToString());
                    series.Type = ChartSeriesType.Line;
                    series.Style.Border.Width = 3;
                    series.Style.Interior = new BrushInfo(Syncfusion.Drawing.PatternStyle.Horizontal, Color.White, this.GetSeriesColor(j));
                    List<SalesInventoryData> salesInventoryAmountByYearData = salesInventoryAmountByYear[j].Data.OrderBy(d => d.InvoiceDate).ToList();
                    int ctr = 0;
                    // Uses the same zero-padding walk as the date chart, with the month number as
                    // X: a May total becomes the point (5, total).
                    for (int i = 1; i <= 12; i++)
                    {
                        var monthInDate = salesInventoryAmountByYearData[ctr].InvoiceDate.Month;
                        if (!monthInDate.Equals(i))
                        {
                            series.Points.Add(i, 0);
                        }
                        else
                        {
                            series.Points.Add(salesInventoryAmountByYearData[ctr].InvoiceDate.Month, (double)salesInventoryAmountByYearData[ctr].TotalAmount);
                            ctr++;
                            if (ctr >= salesInventoryAmountByYearData.Count())
                            {
                                for (int k = i + 1; k <= 12; k++)
                                {
                                    series.Points.Add(k, 0);
                                }
                                break;
                            }
                        }
                    }

                    series.Style.DisplayText = true;
                    series.Style.TextFormat = "{0:C}";
                    salesAmountByYearChartControl.Series.Add(series);
                };

                salesAmountByYearChartControl.PrimaryXAxis.RangeType = ChartAxisRangeType.Set;
                // A fixed range of 1 to 12 with step 1 gives every month a tick, whichever months
                // hold data.
                salesAmountByYearChartControl.PrimaryXAxis.Range = new MinMaxInfo(1, 12, 1);

                salesAmountByYearChartControl.EnableXZooming = true;
                salesAmountByYearChartControl.Legend.Visible = true;

                salesAmountByYearChartControl.Redraw(true);
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while binding inventory amount by tenor chart controls. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Built like the item pies: the old series is cleared and the list is bound by its
        /// TotalAmount property. Labels are set by index with the customer name cut to 10
        /// characters and the amount in en-IN currency format.
        /// </summary>
        private void BindTopCustomerAmountChartControl(List<SalesInventoryData> salesInventoryData)
        {
            try
            {
                topCustomerAmountChart.Series.Clear();

                ChartDataBindModel chartModel = new ChartDataBindModel
                {
                    DataSource = salesInventoryData,
                    YNames = new string[] { "TotalAmount" }
                };

                ChartSeries series = new ChartSeries();

                series.Type = ChartSeriesType.Pie;
                series.SeriesModel = chartModel;
                series.Style.DisplayText = true;

                for (int i = 0; i < salesInventoryData.Count; i++)
                {
                    series.Styles[i].Text = $"{salesInventoryData[i].CustomerName.Substring(0, Math.Min(10, salesInventoryData[i].CustomerName.Length))} ({string.Format(new System.Globalization.CultureInfo("en-IN"), "{0:C}", salesInventoryData[i].TotalAmount)})";
                }

                topCustomerAmountChart.ShowToolTips = true;
                topCustomerAmountChart.Series.Add(series);
                topCustomerAmountChart.Legend.Visible = false;
                topCustomerAmountChart.Redraw(true);
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while binding top customer chart controls. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Flattens the parsed reply into one row per inventory entry of each voucher. The
        /// voucher's date and party name are copied onto each entry row, so a voucher with three
        /// stock lines yields three rows sharing one date and customer. A null envelope, body, data
        /// list, voucher or entry list adds no rows.
        /// </summary>
        private List<SalesInventoryReport> GetSalesInventoryReports(string response)
        {
            try
            {
                List<SalesInventoryReport> salesInventoryReports = new List<SalesInventoryReport>();

                var salesVoucherReportResponse = this.ParseTallyReponse(response);

                if (salesVoucherReportResponse != null && salesVoucherReportResponse.BODY != null && salesVoucherReportResponse.BODY.DATA != null)
                {
                    foreach (var voucherEntity in salesVoucherReportResponse.BODY.DATA)
                    {
                        if (voucherEntity != null && voucherEntity.VOUCHER != null && voucherEntity.VOUCHER.ALLINVENTORYENTRIESLIST != null)
                        {
                            foreach (var inventoryEntry in voucherEntity.VOUCHER.ALLINVENTORYENTRIESLIST)
                            {
                                SalesInventoryReport salesInventoryReport = new SalesInventoryReport();
                                // The voucher date must be exactly eight digits in yyyyMMdd form,
                                // the format the request also uses. Anything else makes ParseExact
                                // throw and aborts the whole load.
                                salesInventoryReport.VoucherDate = DateTime.ParseExact(voucherEntity.VOUCHER.DATE.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
                                salesInventoryReport.InvoiceDate = salesInventoryReport.VoucherDate;
                                salesInventoryReport.CustomerName = voucherEntity.VOUCHER.PARTYNAME;
                                salesInventoryReport.InventoryName = inventoryEntry.STOCKITEMNAME;
                                // Quantity and rate arrive as text, and GetDecimal takes their
                                // leading number. The amount is assigned without conversion.
                                salesInventoryReport.Quantity = this.GetDecimal(inventoryEntry.ACTUALQTY);
                                salesInventoryReport.Rate = this.GetDecimal(inventoryEntry.RATE);
                                salesInventoryReport.Amount = inventoryEntry.AMOUNT;
                                salesInventoryReports.Add(salesInventoryReport);
                            }
                        }

                    }
                }

                return salesInventoryReports;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting sales inventory reports. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the longest leading prefix of s that parses as a decimal in the current culture,
        /// or 0. It tries the whole string first, then drops one character at a time; the empty
        /// prefix never parses, so text with no numeric start gives 0. For "5 Nos", lengths 5, 4
        /// and 3 fail, then "5 " parses because trailing whitespace is allowed, giving 5.
        /// </summary>
        private decimal GetDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s))
                {
                    return 0;
                }

                var length = s.Length;

                decimal? d = null;

                for (int i = length; i >= 0; i--)
                {
                    if (decimal.TryParse(s.Substring(0, i), out decimal result))
                    {
                        d = result;
                        break;
                    }
                }

                return d.HasValue ? d.Value : 0;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting decimal. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Deserializes the whole reply into the envelope type. Malformed XML or an unexpected root
        /// element throws, and the exception is logged here and rethrown.
        /// </summary>
        private SalesVoucherReportResponse.ENVELOPE ParseTallyReponse(string response)
        {
            try
            {
                XmlSerializer xSer = new XmlSerializer(typeof(SalesVoucherReportResponse.ENVELOPE));
                using (TextReader reader = new StringReader(response))
                {
                    return (SalesVoucherReportResponse.ENVELOPE)xSer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while parsing tally response. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Loads the request template embedded in this assembly under a fixed resource name and
        /// fills in its placeholders. Renaming or moving the template changes that resource name
        /// and breaks the lookup.
        /// </summary>
        private string GetSalesInventoryReportRequest()
        {
            try
            {
                var assembly = Assembly.GetExecutingAssembly();

                var assemblyResourcePath = "JaldeTix.XmlRequestTemplate.Reports.Vouchers.VoucherReport.xml";

                var resourceStream = assembly.GetManifestResourceStream(assemblyResourcePath);

                StreamReader xmlFile = new StreamReader(resourceStream);

                string requestString = "";
                using (xmlFile)
                {
                    requestString = xmlFile.ReadToEnd();
                }

                var companyName = this.EntityMetadata.CompanyName;
                // Only the date part of each picker reaches the request, in yyyyMMdd form.
                var fromDate = dtpFromDate.Value.ToString("yyyyMMdd");
                var toDate = dtpToDate.Value.ToString("yyyyMMdd");

                // Replace substitutes every occurrence of each placeholder, so the template may
                // use one placeholder more than once.
                requestString = requestString.Replace("@CompanyName", this.stringUtility.HandleSpecialCharacterForRequest(companyName));
                requestString = requestString.Replace("@FromDate", fromDate);
                requestString = requestString.Replace("@ToDate", toDate);
                // The voucher type is fixed, so this form only ever requests sales vouchers.
                requestString = requestString.Replace("@VoucherType", "Sales");

                return requestString;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting sales inventory report request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces the year chart's numeric X values with upper-case three-letter month names, so
        /// value 3 becomes MAR in an English culture. Labels on the vertical axis are left at their
        /// defaults.
        /// </summary>
        private void salesAmountByYearChartControl_ChartFormatAxisLabel(object sender, ChartFormatAxisLabelEventArgs e)
        {
            try
            {
                var listOfMonths = DateTimeFormatInfo.CurrentInfo.MonthNames.Where(m => !string.IsNullOrWhiteSpace(m)).Select(m => m.Substring(0, 3).ToUpper()).ToList();
                if (e.AxisOrientation == ChartOrientation.Horizontal)
                {
                    // The X range is fixed at 1 to 12, so the index runs 0 to 11 within the
                    // twelve-name list.
                    int index = (int)e.Value - 1;
                    e.Label = listOfMonths[index];
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {

                this._logger.Error("Exception while getting sales amount by year chrt control. Exception: " + ExceptionUtility.GetExceptionDetail(ex));

                throw;
            }
        }
    }
}

using BusinessEntity.ECommerce;
using BusinessLayer;
using Intuit.Ipp.Data;
using log4net;
using PreProcessorLoader;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Compression;
using System.Reflection.Emit;
using System.Windows.Forms;
using Utility;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesForm : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer1 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer2 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.Tools.ActiveStateCollection activeStateCollection1 = new Syncfusion.Windows.Forms.Tools.ActiveStateCollection();
            Syncfusion.Windows.Forms.Tools.InactiveStateCollection inactiveStateCollection1 = new Syncfusion.Windows.Forms.Tools.InactiveStateCollection();
            Syncfusion.Windows.Forms.Tools.SliderCollection sliderCollection1 = new Syncfusion.Windows.Forms.Tools.SliderCollection();
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreditNotesForm));
            this.splitGenericActoions = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRefreshLedgers = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiSetCustomerDetailFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiSetCustomerNameFromAlias = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.splitRoundOffButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiRoundUp = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundDown = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiNormalRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiNoRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            this.lblTotalAmount = new System.Windows.Forms.Label();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.creditNotesSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.creditNotesSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            this.tsiSetPlaceOfSupplyFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditNotesSpreadsheetRibbon)).BeginInit();
            this.SuspendLayout();
            // 
            // splitGenericActoions
            // 
            this.splitGenericActoions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitGenericActoions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.splitGenericActoions.BeforeTouchSize = new System.Drawing.Size(227, 33);
            this.splitGenericActoions.DropDownItems.Add(this.tsiLoadFailedEntries);
            this.splitGenericActoions.DropDownItems.Add(this.tsiRefreshLedgers);
            this.splitGenericActoions.DropDownItems.Add(this.tsiSetCustomerDetailFromGSTIN);
            this.splitGenericActoions.DropDownItems.Add(this.tsiSetCustomerNameFromAlias);
            this.splitGenericActoions.DropDownItems.Add(this.tsiSetPlaceOfSupplyFromGSTIN);
            this.splitGenericActoions.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Bottom;
            this.splitGenericActoions.ForeColor = System.Drawing.Color.Black;
            this.splitGenericActoions.Location = new System.Drawing.Point(451, 473);
            this.splitGenericActoions.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitGenericActoions.Name = "splitGenericActoions";
            splitButtonRenderer1.SplitButton = this.splitGenericActoions;
            this.splitGenericActoions.Renderer = splitButtonRenderer1;
            this.splitGenericActoions.ShowDropDownOnButtonClick = true;
            this.splitGenericActoions.Size = new System.Drawing.Size(227, 33);
            this.splitGenericActoions.TabIndex = 148;
            this.splitGenericActoions.Text = "Load Failed Entries";
            this.splitGenericActoions.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.splitGenericActoions_DropDowItemClicked);
            // 
            // tsiLoadFailedEntries
            // 
            this.tsiLoadFailedEntries.Name = "tsiLoadFailedEntries";
            this.tsiLoadFailedEntries.Size = new System.Drawing.Size(23, 23);
            this.tsiLoadFailedEntries.Text = "Load Failed Entries";
            // 
            // tsiRefreshLedgers
            // 
            this.tsiRefreshLedgers.Name = "tsiRefreshLedgers";
            this.tsiRefreshLedgers.Size = new System.Drawing.Size(23, 23);
            this.tsiRefreshLedgers.Text = "Refresh Ledgers";
            // 
            // tsiSetCustomerDetailFromGSTIN
            // 
            this.tsiSetCustomerDetailFromGSTIN.Name = "tsiSetCustomerDetailFromGSTIN";
            this.tsiSetCustomerDetailFromGSTIN.Size = new System.Drawing.Size(23, 23);
            this.tsiSetCustomerDetailFromGSTIN.Text = "Set Customer Detail From GSTIN";
            // 
            // tsiSetCustomerNameFromAlias
            // 
            this.tsiSetCustomerNameFromAlias.Name = "tsiSetCustomerNameFromAlias";
            this.tsiSetCustomerNameFromAlias.Size = new System.Drawing.Size(23, 23);
            this.tsiSetCustomerNameFromAlias.Text = "Set Customer Name From Alias Name";
            // 
            // splitRoundOffButton
            // 
            this.splitRoundOffButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitRoundOffButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.splitRoundOffButton.BeforeTouchSize = new System.Drawing.Size(129, 33);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundUp);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundDown);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiNormalRounding);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiNoRounding);
            this.splitRoundOffButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Bottom;
            this.splitRoundOffButton.ForeColor = System.Drawing.Color.Black;
            this.splitRoundOffButton.Location = new System.Drawing.Point(684, 473);
            this.splitRoundOffButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitRoundOffButton.Name = "splitRoundOffButton";
            splitButtonRenderer2.SplitButton = this.splitRoundOffButton;
            this.splitRoundOffButton.Renderer = splitButtonRenderer2;
            this.splitRoundOffButton.ShowDropDownOnButtonClick = true;
            this.splitRoundOffButton.Size = new System.Drawing.Size(129, 33);
            this.splitRoundOffButton.TabIndex = 144;
            this.splitRoundOffButton.Text = "No Rounding";
            this.splitRoundOffButton.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.splitRoundOffButton_DropDowItemClicked);
            // 
            // tsiRoundUp
            // 
            this.tsiRoundUp.Name = "tsiRoundUp";
            this.tsiRoundUp.Size = new System.Drawing.Size(23, 23);
            this.tsiRoundUp.Text = "Upward Rounding";
            // 
            // tsiRoundDown
            // 
            this.tsiRoundDown.Name = "tsiRoundDown";
            this.tsiRoundDown.Size = new System.Drawing.Size(23, 23);
            this.tsiRoundDown.Text = "Downward Rounding";
            // 
            // tsiNormalRounding
            // 
            this.tsiNormalRounding.Name = "tsiNormalRounding";
            this.tsiNormalRounding.Size = new System.Drawing.Size(23, 23);
            this.tsiNormalRounding.Text = "Normal Rounding";
            // 
            // tsiNoRounding
            // 
            this.tsiNoRounding.Name = "tsiNoRounding";
            this.tsiNoRounding.Size = new System.Drawing.Size(23, 23);
            this.tsiNoRounding.Text = "No Rounding";
            // 
            // cbRunTimeChecks
            // 
            this.cbRunTimeChecks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.Checked = true;
            this.cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRunTimeChecks.Location = new System.Drawing.Point(330, 473);
            this.cbRunTimeChecks.Name = "cbRunTimeChecks";
            this.cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.TabIndex = 143;
            this.cbRunTimeChecks.Text = "Runtime Checks";
            this.cbRunTimeChecks.CheckStateChanged += new System.EventHandler(this.cbRunTimeChecks_CheckStateChanged);
            activeStateCollection1.Text = "Recent Format";
            this.toggleResetButton.ActiveState = activeStateCollection1;
            this.toggleResetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.toggleResetButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toggleResetButton.ForeColor = System.Drawing.Color.Black;
            inactiveStateCollection1.Text = "Default Format";
            this.toggleResetButton.InactiveState = inactiveStateCollection1;
            this.toggleResetButton.Location = new System.Drawing.Point(1097, 473);
            this.toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            this.toggleResetButton.Name = "toggleResetButton";
            this.toggleResetButton.Size = new System.Drawing.Size(135, 33);
            this.toggleResetButton.Slider = sliderCollection1;
            this.toggleResetButton.TabIndex = 147;
            this.toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active;
            this.toggleResetButton.ToggleStateChanged += new Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventHandler(this.toggleResetButton_ToggleStateChanged);
            // 
            // btnVerify
            // 
            this.btnVerify.AccessibleName = "Button";
            this.btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnVerify.Location = new System.Drawing.Point(940, 473);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(77, 33);
            this.btnVerify.TabIndex = 145;
            this.btnVerify.Text = "Verify";
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.AccessibleName = "Button";
            this.btnUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpload.BackColor = System.Drawing.Color.Green;
            this.btnUpload.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnUpload.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Location = new System.Drawing.Point(1023, 473);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(68, 33);
            this.btnUpload.Style.BackColor = System.Drawing.Color.Green;
            this.btnUpload.Style.DisabledBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.FocusedBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.HoverBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.PressedBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnUpload.TabIndex = 146;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // lblTotalAmount
            // 
            this.lblTotalAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalAmount.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalAmount.Location = new System.Drawing.Point(114, 473);
            this.lblTotalAmount.Name = "lblTotalAmount";
            this.lblTotalAmount.Size = new System.Drawing.Size(173, 32);
            this.lblTotalAmount.TabIndex = 142;
            this.lblTotalAmount.Text = "Total Amont: ";
            this.lblTotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalRecord
            // 
            this.lblTotalRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalRecord.Location = new System.Drawing.Point(7, 473);
            this.lblTotalRecord.Name = "lblTotalRecord";
            this.lblTotalRecord.Size = new System.Drawing.Size(101, 32);
            this.lblTotalRecord.TabIndex = 141;
            this.lblTotalRecord.Text = "Total Records: ";
            this.lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Waiting;
            this.progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Cosmos;
            this.progressBar.BackMultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Red};
            this.progressBar.BackSegments = false;
            this.progressBar.BackTubeStartColor = System.Drawing.Color.White;
            this.progressBar.BorderColor = System.Drawing.Color.LightGray;
            this.progressBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBar.CustomText = "";
            this.progressBar.CustomWaitingRender = false;
            this.progressBar.FontColor = System.Drawing.Color.Blue;
            this.progressBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.progressBar.ForegroundImage = null;
            this.progressBar.ForeSegments = false;
            this.progressBar.Location = new System.Drawing.Point(6, 443);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Rainbow;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1226, 22);
            this.progressBar.TabIndex = 140;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Both;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // creditNotesSpreadSheet
            // 
            this.creditNotesSpreadSheet.AllowCellContextMenu = true;
            this.creditNotesSpreadSheet.AllowDrop = true;
            this.creditNotesSpreadSheet.AllowExtendRowColumnCount = true;
            this.creditNotesSpreadSheet.AllowFiltering = true;
            this.creditNotesSpreadSheet.AllowFormulaRangeSelection = true;
            this.creditNotesSpreadSheet.AllowTabItemContextMenu = true;
            this.creditNotesSpreadSheet.AllowZooming = true;
            this.creditNotesSpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.creditNotesSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
            this.creditNotesSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.creditNotesSpreadSheet.DefaultColumnCount = 100;
            this.creditNotesSpreadSheet.DefaultRowCount = 1001;
            this.creditNotesSpreadSheet.DisplayAlerts = true;
            this.creditNotesSpreadSheet.FileName = "Book11";
            this.creditNotesSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.creditNotesSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.creditNotesSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.creditNotesSpreadSheet.Location = new System.Drawing.Point(0, 157);
            this.creditNotesSpreadSheet.Name = "creditNotesSpreadSheet";
            this.creditNotesSpreadSheet.SelectedTabIndex = 0;
            this.creditNotesSpreadSheet.SelectedTabItem = null;
            this.creditNotesSpreadSheet.ShowBusyIndicator = true;
            this.creditNotesSpreadSheet.Size = new System.Drawing.Size(1244, 280);
            this.creditNotesSpreadSheet.TabIndex = 139;
            this.creditNotesSpreadSheet.TabItemContextMenu = null;
            this.creditNotesSpreadSheet.ThemeName = "Default";
            this.creditNotesSpreadSheet.WorkbookLoaded += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventHandler(this.creditNotesSpreadSheet_WorkbookLoaded);
            // 
            // creditNotesSpreadsheetRibbon
            // 
            this.creditNotesSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.creditNotesSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            this.creditNotesSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.creditNotesSpreadsheetRibbon.HideMenuButtonToolTip = true;
            this.creditNotesSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Office2010;
            this.creditNotesSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            this.creditNotesSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.creditNotesSpreadsheetRibbon.MenuButtonText = "FILE";
            this.creditNotesSpreadsheetRibbon.MenuButtonWidth = 60;
            this.creditNotesSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.creditNotesSpreadsheetRibbon.Name = "creditNotesSpreadsheetRibbon";
            this.creditNotesSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Blue;
            this.creditNotesSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            this.creditNotesSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            this.creditNotesSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            this.creditNotesSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.creditNotesSpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            this.creditNotesSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2013;
            this.creditNotesSpreadsheetRibbon.ShowMinimizeButton = false;
            this.creditNotesSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            this.creditNotesSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            this.creditNotesSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            this.creditNotesSpreadsheetRibbon.Spreadsheet = this.creditNotesSpreadSheet;
            this.creditNotesSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            this.creditNotesSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            this.creditNotesSpreadsheetRibbon.TabIndex = 138;
            this.creditNotesSpreadsheetRibbon.Text = "CreditNotes.xlsx";
            this.creditNotesSpreadsheetRibbon.ThemeName = "Default";
            this.creditNotesSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.creditNotesSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // btnShowValidationErrors
            // 
            this.btnShowValidationErrors.AccessibleName = "Button";
            this.btnShowValidationErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnShowValidationErrors.Location = new System.Drawing.Point(820, 473);
            this.btnShowValidationErrors.Name = "btnShowValidationErrors";
            this.btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
            this.btnShowValidationErrors.TabIndex = 149;
            this.btnShowValidationErrors.Text = "Show Val. Errors";
            this.btnShowValidationErrors.Click += new System.EventHandler(this.btnShowValidationErrors_Click);
            // 
            // tsiSetPlaceOfSupplyFromGSTIN
            // 
            this.tsiSetPlaceOfSupplyFromGSTIN.Name = "tsiSetPlaceOfSupplyFromGSTIN";
            this.tsiSetPlaceOfSupplyFromGSTIN.Size = new System.Drawing.Size(23, 23);
            this.tsiSetPlaceOfSupplyFromGSTIN.Text = "Set Place Of Supply From GSTIN";
            // 
            // CreditNotesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Bisque;
            this.ClientSize = new System.Drawing.Size(1244, 511);
            this.Controls.Add(this.btnShowValidationErrors);
            this.Controls.Add(this.splitGenericActoions);
            this.Controls.Add(this.cbRunTimeChecks);
            this.Controls.Add(this.splitRoundOffButton);
            this.Controls.Add(this.toggleResetButton);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.lblTotalAmount);
            this.Controls.Add(this.lblTotalRecord);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.creditNotesSpreadSheet);
            this.Controls.Add(this.creditNotesSpreadsheetRibbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreditNotesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CreditNotesForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.CreditNotesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditNotesSpreadsheetRibbon)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

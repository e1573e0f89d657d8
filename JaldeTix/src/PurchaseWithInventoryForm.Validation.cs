/*
 * Checks a purchase-with-inventory spreadsheet in place. The header row is scanned to find each
 * named column, and required columns are enforced. Each data row is then checked for blanks, known
 * stock items, units and voucher types, an allowed status, and a total that matches the sum of its
 * amount columns. Problems are marked by attaching a comment to the offending cell and
 * invalidating it so the grid redraws, and checking continues so every issue is found in one pass.
 * ValidateInputDataAndSetError calls ValidationInputLedgers last, which reuses the column indexes
 * from the header scan to check supplier, purchase, tax, expense and round-off ledgers against
 * ledgersMap, recording failing names in the form's invalid lists. ResetStatusColumnBackColor
 * separately recolours Status cells on rows not marked Failed.
 */
using TorbeZaWebClient;
using BusinessEntity;
using BusinessLayer;
using Newtonsoft.Json.Linq;
using PreProcessorLoader;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryForm : Form   
    {
        #region Private Methods
        /// <summary>
        /// Returns true when the sheet passes every check and false otherwise. On failure,
        /// errorMessage holds either the name of the first missing required column or a general
        /// failure text. A missing column ends the method at once, but row-level problems only
        /// clear isValid, so every bad cell in every row gets its comment before the method
        /// returns. The column index fields set here are shared state read by
        /// ValidationInputLedgers and ResetStatusColumnBackColor.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                _logger.Info("Start processing ValidateInputDataAndSetError");
                bool isValid = true;
                errorMessage = string.Empty;

                // These indexes start at -1 so that a header absent from this sheet reads as
                // missing instead of keeping a position from an earlier call; the required-column
                // tests below check for -1.
                supplierNameColumnIndex = -1; supplierGstInColumnIndex = -1; statusColumnIndex = -1; statusCommentsColumnIndex = -1;
                purchaseLedgerNameColumnIndex = -1; totalColumnIndex = -1; inventoryAmountColumnIndex = -1; roundOffColumnIndex = -1; invoiceDateColumnIndex = -1;
                discountColumnIndex = -1; narrationColumnIndex = -1; inventoryQtyColumnIndex = -1; inventoryRateColumnIndex = -1;
                inventoryNameColumnIndex = -1; inventoryUnitOfMeasurementColumnIndex = -1; purchaseChildVoucherTypeColumnIndex = -1; hsnCodeColumnIndex = -1;

                // A grid with fewer than actualDataStartRow - 1 rows is rejected outright; for
                // example, with actualDataStartRow 3, a grid of one row fails here.
                if (purchaseWithInventorySpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }

                // An empty used range counts as valid: there is nothing to check, and the column
                // indexes all stay at -1.
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return isValid;
                }

                // The width of the first used row bounds the header scan and, later, the all-blank
                // test applied to each data row.
                int usedColumnsCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                _logger.Info(string.Format("usedColumnsCount: {0}", usedColumnsCount));

                // Header text in row 1 is matched exactly and case-sensitively. Columns[i] is
                // zero-based while Range[row, col] is one-based, so each match stores i + 1; a
                // header in the third column (i = 2) is stored as 3. If the same header appears
                // twice, the later column wins.
                for (int i = 0; i < usedColumnsCount; i++)
                {
                    if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        supplierNameColumnIndex = i + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        supplierGstInColumnIndex = i + 1;
                    }
                    else if ("Place_of_Supply".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = i + 1;
                    }
                    else if ("Purchase_Ledger_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        purchaseLedgerNameColumnIndex = i + 1;
                    }
                    else if ("Status".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    else if ("StatusComments".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                    else if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                        // The round-off column is taken to be the one immediately left of Total
                        // and is not looked up by its own header. With Total at i = 7,
                        // totalColumnIndex becomes 8 and roundOffColumnIndex becomes 7, the
                        // one-based position of the previous column.
                        roundOffColumnIndex = i;
                    }
                    else if ("Inventory_Amount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }
                    else if ("Inventory_Rate".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = i + 1;
                    }
                    else if ("Discount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        discountColumnIndex = i + 1;
                    }
                    else if ("Inventory_Qty".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = i + 1;
                    }
                    else if ("Invoice_Date".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = i + 1;
                    }
                    else if ("Narration".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                    else if ("Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = i + 1;
                    }
                    else if ("Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = i + 1;
                    }
                    else if ("Voucher_Type".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = i + 1;
                    }
                    else if ("HSN_Code".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        hsnCodeColumnIndex = i + 1;
                    }
                }

                // Required columns are tested in this fixed order, and the first one missing ends
                // validation with its own message. Supplier_GSTIN and Place_of_Supply are located
                // above but are not required.
                if (supplierNameColumnIndex == -1)
                {
                    errorMessage = "Supplier_Name column does not exists.";
                    return false;
                }

                if (purchaseLedgerNameColumnIndex == -1)
                {
                    errorMessage = "Purchase_Ledger_Name column does not exists.";
                    return false;
                }

                if (statusColumnIndex == -1)
                {
                    errorMessage = "Status column does not exists.";
                    return false;
                }

                if (statusCommentsColumnIndex == -1)
                {
                    errorMessage = "StatusComments column does not exists.";
                    return false;
                }

                if (totalColumnIndex == -1)
                {
                    errorMessage = "Total column does not exists.";
                    return false;
                }

                if (discountColumnIndex == -1)
                {
                    errorMessage = "Discount column does not exists";
                    return false;
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    errorMessage = "Inventory_Amount column does not exists.";
                    return false;
                }

                if (hsnCodeColumnIndex == -1)
                {
                    errorMessage = "HSN_Code column does not exists.";
                    return false;
                }

                if (inventoryQtyColumnIndex == -1)
                {
                    errorMessage = "Inventory_Qty column does not exists.";
                    return false;
                }

                if (inventoryRateColumnIndex == -1)
                {
                    errorMessage = "Inventory_Rate column does not exists.";
                    return false;
                }

                if (roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    return false;
                }

                if (invoiceDateColumnIndex == -1)
                {
                    errorMessage = "Invoice_Date column does not exists.";
                    return false;
                }

                if (narrationColumnIndex == -1)
                {
                    errorMessage = "Narration column does not exists.";
                    return false;
                }

                if (inventoryNameColumnIndex == -1)
                {
                    errorMessage = "Inventory_Name column does not exists.";
                    return false;
                }

                if (purchaseChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }

                if (inventoryUnitOfMeasurementColumnIndex == -1)
                {
                    errorMessage = "Inventory_UOM column does not exists.";
                    return false;
                }

                // Rows are scanned from actualDataStartRow through RowCount inclusive, matching
                // the one-based row numbering used by Range.
                int usedRowsCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                _logger.Info(string.Format("usedRowsCount: {0}", usedRowsCount));

                for (int row = actualDataStartRow; row < usedRowsCount + 1; row++)
                {
                    _logger.Info(string.Format("Processing row no. : {0}", row));

                    // The first row whose cells across the used width are all blank ends the scan,
                    // so any data below such a gap is not validated.
                    if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, usedColumnsCount].IsBlank)
                    {
                        break;
                    }

                    // Each check below adds a cell comment and invalidates that cell so the grid
                    // repaints it. errorMessage receives the same general text whenever any row
                    // fails.
                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].AddComment().Text = "Kindly provide valid invoice date (DD-MMM-YY).";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, invoiceDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].AddComment().Text = "Kindly select valid supplier name.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].AddComment().Text = "Kindly select valid purchase ledger name.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, purchaseLedgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // These values are read even when blank, because the existence checks below
                    // run only for non-blank text; blanks are left to the required-field checks
                    // above.
                    string inventoryName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].DisplayText;
                    string inventoryUnit = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    string hsnCode = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, hsnCodeColumnIndex].DisplayText;

                    // Stock item names are compared exactly, so a difference in case or spacing
                    // counts as unknown. Each offending row adds a StockItem built from that row's
                    // name, unit and HSN code, with an empty third argument and zero. Entries are
                    // not filtered for repeats, so the same unknown name on two rows is added
                    // twice.
                    if (!string.IsNullOrWhiteSpace(inventoryName) && !stockItems.Select(s => s.Name).ToList().Contains(inventoryName))
                    {
                        StockItem stockItem = new StockItem(inventoryName, inventoryUnit, "", decimal.Zero) { HSNCode = hsnCode };
                        invalidInventoryItems.Add(stockItem);
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // Unit names are also matched exactly against units, and each offending row
                    // adds its unit to invalidInventoryUnits.
                    if (!string.IsNullOrWhiteSpace(inventoryUnit) && !units.ToList().Contains(inventoryUnit))
                    {
                        invalidInventoryUnits.Add(inventoryUnit);
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory Unit does not exists in tally.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // A blank voucher type is flagged here, and a non-blank one missing from
                    // purchaseChildVoucherTypes is flagged next, so a cell gets at most one of the
                    // two comments.
                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseChildVoucherTypeColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, purchaseChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    string purchaseChildVoucherType = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseChildVoucherTypeColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(purchaseChildVoucherType) && !purchaseChildVoucherTypes.Contains(purchaseChildVoucherType))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, purchaseChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // Only a blank Status or exactly NotStarted is accepted. Any other text, such
                    // as Failed, fails verification until the cell is cleared.
                    string statusValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(statusValue) && !("NotStarted".Equals(statusValue)))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // totalDecimalValue stays 0 when the Total cell is blank or not a decimal, and
                    // that 0 is what the match check below compares with the summed amounts.
                    string totalValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].DisplayText;
                    decimal totalDecimalValue = default(decimal);

                    if (string.IsNullOrWhiteSpace(totalValue))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    else if (!decimal.TryParse(totalValue, out totalDecimalValue))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    decimal totalDebit = default(decimal);
                    // The debit total adds every column from Inventory_Amount up to, but not
                    // including, Total, so the round-off column just left of Total is counted as
                    // well. Each value is the result of RoundingCellValue(row, i, 2). For example,
                    // with Inventory_Amount in column 5 and Total in column 9, columns 5 to 8 are
                    // added: 1000, 90, 90 and 0.40 give 1180.40. If Inventory_Amount lies right of
                    // Total, the loop adds nothing.
                    for (int i = inventoryAmountColumnIndex; i < totalColumnIndex; i++)
                    {
                        decimal value = RoundingCellValue(row, i, 2);
                        totalDebit += value;
                    }

                    // The comparison is exact. A Total of 1180.4 matches a sum of 1180.40, because
                    // decimal equality ignores trailing zeros, but 1180.39 does not. When Total
                    // was blank or unparseable, this check also fires unless the sum is zero,
                    // which gives the cell a second comment.
                    if (totalDecimalValue - totalDebit != 0)
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total debit amount is: {0}", totalDebit.ToString());
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }

                // Ledger validation runs after the row loop even when earlier checks failed, so
                // ledger problems are marked in the same pass. It depends on the column indexes
                // set above.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isValid = false;
                }

                _logger.Info("Successfully processed ValidateInputDataAndSetError");
                return isValid;
            }
            catch (Exception ex)
            {
                // The exception is logged with its detail and rethrown, so callers still see the
                // failure.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns false when a supplier or purchase ledger cell names a ledger not found in
        /// ledgersMap. It also returns false when a tax, expense or round-off ledger column that
        /// exists only in the file carries a non-zero amount. Each such cell or header is marked
        /// and its name recorded in the form's invalid lists. The method reads
        /// supplierNameColumnIndex and purchaseLedgerNameColumnIndex, so it must run after the
        /// header scan in ValidateInputDataAndSetError. It sets no error text; the caller supplies
        /// that.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                _logger.Info("Start validating input ledgers.");
                // Indexing these dictionaries throws KeyNotFoundException when a key is absent,
                // and the catch below logs and rethrows it. All names are uppercased so the
                // comparisons that follow ignore case.
                Dictionary<string, List<string>> inputLedgers = this.PreProcessorLoader.GetInputLedgers();
                List<string> taxLedgerInFile = inputLedgers["TaxLedger"].Select(l => l.ToUpper()).ToList();
                List<string> expenseLedgerInFile = inputLedgers["ExpenseLedger"].Select(l => l.ToUpper()).ToList();
                List<string> roundOffLedgerInFile = inputLedgers["RoundOffLedger"].Select(l => l.ToUpper()).ToList();
                List<string> taxLedgerInTally = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> purchaseAndExpenseLedgerInTally = ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> purchasePartyNameLedgers = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> expenseLedgersInTally = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> roundOffLedgerInTally = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Except keeps the distinct file names that have no match in the corresponding
                // ledgersMap list; for example, file ledgers {A, B, C} against map ledgers {A, B}
                // leave {C}.
                List<string> taxLedgerOnlyinFile = taxLedgerInFile.Except(taxLedgerInTally).ToList();
                List<string> expenseLedgerOnlyinFile = expenseLedgerInFile.Except(expenseLedgersInTally).ToList();
                List<string> roundOffLedgerOnlyinFile = roundOffLedgerInFile.Except(roundOffLedgerInTally).ToList();

                bool isValid = true;

                int usedRowsCountForFirstRow = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                _logger.Info(string.Format("usedRowsCount: {0}", usedRowsCountForFirstRow));

                // As in ValidateInputDataAndSetError, an empty used range means there is nothing
                // to check, and the method returns true.
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return isValid;
                }

                int usedColumnsCountForFirstRow = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // This uses the same row range and the same stop at the first blank row as the
                // main validation, so both passes cover the same rows.
                for (int row = actualDataStartRow; row <= usedRowsCountForFirstRow; row++)
                {
                    _logger.Info(string.Format("ValidationInputLedgers: Processing Row: {0}", row));

                    if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, usedColumnsCountForFirstRow].IsBlank)
                    {
                        break;
                    }

                    string supplierNameValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].DisplayText;
                    // Supplier names are matched against PurchasePartyNameLedgers ignoring case.
                    // The invalid list, however, is deduplicated on the original text, so "abc"
                    // and "ABC" are both recorded. Blank names are skipped here because the main
                    // pass already flags them.
                    if (!string.IsNullOrWhiteSpace(supplierNameValue) && !purchasePartyNameLedgers.Contains(supplierNameValue.ToUpper()))
                    {
                        if (!invalidPurchasePartyNameLedgers.Contains(supplierNameValue))
                        {
                            invalidPurchasePartyNameLedgers.Add(supplierNameValue);
                        }
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
                        isValid = false;
                    }

                    string purchaseLedgerNameValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].DisplayText;
                    // Purchase ledger names are looked up in the PurchaseAndExpenseLedger list,
                    // with the same case-insensitive match and exact-text deduplication.
                    if (!string.IsNullOrWhiteSpace(purchaseLedgerNameValue) && !purchaseAndExpenseLedgerInTally.Contains(purchaseLedgerNameValue.ToUpper()))
                    {
                        if (!invalidPurchaseLedgers.Contains(purchaseLedgerNameValue))
                        {
                            invalidPurchaseLedgers.Add(purchaseLedgerNameValue);
                        }
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, purchaseLedgerNameColumnIndex);
                        isValid = false;
                    }
                }

                int usedColumnsCount = usedColumnsCountForFirstRow;
                _logger.Info(string.Format("usedColumnsCount: {0}", usedColumnsCount));

                // This second pass works on header columns rather than rows. A header naming a
                // ledger found only in the file is flagged only when its column carries some
                // non-zero amount.
                for (int i = 0; i < usedColumnsCount; i++)
                {
                    _logger.Info(string.Format("ValidationInputLedgers: Processing column {0}", i));
                    
                    // The header is compared in upper case, but its original text is what gets
                    // recorded and what indexes ResultDataTable.
                    string columnName = purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText;
                    if (expenseLedgerOnlyinFile.Contains(columnName.ToUpper()))
                    {
                        bool isAnyNonZeroValueExistForColumn = false;
                        // Amounts come from ResultDataTable, not from the grid. Indexing a DataRow
                        // by a name the table lacks throws ArgumentException, which the catch logs
                        // and rethrows. Blank cells and values that parse to zero are skipped; any
                        // other non-blank text, numeric or not, flags the column. For example, "",
                        // "0" and "0.00" leave it unflagged, while "12.5" or "n/a" flags it.
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                decimal value;

                                if (decimal.TryParse(row[columnName].ToString(), out value))
                                {
                                    decimal zeroValue = 0;
                                    if (zeroValue.Equals(value))
                                    {
                                        continue;
                                    }
                                }

                                isAnyNonZeroValueExistForColumn = true;
                                break;
                            }
                        }

                        if (isAnyNonZeroValueExistForColumn)
                        {
                            // Expense ledger names are appended without a repeat check.
                            invalidInputExpenseLedgers.Add(columnName);
                            purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            isValid = false;
                        }
                    }

                    // This is the same non-zero scan, applied to tax ledgers. A header matching
                    // more than one of the three lists is scanned and marked once for each list it
                    // matches.
                    if (taxLedgerOnlyinFile.Contains(columnName.ToUpper()))
                    {
                        bool isAnyNonZeroValueExistForColumn = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                decimal value;

                                if (decimal.TryParse(row[columnName].ToString(), out value))
                                {
                                    decimal zeroValue = 0;
                                    if (zeroValue.Equals(value))
                                    {
                                        continue;
                                    }
                                }

                                isAnyNonZeroValueExistForColumn = true;
                                break;
                            }
                        }

                        if (isAnyNonZeroValueExistForColumn)
                        {
                            // Tax ledger names are added only once each.
                            if (!invalidInputTaxLedgers.Contains(columnName))
                            {
                                invalidInputTaxLedgers.Add(columnName);
                            }
                            purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            isValid = false;
                        }
                    }

                    // Round-off ledgers use the same scan, and their names are appended without a
                    // repeat check.
                    if (roundOffLedgerOnlyinFile.Contains(columnName.ToUpper()))
                    {
                        bool isAnyNonZeroValueExistForColumn = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                decimal value;

                                if (decimal.TryParse(row[columnName].ToString(), out value))
                                {
                                    decimal zeroValue = 0;
                                    if (zeroValue.Equals(value))
                                    {
                                        continue;
                                    }
                                }

                                isAnyNonZeroValueExistForColumn = true;
                                break;
                            }
                        }

                        if (isAnyNonZeroValueExistForColumn)
                        {
                            invalidInputRoundingOffLedgers.Add(columnName);
                            purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            isValid = false;
                        }
                    }
                }

                _logger.Info("Successfully validated input ledgers.");
                return isValid;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recolours the Status cell on each covered data row whose status is not Failed, copying
        /// the cell style colour of the same row's cell just left of Total. Rows marked Failed keep
        /// their current colour. The Status and Total headers are located here without first
        /// resetting the indexes to -1, so a header that isn't found keeps its previous index.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty sheet has nothing to recolour.
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int usedColumnsCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int usedRowsCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < usedColumnsCount; i++)
                {
                    if ("Status".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
                    }
                }

                // roundOffColumnIndex is set together with totalColumnIndex, so this test requires
                // both headers to be known.
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    // The loop stops before usedRowsCount - 1; with actualDataStartRow 3 and 10
                    // grid rows, it recolours rows 3 to 8.
                    for (int row = actualDataStartRow; row < usedRowsCount - 1; row++)
                    {
                        // Failed is matched exactly; any other text, including a blank cell, gets
                        // the colour copied.
                        if (!"Failed".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].DisplayText))
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].CellStyle.Color =
                                purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its detail and rethrown to the caller.
                _logger.Error("Exception while resetting status column back color. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion
    }
}

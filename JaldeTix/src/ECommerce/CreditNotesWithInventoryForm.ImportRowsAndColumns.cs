/*
 * Fills the credit-notes-with-inventory grid from the imported entities, one entity per row
 * starting at actualDataStartRow. Fixed columns are found by exact header text in the second sheet
 * row and kept in shared index fields. These fields start at -1 and must all be set before any row
 * is written. Tax and expense ledger columns are grouped under a first-row label ("Duties and
 * Taxes" or "Expenses / Income") with the ledger name below it. The Add methods insert a column
 * for each ledger the entities use that the sheet lacks, and the Get methods map ledger names to
 * one-based columns. Because insertion shifts columns right, the ledger maps must be read after
 * all insertions, and populating re-resolves the fixed headers itself.
 */
namespace JaldeTix.ECommerce
{
    using BusinessEntity;
    using BusinessEntity.QuickBooks;
    using log4net;
    using Syncfusion.Windows.Forms.Spreadsheet;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using global::Utility;

    public partial class CreditNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Writes every entity in CreditNotesWithInventoryEntities to consecutive rows, using the
        /// two maps passed in for ledger columns. The maps must already hold every ledger name the
        /// entities carry, with positions taken after any column insertion, because no lookup here
        /// adds or corrects a column.
        /// </summary>
        private void PopulateCreditNotesWithInventoryFromImportedData(
            Dictionary<string, int> taxLedgersNamesAndIndexes,
            Dictionary<string, int> expenseLedgersNamesAndIndexes)
        {
            try
            {
                // An empty used range has no header row to match, so the method returns without
                // writing or logging anything.
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // Clearing first keeps an index left over from an earlier layout from surviving; a
                // header that is no longer present stays -1 and stops the write below.
                ResetColumnIndexes();

                int colCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Header positions are passed zero-based; AssignColumnIndex turns each into the
                // one-based column that Range expects.
                for (int headerColIdx = 0; headerColIdx < colCount; headerColIdx++)
                {
                    AssignColumnIndex(headerColIdx);
                }

                // One unmatched fixed header turns the whole populate into a silent no-op, with no
                // rows written and no exception raised.
                if (!AreAllColumnsResolved())
                {
                    return;
                }

                // currentRow is passed by ref to WriteRow but only advanced here, one row per
                // entity, so the entity at position n in the list lands on row actualDataStartRow
                // + n.
                int currentRow = actualDataStartRow;

                foreach (CreditNotesWithInventoryEntity entity in CreditNotesWithInventoryEntities)
                {
                    WriteRow(entity, ref currentRow, taxLedgersNamesAndIndexes, expenseLedgersNamesAndIndexes);
                    currentRow++;
                }

            }
            catch (Exception e)
            {
                // The bare throw rethrows the same exception with its stack trace after logging.
                // Rows written before the failure stay in the sheet.
                _logger.Error("Exception while populating sales with inventory from imported data. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Sets a one-based cell to the given text. A null value becomes an empty string, so a
        /// missing property clears the cell rather than leaving earlier text. The cell is then
        /// invalidated so the grid repaints it.
        /// </summary>
        private void WriteCell(int rowIndex, int colIndex, string value)
        {
            Spreadsheet sheet = creditNotesWithInventorySpreadSheet;
            sheet.ActiveSheet.Range[rowIndex, colIndex].Value = value ?? string.Empty;
            sheet.ActiveGrid.InvalidateCell(rowIndex, colIndex);
        }

        /// <summary>
        /// -1 marks a fixed column whose header has not been matched. AreAllColumnsResolved tests
        /// for exactly this value, so both places must use the same sentinel.
        /// </summary>
        private void ResetColumnIndexes()
        {
            voucherTypeColumnIndex = -1;
            invoiceDateColumnIndex = -1;
            invoiceNumberColumnIndex = -1;
            natureOfReturnColumnIndex = -1;
            orderNumberColumnIndex = -1;
            customerNameColumnIndex = -1;
            customerGstInColumnIndex = -1;
            placeOfSupplyColumnIndex = -1;
            buyerNameColumnIndex = -1;
            buyerAddress1ColumnIndex = -1;
            buyerAddress2ColumnIndex = -1;
            narrationColumnIndex = -1;
            salesLedgerNameColumnIndex = -1;
            inventoryNameColumnIndex = -1;
            inventoryQtyColumnIndex = -1;
            inventoryRateColumnIndex = -1;
            inventoryUnitOfMeasurementColumnIndex = -1;
            discountColumnIndex = -1;
            inventoryAmountColumnIndex = -1;
            totalColumnIndex = -1;
            hsnCodeColumnIndex = -1;
            creditNoteDateColumnIndex = -1;
            creditNoteNumberColumnIndex = -1;
            referenceNumberColumnIndex = -1;
        }

        /// <summary>
        /// Reads the header text in the second sheet row, which is the row the Add methods write
        /// ledger names into as row 2. Matching is exact and case-sensitive, and headers not
        /// listed, such as ledger names, are ignored. A repeated header leaves the rightmost
        /// column, because later calls overwrite. Example: "Customer_Name" at zero-based position 5
        /// sets customerNameColumnIndex to 6.
        /// </summary>
        private void AssignColumnIndex(int headerColIdx)
        {
            string headerText = creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[headerColIdx].DisplayText;

            switch (headerText)
            {
                case "Voucher_Type": voucherTypeColumnIndex = headerColIdx + 1; break;
                case "Original_Invoice_Date":
                    invoiceDateColumnIndex = headerColIdx + 1; break;
                case "Original_Invoice_Number":
                    invoiceNumberColumnIndex = headerColIdx + 1; break;
                case "Reference_Number":
                    referenceNumberColumnIndex = headerColIdx + 1; break;
                case "Order_Number":
                    orderNumberColumnIndex = headerColIdx + 1; break;
                case "Customer_Name":
                    customerNameColumnIndex = headerColIdx + 1; break;
                case "Customer_GSTIN":
                    customerGstInColumnIndex = headerColIdx + 1; break;
                case "Place_of_Supply":
                    placeOfSupplyColumnIndex = headerColIdx + 1; break;
                case "Buyer_Name":
                    buyerNameColumnIndex = headerColIdx + 1; break;
                case "Buyer_Address1":
                    buyerAddress1ColumnIndex = headerColIdx + 1; break;
                case "Buyer_Address2":
                    buyerAddress2ColumnIndex = headerColIdx + 1; break;
                case "Narration":
                    narrationColumnIndex = headerColIdx + 1; break;
                case "Sales_Ledger_Name":
                    salesLedgerNameColumnIndex = headerColIdx + 1; break;
                case "Inventory_Name":
                    inventoryNameColumnIndex = headerColIdx + 1; break;
                case "HSN_Code":
                    hsnCodeColumnIndex = headerColIdx + 1; break;
                case "Inventory_Qty":
                    inventoryQtyColumnIndex = headerColIdx + 1; break;
                case "Inventory_Rate":
                    inventoryRateColumnIndex = headerColIdx + 1; break;
                case "Inventory_UOM":
                    inventoryUnitOfMeasurementColumnIndex = headerColIdx + 1; break;
                case "Discount":
                    discountColumnIndex = headerColIdx + 1; break;
                case "Inventory_Amount":
                    inventoryAmountColumnIndex = headerColIdx + 1; break;
                case "Total":
                    totalColumnIndex = headerColIdx + 1; break;
                case "Nature_of_Return":
                    natureOfReturnColumnIndex = headerColIdx + 1; break;
                case "CN_Date":
                    creditNoteDateColumnIndex = headerColIdx + 1; break;
                case "CN_Number":
                    creditNoteNumberColumnIndex = headerColIdx + 1; break;
            }
        }

        /// <summary>
        /// True only when every index cleared by ResetColumnIndexes has been set by a matching
        /// header. A new fixed column needs a field, a reset, a case in AssignColumnIndex, a check
        /// here and a write in WriteRow.
        /// </summary>
        private bool AreAllColumnsResolved()
        {
            return voucherTypeColumnIndex != -1 &&
                   invoiceDateColumnIndex != -1 &&
                   invoiceNumberColumnIndex != -1 &&
                   orderNumberColumnIndex != -1 &&
                   referenceNumberColumnIndex != -1 &&
                   customerNameColumnIndex != -1 &&
                   customerGstInColumnIndex != -1 &&
                   placeOfSupplyColumnIndex != -1 &&
                   buyerNameColumnIndex != -1 &&
                   buyerAddress1ColumnIndex != -1 &&
                   buyerAddress2ColumnIndex != -1 &&
                   narrationColumnIndex != -1 &&
                   salesLedgerNameColumnIndex != -1 &&
                   inventoryNameColumnIndex != -1 &&
                   hsnCodeColumnIndex != -1 &&
                   inventoryQtyColumnIndex != -1 &&
                   inventoryRateColumnIndex != -1 &&
                   inventoryUnitOfMeasurementColumnIndex != -1 &&
                   discountColumnIndex != -1 &&
                   inventoryAmountColumnIndex != -1 &&
                   totalColumnIndex != -1 &&
                   natureOfReturnColumnIndex != -1 &&
                   creditNoteDateColumnIndex != -1 &&
                   creditNoteNumberColumnIndex != -1 &&
                   referenceNumberColumnIndex != -1;
        }

        /// <summary>
        /// Writes one entity across the fixed columns, then its tax and expense amounts into their
        /// ledger columns, then the total. Ledger columns the entity does not use are left
        /// untouched in its row.
        /// </summary>
        private void WriteRow(
            CreditNotesWithInventoryEntity entity,
            ref int currentRow,
            Dictionary<string, int> taxLedgersNamesAndIndexes,
            Dictionary<string, int> expenseLedgersNamesAndIndexes)
        {
            WriteCell(currentRow, voucherTypeColumnIndex, entity.VoucherType);
            // Both dates use the dd-MMM-yy pattern: a two-digit day, a month abbreviation from the
            // current culture and a two-digit year.
            WriteCell(currentRow, invoiceDateColumnIndex, entity.InvoiceDate.ToString("dd-MMM-yy"));
            WriteCell(currentRow, creditNoteDateColumnIndex, entity.CreditNoteDate.ToString("dd-MMM-yy"));
            WriteCell(currentRow, invoiceNumberColumnIndex, entity.InvoiceNumber);
            WriteCell(currentRow, creditNoteNumberColumnIndex, entity.CreditNoteNumber);
            WriteCell(currentRow, referenceNumberColumnIndex, entity.ReferenceNumber);
            WriteCell(currentRow, orderNumberColumnIndex, entity.OrderId);
            WriteCell(currentRow, customerNameColumnIndex, entity.CustomerName);
            WriteCell(currentRow, customerGstInColumnIndex, entity.CustomerGstIn);
            WriteCell(currentRow, placeOfSupplyColumnIndex, entity.PlaceOfSupply);
            WriteCell(currentRow, natureOfReturnColumnIndex, entity.NatureOfReturn);
            WriteCell(currentRow, buyerNameColumnIndex, entity.BuyerName);
            WriteCell(currentRow, buyerAddress1ColumnIndex, entity.BuyerAddress1);
            WriteCell(currentRow, buyerAddress2ColumnIndex, entity.BuyerAddress2);
            WriteCell(currentRow, narrationColumnIndex, entity.Narration);
            WriteCell(currentRow, salesLedgerNameColumnIndex, entity.SalesLedgerName);
            WriteCell(currentRow, inventoryNameColumnIndex, entity.InventoryName);
            WriteCell(currentRow, hsnCodeColumnIndex, entity.HsnCode);
            WriteCell(currentRow, inventoryQtyColumnIndex, entity.InventoryQty.ToString());
            WriteCell(currentRow, inventoryRateColumnIndex, entity.InventoryRate.ToString());
            WriteCell(currentRow, inventoryUnitOfMeasurementColumnIndex, entity.UnitOfMeasurement);
            WriteCell(currentRow, discountColumnIndex, entity.Discount.ToString());
            WriteCell(currentRow, inventoryAmountColumnIndex, entity.InventoryAmount.ToString());

            // Every non-blank TaxName on the entity must be a key in taxLedgersNamesAndIndexes, or the
            // indexer throws KeyNotFoundException. The missing tax columns therefore have to be
            // added and the dictionary rebuilt before rows are written.
            foreach (TaxEntity tax in entity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
            {
                // A null tax list, null entry or blank name is skipped, so such a tax leaves no
                // value in the row. GetMissingTaxLedgerColumns skips the same cases, so it never
                // creates columns for them.
                if (tax == null || string.IsNullOrWhiteSpace(tax.TaxName))
                {
                    continue;
                }
                int taxColIndex = taxLedgersNamesAndIndexes[tax.TaxName];
                WriteCell(currentRow, taxColIndex, tax.TaxAmount.ToString());
            }

            // Each expense ledger name must be a key in expenseLedgersNamesAndIndexes, or the
            // indexer throws KeyNotFoundException. Populate then logs and rethrows, keeping only
            // the rows written so far.
            foreach (ExpenseEntity expense in entity.ExpenseEntities)
            {
                int expColIndex = expenseLedgersNamesAndIndexes[expense.ExpenseLedgerName];
                WriteCell(currentRow, expColIndex, expense.ExpenseAmount.ToString());
            }

            // The total is the entity's own TotalAmount, written last; it is not summed from the
            // cells written above.
            WriteCell(currentRow, totalColumnIndex, entity.TotalAmount.ToString());
        }
        /// <summary>
        /// Maps each ledger name to its one-based column for every column whose first-row label is
        /// "Duties and Taxes", taking the name from the second row. Example: a label at zero-based
        /// position 10 maps that column's name to 11. A repeated name keeps its rightmost column,
        /// and an empty sheet gives an empty map.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> taxLedgerNamesAndIndexes = new Dictionary<string, int>();

                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxLedgerNamesAndIndexes;
                }

                int colCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int colIdx = 0; colIdx < colCount; colIdx++)
                {
                    if ("Duties and Taxes".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIdx].DisplayText))
                    {
                        taxLedgerNamesAndIndexes[creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIdx].DisplayText] = colIdx + 1;
                    }
                }

                return taxLedgerNamesAndIndexes;
            }
            catch (Exception e)
            {
                _logger.Error("Excetpion while getting all tax columns. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Lists each tax name the entities use that has no column yet, once each, in first-seen
        /// order across entities. Null entities, null or empty tax lists, null taxes and blank
        /// names are skipped. Names compare by exact, case-sensitive equality, so a name differing
        /// only in case counts as missing.
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                List<string> existingTaxColumns = GetTaxColumnsInSheet().Keys.ToList();
                List<string> missingTaxColumns = new List<string>();

                foreach (CreditNotesWithInventoryEntity entity in CreditNotesWithInventoryEntities)
                {
                    if (entity != null && entity.TaxEntities != null && entity.TaxEntities.Any())
                    {
                        foreach (TaxEntity taxEntity in entity.TaxEntities)
                        {
                            if (taxEntity != null &&
                                !string.IsNullOrWhiteSpace(taxEntity.TaxName) &&
                                !existingTaxColumns.Contains(taxEntity.TaxName) &&
                                !missingTaxColumns.Contains(taxEntity.TaxName))
                            {
                                missingTaxColumns.Add(taxEntity.TaxName);
                            }
                        }
                    }
                }

                return missingTaxColumns;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting missing tax ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Inserts one column per missing tax name and returns only the new names with their
        /// columns. Existing columns that the insertions shifted are not in the result, so the full
        /// map has to be read again with GetTaxColumnsInSheet afterwards.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                Dictionary<string, int> addedTaxLedgersNameToColumnIndex = new Dictionary<string, int>();

                List<string> missingTaxLedgerNames = GetMissingTaxLedgerColumns();

                // The row count is taken before any insertion and bounds the style-copy loop
                // below.
                int totalRowCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRowCount == 0)
                {
                    return addedTaxLedgersNameToColumnIndex;
                }

                // Insertion starts just after the rightmost existing tax column, so the new
                // ledgers stay grouped with the old ones. With no tax column, it starts after the
                // last used column.
                int insertIndex = GetLastTaxLedgerIndex();
                // 0 means no "Duties and Taxes" label exists, so new columns go after the last
                // used one. Example: 20 used columns gives 21. The -1 empty-sheet result cannot
                // reach here, because that case has already returned.
                if (insertIndex == 0)
                {
                    insertIndex = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count() + 1;
                }

                foreach (string taxLedgerName in missingTaxLedgerNames)
                {
                    // Inserting moves the column at insertIndex and every column to its right one
                    // place right. Any index saved earlier for those columns, fixed or ledger, is
                    // then off by one, which is why Populate resolves headers afresh.
                    creditNotesWithInventorySpreadSheet.ActiveSheet.InsertColumn(insertIndex);
                    // Each new header cell takes the style of its left neighbour, which is the
                    // previous tax column or the last used column.
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, insertIndex].CellStyle = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, insertIndex - 1].CellStyle;
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, insertIndex].Value = "Duties and Taxes";
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, insertIndex);
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, insertIndex].CellStyle = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, insertIndex - 1].CellStyle;
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, insertIndex].Value = taxLedgerName;
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(2, insertIndex);

                    // Copies the left neighbour's style down every used row so data cells in the
                    // new column match. Rows 1 and 2 get the same style again here.
                    for (int rowIndex = 1; rowIndex <= totalRowCount; rowIndex++)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, insertIndex].CellStyle = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, insertIndex - 1].CellStyle;
                    }

                    addedTaxLedgersNameToColumnIndex[taxLedgerName] = insertIndex;
                    // The next ledger goes right after the one just added, keeping the new columns
                    // in the order GetMissingTaxLedgerColumns returned. Example: two names
                    // starting at 14 land in 14 and 15.
                    insertIndex++;
                }

                return addedTaxLedgersNameToColumnIndex;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding missing tax ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Returns one past the rightmost "Duties and Taxes" column. Example: the last label at
        /// zero-based position 12 is column 13, so 14 is returned. With no label, -1 + 1 gives 0;
        /// an empty sheet returns -1 directly.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int taxLedgerIndex = -1;

                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxLedgerIndex;
                }

                // The width scanned is that of the used range's second row, the ledger-name row.
                int colCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int colIdx = 0; colIdx < colCount; colIdx++)
                {
                    if ("Duties and Taxes".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIdx].DisplayText))
                    {
                        taxLedgerIndex = colIdx + 1;
                    }
                }

                return taxLedgerIndex + 1;
            }
            catch (Exception e)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Maps ledger names to one-based columns for columns labelled "Expenses / Income" in the
        /// first row, with the name from the second row. A repeated name keeps its rightmost
        /// column, and an empty sheet gives an empty map.
        /// </summary>
        private Dictionary<string, int> GetExpenseColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> expenseLedgerNamesAndIndexes = new Dictionary<string, int>();

                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return expenseLedgerNamesAndIndexes;
                }

                int colCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int colIdx = 0; colIdx < colCount; colIdx++)
                {
                    if ("Expenses / Income".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIdx].DisplayText))
                    {
                        expenseLedgerNamesAndIndexes[creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIdx].DisplayText] = colIdx + 1;
                    }
                }

                return expenseLedgerNamesAndIndexes;
            }
            catch (Exception e)
            {
                _logger.Error("Excetpion while getting all expense columns. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Lists each expense ledger name with no column yet, once each, in first-seen order. Null
        /// entities, null or empty lists, null entries and blank names are skipped, and names
        /// compare case-sensitively.
        /// </summary>
        private List<string> GetMissingExpenseLedgerColumns()
        {
            try
            {
                List<string> existingExpenseLedgerNames = GetExpenseColumnsInSheet().Keys.ToList();
                List<string> missingExpenseLedgerNames = new List<string>();

                foreach (CreditNotesWithInventoryEntity entity in CreditNotesWithInventoryEntities)
                {
                    if (entity != null && entity.ExpenseEntities != null && entity.ExpenseEntities.Any())
                    {
                        foreach (ExpenseEntity expenseEntity in entity.ExpenseEntities)
                        {
                            if (expenseEntity != null &&
                                !string.IsNullOrWhiteSpace(expenseEntity.ExpenseLedgerName) &&
                                !existingExpenseLedgerNames.Contains(expenseEntity.ExpenseLedgerName) &&
                                !missingExpenseLedgerNames.Contains(expenseEntity.ExpenseLedgerName))
                            {
                                missingExpenseLedgerNames.Add(expenseEntity.ExpenseLedgerName);
                            }
                        }
                    }
                }

                return missingExpenseLedgerNames;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting missing expense ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Inserts one column per missing expense ledger and returns only the new names with their
        /// columns. These insertions can also shift tax columns that lie to the right, including
        /// ones AddMissingTaxLedgerColumns just added, so both ledger maps should be read after
        /// both Add methods have run.
        /// </summary>
        private Dictionary<string, int> AddMissingExpenseLedgerColumns()
        {
            try
            {
                Dictionary<string, int> addedExpenseLedgersNameToColumnIndex = new Dictionary<string, int>();


                List<string> missingExpenseLedgerNames = GetMissingExpenseLedgerColumns();
                int totalRowCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRowCount == 0)
                {
                    return addedExpenseLedgersNameToColumnIndex;
                }

                // New expense ledgers are inserted just after the rightmost existing "Expenses /
                // Income" column, or after the last used column when there is none.
                int insertIndex = GetLastExpenseLedgerIndex();
                // 0 means no "Expenses / Income" label exists, so new columns are appended after
                // the last used column.
                if (insertIndex == 0)
                {
                    insertIndex = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count() + 1;
                }

                foreach (string expenseLedgerName in missingExpenseLedgerNames)
                {
                    // Everything from insertIndex rightward moves one place right, so earlier
                    // saved indexes for those columns become stale.
                    creditNotesWithInventorySpreadSheet.ActiveSheet.InsertColumn(insertIndex);
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, insertIndex].CellStyle = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, insertIndex - 1].CellStyle;
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, insertIndex].Value = "Expenses / Income";
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, insertIndex);
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, insertIndex].CellStyle = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, insertIndex - 1].CellStyle;
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, insertIndex].Value = expenseLedgerName;
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(2, insertIndex);

                    // The left neighbour's style is copied down every row counted before
                    // insertion, so the new column matches its group.
                    for (int rowIndex = 1; rowIndex <= totalRowCount; rowIndex++)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, insertIndex].CellStyle = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, insertIndex - 1].CellStyle;
                    }

                    addedExpenseLedgersNameToColumnIndex[expenseLedgerName] = insertIndex;
                    // Each next expense ledger sits right after the one just added, in the order
                    // returned by GetMissingExpenseLedgerColumns.
                    insertIndex++;
                }

                return addedExpenseLedgersNameToColumnIndex;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while adding missing expense ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Returns one past the rightmost "Expenses / Income" column. With no label, -1 + 1 gives
        /// 0, which AddMissingExpenseLedgerColumns treats as "append"; an empty sheet returns -1.
        /// </summary>
        private int GetLastExpenseLedgerIndex()
        {
            try
            {
                int expenseLedgerIndex = -1;

                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return expenseLedgerIndex;
                }

                // The width scanned is that of the used range's second row.
                int colCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int colIdx = 0; colIdx < colCount; colIdx++)
                {
                    if ("Expenses / Income".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIdx].DisplayText))
                    {
                        expenseLedgerIndex = colIdx + 1;
                    }
                }

                return expenseLedgerIndex + 1;
            }
            catch (Exception e)
            {
                _logger.Error("Excpetion while getting last expense ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

    }
}

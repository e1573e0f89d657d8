-- Stands in for the Tally company data that the program reads over ODBC (database TallyUser):
-- one table a Tally collection, columns named as Tally's ODBC fields ($Name, $Parent, ...),
-- and a small sample company. The XML listener beside it writes imports into the same tables.
-- A master's $GUID is the company's $GUID, '-' and a number, as the program expects.

CREATE TABLE Company (`$Name` VARCHAR(255) PRIMARY KEY, `$StateName` VARCHAR(100), `$GSTRegistrationNumber` VARCHAR(20),
  `$Address` VARCHAR(500), `$EMail` VARCHAR(255), `$Connected` INT, `$GUID` VARCHAR(60));
CREATE TABLE `Groups` (`$Name` VARCHAR(255) PRIMARY KEY, `$Parent` VARCHAR(255), `$_PrimaryGroup` VARCHAR(255), `$GUID` VARCHAR(60),
  `$_Address1` VARCHAR(255), `$_Address2` VARCHAR(255), `$_Address3` VARCHAR(255), `$_Address4` VARCHAR(255), `$_Address5` VARCHAR(255),
  `$PartyGSTIN` VARCHAR(20), `$LedStateName` VARCHAR(100), `$PINCode` VARCHAR(20), `$CountryName` VARCHAR(100), `$EmailAddress` VARCHAR(255));
CREATE TABLE Ledger (`$Name` VARCHAR(255) PRIMARY KEY, `$Parent` VARCHAR(255), `$_PrimaryGroup` VARCHAR(255), `$GUID` VARCHAR(60),
  `$_FirstAlias` VARCHAR(255), `$OpeningBalance` DECIMAL(18,2) DEFAULT 0, `$ClosingBalance` DECIMAL(18,2) DEFAULT 0,
  `$_Address1` VARCHAR(255), `$_Address2` VARCHAR(255), `$_Address3` VARCHAR(255), `$_Address4` VARCHAR(255), `$_Address5` VARCHAR(255),
  `$PINCode` VARCHAR(20), `$LedStateName` VARCHAR(100), `$CountryName` VARCHAR(100), `$PartyGSTIN` VARCHAR(20), `$EMail` VARCHAR(255),
  `$GSTRegistrationType` VARCHAR(50), `$RoundingMethod` VARCHAR(50), `$TaxType` VARCHAR(50), `$GSTDutyHead` VARCHAR(50));
CREATE TABLE StockGroup (`$Name` VARCHAR(255) PRIMARY KEY, `$Parent` VARCHAR(255), `$GUID` VARCHAR(60));
CREATE VIEW SOStockGroup AS SELECT * FROM StockGroup;
CREATE TABLE UnitofMeasure (`$Name` VARCHAR(50) PRIMARY KEY, `$OriginalName` VARCHAR(100), `$DecimalPlaces` INT DEFAULT 0,
  `$GSTRepUOM` VARCHAR(50), `$GUID` VARCHAR(60));
CREATE TABLE StockItem (`$Name` VARCHAR(255) PRIMARY KEY, `$Parent` VARCHAR(255), `$BaseUnits` VARCHAR(50), `$_FirstAlias` VARCHAR(255),
  `$AliasName` VARCHAR(255), `$GSTApplicable` VARCHAR(50), `$OpeningBalance` VARCHAR(50), `$OpeningRate` VARCHAR(50),
  `$OpeningValue` DECIMAL(18,2) DEFAULT 0, `$GUID` VARCHAR(60));
CREATE TABLE Godown (`$Name` VARCHAR(255) PRIMARY KEY, `$Parent` VARCHAR(255), `$GUID` VARCHAR(60));
CREATE TABLE CostCentre (`$Name` VARCHAR(255) PRIMARY KEY, `$Parent` VARCHAR(255), `$Category` VARCHAR(255), `$GUID` VARCHAR(60));
CREATE VIEW AllCostCentre AS SELECT * FROM CostCentre;
CREATE TABLE VoucherType (`$Name` VARCHAR(255) PRIMARY KEY, `$Parent` VARCHAR(255), `$GUID` VARCHAR(60));
CREATE TABLE ListofGSTRegistrations (`$Name` VARCHAR(255) PRIMARY KEY, `$GSTRegNumber` VARCHAR(20), `$StateName` VARCHAR(100));
-- Vouchers and their lines: amounts as in Tally's XML, a debit negative.
CREATE TABLE Voucher (`$MasterId` INT AUTO_INCREMENT PRIMARY KEY, `$GUID` VARCHAR(60), `$Date` DATE, `$VoucherTypeName` VARCHAR(255),
  `$VoucherNumber` VARCHAR(100), `$PartyLedgerName` VARCHAR(255), `$Narration` VARCHAR(1000));
-- A line in a foreign currency keeps its symbol and foreign figure beside its amount; INVISIBLE keeps inserts of three values working.
CREATE TABLE LedgerEntry (`$VoucherId` INT, `$LedgerName` VARCHAR(255), `$Amount` DECIMAL(18,2),
  `$ForexSymbol` VARCHAR(10) INVISIBLE, `$ForexAmount` DECIMAL(18,2) INVISIBLE);
CREATE TABLE InventoryEntry (`$VoucherId` INT, `$StockItemName` VARCHAR(255), `$GodownName` VARCHAR(255), `$ActualQty` DECIMAL(18,4),
  `$Rate` DECIMAL(18,2), `$Amount` DECIMAL(18,2));

INSERT INTO Company VALUES ('Sample Traders Pvt Ltd', 'Maharashtra', '27AABCS1234F1Z5', '12 Market Road, Pune', 'accounts@sampletraders.example', 1,
  '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b');

INSERT INTO `Groups` (`$Name`, `$Parent`, `$_PrimaryGroup`, `$GUID`) VALUES
('Capital Account', '', 'Capital Account', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000001'),
('Current Assets', '', 'Current Assets', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000002'),
('Current Liabilities', '', 'Current Liabilities', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000003'),
('Fixed Assets', '', 'Fixed Assets', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000004'),
('Investments', '', 'Investments', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000005'),
('Loans (Liability)', '', 'Loans (Liability)', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000006'),
('Suspense A/c', '', 'Suspense A/c', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000007'),
('Sales Accounts', '', 'Sales Accounts', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000008'),
('Purchase Accounts', '', 'Purchase Accounts', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000009'),
('Direct Incomes', '', 'Direct Incomes', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000000a'),
('Indirect Incomes', '', 'Indirect Incomes', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000000b'),
('Direct Expenses', '', 'Direct Expenses', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000000c'),
('Indirect Expenses', '', 'Indirect Expenses', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000000d'),
('Bank Accounts', 'Current Assets', 'Bank Accounts', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000000e'),
('Bank OD A/c', 'Loans (Liability)', 'Bank OD A/c', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000000f'),
('Cash-in-Hand', 'Current Assets', 'Cash-in-Hand', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000010'),
('Deposits (Asset)', 'Current Assets', 'Deposits (Asset)', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000011'),
('Duties & Taxes', 'Current Liabilities', 'Duties & Taxes', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000012'),
('Loans & Advances (Asset)', 'Current Assets', 'Loans & Advances (Asset)', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000013'),
('Provisions', 'Current Liabilities', 'Provisions', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000014'),
('Reserves & Surplus', 'Capital Account', 'Reserves & Surplus', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000015'),
('Secured Loans', 'Loans (Liability)', 'Secured Loans', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000016'),
('Stock-in-Hand', 'Current Assets', 'Stock-in-Hand', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000017'),
('Sundry Creditors', 'Current Liabilities', 'Sundry Creditors', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000018'),
('Sundry Debtors', 'Current Assets', 'Sundry Debtors', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000019'),
('Unsecured Loans', 'Loans (Liability)', 'Unsecured Loans', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000001a');

INSERT INTO Ledger (`$Name`, `$Parent`, `$_PrimaryGroup`, `$GUID`, `$_FirstAlias`, `$OpeningBalance`, `$ClosingBalance`, `$_Address1`, `$_Address2`,
  `$PINCode`, `$LedStateName`, `$CountryName`, `$PartyGSTIN`, `$EMail`, `$GSTRegistrationType`, `$RoundingMethod`, `$TaxType`, `$GSTDutyHead`) VALUES
('Capital', 'Capital Account', 'Capital Account', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000101', NULL, 500000, 500000, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
('Cash', 'Cash-in-Hand', 'Cash-in-Hand', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000102', NULL, -25000, -25000, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
('HDFC Bank', 'Bank Accounts', 'Bank Accounts', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000103', NULL, -475000, -475000, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
('Mehta Electronics', 'Sundry Debtors', 'Sundry Debtors', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000104', 'Mehta', 0, 0, '4 Station Road', 'Pune', '411001', 'Maharashtra', 'India', '27AAFCM5678K1Z2', 'mehta@example.com', 'Regular', NULL, NULL, NULL),
('Kumar Stores', 'Sundry Debtors', 'Sundry Debtors', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000105', NULL, 0, 0, '18 Lake View', 'Bengaluru', '560001', 'Karnataka', 'India', '29AAGCK9012L1Z8', 'kumar@example.com', 'Regular', NULL, NULL, NULL),
('Sharma Suppliers', 'Sundry Creditors', 'Sundry Creditors', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000106', NULL, 0, 0, '7 Industrial Area', 'Nashik', '422001', 'Maharashtra', 'India', '27AAHCS3456M1Z4', 'sharma@example.com', 'Regular', NULL, NULL, NULL),
('Gupta Traders', 'Sundry Creditors', 'Sundry Creditors', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000107', NULL, 0, 0, '22 Chandni Chowk', 'Delhi', '110006', 'Delhi', 'India', '07AAJCG7890N1Z1', 'gupta@example.com', 'Regular', NULL, NULL, NULL),
('Sales @ 18%', 'Sales Accounts', 'Sales Accounts', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000108', NULL, 0, 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
('Interstate Sales @ 18%', 'Sales Accounts', 'Sales Accounts', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000109', NULL, 0, 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
('Purchase @ 18%', 'Purchase Accounts', 'Purchase Accounts', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000010a', NULL, 0, 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
('Interstate Purchase @ 18%', 'Purchase Accounts', 'Purchase Accounts', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000010b', NULL, 0, 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
('CGST', 'Duties & Taxes', 'Duties & Taxes', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000010c', NULL, 0, 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'GST', 'Central Tax'),
('SGST', 'Duties & Taxes', 'Duties & Taxes', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000010d', NULL, 0, 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'GST', 'State Tax'),
('IGST', 'Duties & Taxes', 'Duties & Taxes', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000010e', NULL, 0, 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'GST', 'Integrated Tax'),
('Freight Charges', 'Indirect Expenses', 'Indirect Expenses', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000010f', NULL, 0, 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
('Discount Received', 'Indirect Incomes', 'Indirect Incomes', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000110', NULL, 0, 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
('Round Off', 'Indirect Expenses', 'Indirect Expenses', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000111', NULL, 0, 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'Normal Rounding', NULL, NULL);
-- The charges of a broker's contract note.
INSERT INTO Ledger (`$Name`, `$Parent`, `$_PrimaryGroup`, `$GUID`) VALUES
('Brokerage', 'Indirect Expenses', 'Indirect Expenses', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000112'),
('Securities Transaction Tax', 'Indirect Expenses', 'Indirect Expenses', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000113'),
('Central GST', 'Indirect Expenses', 'Indirect Expenses', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000114'),
('State GST', 'Indirect Expenses', 'Indirect Expenses', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000115'),
-- A marketplace that sells for the company and the tax it collects and deducts on the way.
('Flipkart', 'Sundry Debtors', 'Sundry Debtors', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000116'),
('Amazon', 'Sundry Debtors', 'Sundry Debtors', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000120'),
('Jio', 'Sundry Debtors', 'Sundry Debtors', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000124'),
('TCS Receivable', 'Loans & Advances (Asset)', 'Current Assets', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000117'),
('TDS Receivable', 'Loans & Advances (Asset)', 'Current Assets', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000118'),
-- Accounts the company also keeps in Zoho Books under the same names.
('Office Supplies', 'Indirect Expenses', 'Indirect Expenses', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000119'),
('Other Charges', 'Indirect Incomes', 'Indirect Incomes', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000011a');

INSERT INTO StockGroup VALUES ('Electronics', '', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000201'),
('Accessories', 'Electronics', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000202'),
('Shares', '', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000203');
INSERT INTO UnitofMeasure VALUES ('Nos', 'Numbers', 0, 'NOS-NUMBERS', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000301'),
('Kgs', 'Kilograms', 3, 'KGS-KILOGRAMS', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000302'),
('Box', 'Boxes', 0, 'BOX-BOX', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000303');
INSERT INTO StockItem VALUES ('LED Monitor 24in', 'Electronics', 'Nos', 'MON24', 'MON24', 'Applicable', '10 Nos', '8000/Nos', 80000, '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000401'),
('Wireless Keyboard', 'Accessories', 'Nos', 'KBD-W', 'KBD-W', 'Applicable', '50 Nos', '900/Nos', 45000, '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000402'),
('HDMI Cable', 'Accessories', 'Box', NULL, NULL, 'Applicable', '20 Box', '1500/Box', 30000, '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000403'),
('INFOSYS LIMITED', 'Shares', 'Nos', NULL, NULL, 'Not Applicable', '0 Nos', '0/Nos', 0, '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000404'),
('TATA STEEL LIMITED', 'Shares', 'Nos', NULL, NULL, 'Not Applicable', '0 Nos', '0/Nos', 0, '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000405');
INSERT INTO Godown VALUES ('Main Location', '', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000501'),
('Pune Warehouse', '', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000502'),
('Demat - Zerodha', '', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000503');
INSERT INTO CostCentre VALUES ('Head Office', '', 'Primary Cost Category', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000601'),
('Pune Branch', '', 'Primary Cost Category', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000602');
INSERT INTO VoucherType (`$Name`, `$Parent`, `$GUID`) VALUES
('Sales', 'Sales', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000701'),
('Purchase', 'Purchase', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000702'),
('Credit Note', 'Credit Note', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000703'),
('Debit Note', 'Debit Note', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000704'),
('Payment', 'Payment', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000705'),
('Receipt', 'Receipt', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000706'),
('Journal', 'Journal', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000707'),
('Contra', 'Contra', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000708'),
('GST Sales', 'Sales', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000709'),
('GST Purchase', 'Purchase', '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-0000070a');
INSERT INTO ListofGSTRegistrations VALUES ('Maharashtra Registration', '27AABCS1234F1Z5', 'Maharashtra');

-- One sales and one purchase invoice with items, so the voucher reports have data.
INSERT INTO Voucher VALUES (1, '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000801', '2024-04-10', 'Sales', 'S/1', 'Mehta Electronics', 'Two monitors'),
(2, '6f1c2a3e-4b5d-4e6f-8a7b-9c0d1e2f3a4b-00000802', '2024-04-05', 'Purchase', 'P/1', 'Sharma Suppliers', 'Keyboards');
INSERT INTO LedgerEntry VALUES (1, 'Mehta Electronics', -21240), (1, 'Sales @ 18%', 18000), (1, 'CGST', 1620), (1, 'SGST', 1620),
(2, 'Sharma Suppliers', 10620), (2, 'Purchase @ 18%', -9000), (2, 'CGST', -810), (2, 'SGST', -810);
INSERT INTO InventoryEntry VALUES (1, 'LED Monitor 24in', 'Main Location', 2, 9000, 18000), (2, 'Wireless Keyboard', 'Main Location', 10, 900, -9000);
UPDATE Ledger SET `$ClosingBalance` = `$OpeningBalance` + (SELECT COALESCE(SUM(`$Amount`), 0) FROM LedgerEntry WHERE `$LedgerName` = Ledger.`$Name`);

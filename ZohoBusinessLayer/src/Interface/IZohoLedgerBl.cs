/*
 * Declares ledger and chart-of-accounts operations, each scoped by an IZohoConfiguration. Most are
 * lookups that return lists of BusinessEntity ledgers, split by role: sales, purchase, expense,
 * tax and other charges. The write side has two entry points: one imports a data row and the other
 * sends a typed request and returns the create response.
 */
using System.Collections.Generic;
using System.Data;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using ZohoResponseEntity;
using Ledger = BusinessEntity.Ledger;

namespace ZohoBusinessLayer.Interface
{
    public interface IZohoLedgerBl
    {
        List<Ledger> GetChartOfAccounts(IZohoConfiguration zohoConfiguration);
        List<Ledger> GetSalesLedger(IZohoConfiguration zohoConfiguration);
        List<Ledger> GetExpenseLedgers(IZohoConfiguration zohoConfiguration);
        List<Ledger> GetSalesAndExpenseLedger(IZohoConfiguration zohoConfiguration);
        List<Ledger> GetAllSalesTaxesLedgers(IZohoConfiguration zohoConfiguration);
        /// <summary>
        /// Unlike AddZohoLedgers, this takes a raw DataRow plus an explicit opening-balance date
        /// and returns nothing, so callers get no response object back.
        /// </summary>
        void AddChartOfAccounts(IZohoConfiguration zohoConfiguration, DataRow row, System.DateTime openingBalanceDate);
        List<Ledger> GetAllPurchaseTaxesLedgers(IZohoConfiguration zohoConfiguration);
        List<Ledger> GetPurchaseLedgers(IZohoConfiguration zohoConfiguration);
        List<Ledger> GetPurchaseAndExpenseLedger(IZohoConfiguration zohoConfiguration);
        List<Ledger> GetOtherChargesLedger(IZohoConfiguration zohoConfiguration);
        CreateLedgerResponseObject AddZohoLedgers(IZohoConfiguration zohoConfiguration, CreateLedgerRequestObject createLedgerRequestObject);
        /// <summary>
        /// Returns one ledger rather than a list, so callers expect a single GST payable account.
        /// </summary>
        Ledger GetGstPayableLedger(IZohoConfiguration zohoConfiguration);
        List<Ledger> GetTaxLedgers(IZohoConfiguration zohoConfiguration);
    }
}

/*
 * Contract for reading QuickBooks ledger data: account ledgers with no date, plus trial balances,
 * customer data and vendor data as of an opening-balance date.
 */
using BusinessEntity;
using BusinessEntity.QuickBooks;
using System;
using System.Collections.Generic;


namespace QuickBooksBusinessLayer.Interface
{
  public interface IQBLedgerBl
  {
    List<Ledger> GetAccountDetails();
    List<TrialBalanceEntity> GetTrialBalances(DateTime openingBalanceDateTime);
    List<CustomerEntity> GetCustomerData(DateTime openingBalanceDateTime);
    List<VendorEntity> GetVendorData(DateTime openingBalanceDateTime);
  }
}

/*
 * Contract for reading QuickBooks tax rates as entities; QBTaxesBl implements it.
 */
using BusinessEntity.QuickBooks;
using System.Collections.Generic;

namespace QuickBooksBusinessLayer.Interfaces
{
  public interface IQBTaxesBl
  {
    List<TaxEntity> GetTaxRateDetails();
  }
}

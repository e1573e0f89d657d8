/*
 * Reads QuickBooks tax rates through a QuickBooksService built from the injected configuration and
 * maps each rate to a TaxEntity holding its Id, name and rate value. QBSalesBl compares that Id
 * against each tax line's TaxRateRef.Value when it searches QuickBookData.TaxEntities. Exceptions
 * are logged and rethrown.
 */
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using log4net;
using QuickBooksBusinessLayer.Interfaces;
using QuickBooksServiceLayer;
using QuickBooksServiceLayer.Interface;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace QuickBooksBusinessLayer
{
  public class QBTaxesBl : IQBTaxesBl
  {
    public IQuickBooksConfiguration QuickBooksConfiguration { get; set; }
    private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public QBTaxesBl(IQuickBooksConfiguration quickBooksConfiguration)
    {
      QuickBooksConfiguration = quickBooksConfiguration;
    }
    /// <summary>
    /// Returns an empty list when the service returns no rates. TaxAmount is left unset here; the
    /// sales mapping sets it on copies for each transaction.
    /// </summary>
    public List<TaxEntity> GetTaxRateDetails()
    {
      try
      {
        IQuickBooksService quickBooksService = new QuickBooksService(QuickBooksConfiguration);
        var taxRates = quickBooksService.GetTaxRateDetails();
        List<TaxEntity> taxEntities = new List<TaxEntity>();
        foreach (var taxRate in taxRates)
        {
          TaxEntity entity = new TaxEntity();
          entity.Id = taxRate.Id;
          entity.TaxName = taxRate.Name;
          entity.TaxRate = taxRate.RateValue;
          taxEntities.Add(entity);
        }

        return taxEntities;
      }
      catch (Exception ex)
      {
        _logger.Error($"Exception while getting tax rates details. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
        throw;
      }
    }
  }
}

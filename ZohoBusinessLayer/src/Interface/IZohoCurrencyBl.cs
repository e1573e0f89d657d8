/*
 * Declares currency lookup for a configuration; the alias makes its list hold ZohoResponseEntity
 * currencies, not BusinessEntity ones.
 */
using System.Collections.Generic;
using BusinessEntity;
using BusinessEntity.Interface;
using ZohoResponseEntity;
using Currency = ZohoResponseEntity.Currency;

namespace ZohoBusinessLayer.Interface
{
    public interface IZohoCurrencyBl
    {
        List<Currency> GetZohoCurrencies(IZohoConfiguration zohoConfiguration);
    }
}

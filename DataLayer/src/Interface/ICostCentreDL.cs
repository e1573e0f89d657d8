/*
 * Contract for reading every cost centre from the data source.
 */
using BusinessEntity;
using System.Collections.Generic;

namespace DataLayer.Interface
{
    public interface ICostCentreDL
    {
        List<CostCentre> GetAllCostCentres();
    }
}

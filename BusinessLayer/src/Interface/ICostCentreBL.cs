using BusinessEntity;
using System.Collections.Generic;

namespace BusinessLayer.Interface
{
    /// <summary>
    /// Cost centre lookups from the accounting software, used to fill pick lists.
    /// </summary>
    public interface ICostCentreBL
    {
        /// <summary>
        /// this method will return list of all the cost centres.
        /// </summary>
        /// <returns></returns>
        List<CostCentre> GetAllCostCentres();
    }
}

using BusinessEntity;
using DataLayer;
using BusinessLayer.Interface;
using DataLayer.Interface;
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Utility;

namespace BusinessLayer
{
    /// <summary>
    /// Reads cost centres through a new CostCentreDL on each call and logs any failure before
    /// rethrowing it.
    /// </summary>
    public class CostCentreBL : ICostCentreBL
    {
        #region Global Declaration

        //create an instance of ILog to log exceptions
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Global Declaration

        /// <summary>
        /// this method will return list of all the cost centres
        /// </summary>
        /// <returns></returns>
        public List<CostCentre> GetAllCostCentres()
        {
            try
            {
                ICostCentreDL costCentreDL = new CostCentreDL();

                // The list comes straight from the data layer; this layer adds no filtering or
                // sorting.
                return costCentreDL.GetAllCostCentres();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting all cost centres. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}

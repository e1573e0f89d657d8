/*
 * Fetches every godown by creating a fresh GodownDL per call and returning its list as is. Any
 * failure is logged with its full detail and rethrown, so callers still see the original
 * exception.
 */
using BusinessEntity;
using DataLayer;
using DataLayer.Interface;
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using BusinessLayer.Interface;
using Utility;

namespace BusinessLayer
{
    public class GodownBL : IGodownBL
    {
        #region Global Declartion

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Global Declartion

        /// <summary>
        /// this method will return list of all the godowns.
        /// </summary>
        /// <returns></returns>
        public List<Godown> GetAllGodowns()
        {
            try
            {
                IGodownDL godownDL = new GodownDL();

                return godownDL.GetAllGodowns();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting all godowns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // A bare throw keeps the data layer's stack trace after logging.
                throw;
            }
        }
    }
}

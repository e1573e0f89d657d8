/*
 * Returns all GST registration details by handing off to a new GstRegistrationDL on each call and
 * passing its list through unaltered. Errors are written to the type's log4net logger and then
 * rethrown, so this layer adds logging but no handling.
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
    public class GstRegistrationBL : IGstRegistrationBL
    {
        #region Global Declartion

        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Global Declartion

        /// <summary>
        /// this method will return list of all the gst registeration details
        /// </summary>
        /// <returns></returns>
        public List<GstRegistrationDetail> GetAllGstRegisterationDetails()
        {
            try
            {
                // No instance is cached, so each call builds its own data-layer object.
                IGstRegistrationDL configurationDL = new GstRegistrationDL();

                return configurationDL.GetAllGstRegisterationDetails();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting gst registeration details. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}

/*
 * Passes user-information storage through to UserInfoDl. Add takes a dictionary of string
 * key/value pairs, get returns an IUserInfo, and drop removes the stored information. Each call
 * creates a new UserInfoDl and logs, then rethrows, any exception.
 */
using BusinessEntity.Interface;
using LocalDbBusinessLayer.Interface;
using LocalDbDataLayer;
using LocalDbDataLayer.Interface;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace LocalDbBusinessLayer
{
    public class UserInfoBl : IUserInfoBl
    {
        #region Private Variable(s)

        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Method(s)

        /// <summary>
        /// The dictionary reaches the data layer unchanged; being a Dictionary, it cannot hold
        /// duplicate keys, and null handling is left to UserInfoDl.
        /// </summary>
        public void AddUserInfo(Dictionary<string, string> userInformations)
        {
            try
            {
                new UserInfoDl().AddUserInfo(userInformations);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding user info. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public IUserInfo GetUserInfo()
        {
            try
            {
                // Whatever UserInfoDl returns, including null if it returns that, is passed
                // straight back.
                return new UserInfoDl().GetUserInfo();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting user info. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        public void DropUserInfo()
        {
            try
            {
                new UserInfoDl().DropUserInfo();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while dropping user info. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        
        #endregion
    }
}

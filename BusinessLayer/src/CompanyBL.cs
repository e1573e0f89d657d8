using BusinessEntity;
using BusinessLayer.Interface;
using DataLayer;
using System;
using System.Collections.Generic;

namespace BusinessLayer
{
    /// <summary>
    /// Each call makes a new CompanyDL, so no data layer state is kept between calls.
    /// </summary>
    public class CompanyBL : ICompanyBL
    {
        /// <summary>
        /// This method will return list of all the companies inside tally.
        /// </summary>
        /// <returns></returns>
        public List<CompanyMaster> GetAllCompanies()
        {
            try
            {
                ICompanyDL companyDL = new CompanyDL();

                return companyDL.GetAllCompanies();
            }
            catch (Exception exc)
            {
                // Rethrows without logging, unlike the other business classes, so failures here
                // reach the caller with no log entry.
                throw;
            }
        }

        /// <summary>
        /// This method will return GUID of the selected company inside tally.
        /// </summary>
        /// <returns></returns>
        public Guid GetSelectedCompanyGuid()
        {
            try
            {
                // Reads through the data layer's connection settings, so set them through IBaseBL
                // first.
                ICompanyDL companyDL = new CompanyDL();

                return companyDL.GetSelectedCompanyGuid();
            }
            catch (Exception exception)
            {
                throw;
            }
        }
    }
}

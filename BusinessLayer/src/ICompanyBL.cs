using BusinessEntity;
using System;
using System.Collections.Generic;

namespace BusinessLayer
{
    /// <summary>
    /// Company lookups from the accounting software, used to fill pick lists.
    /// </summary>
    public interface ICompanyBL
    {
        /// <summary>
        /// This method will return list of all the companies
        /// </summary>
        /// <returns></returns>
        List<CompanyMaster> GetAllCompanies();

        /// <summary>
        /// This method will return GUID of the selelcted company.
        /// </summary>
        /// <returns></returns>
        Guid GetSelectedCompanyGuid();
    }
}

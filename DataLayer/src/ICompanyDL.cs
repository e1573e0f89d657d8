/*
 * Contract for reading all companies and a selected GUID.
 */
using System.Collections.Generic;
using BusinessEntity;

namespace DataLayer
{
    public interface ICompanyDL
    {
        List<CompanyMaster> GetAllCompanies();
        System.Guid GetSelectedCompanyGuid();
    }
}

/*
 * Reads company data through BaseDL.GetCommand. One method derives a GUID from the group row named
 * Capital Account, and the other maps every row of the company listing into a CompanyMaster. Both
 * methods log and rethrow failures. GetAllCompanies also turns missing-data-source and
 * disabled-connection messages into TallyNotAvailableException, so this applies to errors raised
 * while reading as well as while connecting.
 */
using BusinessEntity;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Reflection;
using Utility;
using Utility.ExceptionHelper;

namespace DataLayer
{
    public class CompanyDL : BaseDL, ICompanyDL
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the GUID taken from the last matching row. When the query returns no rows, the
        /// result is the random Guid created first, so each such call yields a different, unrelated
        /// value.
        /// </summary>
        public Guid GetSelectedCompanyGuid()
        {
            try
            {
                Guid guid = Guid.NewGuid();
                string query = "SELECT $Name, $Parent, $GUID FROM TallyUser.Groups Groups where $Name IN ('Capital Account')";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    string groupGUIDString = result["$GUID"].ToString();
                    // Keeps everything before the last hyphen, and that part must itself parse as
                    // a GUID. If the value has no hyphen, LastIndexOf returns -1 and Substring
                    // throws ArgumentOutOfRangeException, which the catch logs and rethrows.
                    string substring = groupGUIDString.Substring(0, groupGUIDString.LastIndexOf("-"));
                    guid = new Guid(substring);
                }
                return guid;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting selected company guid. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get all companies available in the org
        /// </summary>
        /// <returns></returns>
        public List<CompanyMaster> GetAllCompanies()
        {
            try
            {
                List<CompanyMaster> allCompanyList = new List<CompanyMaster>();
                string query = "SELECT $Name,$StateName,$GSTRegistrationNumber, $Address, $EMail, $Connected, $GUID FROM Company";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    CompanyMaster companyMaster = new CompanyMaster();
                    companyMaster.CompanyName = result["$Name"].ToString();
                    companyMaster.StateName = result["$StateName"].ToString();
                    companyMaster.GSTRegistrationNumber = result["$GSTRegistrationNumber"].ToString();
                    companyMaster.Address = result["$Address"].ToString();
                    companyMaster.EMailAddress = result["$EMail"].ToString();
                    // Only the exact text "1" counts as connected; "0", an empty value or any
                    // other text gives false.
                    companyMaster.Connected = "1".Equals(result["$Connected"].ToString());
                    // A GUID that does not parse raises FormatException, which falls to the last
                    // catch and aborts the whole listing.
                    companyMaster.Guid = new Guid(result["$GUID"].ToString());
                    allCompanyList.Add(companyMaster);
                }
                return allCompanyList;
            }
            catch (Exception ex) when (!string.IsNullOrWhiteSpace(ex.Message) && ex.Message.Contains("[Microsoft][ODBC Driver Manager] Data source name not found and no default driver specified"))
            {
                _logger.Error("Exception while getting all companies. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw new TallyNotAvailableException();
            }
            catch (Exception ex) when (!string.IsNullOrWhiteSpace(ex.Message) && ex.Message.Contains("The connection has been disabled."))
            {
                _logger.Error("Exception while getting all companies. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw new TallyNotAvailableException();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all companies. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

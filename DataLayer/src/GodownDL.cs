/*
 * Lists godowns by name: BaseDL.GetCommand runs a single-column query, and each row becomes one
 * Godown. Any failure is logged and rethrown unchanged.
 */
using BusinessEntity;
using DataLayer.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Reflection;
using Utility;

namespace DataLayer
{
    public class GodownDL : BaseDL, IGodownDL
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public List<Godown> GetAllGodowns()
        {
            try
            {
                List<Godown> allGodownList = new List<Godown>();
                string query = "SELECT $Name FROM TallyUser.Godown";
                // A connection failure surfaces here from GetCommand, already logged there and
                // possibly converted to TallyNotAvailableException. This catch logs it a second
                // time before rethrowing.
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    Godown godown = new Godown();
                    godown.Name = result["$Name"].ToString();
                    allGodownList.Add(godown);
                }
                return allGodownList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all godowns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

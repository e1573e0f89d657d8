/*
 * Lists cost centres by running a two-column query through BaseDL.GetCommand and copying each
 * row's name and category into a CostCentre. Any failure is logged with its details and rethrown
 * unchanged, including a TallyNotAvailableException raised while connecting.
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
    public class CostCentreDL : BaseDL, ICostCentreDL
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public List<CostCentre> GetAllCostCentres()
        {
            try
            {
                List<CostCentre> allCostCentreList = new List<CostCentre>();
                string query = "SELECT $Name, $Category FROM TallyUser.AllCostCentre";
                // A query with no rows yields an empty list, not null.
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    CostCentre costCentre = new CostCentre();
                    costCentre.Name = result["$Name"].ToString();
                    costCentre.Category = result["$Category"].ToString();
                    allCostCentreList.Add(costCentre);
                }
                return allCostCentreList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all cost centres. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

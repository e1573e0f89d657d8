/*
 * Reads the list of GST registrations through BaseDL.GetCommand and maps each row's name and
 * registration number into a GstRegistrationDetail. Any failure is logged and rethrown unchanged.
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
    public class GstRegistrationDL : BaseDL, IGstRegistrationDL
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public List<GstRegistrationDetail> GetAllGstRegisterationDetails()
        {
            try
            {
                List<GstRegistrationDetail> gstRegistrationDetailList = new List<GstRegistrationDetail>();
                string query = "SELECT $Name, $GSTRegNumber FROM ListofGSTRegistrations";
                OdbcDataReader result = GetCommand(query).ExecuteReader();
                while (result.Read())
                {
                    GstRegistrationDetail gstRegistrationDetail = new GstRegistrationDetail();
                    gstRegistrationDetail.Name = result["$Name"].ToString();
                    // Reads the $GSTRegNumber column of this listing, not the
                    // $GSTRegistrationNumber column that CompanyDL reads from the company listing.
                    // ToString turns a DBNull value into an empty string.
                    gstRegistrationDetail.GstRegNumber = result["$GSTRegNumber"].ToString();
                    gstRegistrationDetailList.Add(gstRegistrationDetail);
                }
                // A query with no rows gives an empty list rather than null.
                return gstRegistrationDetailList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting gst registeration details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}

/*
 * Builds a lookup from two-digit GST state codes to upper-case state and territory names. A new
 * dictionary is built on each call, so a caller may change its copy without affecting other
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;

namespace Utility
{
    public class GstInUtility
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public Dictionary<string, string> GetStateAndGstNumberMap()
        {
            try
            {
                // Keys are zero-padded two-character strings, so a code must be passed as 07
                // rather than 7. The codes are not contiguous, and an absent key such as 25 throws
                // on the indexer, so TryGetValue suits unchecked input. Names can repeat: ANDHRA
                // PRADESH appears under both 28 and 37, so inverting the map by name does not give
                // one code per name.
                Dictionary<string, string> stateGstNumberMap = new Dictionary<string, string>
                {
                    ["01"] = "JAMMU AND KASHMIR",
                    ["02"] = "HIMACHAL PRADESH",
                    ["03"] = "PUNJAB",
                    ["04"] = "CHANDIGARH",
                    ["05"] = "UTTARAKHAND",
                    ["06"] = "HARYANA",
                    ["07"] = "DELHI",
                    ["08"] = "RAJASTHAN",
                    ["09"] = "UTTAR PRADESH",
                    ["10"] = "BIHAR",
                    ["11"] = "SIKKIM",
                    ["12"] = "ARUNACHAL PRADESH",
                    ["13"] = "NAGALAND",
                    ["14"] = "MANIPUR",
                    ["15"] = "MIZORAM",
                    ["16"] = "TRIPURA",
                    ["17"] = "MEGHALAYA",
                    ["18"] = "ASSAM",
                    ["19"] = "WEST BENGAL",
                    ["20"] = "JHARKHAND",
                    ["21"] = "ODISHA",
                    ["22"] = "CHATTISGARH",
                    ["23"] = "MADHYA PRADESH",
                    ["24"] = "GUJARAT",
                    ["26"] = "DADRA AND NAGAR HAVELI AND DAMAN & DIU",
                    ["27"] = "MAHARASHTRA",
                    ["28"] = "ANDHRA PRADESH",
                    ["29"] = "KARNATAKA",
                    ["30"] = "GOA",
                    ["31"] = "LAKSHADWEEP",
                    ["32"] = "KERALA",
                    ["33"] = "TAMIL NADU",
                    ["34"] = "PUDUCHERRY",
                    ["35"] = "ANDAMAN AND NICOBAR ISLANDS",
                    ["36"] = "TELANGANA",
                    ["37"] = "ANDHRA PRADESH",
                    ["38"] = "LADAKH",
                    ["97"] = "OTHER TERRITORY",
                    ["99"] = "CENTRE JURISDICTION"
                };

                // The caller receives the only reference, because the class keeps no copy of the
                // map.
                return stateGstNumberMap;
            }
            catch (Exception exception)
            {
                this._logger.Error("Exception while setting state and gst number map. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}

/*
 * Gives the rest of the program Indian-culture currency text, escaping of ampersands and double
 * quotes, removal of the trademark sign, and fixed pick-lists of states, GST registration types,
 * GST applicability and yes/no choices. The only state is the static log4net logger, so the
 * methods are independent and may be called in any order. Where a method wraps its work in
 * try/catch, it logs the exception detail and rethrows the same exception to the caller.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Utility.Interface;

namespace Utility
{
    public class StringUtility : IStringUtility
    {
        public string GetLocalCurrencyData(decimal amount)
        {
            try
            {
                // The amount is written out and parsed back with the invariant culture, so the
                // thread's culture cannot alter the decimal separator; the "c" format with hi-IN
                // then adds the rupee sign and Indian digit grouping, e.g. 1234567.5 becomes
                // ₹12,34,567.50.
                var result = string.Format(new CultureInfo("hi-IN"), "{0:c}",
                    decimal.Parse(amount.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                return result;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting lcoal currency data. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                // A bare throw rethrows the original exception with its stack trace intact after
                // it has been logged.
                throw;
            }
        }

        public string HandleSpecialCharacterForRequest(string value)
        {
            // Null, empty or whitespace-only input is returned as is. Example: a&"b becomes
            // a&amp;&quot;b.
            if (string.IsNullOrWhiteSpace(value)) return value;
            // Ampersands must be escaped first; doing it after the quote would turn "&quot;" into
            // "&amp;quot;".
            value = value.Replace("&", "&amp;");
            value = value.Replace("\"", "&quot;");
            return value;
        }

        public string ProcessSpecialCharacters(string value)
        {
            // Same blank guard as above; only the trademark sign is removed, so Brand™ Oil becomes
            // Brand Oil.
            if (string.IsNullOrWhiteSpace(value)) return value;

            value = value.Replace("™", string.Empty);
            return value;
        }

        public List<string> GetStates()
        {
            try
            {
                // A fresh list of 38 names is built on every call, so a caller may change it
                // without affecting others; several names keep a raw ampersand, which
                // HandleSpecialCharacterForRequest would turn into &amp;.
                return new List<string>
                {
                    "Andaman & Nicobar Islands",
                    "Andhra Pradesh",
                    "Arunachal Pradesh",
                    "Assam",
                    "Bihar",
                    "Centre Jurisdiction",
                    "Chandigarh",
                    "Chhattisgarh",
                    "Dadra & Nagar Haveli and Daman & Diu",
                    "Delhi",
                    "Gujarat",
                    "Goa",
                    "Haryana",
                    "Himachal Pradesh",
                    "Jammu & Kashmir",
                    "Jharkhand",
                    "Karnataka",
                    "Kerala",
                    "Ladakh",
                    "Lakshadweep",
                    "Madhya Pradesh",
                    "Maharashtra",
                    "Manipur",
                    "Meghalaya",
                    "Mizoram",
                    "Nagaland",
                    "Odisha",
                    "Other Territory",
                    "Puducherry",
                    "Punjab",
                    "Rajasthan",
                    "Sikkim",
                    "Tamil Nadu",
                    "Telangana",
                    "Tripura",
                    "Uttarakhand",
                    "Uttar Pradesh",
                    "West Bengal",
                };
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting states. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public List<string> GetGstRegiserationTypes()
        {
            try
            {
                // Four fixed entries, returned as a new list on each call like the other getters.
                return new List<string>
                {
                    "Composition",
                    "Consumer",
                    "Regular",
                    "Unregistered"
                };
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting GST regiseration types. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public List<string> GetGstApplicableTypes()
        {
            try
            {
                // Each entry starts with the same leading control character followed by a space,
                // so any caller comparing against these values has to include that character.
                return new List<string>
                {
                    "\x04 Undefined",
                    "\x04 Applicable",
                    "\x04 Not Applicable",
                };
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting Gst applicable types. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        public List<string> GetInventoryAffected()
        {
            try
            {
                return new List<string>
                {
                    "Yes",
                    "No"
                };
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting inventory affected. Exception: " +
                              ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #region Static Members

        /// <summary>
        /// Static and shared by all instances; it is named after the declaring type found by
        /// reflection, so log output is tagged with StringUtility.
        /// </summary>
        private static readonly ILog _logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}

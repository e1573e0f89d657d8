/*
 * Lists the names of voucher types that sit directly under the Sales, Purchase, Credit Note and
 * Debit Note parents. Each of the four methods takes its query from QueryConstant, runs it through
 * GetCommand inherited from BaseDL, collects the $Name column in reader order and returns the
 * list; none of them sorts or removes duplicates. On failure, each logs the exception detail and
 * rethrows, so callers still receive the original error.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Utility;

namespace DataLayer
{
    public class VoucherTypeDL : BaseDL, IVoucherTypeDL
    {
        /// <summary>
        /// One logger shared by every instance, named after this class via reflection.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Interface Implementation

        /// <summary>
        /// Returns an empty list, not null, when no voucher type has Sales as its parent.
        /// </summary>
        public List<string> GetAllSalesChildVouchers()
        {
            try
            {
                var allSalesChildVouchers = new List<string>();

                var query = QueryConstant.GetSalesChildVouchers;

                // The command comes from BaseDL; the loop reads forward-only, adding one name per
                // row.
                var productReader = GetCommand(query).ExecuteReader();
                while (productReader.Read())
                {
                    // The column key must match the field selected in QueryConstant, here "$Name".
                    allSalesChildVouchers.Add(productReader["$Name"].ToString());
                }

                return allSalesChildVouchers;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all sales child vouchers. Exception: " +
                              ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// Same steps as the sales method, using the Purchase parent query.
        /// </summary>
        public List<string> GetAllPurchaseChildVouchers()
        {
            try
            {
                var allPurchaseChildVouchers = new List<string>();

                var query = QueryConstant.GetPurchaseChildVouchers;

                var productReader = GetCommand(query).ExecuteReader();
                while (productReader.Read())
                {
                    allPurchaseChildVouchers.Add(productReader["$Name"].ToString());
                }

                return allPurchaseChildVouchers;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all purchase child vouchers. Exception: " +
                              ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same steps, filtered to the Credit Note parent.
        /// </summary>
        public List<string> GetAllCreditNotesChildVouchers()
        {
            try
            {
                var allCreditNoteChildVouchers = new List<string>();

                var query = QueryConstant.GetCreditNotesChildVouchers;

                var productReader = GetCommand(query).ExecuteReader();
                while (productReader.Read())
                {
                    allCreditNoteChildVouchers.Add(productReader["$Name"].ToString());
                }

                return allCreditNoteChildVouchers;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all credit notes child vouchers. Exception: " +
                              ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same steps, filtered to the Debit Note parent.
        /// </summary>
        public List<string> GetAllDebitNotesChildVouchers()
        {
            try
            {
                var allDebitNoteChildVouchers = new List<string>();

                var query = QueryConstant.GetDebitNotesChildVouchers;

                var productReader = GetCommand(query).ExecuteReader();
                while (productReader.Read())
                {
                    allDebitNoteChildVouchers.Add(productReader["$Name"].ToString());
                }

                return allDebitNoteChildVouchers;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting all debit notes child vouchers. Exception: " +
                              ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}

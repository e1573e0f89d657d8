using DataLayer;
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Utility;

namespace BusinessLayer
{
    /// <summary>
    /// Reads child voucher type names for sales, purchase, credit notes and debit notes, with a new
    /// VoucherTypeDL on each call.
    /// </summary>
    public class VoucherTypeBL : IVoucherTypeBL
    {
        #region Global Declaration

        //create an instance of ILog to log exceptions
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Global Declaration

        /// <summary>
        /// this method will return list of all the sales child vouchers.
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllSalesChildVouchers()
        {
            try
            {
                // A new data layer object per call means nothing is cached between calls.
                IVoucherTypeDL voucherTypeDL = new VoucherTypeDL();

                // Returns only names; the data layer decides which voucher types count as sales
                // children.
                return voucherTypeDL.GetAllSalesChildVouchers();
            }
            catch (Exception exception)
            {
                // Every method in this class logs its failure with its own message before
                // rethrowing, so the log names which voucher list failed.
                _logger.Error("Exception while getting all sales child vouchers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// this method will return list of all the purchase child vouchers.
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllPurchaseChildVouchers()
        {
            try
            {
                IVoucherTypeDL voucherTypeDL = new VoucherTypeDL();

                // Returns only names; the data layer decides which voucher types count as purchase
                // children.
                return voucherTypeDL.GetAllPurchaseChildVouchers();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting all purchase child vouchers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// this method will return list of all the credit notes child vouchers.
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllCreditNotesChildVouchers()
        {
            try
            {
                IVoucherTypeDL voucherTypeDL = new VoucherTypeDL();

                // Returns only names; the data layer decides which voucher types count as credit
                // note children.
                return voucherTypeDL.GetAllCreditNotesChildVouchers();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting all credit notes child vouchers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// this method will return list of all the debit notes child vouchers.
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllDebitNotesChildVouchers()
        {
            try
            {
                IVoucherTypeDL voucherTypeDL = new VoucherTypeDL();

                // Returns only names; the data layer decides which voucher types count as debit
                // note children.
                return voucherTypeDL.GetAllDebitNotesChildVouchers();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting all debit notes child vouchers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}

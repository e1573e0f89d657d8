using System.Collections.Generic;

namespace BusinessLayer
{
    /// <summary>
    /// Voucher type lookups from the accounting software, returning names only.
    /// </summary>
    public interface IVoucherTypeBL
    {
        /// <summary>
        /// this method will return list of all the sales child vouchers.
        /// </summary>
        /// <returns></returns>
        List<string> GetAllSalesChildVouchers();

        /// <summary>
        /// this method will return list of all the purchase child vouchers.
        /// </summary>
        /// <returns></returns>
        List<string> GetAllPurchaseChildVouchers();

        /// <summary>
        /// this method will return list of all the credit notes child vouchers.
        /// </summary>
        /// <returns></returns>
        List<string> GetAllCreditNotesChildVouchers();

        /// <summary>
        /// this method will return list of all the debit notes child vouchers.
        /// </summary>
        /// <returns></returns>
        List<string> GetAllDebitNotesChildVouchers();
    }
}

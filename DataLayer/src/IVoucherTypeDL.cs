/*
 * Contract for listing voucher type names under the sales, purchase, credit note and debit note
 * parents.
 */
using System.Collections.Generic;

namespace DataLayer
{
    public interface IVoucherTypeDL
    {
        List<string> GetAllSalesChildVouchers();

        List<string> GetAllPurchaseChildVouchers();

        List<string> GetAllCreditNotesChildVouchers();

        List<string> GetAllDebitNotesChildVouchers();
    }
}

/*
 * Declares a contract for marketplace expense ledger mappings: a list is added with the acting
 * user name, read back whole, and cleared by a parameterless delete.
 */
using BusinessEntity.ECommerce.Flipkart;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    public interface IFlipkartExpenseLedgerMapperBl
    {
        void AddFlipkartExpenseLedgerMapper(List<FlipkartExpenseMapping> flipkartExpenseMappings, string userName);
        List<FlipkartExpenseMapping> GetFlipkartExpenseLedgerMapper();
        void DeleteFlipkartExpenseLedgerMapper();

    }
}

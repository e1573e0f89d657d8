using System.Collections.Generic;
using BusinessEntity.ECommerce.Flipkart;

namespace LocalDbDataLayer.Interface.ECommerce.Flipkart
{
    /// <summary>
    /// Contract for one company's stored Flipkart expense ledger mappings.
    /// </summary>
    public interface IFlipkartExpenseLedgerMapperDl
    {
        void AddFlipkartExpenseLedgerMapper(List<FlipkartExpenseMapping> flipkartExpenseMappings, string userName);

        void DeleteFlipkartExpenseLedgerMapper();

        List<FlipkartExpenseMapping> GetFlipkartExpenseLedgerMapper();
    }
}

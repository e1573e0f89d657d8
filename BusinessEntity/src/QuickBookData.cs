using BusinessEntity.QuickBooks;
using System.Collections.Generic;

namespace BusinessEntity
{
    /// <summary>
    /// QuickBooks data shared by all forms for the run: the tax rates, loaded once.
    /// </summary>
    public static class QuickBookData
    {
        public static List<TaxEntity> TaxEntities { get; set; }
    }
}

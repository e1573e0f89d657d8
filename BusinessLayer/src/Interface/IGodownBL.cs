using BusinessEntity;
using System.Collections.Generic;

namespace BusinessLayer.Interface
{
    /// <summary>
    /// Godown lookups from the accounting software, used to fill pick lists.
    /// </summary>
    public interface IGodownBL
    {
        /// <summary>
        /// this method will return list of all the godowns.
        /// </summary>
        /// <returns></returns>
        List<Godown> GetAllGodowns();
    }
}

/*
 * Contract for reading every godown from the data source.
 */
using BusinessEntity;
using System.Collections.Generic;

namespace DataLayer.Interface
{
    public interface IGodownDL
    {
        List<Godown> GetAllGodowns();
    }
}

/*
 * Contract for reading all GST registration details from the data source.
 */
using BusinessEntity;
using System.Collections.Generic;

namespace DataLayer.Interface
{
    public interface IGstRegistrationDL
    {
        List<GstRegistrationDetail> GetAllGstRegisterationDetails();
    }
}

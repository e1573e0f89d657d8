using BusinessEntity;
using System.Collections.Generic;

namespace BusinessLayer.Interface
{
    /// <summary>
    /// Tax registration lookups from the accounting software, used to fill pick lists and reports.
    /// </summary>
    public interface IGstRegistrationBL
    {
        /// <summary>
        /// this method will return list of all the gst registeration details
        /// </summary>
        /// <returns></returns>
        List<GstRegistrationDetail> GetAllGstRegisterationDetails();
    }
}

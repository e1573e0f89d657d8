/*
 * Pairs a name with a GST registration number, both plain strings.
 */
namespace BusinessEntity
{
    public class GstRegistrationDetail
    {
        public string Name { get; set; }
        public string GstRegNumber { get; set; }
    }
}

/*
 * A user's email address and phone number as plain strings.
 */
namespace BusinessEntity
{
    public class UserAccountDetails
    {
        public string EmailAddress { get; set; }

        public string PhoneNumber { get; set; }
    }
}

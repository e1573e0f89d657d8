/*
 * Declares a user's email address, phone number and client id.
 */
namespace BusinessEntity.Interface
{
    public interface IUserDetail
    {
        string EmailAddress { get; set; }
        string PhoneNumber { get; set; }
        string ClientId { get; set; }
    }
}

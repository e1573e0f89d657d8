/*
 * Declares an OTP, the user details it belongs to, a referral code and an app version.
 */
namespace BusinessEntity.Interface
{
    public interface IUserDetailPhoneVerificationRequest
    {
        string Otp { get; set; }
        IUserDetail UserDetail { get; set; }
        string ReferralCode { get; set; }
        string AppVersion { get; set; }
    }
}

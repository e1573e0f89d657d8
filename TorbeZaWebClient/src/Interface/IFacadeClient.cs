namespace TorbeZaWebClient.Interface
{
    using BusinessEntity;
    using BusinessEntity.Interface;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Every member is asynchronous and takes a single argument: a user detail, a phone
    /// verification request or user criteria.
    /// </summary>
    public interface IFacadeClient
    {
        Task<Guid> GeneratePhoneNumberOtpForNewUser(IUserDetail userDetail);

        Task<VerifyOtpResult> VerifyPhoneNumberOtpForNewUser(IUserDetailPhoneVerificationRequest userDetailPhoneVerificationRequest);

        Task<UserAuthorizationResult> GetUserAuthorizationDetails(IUserCriteria userCriteria);

        /// <summary>
        /// Gives only a yes-or-no answer for the given user detail, whereas the other members
        /// return a Guid or a richer result type.
        /// </summary>
        Task<bool> HasUserAlreadyUsedFreeLicence(IUserDetail userDetail);

        Task<UserAccountDetails> GetUserInfo(IUserCriteria userCriteria);        
    }
}

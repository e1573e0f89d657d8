/*
 * Checks that the licence client turns a refused licence check into a plain Exception with a fixed
 * message.
 */
using System;
using System.Threading.Tasks;
using BusinessEntity;
using TorbeZaWebClient;
using Xunit;

namespace Tests.Library
{
    public class LicenceClientTests
    {
        [Fact]
        public async Task RefusedLicenceCheckThrows()
        {
            var criteria = new UserCriteria { UserKey = Guid.NewGuid(), AppVersion = "1.0.0.0", ClientId = "device" };
            // Assert.ThrowsAsync passes only for exactly Exception and not for a type derived from
            // it, so the message check runs on that exact type.
            var refusal = await Assert.ThrowsAsync<Exception>(() => new FacadeClient().GetUserAuthorizationDetails(criteria));
            Assert.Equal("Not able to verify licence details.", refusal.Message);
        }
    }
}

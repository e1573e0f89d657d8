/*
 * Calls a remote licensing and user service over HTTP. Each public method POSTs its argument as
 * JSON to one fixed route under the configured server URL and deserializes the JSON reply into its
 * return type. The methods share only the server URL and the static logger, so nothing carries
 * from one call to the next and they can be called in any order. A non-success status becomes an
 * exception: OTP generation and the authorization lookup map a "Blocked Client" reason phrase to
 * BlockedClientException, and the two user lookups map a failed host name lookup to
 * InternetConnectionException. The usage upload only logs its failures, while every other method
 * logs each failure and then throws.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading.Tasks;
using Utility;
using Utility.ExceptionHelper;

namespace TorbeZaWebClient
{
    using TorbeZaWebClient.Interface;

    /// <summary>
    /// Each call builds and disposes its own HttpClient, so no headers or base address carry over
    /// between calls.
    /// </summary>
    public class FacadeClient : IFacadeClient
    {
        /// <summary>
        /// Read once per instance from the LicenceServerUrl app setting; the literal is used only
        /// when the setting is absent, since ?? replaces null and nothing else.
        /// </summary>
        private string serverUrl = System.Configuration.ConfigurationManager.AppSettings["LicenceServerUrl"] ?? "https://api.licensing.example";

        /// <summary>
        /// One static logger named after the declaring type is shared by all instances, so every
        /// log line from this client carries the same logger name.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Auth Server API Calls
        /// <summary>
        /// Returns the Guid the server issues for a new OTP request; callers hold on to it for the
        /// later verification step.
        /// </summary>
        public async Task<Guid> GeneratePhoneNumberOtpForNewUser(IUserDetail userDetail)
        {
            try
            {
                // The Accept header is cleared and set to JSON on every new client, and each route
                // is resolved against the base address.
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(serverUrl);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    // A request that cannot be sent throws from here and is logged and rethrown by
                    // the general catch below.
                    var response = await client.PostAsJsonAsync("api/users/GenerateOtpForNewUserRegistration", userDetail);
                    if (response.IsSuccessStatusCode)
                    {
                        // The body is read as a JSON string and parsed as a Guid; a body that is
                        // not a valid Guid makes the Guid constructor throw, which the general
                        // catch logs and rethrows.
                        string data = await response.Content.ReadAsAsync<string>();
                        var result = new Guid(data);
                        return result;
                    }
                    else if ("Blocked Client".Equals(response?.ReasonPhrase))
                    {
                        // The reason phrase is compared exactly and with case, so a phrase such as
                        // "blocked client" falls through to the generic exception.
                        throw new BlockedClientException();
                    }

                    throw new Exception("Not able to save user detail.");
                }
            }
            catch (BlockedClientException ex)
            {
                // The blocked-client exception thrown above lands here, is logged, and leaves
                // unchanged, so callers can catch it by type.
                _logger.Error("Exception while getting licence valid date from server. Exception: " + ex.GetExceptionDetail());
                throw;
            }
            catch (Exception ex)
            {
                // Because "throw;" is used, the caller gets the original exception with its stack,
                // whether it came from the status check or from Guid parsing.
                _logger.Error("Exception while sending new user request. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Posts the verification request and returns the server's VerifyOtpResult as it was
        /// deserialized.
        /// </summary>
        public async Task<VerifyOtpResult> VerifyPhoneNumberOtpForNewUser(IUserDetailPhoneVerificationRequest userDetailPhoneVerificationRequest)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(serverUrl);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    var response = await client.PostAsJsonAsync("api/users/VerifyPhoneNumberOtpForNewUserRegistration", userDetailPhoneVerificationRequest);
                    if (response.IsSuccessStatusCode)
                    {
                        // Unlike OTP generation, a blocked client is not told apart here; every
                        // non-success status becomes the generic exception.
                        var result = await response.Content.ReadAsAsync<VerifyOtpResult>();
                        return result;
                    }                    

                    // The generic message is the same one OTP generation uses, so the log text is
                    // what tells the two calls apart.
                    throw new Exception("Not able to save user detail.");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while sending new user request. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Returns the licence validation and access list for the given criteria.
        /// </summary>
        public async Task<UserAuthorizationResult> GetUserAuthorizationDetails(IUserCriteria userCriteria)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(serverUrl);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    // Any failure in sending, in the status check or in reading the body passes
                    // through the catch chain below in order.
                    var response = await client.PostAsJsonAsync("api/users/GetUserLicenceValidationAndAccessListDetail", userCriteria);
                    if (response.IsSuccessStatusCode)
                    {
                        var result = await response.Content.ReadAsAsync<UserAuthorizationResult>();
                        // The response is stamped with the caller's UserKey so the result can be
                        // matched to the criteria it was requested for.
                        result.UserKey = userCriteria.UserKey;
                        return result;
                    }
                    else if ("Blocked Client".Equals(response?.ReasonPhrase))
                    {
                        // The status check runs first, so a blocked client is detected only on a
                        // non-success response.
                        throw new BlockedClientException();
                    }

                    // This exception has no inner exception, so the DNS filter below never matches
                    // it and the final catch rethrows it.
                    throw new Exception("Not able to verify licence details.");
                }
            }
            catch (InvalidLicenceException ex)
            {
                _logger.Error("Exception while getting licence valid date from server. Exception: " + ex.GetExceptionDetail());
                throw;
            }
            catch (BlockedClientException ex)
            {
                _logger.Error("Exception while getting licence valid date from server. Exception: " + ex.GetExceptionDetail());
                throw;
            }
            catch (Exception ex)
            when (ex.InnerException != null && !string.IsNullOrWhiteSpace(ex.InnerException.Message)
                && ex.InnerException.Message.Contains("The remote name could not be resolved:"))
            {
                // An exception reaches here only if its inner exception's message contains the
                // unresolved remote name text, such as an HttpRequestException that wraps a failed
                // host lookup.
                _logger.Error("Exception while getting licence valid date from server. Exception: " + ex.GetExceptionDetail());
                // The original exception is logged but not attached, so the caller sees only
                // InternetConnectionException.
                throw new InternetConnectionException();
            }
            catch (Exception ex)
            {
                // Any failure not matched above, including the generic status exception, is
                // rethrown as it is.
                _logger.Error("Exception while getting licence valid date from server. Exception: " + ex.GetExceptionDetail());
                throw;
            }
            
        }

        /// <summary>
        /// Fetches the account details for the criteria; unlike the authorization lookup, the
        /// result is returned without being stamped with the UserKey.
        /// </summary>
        public async Task<UserAccountDetails> GetUserInfo(IUserCriteria userCriteria)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(serverUrl);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    // This call is awaited, so the request finishes before the response is read.
                    var response = await client.PostAsJsonAsync("api/users/GetUserInfo", userCriteria);
                    if (response.IsSuccessStatusCode)
                    {
                        var result = await response.Content.ReadAsAsync<UserAccountDetails>();                        
                        return result;
                    }

                    // A blocked client is not singled out here; every non-success status ends up
                    // as this generic exception.
                    throw new Exception("Not able to get user information.");
                }
            }
            catch (InvalidLicenceException ex)
            {
                _logger.Error("Exception while getting user info. Exception: " + ex.GetExceptionDetail());
                throw;
            }
            catch (Exception ex)
                when (ex.InnerException != null && !string.IsNullOrWhiteSpace(ex.InnerException.Message)
                    && ex.InnerException.Message.Contains("The remote name could not be resolved:"))
            {
                // The filtered catch comes before the general one, so a failed name lookup is
                // turned into InternetConnectionException instead of being rethrown as it is.
                _logger.Error("Exception while getting user info from server. Exception: " + ex.GetExceptionDetail());
                throw new InternetConnectionException();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting user info from server. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Asks the server whether this user has already used the free licence.
        /// </summary>
        public async Task<bool> HasUserAlreadyUsedFreeLicence(IUserDetail userDetail)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(serverUrl);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    // The user detail is sent as it is; this method does not read or check any of
                    // its fields.
                    var response = await client.PostAsJsonAsync("api/users/HasUserAlreadyUsedFreeLicence", userDetail);
                    if (response.IsSuccessStatusCode)
                    {
                        // The body must deserialize to a JSON boolean; any failure is logged and
                        // rethrown, so callers never get a default false on error.
                        var result = await response.Content.ReadAsAsync<bool>();
                        return result;
                    }

                    // A non-success status raises an exception here instead of returning false, so
                    // a false result always comes from the server.
                    throw new Exception("Not able to check whether user already used free licence.");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking has user already used free licence. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Uploads the list of activity records in one request, serialized as a JSON array.
        /// </summary>
        public async Task AddUserApplicationUsageDetails(List<IActivityMaster> activityMasters)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(serverUrl);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    // An empty list is still posted, as an empty JSON array.
                    var response = await client.PostAsJsonAsync("api/users/AddUserApplicationUsageDetails", activityMasters);
                    if (response.IsSuccessStatusCode)
                    {
                        // The body is read but not used; a successful status is all that matters.
                        var result = await response.Content.ReadAsAsync<string>();
                        return;
                    }

                    // This exception is caught below and never reaches the caller.
                    throw new Exception("Not able to save user detail.");
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one only logs, so a failed upload still completes
                // the returned task with success.
                _logger.Error("Exception while adding user application usage details. Exception: " + ex.GetExceptionDetail());
                // With the return here, the caller cannot tell whether the usage details were
                // saved.
                return;
            }
        }
        #endregion
    }
}

/*
 * Declares a user key, an access token and a valid-till date held as encrypted strings, and string
 * user information.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntity.Interface
{
    public interface IUserInfo
    {
        Guid UserKey { get; set; }
        string EncryptedAccessToken { get; set; }
        string EncryptedValidTillDate { get; set; }
        Dictionary<string, string> UserInformation { get; set; }
    }
}

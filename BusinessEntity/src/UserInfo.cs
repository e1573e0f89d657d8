using BusinessEntity.Interface;
using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    /// <summary>
    /// The user stored on this machine. UserInformation starts empty so key/value rows can be
    /// added straight away.
    /// </summary>
    public class UserInfo : IUserInfo
    {
        public Guid UserKey { get; set; }
        public string EncryptedAccessToken { get; set; }
        public string EncryptedValidTillDate { get; set; }
        public Dictionary<string, string> UserInformation { get; set; } = new Dictionary<string, string>();
    }
}

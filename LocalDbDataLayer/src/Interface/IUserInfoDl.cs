/*
 * Declares user-info storage: string key-value pairs are added, read back as a single IUserInfo
 * object, and removed through DropUserInfo.
 */
using BusinessEntity.Interface;
using System.Collections.Generic;

namespace LocalDbDataLayer.Interface
{
    public interface IUserInfoDl
    {
        void AddUserInfo(Dictionary<string, string> userInformations);

        IUserInfo GetUserInfo();

        void DropUserInfo();
    }
}

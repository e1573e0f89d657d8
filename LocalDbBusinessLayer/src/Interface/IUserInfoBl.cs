/*
 * Contract for user information: add from name-value pairs, read it as IUserInfo, and drop it.
 */
using System.Collections.Generic;
using BusinessEntity.Interface;

namespace LocalDbBusinessLayer.Interface
{
    public interface IUserInfoBl
    {
        void AddUserInfo(Dictionary<string, string> userInformations);

        IUserInfo GetUserInfo();

        void DropUserInfo();
    }
}

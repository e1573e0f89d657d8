/*
 * Plain settable values implementing IUserCriteria, with no logic or initial values of its own.
 */
using BusinessEntity.Interface;
using System;

namespace BusinessEntity
{
    public class UserCriteria : IUserCriteria
    {
        public Guid UserKey { get; set; }
        public string AppVersion { get; set; }
        public string ClientId { get; set; }
    }
}

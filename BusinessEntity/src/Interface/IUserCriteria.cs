/*
 * Declares a user key together with an app version and a client id.
 */
using System;

namespace BusinessEntity.Interface
{
    public interface IUserCriteria
    {
        Guid UserKey { get; set; }
        string AppVersion { get; set; }
        string ClientId { get; set; }
    }
}

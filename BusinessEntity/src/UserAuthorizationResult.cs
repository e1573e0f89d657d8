using System;
using System.Collections.Generic;

namespace BusinessEntity
{
    /// <summary>
    /// The licence server's answer for one user: how long the licence runs and the features it
    /// opens. UserKey is filled in by the client from the request.
    /// </summary>
    public class UserAuthorizationResult
    {
        public Guid UserKey { get; set; }

        public DateTime LicenceValidTill { get; set; }

        public List<string> AccessList { get; set; }
    }
}

/*
 * Pairs a login date with the number of users for that date.
 */
using System;

namespace BusinessEntity.PririRaUserClient
{
    public class UserDailyCount
    {
        public DateTime LoginDate { get; set; }
        public int UserCount { get; set; }
    }
}

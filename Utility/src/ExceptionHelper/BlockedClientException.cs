/*
 * Exception with a fixed message telling a blocked client to contact support to purchase.
 */
using System;

namespace Utility.ExceptionHelper
{
    public class BlockedClientException : Exception
    {
        public BlockedClientException() :
            base("Kindly contact PririRa support team to purchase the software.")
        {

        }
    }
}

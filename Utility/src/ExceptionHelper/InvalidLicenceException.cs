/*
 * Exception with a fixed message saying the licence is invalid and to contact support.
 */
using System;

namespace Utility.ExceptionHelper
{
    public class InvalidLicenceException : Exception
    {
        public InvalidLicenceException() :
            base("Your Licence is invalid. Kindly contact support team.")
        {

        }
    }
}

/*
 * Exception with a fixed message reporting that the server could not be reached over the internet.
 */
using System;

namespace Utility.ExceptionHelper
{
    public class InternetConnectionException : Exception
    {
        public InternetConnectionException() :
            base("Not able to connect to PririRa server. Kindly confirm your internet connection.")
        {

        }
    }
}

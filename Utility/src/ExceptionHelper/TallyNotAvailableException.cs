/*
 * Exception for failing to contact an external application; unlike the other exceptions here it
 * derives from ApplicationException.
 */
using System;

namespace Utility.ExceptionHelper
{
    public class TallyNotAvailableException :ApplicationException
    {
        public TallyNotAvailableException() :
            base("PririRa Failed to Establish Contact with Tally.Kindly restart Tally Application or provide correct Port Number.Kindly contact support team, if problem continues.")
        {

        }

        /// <summary>
        /// Lets callers replace the default text with their own message.
        /// </summary>
        public TallyNotAvailableException(string message):base(message)
        {
            
        }

    }
}

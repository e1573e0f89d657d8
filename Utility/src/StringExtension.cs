/*
 * Adds a Contains overload that takes a StringComparison; a null source yields false instead of
 * throwing.
 */
using System;

namespace Utility
{
    public static class StringExtension
    {
        public static bool Contains(this String source, string toCheck, StringComparison comp)
        {
            return source?.IndexOf(toCheck, comp) >= 0;
        }
    }
}

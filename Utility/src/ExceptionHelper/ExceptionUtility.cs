using System;
using System.Text;

namespace Utility
{
    public static class ExceptionUtility
    {
        /// <summary>
        /// The message, type and stack trace of an exception and of each inner exception, for the log.
        /// </summary>
        public static string GetExceptionDetail(this Exception exception)
        {
            var detail = new StringBuilder();
            for (var current = exception; current != null; current = current.InnerException)
            {
                detail.AppendLine($"{current.GetType().FullName}: {current.Message}");
                detail.AppendLine(current.StackTrace);
            }
            return detail.ToString();
        }
    }
}

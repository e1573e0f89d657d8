/*
 * Exception with a fixed message asking the user to save the file as XLSX after a file-signature
 * check fails.
 */
using System;

namespace Utility.ExceptionHelper
{
    public class InvalidExcelFileSignatureException : Exception
    {
        public InvalidExcelFileSignatureException() : 
            base("Invalid File Signature. Kindly save your file as XLSX and try again.")
        {

        }
    }
}

/*
 * Encrypts and decrypts strings with TripleDES, returning and accepting Base64 text. Encrypt and
 * Decrypt hash the chosen key with MD5 to get the cipher key, and fall back to the key field when
 * the caller's key is blank. EncryptDate and DecryptDate append dateKey to the caller's key and
 * then delegate to Encrypt or Decrypt. Every method logs any exception and rethrows it.
 */
using JaldeTix.Security.Interface;
using log4net;
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Utility;

namespace JaldeTix.Security
{
    public class SecurityHelper : ISecurityHelper
    {
        #region Fields And Constructors
        private static readonly ILog _logger
        = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used by Encrypt and Decrypt when the caller passes a null, empty or whitespace key.
        /// </summary>
        private string key = "YOUR_ENCRYPTION_KEY";

        /// <summary>
        /// Appended to any caller key by the date methods, so their ciphertext differs from
        /// Encrypt's for the same caller key.
        /// </summary>
        private string dateKey = "YOUR_DATE_ENCRYPTION_KEY";
        #endregion

        #region Public Methods
        public string Encrypt(string plainText, string cipherKey = "")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(cipherKey))
                {
                    cipherKey = key;
                }
                // A null plainText throws here, and the exception is logged and rethrown.
                var toDecryptArray = UTF8Encoding.UTF8.GetBytes(plainText);
                var md5Provider = new MD5CryptoServiceProvider();
                // MD5 maps a key of any length to 16 bytes, which TripleDES takes as its key;
                // Decrypt must derive the key the same way.
                var keyArray = md5Provider.ComputeHash(UTF8Encoding.UTF8.GetBytes(cipherKey));
                md5Provider.Clear();
                // PKCS7 pads to 8-byte blocks: 5 bytes of text become 8 bytes (12 Base64
                // characters), while 8 bytes gain a whole padding block and become 16 bytes (24
                // characters). ECB uses no IV, so the same text and key always give the same
                // output.
                var tdes = new TripleDESCryptoServiceProvider()
                {
                    Key = keyArray,
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };
                var cTransform = tdes.CreateEncryptor();
                var resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
                tdes.Clear();
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while encrypting the plain text. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}");
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        public string Decrypt(string cipherText, string cipherKey = "")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(cipherKey))
                {
                    cipherKey = key;
                }
                var replaced = cipherText;
                // The input must be Base64 as produced by Encrypt; any other text throws
                // FormatException here.
                var toEncryptArray = Convert.FromBase64String(replaced);
                var md5Provider = new MD5CryptoServiceProvider();
                var keyArray = md5Provider.ComputeHash(UTF8Encoding.UTF8.GetBytes(cipherKey));
                md5Provider.Clear();
                var tdes = new TripleDESCryptoServiceProvider()
                {
                    Key = keyArray,
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };
                var cTransform = tdes.CreateDecryptor();
                var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                tdes.Clear();
                // Decodes as UTF-8 to mirror the encoding used in Encrypt.
                return Encoding.UTF8.GetString(resultArray);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while decrypting the plain text. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        public string EncryptDate(string plainText, string cipherKey = "")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(cipherKey))
                {
                    cipherKey = string.Empty;
                }
                // The effective key is the caller's key followed by dateKey, so DecryptDate needs
                // the same caller key.
                cipherKey += dateKey;
                // A failure inside Encrypt is logged there and again here before it is rethrown.
                return Encrypt(plainText, cipherKey);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while encrypting the date plain text. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        public string DecryptDate(string cipherText, string cipherKey = "")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(cipherKey))
                {
                    cipherKey = string.Empty;
                }
                // Builds the same combined key as EncryptDate, so both calls must pass the same
                // caller key.
                cipherKey += dateKey;
                return Decrypt(cipherText, cipherKey);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while encrypting the date plain text. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        #endregion
    }
}

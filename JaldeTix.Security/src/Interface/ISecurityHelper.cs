/*
 * Declares encryption and decryption of strings to strings, plus date variants, each taking an
 * optional key string that defaults to empty.
 */
namespace JaldeTix.Security.Interface
{
    public interface ISecurityHelper
    {
        #region Methods
        string Encrypt(string plainText, string cipherKey = "");

        string Decrypt(string cipherText, string cipherKey = "");

        string EncryptDate(string plainText, string cipherKey = "");

        string DecryptDate(string cipherText, string cipherKey = "");
        #endregion
    }
}

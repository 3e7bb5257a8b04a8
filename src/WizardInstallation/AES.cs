/*
 * Symmetric AES helpers that all use ECB mode with PKCS7 padding and return Base64 text, raw bytes
 * or decoded UTF-8 strings. Overloads without a key argument use DefaultKey. Each method builds
 * and clears its own provider, so calls share no state and need no particular order. Decrypt and
 * DecryptByte read back what Encrypt and EncryptByte produce under the same key, and the Try
 * variants turn any failure into a false result. GetHash chains two default-key encryptions around
 * Cryptography.SufferKey10 and Cryptography.ToAlphaNumericOnly to derive a short fixed-length
 * code.
 */
using System;
using System.Data;
using System.Text;
using System.Security.Cryptography;
using System.Web;

namespace WizardInstallation
{
    partial class GARLABEX
    {
        public class AES
        {
            /// <summary>
            /// Used by every overload that takes no key; UTF-8 turns these sixteen ASCII characters
            /// into 16 bytes, which AES accepts as a 128-bit key.
            /// </summary>
            private const string DefaultKey = "1234567890abcdef";
            //----------------------------------------
            public static string GetHash(string input)
            {
                // Encrypts, shuffles the Base64 text with SufferKey10, encrypts that text again,
                // then keeps only letters and digits; ECB with a fixed key uses no IV, so equal
                // inputs give equal codes.
                string hash = Encrypt(input);
                hash = GARLABEX.Cryptography.SufferKey10(hash);
                hash = Encrypt(hash);
                hash = GARLABEX.Cryptography.ToAlphaNumericOnly(hash);
                // ToAlphaNumericOnly upper-cases its result, so lowering it gives six characters
                // from a–z and 0–9; Substring throws ArgumentOutOfRangeException if fewer than six
                // remain.
                return hash.Substring(0, 6).ToLower();
            }
            //######################################################
            #region ENCRYPTION / DECRYPTION
            //######################################################
            public static string Encrypt(string input, string key)
            {
                // The key string must encode to 16, 24 or 32 UTF-8 bytes or the Key setter throws
                // CryptographicException; a non-ASCII character counts as more than one byte.
                byte[] inputArray = UTF8Encoding.UTF8.GetBytes(input);
                AesCryptoServiceProvider aesCryptoService = new AesCryptoServiceProvider();
                aesCryptoService.Key = UTF8Encoding.UTF8.GetBytes(key);
                aesCryptoService.Mode = CipherMode.ECB;
                aesCryptoService.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = aesCryptoService.CreateEncryptor();
                // PKCS7 pads up to the next 16-byte block, so a 3-byte input such as "abc" becomes
                // one 16-byte block, which is 24 Base64 characters.
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                aesCryptoService.Clear();
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }

            /// <summary>
            /// Same steps as the keyed overload but with DefaultKey, so its output is read back by
            /// Decrypt(string) or TryDecrypt(string, out string).
            /// </summary>
            public static string Encrypt(string input)
            {
                byte[] inputArray = UTF8Encoding.UTF8.GetBytes(input);
                AesCryptoServiceProvider aesCryptoService = new AesCryptoServiceProvider();
                aesCryptoService.Key = UTF8Encoding.UTF8.GetBytes(DefaultKey);
                aesCryptoService.Mode = CipherMode.ECB;
                aesCryptoService.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = aesCryptoService.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                aesCryptoService.Clear();
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }

            public static string Decrypt(string input, string key)
            {
                // Throws FormatException if input is not Base64; a mismatched key or damaged
                // ciphertext can throw CryptographicException when the padding is removed.
                byte[] inputArray = Convert.FromBase64String(input);
                AesCryptoServiceProvider aesCryptoService = new AesCryptoServiceProvider();
                aesCryptoService.Key = UTF8Encoding.UTF8.GetBytes(key);
                aesCryptoService.Mode = CipherMode.ECB;
                aesCryptoService.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = aesCryptoService.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                aesCryptoService.Clear();
                return UTF8Encoding.UTF8.GetString(resultArray);
            }
            public static byte[] EncryptByte(string input)
            {
                // Returns the ciphertext bytes instead of Base64; their length is a multiple of
                // 16, and DecryptByte reads them back with the same DefaultKey.
                byte[] inputArray = UTF8Encoding.UTF8.GetBytes(input);
                AesCryptoServiceProvider aesCryptoService = new AesCryptoServiceProvider();
                aesCryptoService.Key = UTF8Encoding.UTF8.GetBytes(DefaultKey);
                aesCryptoService.Mode = CipherMode.ECB;
                aesCryptoService.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = aesCryptoService.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                aesCryptoService.Clear();
                return resultArray;
            }

            public static string DecryptByte(byte[] inputArray)
            {
                // Takes raw ciphertext, so the array length must be a multiple of 16 for the ECB
                // decryptor to accept it.
                AesCryptoServiceProvider aesCryptoService = new AesCryptoServiceProvider();
                aesCryptoService.Key = UTF8Encoding.UTF8.GetBytes(DefaultKey);
                aesCryptoService.Mode = CipherMode.ECB;
                aesCryptoService.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = aesCryptoService.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                aesCryptoService.Clear();
                return UTF8Encoding.UTF8.GetString(resultArray);
            }

            public static bool TryDecrypt(string input, string key, out string result)
            {
                // Every exception in the block, such as bad Base64, a wrong key size or a padding
                // failure, is caught, so the caller only checks the returned flag.
                try
                {
                    byte[] inputArray = Convert.FromBase64String(input);
                    AesCryptoServiceProvider aesCryptoService = new AesCryptoServiceProvider();
                    aesCryptoService.Key = UTF8Encoding.UTF8.GetBytes(key);
                    aesCryptoService.Mode = CipherMode.ECB;
                    aesCryptoService.Padding = PaddingMode.PKCS7;
                    ICryptoTransform cTransform = aesCryptoService.CreateDecryptor();
                    byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                    aesCryptoService.Clear();
                    result = UTF8Encoding.UTF8.GetString(resultArray);
                    return true;
                }
                catch
                {
                    // As an out parameter result must be set on every path; the empty string
                    // accompanies the false return.
                    result = "";
                    return false;
                }
            }

            public static string Decrypt(string input)
            {
                // DefaultKey counterpart of Decrypt(input, key); unlike TryDecrypt it lets
                // exceptions reach the caller.
                byte[] inputArray = Convert.FromBase64String(input);
                AesCryptoServiceProvider aesCryptoService = new AesCryptoServiceProvider();
                aesCryptoService.Key = UTF8Encoding.UTF8.GetBytes(DefaultKey);
                aesCryptoService.Mode = CipherMode.ECB;
                aesCryptoService.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = aesCryptoService.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                aesCryptoService.Clear();
                return UTF8Encoding.UTF8.GetString(resultArray);
            }

            public static bool TryDecrypt(string input, out string result)
            {
                try
                {
                    // Same as the keyed TryDecrypt but always decrypts with DefaultKey.
                    byte[] inputArray = Convert.FromBase64String(input);

                    AesCryptoServiceProvider aesCryptoService = new AesCryptoServiceProvider();
                    aesCryptoService.Key = UTF8Encoding.UTF8.GetBytes(DefaultKey);
                    aesCryptoService.Mode = CipherMode.ECB;
                    aesCryptoService.Padding = PaddingMode.PKCS7;
                    ICryptoTransform cTransform = aesCryptoService.CreateDecryptor();
                    byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                    aesCryptoService.Clear();
                    result = UTF8Encoding.UTF8.GetString(resultArray);
                    return true;
                }
                catch
                {
                    result = "";
                    return false;
                }
            }
            #endregion
            //-------------------------------------------------------
        }
    }
}

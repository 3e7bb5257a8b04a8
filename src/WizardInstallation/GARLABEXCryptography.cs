/*
 * TripleDES string encryption in ECB mode with PKCS7 padding, using a caller key or DefaultKey,
 * together with a reversible character shuffle, digit substitution and repeated-encryption
 * helpers. Unlike Cryptography, the keyed and unkeyed overloads here both use TripleDES. MakeKey
 * combines MultipleEnryption runs on two strings into ten distinct uppercase letters, and
 * ExtractModule turns a six-character digit code into a bit string by reversing the shuffle. Calls
 * share no state.
 */
using System;
using System.Data;
using System.Text;
using System.Security.Cryptography;
using System.Web;
using System.Text.RegularExpressions;

namespace WizardInstallation
{
    partial class GARLABEX
    {
        public class GARLABEXCryptography
        {
            /// <summary>
            /// Sixteen ASCII characters give a 16-byte, two-key TripleDES key.
            /// </summary>
            private const string DefaultKey = "1234567890abcdef";
            //----------------------------------------

            //#########################################################
            #region ENCRYPTION / DECRYPTION
            //#########################################################

            public static string Encrypt(string input, string key)
            {
                byte[] inputArray = UTF8Encoding.UTF8.GetBytes(input);
                TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
                // The key string must encode to 16 or 24 UTF-8 bytes, otherwise the Key setter
                // throws CryptographicException.
                tripleDES.Key = UTF8Encoding.UTF8.GetBytes(key);
                tripleDES.Mode = CipherMode.ECB;
                tripleDES.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = tripleDES.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                tripleDES.Clear();
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }

            public static string Encrypt(string input)
            {
                byte[] inputArray = UTF8Encoding.UTF8.GetBytes(input);
                TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
                // Same algorithm, key, mode and padding as Cryptography.Encrypt(string), so either
                // class's Decrypt(string) reads this output.
                tripleDES.Key = UTF8Encoding.UTF8.GetBytes(DefaultKey);
                tripleDES.Mode = CipherMode.ECB;
                tripleDES.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = tripleDES.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                tripleDES.Clear();
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }

            public static string Decrypt(string input, string key)
            {
                // Throws FormatException for bad Base64; a wrong key can throw
                // CryptographicException when the padding is removed.
                byte[] inputArray = Convert.FromBase64String(input);
                TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
                tripleDES.Key = UTF8Encoding.UTF8.GetBytes(key);
                tripleDES.Mode = CipherMode.ECB;
                tripleDES.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = tripleDES.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                tripleDES.Clear();
                return UTF8Encoding.UTF8.GetString(resultArray);
            }
            public static string Decrypt(string input)
            {
                byte[] inputArray = Convert.FromBase64String(input);
                TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
                tripleDES.Key = UTF8Encoding.UTF8.GetBytes(DefaultKey);
                tripleDES.Mode = CipherMode.ECB;
                tripleDES.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = tripleDES.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                tripleDES.Clear();
                return UTF8Encoding.UTF8.GetString(resultArray);
            }
            #endregion
            //-------------------------------------------------------

            public static string ReverseString(string Text)
            {
                // Reverses UTF-16 code units one at a time; empty input returns empty.
                string result = "";

                if (Text.Length == 0)
                    return result;

                for (int i = Text.Length - 1; i >= 0; i--)
                {
                    result += Text[i];
                }
                return result;
            }

            public static string ToAlphaNumericOnly(string input)
            {
                Regex rgx = new Regex("[^a-zA-Z0-9]");
                // Only A–Z and 0–9 survive, so Base64's '+', '/' and '=' are removed.
                return rgx.Replace(input, "").ToUpper();
            }

            public static string SufferKey10(string Key)
            {
                // The 10 * (j / 10) term moves targets on after every ten steps: for a
                // 12-character key (mod 11), steps 10, 11 and 12 target 10, 3 and 7. A
                // one-character key throws DivideByZeroException.
                int[] pos = { 0, 4, 8, 7, 6, 9, 2, 5, 3, 1 };

                for (int j = 1; j <= Key.Length; j++)
                {
                    int index = (pos[j % 10] + (j / 10 * 10)) % (Key.Length - 1);
                    string zero = Key[0].ToString();

                    Key = Key.Remove(0, 1);
                    Key = Key.Insert(index, zero);
                }
                return Key;
            }
            public static string SufferKey10(string Key, int loopCount)
            {
                int[] pos = { 0, 4, 8, 7, 6, 9, 2, 5, 3, 1 };

                // Runs loopCount full passes; UnSufferKey10(Key, loopCount) reverses them.
                for (int i = 0; i < loopCount; i++)
                    for (int j = 1; j <= Key.Length; j++)
                    {
                        int index = (pos[j % 10] + (j / 10 * 10)) % (Key.Length - 1);
                        string zero = Key[0].ToString();

                        Key = Key.Remove(0, 1);
                        Key = Key.Insert(index, zero);
                    }
                return Key;
            }
            public static string UnSufferKey10(string Key)
            {
                int[] pos = { 0, 4, 8, 7, 6, 9, 2, 5, 3, 1 };

                // Replays the steps backwards, taking the character at each computed index back to
                // the front.
                for (int j = Key.Length; j > 0; j--)
                {
                    int index = (pos[j % 10] + (j / 10 * 10)) % (Key.Length - 1);
                    string movedChar = Key[index].ToString();

                    Key = Key.Remove(index, 1);
                    Key = Key.Insert(0, movedChar);
                }
                return Key;
            }
            public static string UnSufferKey10(string Key, int loopCount)
            {
                int[] pos = { 0, 4, 8, 7, 6, 9, 2, 5, 3, 1 };

                for (int i = 0; i < loopCount; i++)
                    for (int j = Key.Length; j > 0; j--)
                    {
                        int index = (pos[j % 10] + (j / 10 * 10)) % (Key.Length - 1);
                        string movedChar = Key[index].ToString();

                        Key = Key.Remove(index, 1);
                        Key = Key.Insert(0, movedChar);
                    }
                return Key;
            }

            public static string ReplaceChar(string Text, string charset)
            {
                // charset needs at least ten characters; digit i becomes charset[i], and later
                // passes can rewrite earlier substitutions.
                for (int i = 0; i < 10; i++)
                {
                    Text = Text.Replace(i.ToString(), charset[i].ToString());
                }

                return Text;
            }
            public static string UnReplaceChar(string Text, string charset)
            {
                for (int i = 0; i < 10; i++)
                {
                    // Maps charset characters back to digits in the same ascending order.
                    Text = Text.Replace(charset[i].ToString(), i.ToString());
                }

                return Text;
            }

            public static string ExtractModule(string Encoded)
            {
                try
                {
                    // The first character is a decimal digit giving the unshuffle count, and the
                    // next five form a decimal number; for "300031" the value 31 becomes
                    // 0000000000011111 and is unshuffled three times. Values from 65536 to 99999
                    // produce 17 digits.
                    string bin = Convert.ToString(Convert.ToInt32(Encoded.Substring(1, 5)), 2);
                    while (bin.Length < 16)
                        bin = "0" + bin;

                    return UnSufferKey10(bin, Convert.ToInt16(Encoded.Substring(0, 1)));
                }
                catch (Exception)
                {
                    // Null, short or non-numeric input returns sixteen '0' characters.
                    return "0000000000000000";
                }
            }

            public static string MakeKey(string A, string B)
            {
                string Key = "";
                // Ten characters derived from each input are joined and put through ten more
                // rounds; the first 20 results are then scanned for distinct uppercase letters,
                // and digits are skipped by the [A-Z] test.
                string key = MultipleEnryption(A, 10, 10) + MultipleEnryption(B, 10, 10);
                key = MultipleEnryption(key, 10, 20);

                for (int i = 0; i < 20 && Key.Length < 10; i++)
                {
                    bool dup = false;
                    for (int j = 0; j < Key.Length; j++)
                        if (key[i].ToString() == Key[j].ToString())
                        {
                            dup = true;
                            break;
                        }

                    if (!dup)
                        if (Regex.IsMatch(key[i].ToString(), "[A-Z]"))
                            Key += key[i].ToString();
                }

                // Fills with unused letters from A onward, so a returned key is ten distinct
                // uppercase letters, as many as the ten positions ReplaceChar reads.
                int x = 0;
                string alpha = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                while (Key.Length < 10)
                {
                    bool dup = false;
                    for (int j = 0; j < Key.Length; j++)
                        if (alpha[x] == Key[j])
                        {
                            dup = true;
                            break;
                        }

                    if (!dup)
                        Key += alpha[x];

                    x++;
                }

                return Key;
            }
            public static string MultipleEnryption(string Text, int LoopCount, int size)
            {
                // Runs max(LoopCount, 2) rounds of DefaultKey TripleDES, shuffling and reversal;
                // Substring throws if fewer than size letters and digits remain.
                for (int i = 0; (i < LoopCount || i < 2); i++)
                {
                    Text = ReverseString(SufferKey10(Encrypt(Text)));
                }
                return ToAlphaNumericOnly(Text).Substring(0, size);
            }
        }
    }
}

/*
 * String transforms for deriving keys and codes: AES and TripleDES encryption in ECB mode with
 * PKCS7 padding, a reversible character shuffle, digit substitution, random ID generation, RSA
 * encryption with an embedded key and salted SHA-512 password checks. Encrypt and Decrypt with a
 * key argument use AES, while the overloads without one use TripleDES with DefaultKey, so each
 * pair can read only its own output. MultipleEnryption repeatedly feeds text through Encrypt,
 * SufferKey10 and ReverseString, and MakeKey chains several such runs into a 16-character key. The
 * only shared state is the static generator used by GenerateKID.
 */
using System;
using System.Data;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Web;
using System.Text.RegularExpressions;

namespace WizardInstallation
{
    partial class GARLABEX
    {
        public class Cryptography
        {
            /// <summary>
            /// One generator serves every GenerateKID call; it is created when the class is first
            /// used.
            /// </summary>
            private static RandomNumberGenerator random = RandomNumberGenerator.Create();
            /// <summary>
            /// Thirty-six candidate characters; GenerateKID relies on 252 being an exact multiple
            /// of this length.
            /// </summary>
            private static string keywords = "abcdefghijklmnopqrstuvwxyz1234567890";
            /// <summary>
            /// Sixteen ASCII characters make a 16-byte key, a valid size for two-key TripleDES.
            /// </summary>
            private const string DefaultKey = "1234567890abcdef";
            /// <summary>
            /// RSA key parameters in the XML form that FromXmlString reads, loaded by RSAEncrypt
            /// and RSADecrypt.
            /// </summary>
            private const string PubKey = "<RSAKeyValue><Modulus>k1DmNPuwlzDW3K03TQTMWigkEHSl8Pz6J8F5l2Zagy5STJyAf2FXHLz3Qr26e6Wfvf75tiz0AB2cNdi59XoHVA3aypZj8GdFM+F0D3DWspX5pR/17OQjDDVL2aa7oytjnhcGtO+H/VXW4GfTMCt9OsggaBg5RHiIz1lrrFtjs2kG/v/8Q0vtCJvrvvhgML5SlLBexS5cDv0dEqFOm15QlwEX0QlMzSkDknIQ/2rNkzmvhmzsurT/HgTbn7Il09ZfWjHn80VidIb0wYBDcVYhNB/EF/EJb7u+n76W3VsVFAFmqW6fGz5HUxt3bC6hf78m6RahQkBchcEUrj0hWXci2Q==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            //----------------------------------------

            //#########################################################
            #region ENCRYPTION / DECRYPTION
            //#########################################################

            public static string Encrypt(string input, string key)
            {
                // This overload uses AES, not TripleDES; the key must encode to 16, 24 or 32 UTF-8
                // bytes or the Key setter throws CryptographicException.
                byte[] inputArray = UTF8Encoding.UTF8.GetBytes(input);
                AesCryptoServiceProvider aesCryptoService = new AesCryptoServiceProvider();
                aesCryptoService.Key = UTF8Encoding.UTF8.GetBytes(key);
                aesCryptoService.Mode = CipherMode.ECB;
                aesCryptoService.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = aesCryptoService.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                aesCryptoService.Clear();
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }

            public static string Encrypt(string input)
            {
                // Unlike the keyed overload this uses TripleDES with 8-byte blocks: a 16-character
                // input is padded to 24 bytes and gives 32 Base64 characters.
                byte[] inputArray = UTF8Encoding.UTF8.GetBytes(input);
                TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
                tripleDES.Key = UTF8Encoding.UTF8.GetBytes(DefaultKey);
                tripleDES.Mode = CipherMode.ECB;
                tripleDES.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = tripleDES.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                tripleDES.Clear();
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }

            public static byte[] EncryptToBytes(string input, string key)
            {
                // TripleDES with a caller key that must encode to 16 or 24 bytes; the raw
                // ciphertext is what DecryptFromBytes expects.
                byte[] inputArray = UTF8Encoding.UTF8.GetBytes(input);
                TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
                tripleDES.Key = UTF8Encoding.UTF8.GetBytes(key);
                tripleDES.Mode = CipherMode.ECB;
                tripleDES.Padding = PaddingMode.PKCS7;
                ICryptoTransform cTransform = tripleDES.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                tripleDES.Clear();
                return resultArray;
            }

            public static string Decrypt(string input, string key)
            {
                // AES counterpart of Encrypt(input, key); the same key string must be supplied.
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
            public static string Decrypt(string input)
            {
                // TripleDES counterpart of Encrypt(input), using DefaultKey.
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
            public static string DecryptFromBytes(byte[] inputArray, string key)
            {
                // Reverses EncryptToBytes; inputArray must be a whole number of 8-byte blocks
                // under the same key.
                TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
                tripleDES.Key = UTF8Encoding.UTF8.GetBytes(key);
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
                // Reverses UTF-16 code units one at a time, so an empty string comes back empty.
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
                // Drops everything except ASCII letters and digits, including Base64's '+', '/'
                // and '=', then upper-cases, so the result uses only A–Z and 0–9.
                Regex rgx = new Regex("[^a-zA-Z0-9]");
                return rgx.Replace(input, "").ToUpper();
            }

            public static string SufferKey10(string Key)
            {
                // Moves the first character once per character: at step j it goes to (pos[j % 10]
                // + 10 * (j / 10)) mod (Length - 1). For "ABCD" (mod 3) the targets 1, 2, 1, 0
                // give BACD, ACBD, CABD, CABD. An empty key is returned as is; a one-character key
                // throws DivideByZeroException because the modulus is zero.
                int[] pos = { 0, 4, 8, 7, 6, 9, 2, 5, 3, 1 };

                for (int j = 1; j <= Key.Length; j++)
                {
                    // The index lies in 0..Length-2, which is valid for the string once one
                    // character has been removed.
                    int index = (pos[j % 10] + (j / 10 * 10)) % (Key.Length - 1);
                    string movedChar = Key[0].ToString();

                    Key = Key.Remove(0, 1);
                    Key = Key.Insert(index, movedChar);
                }
                return Key;
            }
            public static string SufferKey10(string Key, int loopCount)
            {
                int[] pos = { 0, 4, 8, 7, 6, 9, 2, 5, 3, 1 };

                // Repeats the whole single pass loopCount times; zero or a negative count returns
                // Key unchanged.
                for (int i = 0; i < loopCount; i++)
                    for (int j = 1; j <= Key.Length; j++)
                    {
                        int index = (pos[j % 10] + (j / 10 * 10)) % (Key.Length - 1);
                        string movedChar = Key[0].ToString();

                        Key = Key.Remove(0, 1);
                        Key = Key.Insert(index, movedChar);
                    }
                return Key;
            }
            public static string UnSufferKey10(string Key)
            {
                // Undoes SufferKey10 by replaying its steps from the last to the first: each step
                // takes the character at the same computed index and puts it back at the front, so
                // "CABD" goes through CABD, ACBD, BACD to ABCD.
                int[] pos = { 0, 4, 8, 7, 6, 9, 2, 5, 3, 1 };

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

                // Each pass undoes one SufferKey10 pass, so passing the same loopCount restores
                // the original string.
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
                // Replaces digit i with charset[i] for i from 0 to 9; charset needs at least ten
                // characters. The passes run in order over the whole string, so if charset[0] is
                // '5', a '0' first becomes '5' and then becomes charset[5].
                for (int i = 0; i < 10; i++)
                {
                    Text = Text.Replace(i.ToString(), charset[i].ToString());
                }

                return Text;
            }
            public static string UnReplaceChar(string Text, string charset)
            {
                // Maps each charset[i] back to digit i in ascending order; any charset character
                // that was already in Text is turned into a digit too.
                for (int i = 0; i < 10; i++)
                {
                    Text = Text.Replace(charset[i].ToString(), i.ToString());
                }

                return Text;
            }

            public static string ExtractModule(int salt, string Encoded)
            {
                try
                {
                    // Parses Encoded as hexadecimal, writes it in binary left-padded to at least
                    // 16 digits, then undoes salt shuffle passes; "1F" is 31, binary 11111, padded
                    // to 0000000000011111 before unshuffling.
                    int hexparse = Int32.Parse(Encoded, System.Globalization.NumberStyles.HexNumber);
                    string binary = Convert.ToString(hexparse, 2);
                    while (binary.Length < 16)
                        binary = "0" + binary;

                    binary = UnSufferKey10(binary, salt);

                    return binary;
                }
                catch
                {
                    // Any failure, such as null, empty or non-hex text or an overflow past Int32,
                    // returns twenty '0' characters.
                    return "00000000000000000000";
                }
            }
            /// <summary>
            /// Builds the bits recursively, higher ones first: IntToBinary(6) = IntToBinary(3) +
            /// "0" = "1" + "1" + "0" = "110". Values below 2, negatives included, come back as
            /// their decimal text; unlike the other members this is an instance method.
            /// </summary>
            public string IntToBinary(int n)
            {
                if (n < 2)
                    return n + "";

                int mod = n % 2;
                int temp = n / 2;

                return IntToBinary(temp) + mod;
            }

            public static string MakeKey(string A, string B)
            {
                string Key = "";
                // B is reduced to a 16-character string that serves as the AES key for A's
                // encryption rounds; the result then goes through ten TripleDES rounds and is cut
                // to 100 characters.
                string key = MultipleEnryption(A, 10, 100, MultipleEnryption(B, 10, 16));
                key = MultipleEnryption(key, 10, 100);

                // Keeps each character not already in Key, in order of first appearance, until Key
                // reaches 16 characters.
                for (int i = 0; i < key.Length && Key.Length < 16; i++)
                {
                    bool dup = false;
                    for (int j = 0; j < Key.Length; j++)
                        if (key[i].ToString() == Key[j].ToString())
                        {
                            dup = true;
                            break;
                        }

                    if (!dup)
                        if (Regex.IsMatch(key[i].ToString(), "^[a-zA-Z0-9]*$"))
                        {
                            Key += key[i].ToString();
                        }
                }

                // Pads with unused letters from A upward: if the scan found only "Q7A", the
                // letters B to N are appended, skipping A, to reach 16.
                int x = 0;
                string alpha = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                while (Key.Length < 16)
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
            public static string GenerateKID()
            {
                string key = "";
                byte[] buffer = new byte[1];
                // Draws one random byte at a time until 16 characters are collected. Bytes 252–255
                // are discarded because 252 = 36 × 7: the remaining values map seven each onto the
                // 36 keywords, so every character is equally likely.
                while (key.Length < 16)
                {
                    random.GetBytes(buffer);
                    if (buffer[0] < 252)
                        key += keywords[buffer[0] % keywords.Length];
                }
                return key;
            }

            public static string MultipleEnryption(string Text, int LoopCount, int size)
            {
                // The condition gives max(LoopCount, 2) rounds, so 0 or 1 still runs twice; each
                // round TripleDES-encrypts with DefaultKey, shuffles and reverses the Base64 text,
                // which grows by about a third each time.
                for (int i = 0; (i < LoopCount || i < 2); i++)
                {
                    Text = Encrypt(Text);
                    Text = SufferKey10(Text);
                    Text = ReverseString(Text);
                }

                // Substring throws ArgumentOutOfRangeException if fewer than size letters and
                // digits are left after stripping.
                return ToAlphaNumericOnly(Text).Substring(0, size);
            }
            public static string MultipleEnryption(string Text, int LoopCount, int size, string key)
            {
                // Same rounds, but AES under the caller's key, which must encode to 16, 24 or 32
                // bytes.
                for (int i = 0; (i < LoopCount || i < 2); i++)
                {
                    Text = Encrypt(Text, key);
                    Text = SufferKey10(Text);
                    Text = ReverseString(Text);
                }
                return ToAlphaNumericOnly(Text).Substring(0, size);
            }

            public static string RSAEncrypt(string data)
            {
                // The 2048 given to the constructor is replaced by the size of the key loaded from
                // PubKey. The data is read as ASCII, so non-ASCII characters become '?', and OAEP
                // padding (true) caps how many bytes one call can encrypt.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(2048);
                RSA.FromXmlString(PubKey);
                return Convert.ToBase64String(RSA.Encrypt(Encoding.ASCII.GetBytes(data), true));
            }

            public static string RSADecrypt(string cipher)
            {
                // Mirrors RSAEncrypt: Base64-decodes, decrypts with OAEP using the key loaded from
                // PubKey and reads the bytes as ASCII.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(2048);
                RSA.FromXmlString(PubKey);
                return Encoding.ASCII.GetString(RSA.Decrypt(Convert.FromBase64String(cipher), true));
            }

            public static bool ACVerifyPassword(string hashPassword, string password)
            {
                // Stored values are a 24-character salt followed by the Base64 SHA-512 of salt +
                // password, so anything shorter than the salt cannot match.
                if (hashPassword.Length < 24)
                {
                    return false;
                }

                string salt = hashPassword.Substring(0, 24);
                string str = salt + password;

                // ASCIIEncoding turns non-ASCII characters into '?', so passwords that differ only
                // in such characters hash the same.
                ASCIIEncoding encoding = new ASCIIEncoding();
                SHA512 sha = new SHA512Managed();
                byte[] bytes = encoding.GetBytes(str);
                // SHA-512 yields 64 bytes, which is 88 Base64 characters, so a matching stored
                // value is 112 characters long.
                byte[] hashBytes = sha.ComputeHash(bytes);

                return (hashPassword == (salt + Convert.ToBase64String(hashBytes)));
            }
        }
    }
}

/*
 * Encrypts and decrypts strings with AES, deriving both key and IV from the passphrase with PBKDF2
 * over a fixed salt. NewAes serves both directions, so a passphrase always yields the same key and
 * IV, and the ciphertext travels as Base64 of the encrypted UTF-8 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace K2Service
{
    /// <summary>
    /// AES cipher with key and IV derived from a passphrase, Base64 text. The same text and
    /// passphrase always give the same output, so encrypted values can be compared.
    /// </summary>
    public static class Crypt
    {
        #region Methods: Public

        public static String EncryptString(String Text, String Key)
        {
            using (Aes xAes = NewAes(Key))
            using (ICryptoTransform xEncryptor = xAes.CreateEncryptor())
            {
                byte[] aPlain = Encoding.UTF8.GetBytes(Text);
                // TransformFinalBlock pads with the Aes default PKCS7, so the output length is the
                // input rounded up to the next 16 bytes: 5 bytes give 16, and 16 bytes give 32.
                return Convert.ToBase64String(xEncryptor.TransformFinalBlock(aPlain, 0, aPlain.Length));
            }
        }

        public static String DecryptString(String Text, String Key)
        {
            using (Aes xAes = NewAes(Key))
            using (ICryptoTransform xDecryptor = xAes.CreateDecryptor())
            {
                // Text that isn't Base64 throws FormatException here; a wrong passphrase usually
                // surfaces as a CryptographicException from the padding check in
                // TransformFinalBlock.
                byte[] aCipher = Convert.FromBase64String(Text);
                return Encoding.UTF8.GetString(xDecryptor.TransformFinalBlock(aCipher, 0, aCipher.Length));
            }
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Methods: Private

        private static Aes NewAes(String Key)
        {
            // Changing the salt or the 1000 iterations changes every derived key, so values
            // encrypted before can no longer be decrypted.
            using (Rfc2898DeriveBytes xDerive = new Rfc2898DeriveBytes(Key, m_Salt, 1000))
            {
                Aes xAes = Aes.Create();
                // The key takes the first 32 derived bytes (AES-256) and the IV the next 16 of the
                // same stream, so these two reads must stay in this order.
                xAes.Key = xDerive.GetBytes(32);
                xAes.IV = xDerive.GetBytes(16);
                return xAes;
            }
        }

        #endregion
        ////////////////////////////////////////////////////////////////////////////////////////////

        #region Data: Private

        private static readonly byte[] m_Salt = Encoding.ASCII.GetBytes("K2Service.Crypt");

        #endregion
    }
}

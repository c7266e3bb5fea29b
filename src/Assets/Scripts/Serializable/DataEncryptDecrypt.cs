/*
 * Turns save strings into Base64 AES-CBC ciphertext and back, with one fixed key and IV used by
 * both methods, so Decrypt reverses encryData. A null input is encrypted as empty text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 저장 데이터 암호화/복호화 (AES, Base64 문자열)
/// </summary>
public static class DataEncryptDecrypt
{
    private static readonly byte[] key = Encoding.UTF8.GetBytes("IdleCastleDefenceSaveKey20191234");
    private static readonly byte[] iv = Encoding.UTF8.GetBytes("CastleDefenceIV1");

    public static string encryData(string data)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            aes.IV = iv;

            byte[] plain = Encoding.UTF8.GetBytes(data ?? string.Empty);

            return Convert.ToBase64String(aes.EncryptCbc(plain, iv));
        }
    }

    public static string Decrypt(string data)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            aes.IV = iv;

            // Text that is not valid Base64, or whose padding fails to check, throws here; nothing
            // catches it.
            byte[] cipher = Convert.FromBase64String(data);

            return Encoding.UTF8.GetString(aes.DecryptCbc(cipher, iv));
        }
    }
}

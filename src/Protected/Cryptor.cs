/*
 * Uses AES with a fixed key and IV, so the same text always gives the same Base64 string; dates go
 * through as their tick count in decimal text.
 */
namespace Nordetra.Licensing.Protected
{
  using System;
  using System.Security.Cryptography;
  using System.Text;

  /// <summary>
  /// Encrypts the values that the bombs keep in the registry, as Base64 text.
  /// </summary>
  internal static class Cryptor
  {
    private static readonly byte[] key =
      { 79, 2, 138, 215, 178, 58, 29, 248, 43, 159, 170, 190, 224, 100, 105, 216 };

    private static readonly byte[] iv =
      { 145, 187, 156, 143, 247, 84, 236, 99, 157, 187, 154, 243, 187, 33, 100, 248 };

    public static string Encrypt(string text)
    {
      byte[] data = Encoding.UTF8.GetBytes(text);
      using (Aes aes = Aes.Create())
      {
        // Aes.Create defaults to CBC with PKCS7 padding, so the output is a whole number of
        // 16-byte blocks.
        return Convert.ToBase64String(aes.CreateEncryptor(key, iv).TransformFinalBlock(data, 0, data.Length));
      }
    }

    public static string Decrypt(string text)
    {
      byte[] data = Convert.FromBase64String(text);
      using (Aes aes = Aes.Create())
      {
        return Encoding.UTF8.GetString(aes.CreateDecryptor(key, iv).TransformFinalBlock(data, 0, data.Length));
      }
    }

    public static string EncryptDate(DateTime date)
    {
      return Encrypt(date.Ticks.ToString());
    }

    /// <summary>
    /// Only the ticks come back, so the DateTime's Kind is Unspecified whatever it was when stored.
    /// </summary>
    public static DateTime DecryptDate(string text)
    {
      return new DateTime(Convert.ToInt64(Decrypt(text)));
    }
  }
}

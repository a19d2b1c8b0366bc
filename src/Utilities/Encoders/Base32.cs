namespace Nordetra.Licensing.Utilities.Encoders
{
  using System.Collections.Generic;
  using System.Text;

  /// <summary>
  /// Base32 of serial numbers: 5 bits a character, taken from the least significant end, no padding.
  /// </summary>
  internal static class Base32
  {
    private const string ALPHABET = "QAZ2WSX3EDC4RFV5TGB6YHN7UJM8K9LP";

    public static string ToBase32String(byte[] data)
    {
      StringBuilder text = new StringBuilder();
      int buffer = 0, bits = 0;
      foreach (byte b in data)
      {
        // Each new byte goes above the bits still waiting, which keeps the least-significant-first
        // order.
        buffer |= b << bits;
        for (bits += 8; bits >= 5; bits -= 5)
        {
          text.Append(ALPHABET[buffer & 31]);
          buffer >>= 5;
        }
      }
      // Fewer than five bits remain, so they form one last character with zero high bits: the
      // single byte 0xFF gives alphabet indexes 31, then 7.
      if (bits > 0)
        text.Append(ALPHABET[buffer]);
      return text.ToString();
    }

    public static byte[] FromBase32String(string text)
    {
      List<byte> data = new List<byte>();
      int buffer = 0, bits = 0;
      foreach (char c in text)
      {
        buffer |= ALPHABET.IndexOf(c) << bits;
        bits += 5;
        // Bits left over at the end, fewer than eight, are dropped, so two characters decode back
        // to the one byte they came from.
        if (bits >= 8)
        {
          data.Add((byte)buffer);
          buffer >>= 8;
          bits -= 8;
        }
      }
      return data.ToArray();
    }
  }
}

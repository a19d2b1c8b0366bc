namespace Nordetra.Licensing.Security
{
  using System;
  using System.Linq;
  using Org.BouncyCastle.Security;

  /// <summary>
  /// A SecureRandom that hands out the bytes of the given arrays in order.
  /// </summary>
  internal class FixedSecureRandom : SecureRandom
  {
    private byte[] m_data;

    private int m_index;

    public static FixedSecureRandom From(params byte[][] values)
    {
      FixedSecureRandom random = new FixedSecureRandom();
      random.m_data = values.SelectMany(value => value).ToArray();
      return random;
    }

    public override void NextBytes(byte[] buf)
    {
      this.NextBytes(buf, 0, buf.Length);
    }

    public override void NextBytes(byte[] buf, int off, int len)
    {
      Array.Copy(this.m_data, this.m_index, buf, off, len);
      this.m_index += len;
    }
  }
}

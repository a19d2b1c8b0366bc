namespace Nordetra.Licensing.Cryptography.Signers
{
  using System;
  using Org.BouncyCastle.Crypto.Signers;
  using Org.BouncyCastle.Math;
  using Org.BouncyCastle.Security;

  /// <summary>
  /// ECDSA whose k is taken just as drawn from the random, with no rejection of k &gt;= n,
  /// so that a fixed random gives the fixed r that serial numbers rely on.
  /// </summary>
  internal class ECDsaSigner : Org.BouncyCastle.Crypto.Signers.ECDsaSigner
  {
    public ECDsaSigner()
      : base(new RandomKCalculator())
    { }

    private class RandomKCalculator : IDsaKCalculator
    {
      private BigInteger m_n;

      private SecureRandom m_random;

      public bool IsDeterministic
      {
        get { return false; }
      }

      public void Init(BigInteger n, SecureRandom random)
      {
        this.m_n = n;
        this.m_random = random;
      }

      public void Init(BigInteger n, BigInteger d, byte[] message)
      {
        throw new InvalidOperationException("Operation not supported");
      }

      public BigInteger NextK()
      {
        return new BigInteger(this.m_n.BitLength, this.m_random);
      }
    }
  }
}

/*
 * Exercises the signing helpers in Utils. InitParameters is called before CreateKeys, which yields
 * a private and a public key as strings, and a signature must check out only with its own public
 * key and message.
 */
namespace Nordetra.Licensing.Tests
{
  using System;
  using System.Text;
  using Nordetra.Licensing.serial.Protected;
  using Org.BouncyCastle.Crypto.Parameters;
  using Xunit;

  public class SerialTests
  {
    [Fact]
    public void SignedMessageVerifiesOnlyWithItsKeyAndMessage()
    {
      string privateKey, publicKey, otherPrivateKey, otherPublicKey;
      Utils.InitParameters();
      Utils.CreateKeys(out privateKey, out publicKey);
      Utils.CreateKeys(out otherPrivateKey, out otherPublicKey);
      byte[] message = Encoding.UTF8.GetBytes("serial 0001");

      string signature = Utils.SignMessage(privateKey, message);

      Assert.True(Utils.VerifySignature(publicKey, message, signature));
      Assert.False(Utils.VerifySignature(publicKey, Encoding.UTF8.GetBytes("serial 0002"), signature));
      Assert.False(Utils.VerifySignature(otherPublicKey, message, signature));
    }

    [Fact]
    public void RestoredKeysAreThePair()
    {
      string privateKey, publicKey;
      ECPrivateKeyParameters priv;
      ECPublicKeyParameters pub;
      Utils.InitParameters();
      Utils.CreateKeys(out privateKey, out publicKey);

      Utils.RestoreKeys(privateKey, publicKey, out priv, out pub);

      // Normalize puts both points in affine coordinates so that equal points compare equal; the
      // public point must equal the generator times the private scalar.
      Assert.Equal(pub.Q.Normalize(), priv.Parameters.G.Multiply(priv.D).Normalize());
    }

    [Fact]
    public void CpuIdIsRefusedOnMono()
    {
      // The test expects to run on Mono, where GetCPUID throws.
      Assert.True(Utils.IsMono);
      Assert.Throws<PlatformNotSupportedException>(() => Utils.GetCPUID());
    }
  }
}

/*
 * Creates, restores, signs with and verifies elliptic-curve keys on a prime-field curve built from
 * fixed constants, and also reads the CPU id and computes SHA-1 hashes. InitParameters must run
 * before the key and signature methods, because they read the static curve and domain parameters
 * it fills. Keys and signature values travel as Base32 strings. SignMessage returns only the
 * second signature value and requires the first to encode to CONST_STRING, and VerifySignature
 * supplies that same constant as the first value. The CPU id is queried once and then cached in a
 * static field.
 */
namespace Nordetra.Licensing.serial.Protected
{
  using System;
  using System.Management;
  using System.Security.Cryptography;

  using Nordetra.Licensing;
  using Nordetra.Licensing.Protected;
  using Org.BouncyCastle.Crypto;
  using Org.BouncyCastle.Crypto.Generators;
  using Org.BouncyCastle.Crypto.Parameters;
  using Nordetra.Licensing.Cryptography.Signers;
  using Org.BouncyCastle.Math;
  using Org.BouncyCastle.Math.EC;
  using ECCurve = Org.BouncyCastle.Math.EC.ECCurve;
  using ECPoint = Org.BouncyCastle.Math.EC.ECPoint;
  using Nordetra.Licensing.Security;
  using Org.BouncyCastle.Security;
  using Org.BouncyCastle.Utilities;
  using Nordetra.Licensing.Utilities.Encoders;
  using Org.BouncyCastle.Utilities.Encoders;

  #region Utils

  static internal class Utils
  {
    private const string CONST_STRING = "NU65JFK5CSRPJGFHJH4KV7A"; // Const string

    private static readonly SecureRandom random = new SecureRandom();

    /// <summary>
    /// p, a and b are passed to FpCurve as the field prime and the curve coefficients, and n is the
    /// order given to ECDomainParameters along with the point decoded from G.
    /// </summary>
    private static readonly BigInteger p =
      new BigInteger("DB7C2ABF62E35E668076BEAD208B", 16);

    private static readonly BigInteger a =
      new BigInteger("DB7C2ABF62E35E668076BEAD2088", 16);

    private static readonly BigInteger b =
      new BigInteger("659EF8BA043916EEDE8911702B22", 16);

    private const string G = "0209487239995A5EE76B55F9C2F098";

    private static readonly BigInteger n =
      new BigInteger("DB7C2ABF62E35E7628DFAC6561C5", 16);

    private static ECCurve curve;

    private static ECPoint Gp;

    private static ECDomainParameters pars;

    private static string cpuID;

    /// <summary>
    /// kData is built from a decimal BigInteger and feeds only SignMessage's fixed random source.
    /// </summary>
    private static readonly byte[] kData = BigIntegers.AsUnsignedByteArray(
            new BigInteger("6140507067065001063065065565667405560006161556565665656654"));


    public static bool IsMono
    {
      // Detects Mono by whether the Mono.Runtime type can be loaded; GetCPUID refuses to run when
      // it can.
      get { return Type.GetType("Mono.Runtime", false) != null; }
    }

    #region Public methods
    public static void InitParameters()
    {
      // Only the first call builds the parameters; later calls keep the existing ones.
      if (curve == null)
      {
        curve = new FpCurve(p, a, b);
        Gp = curve.DecodePoint(Hex.Decode(G));
        pars = new ECDomainParameters(curve, Gp, n);
      }
    }

    public static void CreateKeys(out string privateKeyD, out string publicKeyQ)
    {
      // Generate key pair
      ECKeyPairGenerator g = new ECKeyPairGenerator();
      ECKeyGenerationParameters ecParams = new ECKeyGenerationParameters(pars, random);
      g.Init(ecParams);
      AsymmetricCipherKeyPair pair = g.GenerateKeyPair();

      // Constructing keys

      //Private own encrypted key
      ECPrivateKeyParameters myECPriv = (ECPrivateKeyParameters)pair.Private;

      // D is written with ToByteArray, a signed big-endian form, which RestoreKeys and SignMessage
      // read back through the BigInteger byte constructor; Q is written with GetEncoded, which
      // curve.DecodePoint reads back.
      privateKeyD = Base32.ToBase32String(myECPriv.D.ToByteArray());

      // Public key
      ECPublicKeyParameters myECPub = (ECPublicKeyParameters)pair.Public;

      publicKeyQ = Base32.ToBase32String(myECPub.Q.GetEncoded());
    }

    public static void RestoreKeys(string privateKeyD, string publicKeyQ,
      out ECPrivateKeyParameters privKey, out ECPublicKeyParameters pubKey)
    {
      privKey = new ECPrivateKeyParameters(
          new BigInteger(Base32.FromBase32String(privateKeyD)), pars
          );


      pubKey = new ECPublicKeyParameters(
        curve.DecodePoint(Base32.FromBase32String(publicKeyQ)), pars
        );

    }

    public static ECPublicKeyParameters GetPublicKey(string publicKeyQ)
    {
      // A null curve here, meaning InitParameters has not run, ends in a NullReferenceException.
      return new ECPublicKeyParameters(
        curve.DecodePoint(Base32.FromBase32String(publicKeyQ)), pars
        );
    }

    public static string SignMessage(string privKey, byte[] message)
    {
      // Making signature 
      ECPrivateKeyParameters priv = new ECPrivateKeyParameters(
          new BigInteger(Base32.FromBase32String(privKey)), pars
          );

      // Signing randomness comes from the fixed kData bytes instead of the shared random field.
      SecureRandom random = FixedSecureRandom.From(kData);

      ParametersWithRandom param = new ParametersWithRandom(priv, random);

      ECDsaSigner signer = new ECDsaSigner();
      signer.Init(true, param);

      BigInteger[] bi = signer.GenerateSignature(message);

      string str1, str2;

      str1 = Base32.ToBase32String(bi[0].ToByteArray());
      str2 = Base32.ToBase32String(bi[1].ToByteArray());

      // Only the second value is returned and VerifySignature rebuilds the first from
      // CONST_STRING, so a signature whose first value encodes differently could not be verified
      // and is rejected here instead.
      if (str1 != CONST_STRING)
      {
        throw new SerialException("Error on creating signature: str1=" + str1);
      }

      return str2;
    }

    public static bool VerifySignature(string publicKey, byte[] message,
      string signature)
    {
      string dummy;
      return VerifySignature(publicKey, message, signature, out dummy);
    }

    public static bool VerifySignature(string publicKey, byte[] message,
      string signature, out string debugInfo)
    {

      // debugInfo collects the public key, the signature and each message byte as a
      // space-separated decimal number; the verification result does not depend on it.
      debugInfo = string.Empty;

      debugInfo += string.Format("public key is {0}\r\n", publicKey);
      debugInfo += string.Format("signature is {0}\r\n", signature);

      debugInfo += "message is ";
      foreach (byte b in message)
        debugInfo += " " + b;

      // Public key
      ECPublicKeyParameters pub = GetPublicKey(publicKey);
      
      // Signature
      ECDsaSigner signer = new ECDsaSigner();
      // Passing false puts the signer in verify mode with the public key.
      signer.Init(false, pub);

      return signer.VerifySignature(message, new BigInteger(Base32.FromBase32String(CONST_STRING)), new BigInteger(Base32.FromBase32String(signature)));
    }

    public static string GetCPUID()
    {
      // The Mono check happens before the WMI query, and a cached id is returned without querying
      // again.
      if (Utils.IsMono)
        throw new PlatformNotSupportedException("Not supported on this platform");
      if (Utils.cpuID == null)
      {
        ManagementClass mc = new ManagementClass("Win32_Processor");
        ManagementObjectCollection moc = mc.GetInstances();

        foreach (ManagementObject mo in moc)
        {
          // Only the first Win32_Processor instance is read; if there are none, cpuID stays null
          // and a SerialException follows.
          Utils.cpuID = mo.Properties["ProcessorId"].Value.ToString();
          break;
        }
        if (Utils.cpuID == null)
          throw new SerialException("Can't read CPU_ID");
      }
      return Utils.cpuID;
    }

    public static byte[] CalculateSHA1(byte[] data)
    {
      SHA1CryptoServiceProvider hash = new SHA1CryptoServiceProvider();
      // Returns the 20-byte SHA-1 digest of data.
      return hash.ComputeHash(data);
    }
    #endregion
  }

  #endregion
}

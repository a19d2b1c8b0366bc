namespace Nordetra.Licensing.Security
{

  using System;

  /// <summary>
  /// This exception is thrown when a KeyException problem is encountered.
  /// </summary>

  class GeneralSecurityException : Exception
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="GeneralSecurityException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    public GeneralSecurityException(string message)
      : base(message)
    { }
  }

  /// <summary>
  /// This exception is thrown when a KeyException related problem is encountered.
  /// </summary>
  class KeyException : GeneralSecurityException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="KeyException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    public KeyException(string message)
      : base(message)
    { }
  }

  /// <summary>
  /// This exception is thrown when a particular key is invalid.
  /// </summary>
  class InvalidKeyException : KeyException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidKeyException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    public InvalidKeyException(string message)
      : base(message)
    { }
  }

  /// <summary>
  /// This exception is thrown when an Invalid parameter key error is encountered.
  /// </summary>
  class InvalidParameterException : KeyException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidParameterException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    public InvalidParameterException(string message)
      : base(message)
    { }
  }
}

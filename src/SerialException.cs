namespace Nordetra.Licensing
{
  using System;
  using System.Runtime.Serialization;

  // http://msdn.microsoft.com/en-us/library/system.exception.aspx

  /// <summary>
  /// Exception used when creating and verifying serial numbers.
  /// </summary>
  [Serializable()]
  public class SerialException : Exception
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SerialException"/> class.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Streaming context.</param>
    public SerialException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
   
    /// <summary>
    /// Initializes a new instance of the <see cref="SerialException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="innerException">Inner exception.</param>
    public SerialException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SerialException"/> class.
    /// </summary>
    /// <param name="message">Message.</param>
    public SerialException(string message)
      : base(message)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="SerialException"/> class.
    /// </summary>
    public SerialException()
      : base()
    { }
  }
}

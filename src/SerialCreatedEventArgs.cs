namespace Nordetra.Licensing
{
  using System;

  /// <summary>
  /// Argument passed through the event when a serial number is created.
  /// </summary>
  public class SerialCreatedEventArgs : EventArgs
  {
    private string serial;

    private long id;

    private string productInfo;

    private string privateKey;

    /// <summary>
    /// Initializes a new instance of the <see cref="SerialCreatedEventArgs"/> class.
    /// </summary>
    /// <param name="serial">Serial.</param>
    /// <param name="id">ID.</param>
    /// <param name="productInfo">Product info.</param>
    /// <param name="privateKey">Private key.</param>
    public SerialCreatedEventArgs(string serial, long id, string productInfo, string privateKey)
    {
      this.serial = serial;
      this.id = id;
      this.productInfo = productInfo;
      this.privateKey = privateKey;
    }

    /// <summary>
    /// Gets or sets the serial.
    /// </summary>
    /// <value>
    /// The serial.
    /// </value>
    public string Serial
    {
      get { return this.serial; }
      // The setters are public, so any holder of these args can replace a value after
      // construction. Neither the constructor nor the setters reject null or empty strings.
      set { this.serial = value; }
    }

    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    /// <value>
    /// The id.
    /// </value>
    public Int64 ID
    {
      get
      {
        return this.id;
      }
      set
      {
        this.id = value;
      }
    }

    /// <summary>
    /// Gets or sets the product info.
    /// </summary>
    /// <value>
    /// The product info.
    /// </value>
    public string ProductInfo
    {
      get
      {
        return this.productInfo;
      }
      set
      {
        this.productInfo = value;
      }
    }

    /// <summary>
    /// Gets or sets the private key.
    /// </summary>
    /// <value>
    /// The private key.
    /// </value>
    public string PrivateKey
    {
      get
      {
        return this.privateKey;
      }
      set
      {
        this.privateKey = value;
      }
    }
  }
}

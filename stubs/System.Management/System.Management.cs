// Stand-in for Windows' WMI, which these machines lack: only what the library calls. Instances come
// from the text file named by the environment variable WMI_DATA, one a line: the class name, then
// tab-separated Property=Value pairs. No file, no instances.
namespace System.Management
{
  using System.Collections.Generic;
  using System.IO;

  public class ManagementClass
  {
    private string m_name;

    public ManagementClass(string path)
    {
      this.m_name = path;
    }

    public ManagementObjectCollection GetInstances()
    {
      ManagementObjectCollection instances = new ManagementObjectCollection();
      string file = Environment.GetEnvironmentVariable("WMI_DATA");
      if (file == null || !File.Exists(file))
        return instances;
      foreach (string line in File.ReadAllLines(file))
      {
        string[] fields = line.Split('\t');
        if (fields[0] != this.m_name)
          continue;
        ManagementObject mo = new ManagementObject();
        for (int i = 1; i < fields.Length; i++)
        {
          int equals = fields[i].IndexOf('=');
          mo.Properties.m_values[fields[i].Substring(0, equals)] = fields[i].Substring(equals + 1);
        }
        instances.Add(mo);
      }
      return instances;
    }
  }

  public class ManagementObjectCollection : List<ManagementObject>
  {
  }

  public class ManagementObject
  {
    public PropertyDataCollection Properties { get; } = new PropertyDataCollection();
  }

  public class PropertyDataCollection
  {
    internal Dictionary<string, string> m_values = new Dictionary<string, string>();

    public PropertyData this[string propertyName]
    {
      get
      {
        string value;
        this.m_values.TryGetValue(propertyName, out value);
        return new PropertyData(value);
      }
    }
  }

  public class PropertyData
  {
    internal PropertyData(object value)
    {
      this.Value = value;
    }

    public object Value { get; }
  }
}

/*
 * Reads hardware, account and environment values of the machine, mostly through WMI classes, and
 * folds a chosen set of them into a 32-bit ID. ReadValues gathers one property from every instance
 * of a WMI class, skipping instances that lack it, and ReadValue takes the first of those. The
 * getters convert the results, and ReadInfo turns each MachineInfo into text so that ReadMachineID
 * can concatenate and hash it.
 */
namespace Nordetra.Licensing.Protected
{
  using System;
  using System.Collections.Generic;
  using System.Management;
  using System.Text;

  using Nordetra.Licensing;
  using Nordetra.Licensing.serial.Protected;

  internal static class MachineInfoExtractor
  {
    /// <summary>
    /// Values are appended in the order given with no separator, so order matters and ("ab", "c")
    /// reads the same as ("a", "bc"). A null value appends nothing, and an empty selection hashes
    /// an empty string. The ID is the first four bytes of Utils.CalculateSHA1's result, read by
    /// BitConverter.
    /// </summary>
    public static Int32 ReadMachineID(params MachineInfo[] infoToUse)
    {
      StringBuilder text = new StringBuilder();
      foreach (MachineInfo info in infoToUse)
      {
        text.Append(ReadInfo(info));
      }
      return BitConverter.ToInt32(Utils.CalculateSHA1(Encoding.UTF8.GetBytes(text.ToString())), 0);
    }

    public static String GetMainboardSerialNumber()
    {
      // Convert.ToString of a null object gives an empty string, so a missing value becomes ""
      // rather than null.
      return Convert.ToString(ReadValue("Win32_BaseBoard", "SerialNumber"));
    }

    public static String GetMachineName()
    {
      return Environment.MachineName;
    }

    public static String GetDomainName()
    {
      return Environment.UserDomainName;
    }

    public static String GetUserName()
    {
      return Environment.UserName;
    }

    public static String GetUserSid()
    {
      // Returns the SID of the first account whose Name equals the current user name, ignoring
      // case, or null if none does.
      foreach (ManagementObject mo in new ManagementClass("Win32_UserAccount").GetInstances())
      {
        if (string.Equals(Convert.ToString(mo.Properties["Name"].Value), GetUserName(), StringComparison.OrdinalIgnoreCase))
          return Convert.ToString(mo.Properties["SID"].Value);
      }
      return null;
    }

    public static String GetMachineSid()
    {
      foreach (ManagementObject mo in new ManagementClass("Win32_UserAccount").GetInstances())
      {
        if (Convert.ToBoolean(mo.Properties["LocalAccount"].Value))
        {
          string sid = Convert.ToString(mo.Properties["SID"].Value);
          // Drops the last dash-separated part of the first local account's SID:
          // "S-1-5-21-1-2-3-1001" gives "S-1-5-21-1-2-3".
          return sid.Substring(0, sid.LastIndexOf('-'));
        }
      }
      return null;
    }

    public static String GetBiosVersion()
    {
      return Convert.ToString(ReadValue("Win32_BIOS", "Version"));
    }

    public static String GetProcessorID()
    {
      return Convert.ToString(ReadValue("Win32_Processor", "ProcessorId"));
    }

    public static Int64 GetMemoryAmount()
    {
      // Convert.ToInt64 of null is 0, so a machine with no instance reads as zero memory.
      return Convert.ToInt64(ReadValue("Win32_ComputerSystem", "TotalPhysicalMemory"));
    }

    public static Int64[] GetHddCapacities()
    {
      return Array.ConvertAll(ReadValues("Win32_DiskDrive", "Size"), Convert.ToInt64);
    }

    public static String[] GetHddSerialNumbers()
    {
      return Array.ConvertAll(ReadValues("Win32_DiskDrive", "SerialNumber"), Convert.ToString);
    }

    public static String[] GetNetworkCardMac()
    {
      return Array.ConvertAll(ReadValues("Win32_NetworkAdapterConfiguration", "MACAddress"), Convert.ToString);
    }

    private static string ReadInfo(MachineInfo info)
    {
      switch (info)
      {
        case MachineInfo.MainboardSerialNumber: return GetMainboardSerialNumber();
        case MachineInfo.MachineName: return GetMachineName();
        case MachineInfo.DomainName: return GetDomainName();
        case MachineInfo.UserName: return GetUserName();
        case MachineInfo.UserSid: return GetUserSid();
        case MachineInfo.MachineSid: return GetMachineSid();
        case MachineInfo.BiosVersion: return GetBiosVersion();
        case MachineInfo.ProcessorID: return GetProcessorID();
        case MachineInfo.MemoryAmount: return GetMemoryAmount().ToString();
        // List values are joined with commas and memory is written as decimal text; for example,
        // disks of 100 and 200 give "100,200".
        case MachineInfo.HddCapacities: return string.Join(",", GetHddCapacities());
        case MachineInfo.HddSerialNumbers: return string.Join(",", GetHddSerialNumbers());
        case MachineInfo.NetworkCardMac: return string.Join(",", GetNetworkCardMac());
        default: throw new ArgumentOutOfRangeException("info");
      }
    }

    // The property of the first instance that has it, or null where none has.
    private static object ReadValue(string className, string property)
    {
      object[] values = ReadValues(className, property);
      return values.Length > 0 ? values[0] : null;
    }

    // The property of every instance that has it.
    private static object[] ReadValues(string className, string property)
    {
      List<object> values = new List<object>();
      foreach (ManagementObject mo in new ManagementClass(className).GetInstances())
      {
        object value = mo.Properties[property].Value;
        if (value != null)
          values.Add(value);
      }
      return values.ToArray();
    }
  }
}

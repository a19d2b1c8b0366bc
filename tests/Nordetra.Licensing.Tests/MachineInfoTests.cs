/*
 * Checks the machine readers against WMI instances written to a temp file and exposed through the
 * WMI_DATA environment variable. Each line holds one instance: its class name, then tab-separated
 * Property=Value pairs. Each test writes the file before reading, since the variable is
 * process-wide.
 */
namespace Nordetra.Licensing.Tests
{
  using System;
  using System.IO;
  using Xunit;

  public class MachineInfoTests
  {
    private static string WriteWmiData(string memory)
    {
      string file = Path.GetTempFileName();
      // The adapter line with no properties and the non-local Guest account listed first check
      // that readers skip instances lacking a value and pick the current user's local account.
      File.WriteAllLines(file, new[] {
        "Win32_BaseBoard\tSerialNumber=MB-1",
        "Win32_BIOS\tVersion=BIOS 2.1",
        "Win32_Processor\tProcessorId=CPU-9",
        "Win32_ComputerSystem\tTotalPhysicalMemory=" + memory,
        "Win32_DiskDrive\tSize=100\tSerialNumber=D1",
        "Win32_DiskDrive\tSize=200\tSerialNumber=D2",
        "Win32_NetworkAdapterConfiguration\tMACAddress=00:11:22:33:44:55",
        "Win32_NetworkAdapterConfiguration",
        "Win32_NetworkAdapterConfiguration\tMACAddress=66:77:88:99:AA:BB",
        "Win32_UserAccount\tName=Guest\tLocalAccount=False\tSID=S-1-5-21-9-9-9-501",
        "Win32_UserAccount\tName=" + Environment.UserName + "\tLocalAccount=True\tSID=S-1-5-21-1-2-3-1001" });
      Environment.SetEnvironmentVariable("WMI_DATA", file);
      return file;
    }

    [Fact]
    public void ReaderReturnsTheMachinesValues()
    {
      WriteWmiData("4096");

      Assert.Equal("MB-1", MachineInfoReader.GetMainboardSerialNumber());
      Assert.Equal("BIOS 2.1", MachineInfoReader.GetBiosVersion());
      Assert.Equal("CPU-9", MachineInfoReader.GetProcessorID());
      Assert.Equal(4096L, MachineInfoReader.GetMemoryAmount());
      // Both disk lines come back in file order.
      Assert.Equal(new[] { 100L, 200L }, MachineInfoReader.GetHddCapacities());
      Assert.Equal(new[] { "D1", "D2" }, MachineInfoReader.GetHddSerialNumbers());
      // The adapter without a MACAddress is left out.
      Assert.Equal(new[] { "00:11:22:33:44:55", "66:77:88:99:AA:BB" }, MachineInfoReader.GetNetworkCardMac());
      Assert.Equal("S-1-5-21-1-2-3-1001", MachineInfoReader.GetUserSid());
      Assert.Equal("S-1-5-21-1-2-3", MachineInfoReader.GetMachineSid());
      // These three come from Environment, not from the file.
      Assert.Equal(Environment.MachineName, MachineInfoReader.GetMachineName());
      Assert.Equal(Environment.UserDomainName, MachineInfoReader.GetDomainName());
      Assert.Equal(Environment.UserName, MachineInfoReader.GetUserName());
    }

    [Fact]
    public void MachineIdFollowsTheSelectionAndItsValues()
    {
      WriteWmiData("4096");
      int id = MachineInfoReader.ReadMachineID(MachineInfo.ProcessorID, MachineInfo.MemoryAmount, MachineInfo.HddSerialNumbers);

      // Same selection and data give the same ID; dropping MemoryAmount, or changing its text from
      // 4096 to 8192, changes the hashed string and so the ID.
      Assert.Equal(id, MachineInfoReader.ReadMachineID(MachineInfo.ProcessorID, MachineInfo.MemoryAmount, MachineInfo.HddSerialNumbers));
      Assert.NotEqual(id, MachineInfoReader.ReadMachineID(MachineInfo.ProcessorID, MachineInfo.HddSerialNumbers));
      WriteWmiData("8192");
      Assert.NotEqual(id, MachineInfoReader.ReadMachineID(MachineInfo.ProcessorID, MachineInfo.MemoryAmount, MachineInfo.HddSerialNumbers));
    }
  }
}

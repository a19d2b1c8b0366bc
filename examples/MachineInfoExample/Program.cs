/*
 * Prints every machine value the licensing library reads, one labelled line each, then two machine
 * IDs built from different selections of MachineInfo values. List-valued readings are joined with
 * commas, so a machine with no disks or adapters prints the label alone.
 */
namespace MachineInfoExample
{
  using System;
  using Nordetra.Licensing;

  internal static class Program
  {
    private static void Main()
    {
      Console.WriteLine("Mainboard:   " + MachineInfoReader.GetMainboardSerialNumber());
      Console.WriteLine("Machine:     " + MachineInfoReader.GetMachineName());
      Console.WriteLine("Domain:      " + MachineInfoReader.GetDomainName());
      Console.WriteLine("User:        " + MachineInfoReader.GetUserName());
      Console.WriteLine("User SID:    " + MachineInfoReader.GetUserSid());
      Console.WriteLine("Machine SID: " + MachineInfoReader.GetMachineSid());
      Console.WriteLine("BIOS:        " + MachineInfoReader.GetBiosVersion());
      Console.WriteLine("Processor:   " + MachineInfoReader.GetProcessorID());
      Console.WriteLine("Memory:      " + MachineInfoReader.GetMemoryAmount());
      Console.WriteLine("Disks:       " + string.Join(", ", MachineInfoReader.GetHddCapacities()));
      Console.WriteLine("Serials:     " + string.Join(", ", MachineInfoReader.GetHddSerialNumbers()));
      Console.WriteLine("MACs:        " + string.Join(", ", MachineInfoReader.GetNetworkCardMac()));
      // ReadMachineID accepts any number of MachineInfo values; these two calls pair mainboard
      // with processor and disks with network cards.
      Console.WriteLine("ID of mainboard and processor: " +
        MachineInfoReader.ReadMachineID(MachineInfo.MainboardSerialNumber, MachineInfo.ProcessorID));
      Console.WriteLine("ID of disks and network cards: " +
        MachineInfoReader.ReadMachineID(MachineInfo.HddSerialNumbers, MachineInfo.NetworkCardMac));
    }
  }
}

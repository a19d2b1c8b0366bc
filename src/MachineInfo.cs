namespace Nordetra.Licensing
{
  /// <summary>
  /// The values of the machine that MachineInfoReader.ReadMachineID can combine.
  /// </summary>
  public enum MachineInfo
  {
    MainboardSerialNumber,
    MachineName,
    DomainName,
    UserName,
    UserSid,
    MachineSid,
    BiosVersion,
    ProcessorID,
    MemoryAmount,
    HddCapacities,
    HddSerialNumbers,
    NetworkCardMac
  }
}

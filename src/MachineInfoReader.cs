/*
 * Exposes machine and user details as public static methods, and each one passes straight through
 * to the matching method of Protected.MachineInfoExtractor and returns its result unchanged.
 * Nothing is stored here, so the methods may be called in any order, and every call goes back to
 * the extractor.
 */
using System;

namespace Nordetra.Licensing
{
    public static class MachineInfoReader
    {
        /// <summary>
        /// The params array is handed on as is, so a call with no arguments passes an empty array
        /// and an explicit null passes null; how either case is handled is up to the extractor.
        /// </summary>
        public static Int32 ReadMachineID(params MachineInfo[] infoToUse)
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.ReadMachineID(infoToUse);
        }
        public static String GetMainboardSerialNumber()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetMainboardSerialNumber();
        }
        public static String GetMachineName()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetMachineName();
        }
        public static String GetDomainName()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetDomainName();
        }
        public static String GetUserName()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetUserName();
        }
        public static String GetUserSid()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetUserSid();
        }
        public static String GetMachineSid()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetMachineSid();
        }
        public static String GetBiosVersion()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetBiosVersion();
        }
        public static String GetProcessorID()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetProcessorID();
        }
        public static Int64 GetMemoryAmount()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetMemoryAmount();
        }
        /// <summary>
        /// The array comes back from the extractor with no copy made here, as in the two array
        /// methods below.
        /// </summary>
        public static Int64[] GetHddCapacities()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetHddCapacities();
        }
        public static String[] GetHddSerialNumbers()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetHddSerialNumbers();
        }
        public static String[] GetNetworkCardMac()
        {
            return Nordetra.Licensing.Protected.MachineInfoExtractor.GetNetworkCardMac();
        }
    }
}

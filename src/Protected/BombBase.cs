/*
 * Shared ground of the bombs: m_mainKey must be opened, as GetMainKey does, before LoadDate or
 * LoadString. Each returns the stored value decrypted by Cryptor, or the default when the value is
 * absent.
 */
namespace Nordetra.Licensing.Protected
{
  using System;
  using Microsoft.Win32;

  internal class BombBase
  {
    public Guid m_guid;

    public RegistryKey m_mainKey;

    public static DateTime GetCurrentDate()
    {
      return DateTime.Now;
    }

    // The state is kept under a CLSID made from the bomb's Guid, as a COM class registration.
    protected RegistryKey GetMainKey()
    {
      // CreateSubKey opens the key if it exists, else creates it.
      return Registry.CurrentUser.CreateSubKey(@"Software\Classes\CLSID\" + UsageBombBase.TransformGuid(this.m_guid));
    }

    protected DateTime LoadDate(string name, DateTime defaultValue)
    {
      object value = this.m_mainKey.GetValue(name);
      return value == null ? defaultValue : Cryptor.DecryptDate((string)value);
    }

    protected string LoadString(string name, string defaultValue)
    {
      object value = this.m_mainKey.GetValue(name);
      return value == null ? defaultValue : Cryptor.Decrypt((string)value);
    }
  }
}

/*
 * Runs UsageBombBase through LoadState, Evaluate and SaveState against the registry. It also
 * checks Evaluate alone for once-per-day counting and for a last run set in the future.
 */
namespace Nordetra.Licensing.Tests
{
  using System;
  using Microsoft.Win32;
  using Nordetra.Licensing.Protected;
  using Xunit;

  public class UsageBombTests
  {
    [Fact]
    public void UsageIsCountedAndKeptEncryptedUntilTheTrialExpires()
    {
      // A fresh Guid gives a key that no earlier run has written, so round one starts from the
      // defaults.
      Guid id = Guid.NewGuid();
      string keyName = @"Software\Classes\CLSID\" + UsageBombBase.TransformGuid(id);
      BombState[] states = new BombState[3];
      int[] counts = new int[3];
      for (int round = 0; round < 3; round++)
      {
        // A new bomb each round means the count can only come back through the registry: with
        // m_maxUsage 2 the counts read are 0, 1 and 2, and the third Evaluate expires the trial.
        UsageBombBase bomb = new UsageBombBase { m_guid = id, m_maxUsage = 2 };
        bomb.LoadState();
        counts[round] = bomb.m_usageCount;
        bomb.Evaluate(true);
        states[round] = bomb.m_state;
        bomb.SaveState();
      }
      using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
      {
        // No stored value may read as a plain boolean or number, which shows every value was
        // stored encrypted.
        foreach (string name in key.GetValueNames())
          Assert.DoesNotMatch("^(True|False|[0-9]+)$", (string)key.GetValue(name));
      }
      // Deleted before asserting, so the key is removed even when an assertion fails.
      Registry.CurrentUser.DeleteSubKeyTree(keyName);

      Assert.Equal(new[] { 0, 1, 2 }, counts);
      Assert.Equal(new[] { BombState.TrialActive, BombState.TrialActive, BombState.TrialExpired }, states);
    }

    [Fact]
    public void OncePerDayCountsOnlyOnALaterDay()
    {
      UsageBombBase today = new UsageBombBase { m_maxUsage = 5, m_countUsageOncePerDay = true, m_lastRun = DateTime.Today };
      UsageBombBase nextDay = new UsageBombBase { m_maxUsage = 5, m_countUsageOncePerDay = true, m_lastRun = DateTime.Now.AddDays(-1) };

      today.Evaluate(true);
      nextDay.Evaluate(true);

      Assert.Equal(0, today.m_usageCount);
      Assert.Equal(1, nextDay.m_usageCount);
      Assert.Equal(BombState.TrialActive, nextDay.m_state);
    }

    [Fact]
    public void LastRunAfterNowIsHacked()
    {
      UsageBombBase bomb = new UsageBombBase { m_maxUsage = 5, m_countUsageOncePerDay = true, m_lastRun = DateTime.Now.AddDays(1) };

      bomb.Evaluate(true);

      Assert.Equal(BombState.Hacked, bomb.m_state);
    }
  }
}

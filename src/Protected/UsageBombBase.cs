/*
 * Tracks a usage-limited trial and classifies it as active, expired or hacked. LoadState fills the
 * fields from encrypted registry values under the key that GetMainKey returns. Evaluate then sets
 * the state and may raise the usage count, and SaveState writes the fields back with today as the
 * last run date. Evaluate relies on the fields LoadState fills, so the expected order is load,
 * evaluate, save. TransformGuid is a separate static helper that reorders a GUID's hex digits.
 */
namespace Nordetra.Licensing.Protected
{
  using Nordetra.Licensing;

  using System;
  using Microsoft.Win32;

  internal class UsageBombBase : BombBase
  {

    public bool m_countUsageOncePerDay;

    public bool m_isExpired;
    
    public bool m_isHacked;
    
    public bool m_isStarted;
    
    public bool m_isTrialActive;
    
    public DateTime m_lastRun;
    
    public int m_maxUsage;
    
    public DateTime m_startDate;
    
    public BombState m_state;
    
    public int m_usageCount;

    public void Evaluate(bool incrementUsage)
    {
      // A stored last run later than today (only when counting once per day), an earlier hacked
      // flag or a count above the maximum all give Hacked; for example a count of 6 with a maximum
      // of 5 gives Hacked.
      if ((this.m_countUsageOncePerDay && (this.m_lastRun > BombBase.GetCurrentDate())) || (this.m_isHacked || (this.m_usageCount > this.m_maxUsage)))
      {
        this.m_isHacked = true;
        this.m_isExpired = true;
        this.m_isStarted = true;
        this.m_isTrialActive = false;
        this.m_state = BombState.Hacked;
      }
      else if ((this.m_usageCount == this.m_maxUsage) || this.m_isExpired)
      {
        // Reaching the maximum exactly, such as 5 of 5, or a stored expired flag gives
        // TrialExpired, and the count is left unchanged.
        this.m_isExpired = true;
        this.m_isStarted = true;
        this.m_isTrialActive = false;
        this.m_state = BombState.TrialExpired;
      }
      else
      {
        // With once-per-day counting, the count rises only when the last run date differs from
        // today, so three runs on one day add 1; otherwise each call with incrementUsage adds 1.
        if (incrementUsage && (!this.m_countUsageOncePerDay || (this.m_lastRun.Date != BombBase.GetCurrentDate().Date)))
        {
          this.m_usageCount++;
        }
        this.m_isHacked = false;
        this.m_isExpired = false;
        this.m_isStarted = true;
        this.m_isTrialActive = true;
        this.m_state = BombState.TrialActive;
      }
      // If the count is above the maximum at this point, Hacked overrides whichever state the
      // branches above chose.
      if (this.m_usageCount > this.m_maxUsage)
      {
        this.m_isHacked = true;
        this.m_isExpired = true;
        this.m_isStarted = true;
        this.m_isTrialActive = false;
        this.m_state = BombState.Hacked;
      }
    }

    public void LoadState()
    {
      this.m_mainKey = base.GetMainKey();
      // The fallbacks passed here are today for the start date, the start date for the last run,
      // "False" for both flags and "0" for the count; Convert throws FormatException on text it
      // cannot parse.
      this.m_startDate = this.LoadDate("Assembly", BombBase.GetCurrentDate());
      this.m_lastRun = this.LoadDate("RuntimeVersion", this.m_startDate);
      bool flag = false;
      this.m_isExpired = Convert.ToBoolean(this.LoadString("ThreadingModel", flag.ToString()));
      bool flag2 = false;
      this.m_isHacked = Convert.ToBoolean(this.LoadString("ThreadingModel2", flag2.ToString()));
      int num = 0;
      this.m_usageCount = Convert.ToInt32(this.LoadString("RuntimeVersion64", num.ToString()));
    }

    public void SaveState()
    {
      if (this.m_mainKey == null)
      {
        // Obtains the key here when SaveState runs before LoadState.
        this.m_mainKey = base.GetMainKey();
      }
      this.m_mainKey.SetValue("Assembly", Cryptor.EncryptDate(this.m_startDate));
      // Today is stored instead of m_lastRun, so the next Evaluate compares against this run's
      // date.
      this.m_mainKey.SetValue("RuntimeVersion", Cryptor.EncryptDate(BombBase.GetCurrentDate()));
      this.m_mainKey.SetValue("ThreadingModel", Cryptor.Encrypt(this.m_isExpired.ToString()));
      this.m_mainKey.SetValue("ThreadingModel2", Cryptor.Encrypt(this.m_isHacked.ToString()));
      this.m_mainKey.SetValue("RuntimeVersion64", Cryptor.Encrypt(this.m_usageCount.ToString()));
      // CreateSubKey opens a subkey that already exists, so repeated saves do not fail here.
      this.m_mainKey.CreateSubKey("DefaultIcon");
      this.m_mainKey.CreateSubKey("InProcServer32");
      this.m_mainKey.Flush();
    }

    public static string TransformGuid(Guid id)
    {
      // Takes the 32 uppercase hex digits without dashes: the value v of each digit in the second
      // half picks str[v], and each digit in the first half picks str[v + 16]; for example an 'A'
      // at index 16 makes the first output character str[10]. The output contains only characters
      // of str, so it always parses as a Guid.
      string str = id.ToString().Replace("-", "").ToUpper();
      string s = string.Empty;
      for (int i = 0x10; i < 0x20; i++)
      {
        if (str[i] <= '9')
        {
          s = s + str[str[i] - '0'];
          continue;
        }
        s = s + str[(str[i] - 'A') + 10];
      }
      for (int j = 0; j < 0x10; j++)
      {
        if (str[j] <= '9')
        {
          s = s + str[(str[j] - '0') + 0x10];
          continue;
        }
        s = s + str[(str[j] - 'A') + 0x1a];
      }
      // The doubled braces give literal braces around the Guid's dashed form, and ToUpper is
      // needed because Guid.ToString returns lowercase.
      return string.Format("{{{0}}}", new Guid(s)).ToUpper();
    }
  }
}

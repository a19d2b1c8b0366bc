/*
 * Outcomes of a bomb's evaluation; tests show a future last run gives Hacked.
 */
namespace Nordetra.Licensing.Protected
{
  internal enum BombState
  {
    TrialActive,
    TrialExpired,
    Hacked
  }
}

/*
 * Renga API angle unit enum, where zero marks an unknown unit.
 */
namespace Renga
{
  [System.Runtime.InteropServices.TypeIdentifier("0ec5d324-8b9f-4d30-84ed-ab711618d1c1", "Renga.AngleUnit")]
  public enum AngleUnit
  {
    AngleUnit_Unknown = 0,
    AngleUnit_Degrees = 1,
  }
}

/*
 * Renga API area unit enum: zero is unknown, followed by square millimetres, centimetres and
 * metres.
 */
namespace Renga
{
  [System.Runtime.InteropServices.TypeIdentifier("0ec5d324-8b9f-4d30-84ed-ab711618d1c1", "Renga.AreaUnit")]
  public enum AreaUnit
  {
    AreaUnit_Unknown = 0,
    AreaUnit_Millimeters2 = 1,
    AreaUnit_Centimeters2 = 2,
    AreaUnit_Meters2 = 3,
  }
}

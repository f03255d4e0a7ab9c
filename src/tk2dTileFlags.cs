/// <summary>
/// Combinable tile transform flags where None is 0, and FlipX, FlipY and Rot90 occupy single bits
/// 24, 25 and 26.
/// </summary>
[System.Flags]
public enum tk2dTileFlags
{
  None = 0,
  FlipX = 0x1000000,
  FlipY = 0x2000000,
  Rot90 = 0x4000000,
}

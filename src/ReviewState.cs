/// <summary>
/// Two-valued review switch; Off is 0 and On is 1 by declaration order.
/// </summary>
public enum ReviewState
{
    Off,
    On
}

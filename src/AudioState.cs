/// <summary>
/// Two-valued audio switch; turnOff is 0 and turnOn is 1 by declaration order.
/// </summary>
public enum AudioState
{
    turnOff,
    turnOn
}

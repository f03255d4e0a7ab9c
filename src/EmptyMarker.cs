/// <summary>
/// Internal class with no members, so it carries no state or behavior.
/// </summary>
internal class EmptyMarker
{
}

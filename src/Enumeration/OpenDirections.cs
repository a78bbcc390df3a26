namespace CaltaRia.Enumeration;

/// <summary>
/// Direction in which a door opens.
/// </summary>
public enum OpenDirections
{
    Left,
    Out
}

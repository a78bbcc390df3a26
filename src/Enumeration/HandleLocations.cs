namespace CaltaRia.Enumeration;

/// <summary>
/// Side of the door handle; the value is the index of the door outline edge the swing turns about.
/// </summary>
public enum HandleLocations
{
    Left = 0,
    Right = 2
}

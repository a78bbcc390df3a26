namespace CaltaRia.Enumeration;

/// <summary>
/// Register code in the first field of an input line.
/// </summary>
public enum EntityType
{
    Module = 1,
    Connector = 2,
    Property = 3,
    Material = 4,
    Door = 5
}

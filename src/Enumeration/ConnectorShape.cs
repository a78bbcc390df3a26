namespace CaltaRia.Enumeration;

/// <summary>
/// Connector profile shape, given by name or number in the input file.
/// </summary>
public enum ConnectorShape
{
    Rectangle,
    Round,
    Oval
}

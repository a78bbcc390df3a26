namespace CaltaRia.Enumeration;

/// <summary>
/// Connector domain code of the input file.
/// </summary>
public enum ConnectorType
{
    Ducts = 1,
    Pipe = 2
}

namespace CaltaRia.Enumeration;

/// <summary>
/// Kind of an Alvifen exception.
/// </summary>
public enum AlvifenErrorType
{
    Base,
    InvalidParameter,
    ParameterIsMissing
}

namespace CaltaRia.Enumeration;

/// <summary>
/// Face of a module, named by its outward normal.
/// </summary>
public enum FaceType
{
    XBasisNegative = 1,
    YBasisNegative = 2,
    XBasis = 3,
    YBasis = 4,
    ZBasis = 5,
    ZBasisNegative = 6
}

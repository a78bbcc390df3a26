namespace CaltaRia.Entities;

/// <summary>
/// Interface representing an entity read from a CSV file.
/// </summary>
internal interface ICSVEntity
{
    /// <summary>
    /// Gets the row number of the entity in the CSV file.
    /// </summary>
    public int LineNumber { get;  }
}

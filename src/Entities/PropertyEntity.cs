namespace CaltaRia.Entities;

/// <summary>
/// Represents a property entity read from a CSV file.
/// </summary>
internal class PropertyEntity : ICSVEntity
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyEntity"/> class.
    /// </summary>
    /// <param name="arrData">The array of string data representing the property.</param>
    /// <param name="rowNumber">The row number in the CSV file.</param>
    public PropertyEntity(string[] arrData, int rowNumber)
    {
        // Every field is lenient: bad numbers become zero instead of throwing, but fewer than
        // seven fields still raises IndexOutOfRangeException.
        int.TryParse(arrData[0], out var moduleId);
        int.TryParse(arrData[1], out var group);
        string description = arrData[2];
        string value = arrData[3];
        int.TryParse(arrData[4], out var uom);
        int.TryParse(arrData[5], out var parameterType);
        int.TryParse(arrData[6], out var linkToFamily);

        ModuleId = moduleId;
        Group = group;
        Description = description;
        Value = value;
        UnitsMeasurement = uom;
        // Any non-zero value counts as linked.
        LinkToFamily = linkToFamily != 0;
        ParameterType = parameterType;
        LineNumber = rowNumber;
    }
    
    /// <summary>
    /// Constructs a new instance of the <see cref="PropertyEntity"/> class.
    /// </summary>
    public PropertyEntity(int moduleId, int group, string description, string value, int uom, bool linkToFamily, int parameterType, int lineNumber)
    {
        ModuleId = moduleId;
        Group = group;
        Description = description;
        Value = value;
        UnitsMeasurement = uom;
        LinkToFamily = linkToFamily;
        ParameterType = parameterType;
        LineNumber = lineNumber;
    }

    /// <summary>
    /// Gets the module ID associated with the property.
    /// </summary>
    public int ModuleId { get; }
    /// <summary>
    /// Gets the group of the property.
    /// </summary>
    public int Group { get; }
    /// <summary>
    /// Gets the description of the property.
    /// </summary>
    public string Description { get; }
    /// <summary>
    /// Gets the value of the property.
    /// </summary>
    public string Value { get; }
    /// <summary>
    /// Gets the unit of measurement for the property.
    /// </summary>
    public int UnitsMeasurement { get; }
    /// <summary>
    /// Gets a value indicating whether the property is linked to a family.
    /// </summary>
    public bool LinkToFamily { get; }
    /// <summary>
    /// Gets the parameter type of the property.
    /// </summary>
    public int ParameterType { get; }
    /// <summary>
    /// Gets the line number in the CSV file where the property is defined.
    /// </summary>
    public int LineNumber { get; }
}

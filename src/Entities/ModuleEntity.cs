using CaltaRia.Helpers;

namespace CaltaRia.Entities;

/// <summary>
/// Represents a module entity read from a CSV file.
/// </summary>
internal class ModuleEntity : IReferenceableEntity, ICSVEntity
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ModuleEntity"/> class.
    /// </summary>
    /// <param name="arrData">The array of string data representing the module.</param>
    /// <param name="rowNumber">The row number in the CSV file.</param>
    public ModuleEntity(string[] arrData, int rowNumber)
    {
        // Field order is X, Z, Y for both size and position, unlike the X, Y order of the other
        // entities.
        try
        {
            ComponentID = int.Parse(arrData[0]);
            // Weight is kept as read, without unit conversion.
            Weight = double.Parse(arrData[1]);
            DimX = UnitsHelper.ConvertToInternal(double.Parse(arrData[2]));
            DimZ = UnitsHelper.ConvertToInternal(double.Parse(arrData[3]));
            DimY = UnitsHelper.ConvertToInternal(double.Parse(arrData[4]));
            PosX = UnitsHelper.ConvertToInternal(double.Parse(arrData[5]));
            PosZ = UnitsHelper.ConvertToInternal(double.Parse(arrData[6]));
            PosY = UnitsHelper.ConvertToInternal(double.Parse(arrData[7]));
            LineNumber = rowNumber;
        }
        catch (System.FormatException exception)
        {
            throw new System.FormatException(Properties.Resource.FILE_PARAMETER_FORMAT_ERROR_MESSAGE, exception);
        }
        catch (System.OverflowException exception)
        {
            throw new System.FormatException(Properties.Resource.FILE_PARAMETER_FORMAT_ERROR_MESSAGE, exception);
        }
    }

    /// <summary>
    /// Gets the ID of the component.
    /// </summary>
    public int ComponentID { get; }
    /// <summary>
    /// Gets the weight of the module.
    /// </summary>
    public double Weight { get; }
    /// <summary>
    /// Gets the dimensions of the module along the X-axis.
    /// </summary>
    public double DimX { get; }
    /// <summary>
    /// Gets the dimensions of the module along the Y-axis.
    /// </summary>
    public double DimY { get; }
    /// <summary>
    /// Gets the dimensions of the module along the Z-axis.
    /// </summary>
    public double DimZ { get; }
    /// <summary>
    /// Gets the position of the module along the X-axis.
    /// </summary>
    public double PosX { get; }
    /// <summary>
    /// Gets the position of the module along the Y-axis.
    /// </summary>
    public double PosY { get; }
    /// <summary>
    /// Gets the position of the module along the Z-axis.
    /// </summary>
    public double PosZ { get; }

    /// <summary>
    /// Gets the line number in the CSV file where the module data is defined.
    /// </summary>
    public int LineNumber { get; set; }
}

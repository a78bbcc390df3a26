/*
 * Reads a component ID and RGB bytes from a row, with defaults of grey 192 and transparency 0.0. A
 * bad number or a byte over 255 becomes a FormatException.
 */
namespace CaltaRia.Entities;

internal class MaterialEntity : ICSVEntity
{
    public byte Red { get; } = 192;
    public byte Green { get; } = 192;
    public byte Blue { get; } = 192;
    public double Transparency { get; } = 0.0;
    
    public MaterialEntity(string[] arrData, int rowNumber)
    {
        try
        {
            ComponentID = int.Parse(arrData[0]);
            Red = byte.Parse(arrData[1]);
            Green = byte.Parse(arrData[2]);
            Blue = byte.Parse(arrData[3]);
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
        
        
        // Transparency is read only from a five-field row. A non-number, or "1.5", leaves 0.0
        // without error, while "0.5" sets 0.5.
        if (arrData.Length != 5) return;
        var isDouble = double.TryParse(arrData[4], out var transparency);
        if(isDouble && transparency is >= 0 and <= 1 ) Transparency = transparency;
    }

    public int ComponentID { get; }
    public int LineNumber { get; }
}

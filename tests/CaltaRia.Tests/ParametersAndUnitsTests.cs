/*
 * Checks the tables that map numeric codes to Revit parameter group and spec ids, and the
 * conversion of input values into internal units, including what an unknown code yields.
 */
using Autodesk.Revit.DB;
using CaltaRia.Helpers;
using Xunit;

namespace CaltaRia.Tests;

public class ParametersAndUnitsTests
{
    [Theory]
    [InlineData(-5000175, true)]
    [InlineData(-4999999, false)]
    public void TryGetParameterGroupMapsDefinedCodes(int code, bool found)
    {
        // An unknown code gives false and an out id whose TypeId is empty.
        string expected = found ? GroupTypeId.Data.TypeId : string.Empty;

        Assert.Equal(found, ParametersHelper.TryGetParameterGroup(code, out var id));
        Assert.Equal(expected, id.TypeId);
    }

    [Theory]
    [InlineData(16, true, "number")]
    [InlineData(215, true, "weight")]
    [InlineData(17, false, null)]
    public void TryGetParameterTypeMapsDefinedCodes(int code, bool found, string spec)
    {
        string expected = spec switch
        {
            "number" => SpecTypeId.Number.TypeId,
            "weight" => SpecTypeId.Weight.TypeId,
            _ => string.Empty,
        };

        Assert.Equal(found, ParametersHelper.TryGetParameterType(code, out var id));
        Assert.Equal(expected, id.TypeId);
    }

    [Theory]
    [InlineData(null, 304.8, 1.0)]
    [InlineData(66, 3600.0, 35.3147)]
    [InlineData(9999, 5.5, 5.5)]
    public void ConvertToInternalUsesMillimetresOrTheUnitCode(int? code, double value, double expected)
    {
        // With no code the value is read as millimetres, so 304.8 becomes 1 ft. Code 66 turns 3600
        // m³/h into 35.3147 ft³/s, and the unknown code 9999 leaves 5.5 unchanged.
        double actual = code.HasValue ? UnitsHelper.ConvertToInternal(value, code.Value) : UnitsHelper.ConvertToInternal(value);

        Assert.Equal(expected, actual, 4);
    }
}

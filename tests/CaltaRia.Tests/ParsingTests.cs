/*
 * Checks how ReaderCSV turns semicolon-separated lines into AlvifenData. The first field picks the
 * list: 1 for modules, 2 for connectors grouped under faces, 3 for properties, 4 for materials and
 * 5 for doors. Lengths are converted from millimetres to feet, and each entity keeps its line
 * number in the file. Parse errors arrive wrapped in TargetInvocationException, which ReadFails
 * unwraps, while an empty file is rejected directly.
 */
using System;
using System.IO;
using System.Reflection;
using CaltaRia.Entities;
using CaltaRia.Enumeration;
using CaltaRia.Exceptions;
using CaltaRia.Reader;
using Xunit;

namespace CaltaRia.Tests;

public class ParsingTests
{
    /// <summary>
    /// In feet the sizes are 1, 2 and 3 and the position is 0, 0.5 and -1, since 304.8 mm is one
    /// foot.
    /// </summary>
    private const string Module = "1;7;12.5;304.8;609.6;914.4;0;152.4;-304.8";
    private const string FaceIdMessage = "Elem id should contain {0}.";

    private static AlvifenData Read(params string[] lines) =>
        ReaderCSV.Deserialize<AlvifenData>(TestHost.WriteInput(lines));

    private static Exception ReadFails(params string[] lines)
    {
        // The inner exception is the parse error under test.
        var e = Assert.Throws<TargetInvocationException>(() => Read(lines));
        return e.InnerException;
    }

    [Fact]
    public void EachRegisterCodeLandsInItsListWithConvertedValuesAndFileLineNumbers()
    {
        var data = Read(
            "Type;ModuleID;Weight;DimX;DimZ;DimY;PosX;PosZ;PosY",
            Module,
            "",
            "2;7;1;1;Round;3;304.8;609.6;152.4;0;914.4;Supply;1;2;3;0.25",
            "3;7;-5000175;Label;abc;2;1;1",
            "4;11;10;20;30",
            "5;7;11;4;304.8;609.6;0;152.4");

        var m = Assert.Single(data.Modules);
        Assert.Equal((7, 12.5, 2), (m.ComponentID, m.Weight, m.LineNumber));
        Assert.Equal(1.0, m.DimX, 9);
        Assert.Equal(2.0, m.DimZ, 9);
        Assert.Equal(3.0, m.DimY, 9);
        Assert.Equal(0.0, m.PosX, 9);
        Assert.Equal(0.5, m.PosZ, 9);
        Assert.Equal(-1.0, m.PosY, 9);

        // The connector record creates a face entry for module 7 with face code 3 (XBasis) and
        // sits in that entry's connector list.
        var f = Assert.Single(data.Faces);
        Assert.Equal((FaceType.XBasis, 7, 4), (f.FaceType, f.ModuleID, f.LineNumber));
        var c = Assert.Single(f.ConnectorEntities);
        Assert.Equal((7, ConnectorType.Ducts, ConnectorShape.Round, "Supply", 1, 2, 3, 4),
            (c.ModuleId, c.Type, c.Shape, c.Description, c.FlowConfiguration, c.Direction, c.SystemClassification, c.LineNumber));
        // Sizes 304.8 and 609.6 mm become 1 and 2 ft, positions 152.4 and 0 become 0.5 and 0, and
        // length 914.4 becomes 3. The flow 0.25 is kept as written.
        Assert.Equal(0.3048, c.PressureDrop, 9);
        Assert.Equal(1.0, c.DimX, 9);
        Assert.Equal(2.0, c.DimY, 9);
        Assert.Equal(0.5, c.PosX, 9);
        Assert.Equal(0.0, c.PosY, 9);
        Assert.Equal(3.0, c.Length, 9);
        Assert.Equal(0.25, c.Flow, 9);

        var p = Assert.Single(data.Properties);
        Assert.Equal((7, -5000175, "Label", "abc", 2, 1, true, 5),
            (p.ModuleId, p.Group, p.Description, p.Value, p.UnitsMeasurement, p.ParameterType, p.LinkToFamily, p.LineNumber));

        // With no transparency field, Transparency is 0.
        var mat = Assert.Single(data.Materials);
        Assert.Equal((11, (byte)10, (byte)20, (byte)30, 0.0, 6),
            (mat.ComponentID, mat.Red, mat.Green, mat.Blue, mat.Transparency, mat.LineNumber));

        // Face code 4 gives YBasis. Without the optional fields the door opens Out with its handle
        // on the Left at angle 0.
        var d = Assert.Single(data.Doors);
        Assert.Equal((7, 11, FaceType.YBasis, OpenDirections.Out, HandleLocations.Left, 0.0, 7),
            (d.ModuleID, d.ComponentID, d.FaceType, d.OpenDirection, d.HandleLocation, d.OpeningAngle, d.LineNumber));
        Assert.Equal(1.0, d.DimX, 9);
        Assert.Equal(2.0, d.DimY, 9);
        Assert.Equal(0.0, d.PosX, 9);
        Assert.Equal(0.5, d.PosY, 9);
    }

    [Fact]
    public void DoorReadsItsThreeOptionalFields()
    {
        var d = Assert.Single(Read("5;7;11;3;304.8;609.6;0;152.4;left;right;90").Doors);

        Assert.Equal((OpenDirections.Left, HandleLocations.Right), (d.OpenDirection, d.HandleLocation));
        // The angle is written in degrees and kept in radians, so 90 becomes π/2.
        Assert.Equal(Math.PI / 2, d.OpeningAngle, 9);
    }

    [Theory]
    [InlineData("4;11;1;2;3;0.5", 0.5)]
    [InlineData("4;11;1;2;3;1.5", 0.0)]
    [InlineData("4;11;1;2;3;opaque", 0.0)]
    public void MaterialTransparencyIsKeptOnlyWithinZeroToOne(string line, double expected)
    {
        // A value above one, or one that does not parse, falls back to 0 instead of failing the
        // read.
        Assert.Equal(expected, Assert.Single(Read(line).Materials).Transparency, 9);
    }

    [Theory]
    [InlineData("3;7;-5000100;N;V;66;215;-1", -5000100, 66, 215, true)]
    [InlineData("3;7;grp;N;V;mm;len;no", 0, 0, 0, false)]
    public void PropertyNumbersFallBackToZero(string line, int group, int unit, int type, bool link)
    {
        // Non-numeric group, unit and type read as 0. The link flag is true for -1, as for 1 in
        // the first test, and false for "no".
        var p = Assert.Single(Read(line).Properties);

        Assert.Equal((group, unit, type, link), (p.Group, p.UnitsMeasurement, p.ParameterType, p.LinkToFamily));
    }

    [Theory]
    [InlineData("1;7;12.5;304.8")]
    [InlineData("2;7;1;1;Round")]
    [InlineData("3;7;-5000175;Label;abc")]
    public void ShortLineReportsMissingParameterAtItsLine(string shortLine)
    {
        var e = Assert.IsType<MissingRequiredParameterException>(ReadFails(Module, "", shortLine));

        Assert.Equal("Element '{0}' must contain required parameter '{1}'. Exception has been thrown at line: 3", e.Message);
    }

    [Theory]
    [InlineData("2;7;1;1;Round;9;304.8;609.6;152.4;0;914.4;S;1;2;3;0.25")]
    [InlineData("2;7;3;1;Round;3;304.8;609.6;152.4;0;914.4;S;1;2;3;0.25")]
    [InlineData("5;7;11;x;304.8;609.6;0;152.4")]
    public void BadFaceOrConnectorCodeGivesFaceIdMessage(string line)
    {
        // A connector face code of 9, a connector type code of 3 and a non-numeric door face all
        // give the same FormatException.
        var e = Assert.IsType<FormatException>(ReadFails(line));

        Assert.Equal(FaceIdMessage, e.Message);
    }

    [Fact]
    public void EmptyFileIsRejectedWithItsName()
    {
        string path = TestHost.WriteInput();

        // The empty file's ArgumentException is thrown unwrapped, unlike parse errors.
        var e = Assert.Throws<ArgumentException>(() => ReaderCSV.Deserialize<AlvifenData>(path));

        Assert.Equal($"File '{Path.GetFileName(path)}' is empty.", e.Message);
    }
}

/*
 * Runs the air-terminal builder end to end and then its helpers one at a time: the whole command
 * on a sample input file, loading when one family file is gone, face lookups on a module
 * extrusion, connector validation, material reuse, identity parameters and the stored schema
 * entity. Each test opens its own session and family document through TestHost, so no state
 * carries from one test to the next. Lengths are written in millimetres and compared in feet
 * through Mm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.UI;
using CaltaRia.Commands;
using CaltaRia.Entities;
using CaltaRia.Enumeration;
using CaltaRia.Exceptions;
using CaltaRia.Helpers;
using CaltaRia.Properties;
using CaltaRia.Reader;
using Xunit;

namespace CaltaRia.Tests;

public class CreateAirTerminalTests
{
    /// <summary>
    /// Feet per millimetre, since Revit keeps lengths in feet: 300 * Mm is 300 / 304.8 ≈ 0.9843 ft,
    /// the internal value of a 300 mm size.
    /// </summary>
    private const double Mm = 1 / 304.8;

    /// <summary>
    /// No trimming is done, so an empty field stays an empty string and spaces stay part of the
    /// value.
    /// </summary>
    private static string[] Fields(string line) => line.Split(';');

    private static Extrusion NewModule(Document doc, string fields) =>
        GeometryUtil.CreateModuleExtrusion(doc, new ModuleEntity(Fields(fields), 1));

    /// <summary>
    /// The faces come back in the order FaceUtil gives them, which GetFace's first-match behaviour
    /// depends on.
    /// </summary>
    private static List<PlanarFace> Faces(Document doc, Element form) =>
        FaceUtil.GetPlanarFaces(GeometryElementUtil.GetGeometryElement(doc, form));

    /// <summary>
    /// Gives null when the painted-material id resolves to no element, and the assertions below
    /// read null as an unpainted face.
    /// </summary>
    private static string PaintName(Document doc, Face face) =>
        doc.GetElement(doc.GetPaintedMaterial(ElementId.InvalidElementId, face))?.Name;

    /// <summary>
    /// IsAlmostEqualTo compares within Revit's tolerance, so computed coordinates need not match
    /// exactly, and a failure shows both points.
    /// </summary>
    private static void AssertXyz(XYZ expected, XYZ actual) => Assert.True(expected.IsAlmostEqualTo(actual), $"{expected} != {actual}");

    [Fact]
    public void CreateAirTerminal_BuildsFamiliesConnectorsMaterialsParametersAndSchema()
    {
        UIApplication ui = TestHost.NewSession();
        Document doc = TestHost.NewFamilyDocument(ui);
        var savedPaths = new List<string>();
        // Every save-as during the command is recorded, and the last block uses these paths to
        // check the temporary family files.
        ui.Application.DocumentSavedAs += (_, e) => savedPaths.Add(e.Document.PathName);
        string input = TestHost.DataFile("unit.altf");

        // The command's worker method is called with an explicit document and input file rather
        // than through Execute.
        Assert.Equal(Result.Succeeded, new CreateAirTerminalCommand().CreateAirTerminal(ui, doc, input));

        // Two families with one symbol and one instance (at the origin) each; weights 189 and 50.
        var families = doc.Elements.OfType<Family>().Where(f => f != doc.OwnerFamily).ToList();
        Assert.Equal(2, families.Count);
        // Assert.Single fails unless a family has exactly one symbol; the list keeps family order,
        // so symbols[1] is the second module's symbol.
        var symbols = families.Select(f => (FamilySymbol)doc.GetElement(Assert.Single(f.GetFamilySymbolIds()))).ToList();
        // Each symbol needs exactly one instance, and the total count of two that follows rules
        // out any stray instance.
        var instances = symbols.Select(s => Assert.Single(doc.Elements.OfType<FamilyInstance>(), i => i.Symbol == s)).ToList();
        Assert.Equal(2, doc.Elements.OfType<FamilyInstance>().Count());
        instances.ForEach(i => AssertXyz(XYZ.Zero, i.Location));
        double Weight(FamilySymbol s) => s.GetOrderedParameters().Single(p => p.Definition.Name == "Created element weight parameter").AsDouble();
        // The weights follow family order, so module 1 weighs 189 and module 2 weighs 50.
        Assert.Equal(new[] { 189d, 50d }, symbols.Select(Weight));

        // Connectors: domain, system, sizes and flows in internal units.
        var connectors = doc.Elements.OfType<ConnectorElement>().ToList();
        // The system type of the domain a connector does not belong to must stay
        // UndefinedSystemType, and the low-end parameter carries the record's description.
        string Kind(ConnectorElement c) =>
            $"{c.Domain} {c.DuctSystemType} {c.PipeSystemType} {c.Shape} {c.get_Parameter(BuiltInParameter.RBS_CONNECTOR_LOW_END_PARAM).AsString()}";

        Assert.Equal(3, connectors.Count);
        // Connectors are taken in document order: module 1's supply and exhaust first, then module
        // 2's water connector.
        ConnectorElement supply = connectors[0], exhaust = connectors[1], water = connectors[2];
        Assert.Equal(new[]
        {
            "DomainHvac SupplyAir UndefinedSystemType Rectangular Supply",
            "DomainHvac ExhaustAir UndefinedSystemType Oval Exhaust",
            "DomainPiping UndefinedSystemType DomesticColdWater Round Water",
        }, connectors.Select(Kind));
        // The last value is the number of decimals that Assert.Equal rounds to. Flows are compared
        // to rounded conversions: 35.3147 ft³/s is 3600 m³/h (1 m³/s), 17.6573 is half of that,
        // and 0.00117716 ft³/s is about 120 L/h.
        foreach (var (c, b, expected, precision) in new[]
        {
            (supply, BuiltInParameter.RBS_CONNECTOR_HEIGHT_PARAM, 300 * Mm, 9),
            (supply, BuiltInParameter.RBS_CONNECTOR_WIDTH_PARAM, 200 * Mm, 9),
            (supply, BuiltInParameter.RBS_DUCT_FLOW_PARAM, 35.3147, 4),
            (supply, BuiltInParameter.RBS_DUCT_COEFFICIENT_PARAM, 6.096, 9),
            (exhaust, BuiltInParameter.RBS_DUCT_FLOW_PARAM, 17.6573, 4),
            (water, BuiltInParameter.RBS_CONNECTOR_DIAMETER_PARAM, 50 * Mm, 9),
            (water, BuiltInParameter.RBS_PIPE_FLOW_PARAM, 0.00117716, 8),
        })
            Assert.Equal(expected, c.get_Parameter(b).AsDouble(), precision);

        // Each connector sits on the end face of its extrusion: module face + connector length.
        foreach (var (c, family, normal, offset) in new[]
        {
            (supply, families[0], XYZ.BasisX, (1000 + 150) * Mm),
            (exhaust, families[0], -XYZ.BasisX, 100 * Mm),
            (water, families[1], XYZ.BasisZ, (800 + 50) * Mm),
        })
        {
            // The connector face must belong to a solid of its own module's family, and not to
            // another module.
            Assert.Contains(c.Face, family.Forms.OfType<Solid>().SelectMany(s => s.Faces));
            var face = Assert.IsType<PlanarFace>(c.Face);
            AssertXyz(normal, face.FaceNormal);
            // The offset is the plane's signed distance along the normal. Supply's end face lies
            // at x = 1000 + 150 mm. Exhaust's face points along -X at x = -100 mm, so its dot
            // product with -X is +100 mm.
            Assert.Equal(offset, face.Origin.DotProduct(normal), 9);
        }

        // Module 1: box in material 1, connector end faces bare, door in material 10 (1 mm out of the -Y face).
        Solid box = (Solid)families[0].Forms[0];
        // EndsWith is used because material names are prefixed with the document title.
        Assert.All(box.Faces, f => Assert.EndsWith("_Alvifen_Material_1", PaintName(doc, f)));
        // Connector end faces belong to the connector extrusions and stay unpainted.
        Assert.Null(PaintName(doc, supply.Face));
        Assert.Null(PaintName(doc, exhaust.Face));
        // The door is the one solid whose faces are all in material 10.
        var door = Assert.Single(families[0].Forms.OfType<Solid>(), s => s.Faces.All(f => PaintName(doc, f)?.EndsWith("_Alvifen_Material_10") == true));
        // Origin.Y + 1 mm ≈ 0 puts that door face, which points -Y, on the plane y = -1 mm.
        Assert.Contains(door.Faces.OfType<PlanarFace>(), f => f.FaceNormal.IsAlmostEqualTo(-XYZ.BasisY) && Math.Abs(f.Origin.Y + 1 * Mm) < 1e-9);

        // The door's swing: a revolution of 90 degrees (2 caps + 1 swept face) in the spacing material.
        var swing = Assert.Single(families.SelectMany(f => f.Forms.OfType<Solid>()), s => s.Faces.Any(f => PaintName(doc, f)?.EndsWith("_Spacing") == true));
        Assert.All(swing.Faces, f => Assert.EndsWith("_Alvifen_Material_Spacing", PaintName(doc, f)));
        // The caps are taken in face order, first normal -Y and then -X: the perpendicular start
        // and end planes of a quarter turn.
        var caps = swing.Faces.OfType<PlanarFace>().ToList();
        Assert.Equal((3, 2), (swing.Faces.Size, caps.Count));
        AssertXyz(-XYZ.BasisY, caps[0].FaceNormal);
        AssertXyz(-XYZ.BasisX, caps[1].FaceNormal);

        // Family parameters of the active document, and the module-2 symbol's Airflow associated.
        FamilyManager manager = doc.FamilyManager;
        // The active document must hold exactly one family type.
        FamilyType type = Assert.Single(manager.Types.Cast<FamilyType>());
        FamilyParameter manufacturer = manager.get_Parameter("Manufacturer");
        FamilyParameter airflow = manager.get_Parameter("Airflow");
        Assert.Equal("Alvifen", type.AsString(manufacturer));
        // AsDouble returns a nullable value, hence .Value; 35.3147 is the 3600 m³/h airflow in
        // ft³/s.
        Assert.Equal(35.3147, type.AsDouble(airflow).Value, 4);
        Parameter symbolAirflow = symbols[1].GetOrderedParameters().Single(p => p.Definition.Name == "Airflow");
        // Assert.Same requires that the association returns the very FamilyParameter object the
        // manager hands out.
        Assert.Same(airflow, manager.GetAssociatedFamilyParameter(symbolAirflow));

        // Schema on the owner family: the input path and the ids in creation order.
        var created = new Element[] { families[0], instances[0], supply, exhaust, families[1], instances[1], water, manufacturer };
        Assert.Equal(input, SchemaHelper.GetFamilySchemaFilePath(doc.OwnerFamily));
        // Expected order per module: its family, its instance, then its connectors, with the
        // Manufacturer family parameter last. Ids are compared as ints.
        Assert.Equal(created.Select(e => (int)e.Id.Value), SchemaHelper.GetFamilySchemaElementsId(doc.OwnerFamily));

        // The temporary family files were written (LoadFamily needs them), then deleted.
        Assert.Equal(families.Select(f => f.Name), savedPaths.Select(p => Path.GetFileNameWithoutExtension(p.Split('\\', '/').Last())));
        Assert.All(savedPaths, p => Assert.StartsWith(AlvifenExternalApplication.TempDirectory, p));
        // The files were saved and loaded during the command, but none of them exists afterwards.
        Assert.All(savedPaths, p => Assert.False(File.Exists(p), p));
    }

    [Fact]
    public void LoadFamilies_AModuleWhoseFamilyFailsToLoadGetsNoConnectors()
    {
        UIApplication ui = TestHost.NewSession();
        Document doc = TestHost.NewFamilyDocument(ui);
        // Two equal modules with a connector each at the same place.
        string input = TestHost.WriteInput("1;1;10;1000;800;600;0;0;0", "1;2;10;1000;800;600;0;0;0",
            "2;1;1;20;Rectangle;3;300;200;100;100;150;Supply;1;1;1;3600", "2;2;1;20;Rectangle;3;300;200;100;100;150;Exhaust;1;2;3;1800");
        // Records are given without a header: two identical boxes at the origin, each with a
        // connector on face 3. Face and origin alone therefore cannot tell the modules apart.
        AlvifenData data = ReaderCSV.Deserialize<AlvifenData>(input);
        var alvifen = new AlvifenFamilies(ui, doc, input, AlvifenExternalApplication.TempDirectory);
        List<DocumentData> documents = alvifen.CreateFamiliesDocument(data);
        // Deleting the second document's saved file makes loading fail for that module only.
        File.Delete(documents[1].PathToFile);

        alvifen.LoadFamilies(documents, data);

        // Module 2's connector is not put on module 1's family.
        Assert.Single(doc.Elements.OfType<Family>(), f => f != doc.OwnerFamily);
        // Only module 1's family arrives, and the one connector is its Supply connector: the
        // failed module's Exhaust connector is skipped rather than put on the matching face of
        // module 1.
        Assert.Equal("Supply", Assert.Single(doc.Elements.OfType<ConnectorElement>())
            .get_Parameter(BuiltInParameter.RBS_CONNECTOR_LOW_END_PARAM).AsString());
    }

    [Fact]
    public void FaceUtil_MapsAllSixFacesOfAModuleByNormal()
    {
        Document doc = TestHost.NewFamilyDocument(TestHost.NewSession());
        // Size X 1000, Z 800, Y 600 at X 100, Z 200, Y 300 (the file's X, Z, Y order).
        Extrusion module = NewModule(doc, "1;189;1000;800;600;100;200;300");
        // (face, normal, offset of the face plane along the normal)

        var map = FaceUtil.CreateGeometryFaceMap(GeometryElementUtil.GetGeometryElement(doc, module));
        // Worked from the record, X spans 100..1100 mm, Y 300..900 mm and Z 200..1000 mm. A
        // negative face's offset is minus its lower bound, and a positive face's offset is its
        // upper bound.
        var expected = new[]
        {
            (FaceType.XBasisNegative, -XYZ.BasisX, -100 * Mm), (FaceType.YBasisNegative, -XYZ.BasisY, -300 * Mm),
            (FaceType.XBasis, XYZ.BasisX, 1100 * Mm), (FaceType.YBasis, XYZ.BasisY, 900 * Mm),
            (FaceType.ZBasis, XYZ.BasisZ, 1000 * Mm), (FaceType.ZBasisNegative, -XYZ.BasisZ, -200 * Mm),
        };
        // OrderBy sorts the keys by enum value, so the expected list is in FaceType's numeric
        // order, and all six faces must each appear exactly once.
        Assert.Equal(expected.Select(e => e.Item1), map.Keys.OrderBy(k => k));
        foreach (var (face, normal, offset) in expected)
        {
            AssertXyz(normal, map[face].FaceNormal);
            Assert.Equal(offset, map[face].Origin.DotProduct(normal), 9);
        }
    }

    [Fact]
    public void FaceUtil_GetFaceWithOrigin_MatchesNormalAndOrigin()
    {
        Document doc = TestHost.NewFamilyDocument(TestHost.NewSession());
        var first = Faces(doc, NewModule(doc, "1;1;1000;800;600;0;0;0"));
        // The second module is 2000 mm along X, so none of its faces shares a plane position with
        // the first module's faces.
        var second = Faces(doc, NewModule(doc, "2;1;1000;800;600;2000;0;0"));
        var all = first.Concat(second).ToList();
        PlanarFace secondTop = second.Single(f => f.FaceNormal.IsAlmostEqualTo(XYZ.BasisZ));
        PlanarFace secondBottom = second.Single(f => f.FaceNormal.IsAlmostEqualTo(-XYZ.BasisZ));
        PlanarFace secondFront = second.Single(f => f.FaceNormal.IsAlmostEqualTo(-XYZ.BasisY));
        AssertXyz(secondBottom.Origin, secondFront.Origin); // two faces share this origin

        // Without an origin, GetFace returns the first face of that direction in list order, which
        // here is the first module's top.
        Assert.Same(first.Single(f => f.FaceNormal.IsAlmostEqualTo(XYZ.BasisZ)), FaceUtil.GetFace(FaceType.ZBasis, all));
        Assert.Same(secondTop, FaceUtil.GetFace(FaceType.ZBasis, all, secondTop.Origin));
        Assert.Same(secondBottom, FaceUtil.GetFace(FaceType.ZBasisNegative, all, secondBottom.Origin));
        // With an origin shared by two faces, the normal decides, and the front face is picked.
        Assert.Same(secondFront, FaceUtil.GetFace(FaceType.YBasisNegative, all, secondBottom.Origin));
        // The origin matches but the direction does not, so the result is null; a point on no face
        // also gives null.
        Assert.Null(FaceUtil.GetFace(FaceType.XBasis, all, secondTop.Origin));
        Assert.Null(FaceUtil.GetFace(FaceType.ZBasis, all, new XYZ(1, 2, 3)));
    }

    [Theory]
    [InlineData("2;2;10;Round;5;50;50;100;100;50;Water;1;1;5;120", 7, nameof(Resource.PIPE_SYSTEM_TYPE_PARAMETER_INVALID))]
    [InlineData("2;1;20;Rectangle;3;300;200;100;100;150;Supply;1;1;0;3600", 9, nameof(Resource.DUCT_CONNECTOR_SYSTEM_PARAMETER_INVALID))]
    public void ConnectorUtil_RejectsAnInvalidSystem(string fields, int line, string resource)
    {
        Document doc = TestHost.NewFamilyDocument(TestHost.NewSession());
        GeometryElement geometry = GeometryElementUtil.GetGeometryElement(doc, NewModule(doc, "2;1;1000;800;600;0;0;0"));
        var connector = new ConnectorEntity(Fields(fields), line);
        // Field 4 of a record without its register code is the face code, here 5 and 3, and the
        // face map gives that face's origin.
        var faceType = (FaceType)int.Parse(Fields(fields)[4]);
        XYZ origin = FaceUtil.CreateGeometryFaceMap(geometry)[faceType].Origin;

        // Creating elements needs an open transaction, and the rollback leaves the document
        // unchanged for the message checks.
        using var tx = new Transaction(doc, "connector");
        tx.Start();
        var exception = Assert.Throws<InvalidParameterException>(() => ConnectorUtil.CreateConnector(doc, geometry, faceType, connector, origin));
        // This is checked inside the transaction: the throw comes before any connector element is
        // added.
        Assert.Empty(doc.Elements.OfType<ConnectorElement>());
        tx.RollBack();

        // StartsWith allows the resource text to be followed by further detail.
        Assert.StartsWith(Resource.ResourceManager.GetString(resource), exception.Message);
        Assert.Equal(line.ToString(), exception.Parameters["LineNumber"]);
    }

    [Fact]
    public void MaterialUtils_CreateMaterial_ReusesTheMaterialOfTheSameName()
    {
        Document doc = TestHost.NewFamilyDocument(TestHost.NewSession());
        (int, int, int) Rgb(Material m)
        {
            var asset = ((AppearanceAssetElement)doc.GetElement(m.AppearanceAssetId)).GetRenderingAsset();
            Color c = ((AssetPropertyDoubleArray4d)asset.FindByName("generic_diffuse")).GetValueAsColor();
            return (c.Red, c.Green, c.Blue);
        }
        // Single requires the new family document to start with exactly one material, whose
        // appearance is grey 128,128,128.
        Material original = doc.Elements.OfType<Material>().Single();

        Material first = MaterialUtils.CreateMaterial(new MaterialEntity(Fields("1;200;100;50;0.25"), 8), doc);
        Material second = MaterialUtils.CreateMaterial(new MaterialEntity(Fields("1;10;20;30;0.75"), 9), doc);

        // Reuse is by name, built from the document title and the material id, so the second call
        // neither adds a material nor recolours the first, which keeps 200,100,50.
        Assert.Same(first, second);
        Assert.Equal($"{doc.Title}_Alvifen_Material_1", first.Name);
        Assert.Single(doc.Elements.OfType<Material>(), m => m.Name == first.Name);
        Assert.Equal((200, 100, 50), Rgb(first));
        // The colour went to a copy of the appearance asset, not to the duplicated material's.
        Assert.NotEqual(original.AppearanceAssetId, first.AppearanceAssetId);
        Assert.Equal((128, 128, 128), Rgb(original));
    }

    [Fact]
    public void PropertyHelper_RefusesAProjectDocumentAndAnInvalidGroup()
    {
        UIApplication ui = TestHost.NewSession();
        Document project = ui.Application.NewProjectDocument(TestHost.Template);
        var manufacturer = new PropertyEntity(0, -5000100, "Manufacturer", "Alvifen", -1, false, 1, 5);
        // A project document is refused with the resource message before any property is handled.
        var ex = Assert.Throws<ArgumentException>(() => PropertyHelper.SetIdentityParameters(project, new[] { manufacturer }));
        Assert.Equal(Resource.INPUT_DOCUMENT_IN_NOT_FAMILY_MESSAGE, ex.Message);

        Document doc = TestHost.NewFamilyDocument(ui);
        var badGroup = new PropertyEntity(0, 1, "Broken", "x", -1, false, 1, 6);
        var invalid = Assert.Throws<InvalidParameterException>(() => PropertyHelper.SetIdentityParameters(doc, new[] { manufacturer, badGroup }));
        Assert.Equal("6", invalid.Parameters["LineNumber"]);
        // The property before it stays committed; the failing one leaves nothing and no open transaction.
        Assert.Equal("Alvifen", doc.FamilyManager.Types.Cast<FamilyType>().Single().AsString(doc.FamilyManager.get_Parameter("Manufacturer")));
        Assert.Null(doc.FamilyManager.get_Parameter("Broken"));
        // Start returns Started only if the failed call left no transaction open on the document.
        using var next = new Transaction(doc, "next");
        Assert.Equal(TransactionStatus.Started, next.Start());
    }

    [Fact]
    public void SchemaHelper_UpdateFamilyEntity_ReplacesTheStoredEntity()
    {
        Document doc = TestHost.NewFamilyDocument(TestHost.NewSession());
        Family family = doc.OwnerFamily;

        // Each helper call runs inside its own TestHost transaction.
        TestHost.InTransaction(doc, () => SchemaHelper.SetFamilyEntity(family, "A.altf"));
        TestHost.InTransaction(doc, () => SchemaHelper.UpdateFamilyEntity(family, "B.altf", new List<int> { 1, 2 }));
        Assert.Equal("B.altf", SchemaHelper.GetFamilySchemaFilePath(family));
        Assert.Equal(new[] { 1, 2 }, SchemaHelper.GetFamilySchemaElementsId(family));

        // An update with the same path replaces the id list rather than appending to it, so [1, 2]
        // becomes [3].
        TestHost.InTransaction(doc, () => SchemaHelper.UpdateFamilyEntity(family, "B.altf", new List<int> { 3 }));
        Assert.Equal(new[] { 3 }, SchemaHelper.GetFamilySchemaElementsId(family));
    }
}

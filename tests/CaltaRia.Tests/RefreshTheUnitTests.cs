/*
 * Builds a unit from the sample unit.altf with CreateAirTerminalCommand, then checks
 * RefreshTheUnitCommand against the file path stored in the family's schema. One test edits that
 * file and runs the command through Execute. It expects every previously stored element to be
 * deleted and replaced by new families, instances and connectors, whose ids are stored again under
 * the same path. The other test deletes the file and expects a FileNotFoundException that leaves
 * both the elements and the stored ids untouched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CaltaRia.Commands;
using CaltaRia.Helpers;
using Xunit;

namespace CaltaRia.Tests;

/// <summary>
/// Rebuilding a unit from the file stored in the family's schema, and the refusal when that file is gone.
/// </summary>
public class RefreshTheUnitTests
{
    /// <summary>
    /// Geometry comes back in feet, so lengths are multiplied by this to compare them in
    /// millimetres.
    /// </summary>
    private const double MillimetresPerFoot = 304.8;

    /// <summary>
    /// Each test gets a fresh session and its own temporary copy of unit.altf, so editing or
    /// deleting it never touches the data file.
    /// </summary>
    private static (UIApplication session, Document document, string path) Build()
    {
        UIApplication session = TestHost.NewSession();
        Document document = TestHost.NewFamilyDocument(session);
        string path = TestHost.WriteInput(File.ReadAllLines(TestHost.DataFile("unit.altf")));
        // Checked here so that a later failure points at the refresh, not at the first build.
        Assert.Equal(Result.Succeeded, new CreateAirTerminalCommand().CreateAirTerminal(session, document, path));
        return (session, document, path);
    }

    private static List<int> StoredIds(Document document) =>
        SchemaHelper.GetFamilySchemaElementsId(document.OwnerFamily).ToList();

    /// <summary>The loaded module families (not the document's own family), in load order.</summary>
    private static List<Family> Families(Document document) =>
        document.Elements.OfType<Family>().Where(f => f.Id != document.OwnerFamily.Id).OrderBy(f => f.Id.Value).ToList();

    /// <summary>Extent along X, Y, Z, in millimetres, of the family's first solid (the module's box).</summary>
    private static double[] BoxSize(Family family)
    {
        var symbol = (FamilySymbol)family.Document.GetElement(family.GetFamilySymbolIds().First());
        Solid box = symbol.get_Geometry(new Options()).OfType<Solid>().First();
        // The corners of each planar face's UV bounding box, evaluated back to model points, give
        // the points whose spread measures the solid.
        var corners = box.Faces.OfType<PlanarFace>().SelectMany(face =>
        {
            BoundingBoxUV uv = face.GetBoundingBox();
            return new[]
            {
                face.Evaluate(new UV(uv.Min.U, uv.Min.V)), face.Evaluate(new UV(uv.Max.U, uv.Min.V)),
                face.Evaluate(new UV(uv.Min.U, uv.Max.V)), face.Evaluate(new UV(uv.Max.U, uv.Max.V)),
            };
        }).ToList();
        // For each axis, max minus min of the corners, converted and rounded to three decimals so
        // floating-point noise cannot break equality; 3.2808399 ft × 304.8 rounds to 1000.0.
        return new Func<XYZ, double>[] { p => p.X, p => p.Y, p => p.Z }
            .Select(axis => Math.Round((corners.Max(axis) - corners.Min(axis)) * MillimetresPerFoot, 3))
            .ToArray();
    }

    [Fact]
    public void Refresh_ReplacesTheLastBuildWithOneFromTheChangedFile()
    {
        var (session, document, path) = Build();
        List<int> oldIds = StoredIds(document);
        Assert.Equal(2, Families(document).Count);
        Assert.Equal(3, document.Elements.OfType<ConnectorElement>().Count());
        Assert.Equal(new[] { 1000.0, 600, 800 }, BoxSize(Families(document)[0]));

        // Module 1 goes from 1000 x 800 x 600 (X, Z, Y) to 1200 x 900 x 700, and its oval connector is removed.
        List<string> lines = File.ReadAllLines(path).ToList();
        lines[1] = "1;1;189;1200;900;700;0;0;0";
        // Confirms that index 4 is the oval connector's line before removing it.
        Assert.StartsWith("2;1;1;15;Oval;", lines[4]);
        lines.RemoveAt(4);
        File.WriteAllLines(path, lines);

        // Execute works on the active UI document, so the refresh must land on this document.
        Assert.Same(document, session.ActiveUIDocument.Document);
        string message = string.Empty;
        Result result = new RefreshTheUnitCommand().Execute(new ExternalCommandData { Application = session }, ref message, new ElementSet());

        Assert.Equal(Result.Succeeded, result);
        Assert.All(oldIds, id => Assert.Null(document.GetElement(new ElementId(id))));

        List<Family> families = Families(document);
        Assert.Equal(2, families.Count);
        Assert.Equal(new[] { 1200.0, 700, 900 }, BoxSize(families[0]));
        // The second module is untouched by the edit and keeps its size.
        Assert.Equal(new[] { 500.0, 600, 800 }, BoxSize(families[1]));
        List<FamilyInstance> instances = document.Elements.OfType<FamilyInstance>().ToList();
        // One instance per family, matched by family id after ordering both sides.
        Assert.Equal(families.Select(f => f.Id), instances.Select(i => i.Symbol.Family.Id).OrderBy(id => id.Value));
        List<ConnectorElement> connectors = document.Elements.OfType<ConnectorElement>().ToList();
        // Three connectors before, minus the removed oval one.
        Assert.Equal(2, connectors.Count);

        List<int> newIds = StoredIds(document);
        // No id from the first build is reused.
        Assert.Empty(newIds.Intersect(oldIds));
        Assert.All(newIds, id => Assert.NotNull(document.GetElement(new ElementId(id))));
        IEnumerable<ElementId> built = families.Select(f => f.Id).Concat(instances.Select(i => i.Id)).Concat(connectors.Select(c => c.Id));
        // Every family, instance and connector the refresh built is recorded in the schema.
        Assert.All(built, id => Assert.Contains((int)id.Value, newIds));
        Assert.Equal(path, SchemaHelper.GetFamilySchemaFilePath(document.OwnerFamily));
    }

    [Fact]
    public void Refresh_WhenTheStoredFileIsGone_ThrowsAndLeavesTheDocumentUnchanged()
    {
        var (session, document, path) = Build();
        List<long> elementsBefore = document.Elements.Select(e => e.Id.Value).ToList();
        List<int> storedBefore = StoredIds(document);
        File.Delete(path);

        // Called directly rather than through Execute, so the exception reaches the test.
        var exception = Assert.Throws<FileNotFoundException>(() => new RefreshTheUnitCommand().RefreshTheUnit(session, document));

        Assert.Equal($"File '{path}' does not exist.", exception.Message);
        // Same ids in the same order means no element was added or removed.
        Assert.Equal(elementsBefore, document.Elements.Select(e => e.Id.Value));
        Assert.Equal(storedBefore, StoredIds(document));
        Assert.Equal(path, SchemaHelper.GetFamilySchemaFilePath(document.OwnerFamily));
    }
}

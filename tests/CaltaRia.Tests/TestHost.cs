using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

// The plug-in and the host's stand-in keep static state (schemas, saved documents, ribbon buttons).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CaltaRia.Tests;

/// <summary>
/// Starts a session of the host's stand-in the way the host program does, with the template beside the plug-in.
/// </summary>
internal static class TestHost
{
    public static string Folder => AppDomain.CurrentDomain.BaseDirectory;

    public static string Template => Directory.GetFiles(Path.Combine(Folder, "Template"), "*.rfa", SearchOption.AllDirectories).First();

    public static string DataFile(string name) => Path.Combine(Folder, "Data", name);

    public static UIApplication NewSession() => new UIApplication(new Application { FamilyTemplatePath = Folder });

    /// <summary>Creates a family document from the template and makes it the active UI document.</summary>
    public static Document NewFamilyDocument(UIApplication session)
    {
        Document document = session.Application.NewFamilyDocument(Template);
        session.ActiveUIDocument = new UIDocument(document);
        return document;
    }

    public static void InTransaction(Document document, Action action)
    {
        using var transaction = new Transaction(document, "test");
        transaction.Start();
        action();
        transaction.Commit();
    }

    /// <summary>Writes the lines to a new temporary .altf file and returns its path.</summary>
    public static string WriteInput(params string[] lines)
    {
        string path = Path.Combine(Path.GetTempPath(), $"caltaria-{Guid.NewGuid():N}.altf");
        File.WriteAllLines(path, lines);
        return path;
    }
}

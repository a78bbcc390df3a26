/*
 * Checks how the plug-in's event handlers switch the Create and Validate buttons, and that closing
 * the application removes temporary family files. Most tests share one session built by
 * SubscribedSession. They raise events by creating, activating or closing documents in it, or by
 * raising ApplicationClosing, and then read the buttons. Documents opened by earlier tests stay in
 * that session, so each test presets the buttons or closes every open document itself. The dialog
 * test uses a session of its own and calls the handler directly.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using CaltaRia.Helpers;
using CaltaRia.Properties;
using Xunit;

namespace CaltaRia.Tests;

/// <summary>
/// One session with the plug-in's events subscribed and its two buttons on the ribbon, as OnStartup leaves them.
/// Shared by every test of the class, because the subscriber keeps the first buttons it finds.
/// </summary>
public sealed class SubscribedSession
{
    public SubscribedSession()
    {
        Session = TestHost.NewSession();
        var controlled = new UIControlledApplication(Session);
        AlvifenEventSubscriber.SubscribeEventsToApp(controlled);
        controlled.CreateRibbonTab(Resource.RIBBON_TAB_NAME);
        RibbonPanel panel = controlled.CreateRibbonPanel(Resource.RIBBON_TAB_NAME, Resource.RIBBON_PANEL_NAME);
        string assembly = typeof(AlvifenEventSubscriber).Assembly.Location;
        Create = panel.AddItem(new PushButtonData(Constants.CREATE_BUTTON_NAME, "Create", assembly, "CaltaRia.Commands.CreateAirTerminalCommand"));
        Validate = panel.AddItem(new PushButtonData(Constants.REFRESH_BUTTON_NAME, "Validate", assembly, "CaltaRia.Commands.RefreshTheUnitCommand"));
    }

    public UIApplication Session { get; }
    public RibbonItem Create { get; }
    public RibbonItem Validate { get; }

    /// <summary>Sets both buttons by hand, so that only the event under test can bring them to the expected state.</summary>
    public void SetButtons(bool create, bool validate)
    {
        Create.Enabled = create;
        Validate.Enabled = validate;
    }

    public void AssertButtons(bool create, bool validate)
    {
        Assert.Equal(create, Create.Enabled);
        Assert.Equal(validate, Validate.Enabled);
    }
}

public class EventSubscriberTests : IClassFixture<SubscribedSession>
{
    private readonly SubscribedSession host;

    public EventSubscriberTests(SubscribedSession host) { this.host = host; }

    /// <summary>
    /// The three kinds are a project, a plain family, and a family whose owner family already
    /// carries the schema entity.
    /// </summary>
    public enum Kind { Project, Family, FamilyWithSchema }

    /// <summary>
    /// A dummy file path is enough: the tests only need the entity to be present on the owner
    /// family.
    /// </summary>
    private static void WriteSchema(Document document) =>
        TestHost.InTransaction(document, () => SchemaHelper.SetFamilyEntity(document.OwnerFamily, "x.altf"));

    [Theory]
    [InlineData(Kind.Project, false, false)]
    [InlineData(Kind.Family, true, false)]
    [InlineData(Kind.FamilyWithSchema, false, true)]
    public void DocumentEvents_SetTheButtonsByTheKindOfDocument(Kind kind, bool create, bool validate)
    {
        UIApplication session = host.Session;
        if (kind == Kind.Project)
        {
            // The buttons are set to the opposite of the expected state, so a pass shows the event
            // changed both of them.
            host.SetButtons(!create, !validate);
            session.Application.NewProjectDocument(TestHost.Template); // raises DocumentCreated
        }
        else
        {
            // The schema is written and the buttons preset before activation, so ViewActivated
            // sees the finished document.
            Document document = session.Application.NewFamilyDocument(TestHost.Template);
            if (kind == Kind.FamilyWithSchema) WriteSchema(document);
            host.SetButtons(!create, !validate);
            session.Activate(document); // raises ViewActivated
        }

        host.AssertButtons(create, validate);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DocumentClosed_EnablesCreateOnlyWhenNoDocumentIsLeft(bool closeAll)
    {
        UIApplication session = host.Session;
        session.Application.NewProjectDocument(TestHost.Template);
        session.Application.NewProjectDocument(TestHost.Template);
        // Opening project documents has turned both buttons off.
        host.AssertButtons(false, false);

        var open = session.Application.Documents.ToList();
        // Every document of the shared session is taken, including ones left by other tests; when
        // closeAll is false the last one stays open.
        foreach (Document document in closeAll ? open : open.Take(open.Count - 1))
            document.Close(false); // raises DocumentClosed

        // Create comes back only once no document is left, and Validate stays off either way.
        Assert.Equal(closeAll, session.Application.Documents.IsEmpty);
        if (closeAll) host.AssertButtons(true, false);
        else host.AssertButtons(false, false);
    }

    [Theory]
    [InlineData(null, 1)]
    [InlineData(Kind.FamilyWithSchema, 1)]
    [InlineData(Kind.Family, null)]
    public void DialogBoxShowing_IsAnsweredWithOneOnlyWithoutADocumentOrForABuiltFamily(Kind? active, int? expected)
    {
        // A fresh session guarantees that no document from another test is active when none is
        // wanted.
        UIApplication session = TestHost.NewSession();
        if (active is not null)
        {
            Document document = TestHost.NewFamilyDocument(session);
            if (active == Kind.FamilyWithSchema) WriteSchema(document);
        }
        // Result stays null when the handler does not answer. It is 1 with no document or with a
        // family holding the schema.
        var args = new DialogBoxShowingEventArgs("id");

        AlvifenEventSubscriber.Application_DialogBoxShowing(session, args);

        Assert.Equal(expected, args.Result);
    }

    [Fact]
    public void ApplicationClosing_DeletesTheTemporaryFileAndItsBackupsOnly()
    {
        string folder = Path.Combine(Path.GetTempPath(), "caltaria-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // The registered file and its numbered backup must go. A different .rfa file and a
        // non-.rfa file sharing the prefix must survive.
        string[] removed = { "unit.rfa", "unit.0001.rfa" };
        foreach (string name in removed.Append("other.rfa").Append("unit_notes.txt"))
            File.WriteAllText(Path.Combine(folder, name), name);
        AlvifenDocumentHelper.AddTemporaryDocument(Path.Combine(folder, "unit.rfa"));

        try
        {
            // Raised on the shared session, whose subscriber handles ApplicationClosing.
            host.Session.RaiseApplicationClosing();

            Assert.Equal(new[] { "other.rfa", "unit_notes.txt" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
        }
        finally
        {
            // The folder is removed even when the assertion fails.
            Directory.Delete(folder, true);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CaltaRia.Helpers;
using CaltaRia.Properties;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using NLog;
using Result = Autodesk.Revit.UI.Result;

namespace CaltaRia.Commands;

/// <summary>
/// Command class that rebuilds the unit from the input file stored in the family's schema.
/// </summary>
[Transaction(TransactionMode.Manual)]
public class RefreshTheUnitCommand : IExternalCommand
{
    private Logger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Deletes the elements that the last build created and builds the unit again from the same file.
    /// </summary>
    /// <param name="commandData">Data about the command invocation.</param>
    /// <param name="message">A message to display.</param>
    /// <param name="elements">A set of elements (not used in this implementation).</param>
    /// <returns>The result of the execution.</returns>
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        try
        {
            logger.Info("RefreshTheUnit command execution begin.");

            var uiApp = commandData.Application;
            return RefreshTheUnit(uiApp, uiApp.GetActiveDocument());
        }
        catch (Exception exception)
        {
            logger.Error(exception);
            MessageBox.Show(exception.Message, Resource.ALVIFEN_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return Result.Failed;
        }
        finally
        {
            logger.Info("RefreshTheUnit command execution finished.");
        }
    }

    /// <summary>
    /// Rebuilds the unit of the document's family; throws, changing nothing, when the stored file no longer exists.
    /// </summary>
    /// <param name="application">The Revit UI application.</param>
    /// <param name="document">The family document built by the Create command.</param>
    /// <returns>The result of the new build.</returns>
    internal Result RefreshTheUnit(UIApplication application, Document document)
    {
        Family family = document.OwnerFamily;
        string pathToFile = SchemaHelper.GetFamilySchemaFilePath(family);
        if (!File.Exists(pathToFile))
        {
            throw new FileNotFoundException(string.Format(Resource.FILE_NOT_FOUND_MESSAGE, pathToFile), pathToFile);
        }

        // The families with their instances, the connectors and the identity parameters of the last build.
        List<ElementId> oldElements = SchemaHelper.GetFamilySchemaElementsId(family)
            .Select(id => new ElementId(id)).ToList();
        using (Transaction transaction = new Transaction(document, Resource.DELETE_OLD_ELEMENTS))
        {
            transaction.Start();
            document.Delete(oldElements);
            transaction.Commit();
        }

        return new CreateAirTerminalCommand().CreateAirTerminal(application, document, pathToFile);
    }
}

/*
 * Lets the user pick a CSV file in Revit, parses it into an AlvifenData and passes it to
 * AlvifenFamilies to build the project. Execute attaches a dialog-box handler for the length of
 * the command and an Idling handler that, on its first run after the command returns, zooms the
 * active view to fit. Repeated component IDs only raise a warning. CreateAirTerminal shows and
 * logs its own errors and returns Failed, while Execute catches what is thrown outside it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CaltaRia.Entities;
using CaltaRia.Exceptions;
using CaltaRia.Extensions;
using CaltaRia.Helpers;
using CaltaRia.Properties;
using CaltaRia.Reader;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using NLog;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Result = Autodesk.Revit.UI.Result;

namespace CaltaRia.Commands;

/// <summary>
/// Command class for creating air terminal objects from a data file.
/// </summary>
[Transaction(TransactionMode.Manual)]
public class CreateAirTerminalCommand : IExternalCommand
{
    /// <summary>
    /// Set by CreateAirTerminal and kept on the instance after the call.
    /// </summary>
    private AlvifenData data = null;
    private Logger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Executes the command to create air terminal objects.
    /// </summary>
    /// <param name="commandData">Data about the command invocation.</param>
    /// <param name="message">A message to display.</param>
    /// <param name="elements">A set of elements (not used in this implementation).</param>
    /// <returns>The result of the execution.</returns>
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        try
        {
            logger.Info("CreateAirTerminal command execution begin.");
            
            if (commandData is not null && commandData.Application is not null)
            {
                commandData.Application.DialogBoxShowing += AlvifenEventSubscriber.Application_DialogBoxShowing;
                // This handler is not removed in the finally block. ZoomToFit removes itself, so
                // the zoom runs once, when Revit next goes idle after the command.
                commandData.Application.Idling += ZoomToFit;
            }
            
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = Properties.Resource.CSV_FILE_FILTER
            };
            
            // If the user cancels or gets an empty file name, control falls through to the
            // Succeeded return at the end.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string pathToFile = dialog.FileName;
                
                if (!string.IsNullOrEmpty(pathToFile))
                {
                    var uiApp = commandData.Application;
                    var document = uiApp.GetActiveDocument();
                    // CreateAirTerminal catches its own exceptions, so a build failure comes back
                    // here as Failed rather than reaching the catch below. The finally block still
                    // runs.
                    return CreateAirTerminal(uiApp, document, pathToFile);
                }
            }
        }
        catch (Exception exception)
        {
            logger.Error(exception);
            System.Windows.Forms.MessageBox.Show(exception.Message, Properties.Resource.ALVIFEN_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return Result.Failed;
        }
        finally
        {
            // Runs on every exit path, including the early return and the catch, so the dialog
            // handler lives only for the command.
            if (commandData is not null && commandData.Application is not null)
            {
                commandData.Application.DialogBoxShowing -= AlvifenEventSubscriber.Application_DialogBoxShowing;
            }
            logger.Info("CreateAirTerminal command execution finished.");
        }

        return Result.Succeeded;
    }

    private void ZoomToFit(object sender, IdlingEventArgs e)
    {
        try
        {
            UIApplication uiApp = sender as UIApplication;
            // Unsubscribes first, so the handler runs once even if a later step returns early or
            // throws.
            uiApp.Idling -= ZoomToFit;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            if (uiDoc is null) return;

            var uiViews = uiDoc.GetOpenUIViews();
            if (uiViews is null) return;

            // Picks the open UI view whose ID matches the active view. If none matches, uiView is
            // null and the zoom is skipped.
            var uiView = uiViews.FirstOrDefault(v => v.ViewId == uiApp.ActiveUIDocument.ActiveView.Id);

            uiView?.ZoomToFit();
        }
        catch (Exception exception)
        {
            // Only logged, with no message box, because this runs from Idling after the command
            // has returned.
            logger.Error(exception);
        }
    }
    
    /// <summary>
    /// Creates air terminal objects from the specified file.
    /// </summary>
    /// <param name="application">The Revit UI application.</param>
    /// <param name="document">The Revit document.</param>
    /// <param name="pathToFile">The path to the data file.</param>
    /// <returns>The result of the execution.</returns>
    public Result CreateAirTerminal(UIApplication application, Document document, string pathToFile)
    {
        try
        {
            data = ReaderCSV.Deserialize<AlvifenData>(pathToFile);
            // Modules and doors expose ComponentID through IReferenceableEntity. If the IDs
            // repeat, for example modules 1 and 2 plus door 2, the user is warned but the build
            // still goes on.
            if (!data.Entities.OfType<IReferenceableEntity>().Select(x => x.ComponentID).AllUnique())
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resource.UNUNIQUE_IDS_WARNING_MESSAGE,
                    Properties.Resource.ALVIFEN_WARNING_LABEL,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                logger.Warn(Properties.Resource.UNUNIQUE_IDS_WARNING_MESSAGE);
            }

            var alvifen = new AlvifenFamilies(application, document, pathToFile, AlvifenExternalApplication.TempDirectory);
            alvifen.BuildProject(data);
            return Result.Succeeded;
        }
        catch (TargetInvocationException exception)
        {
            // An exception thrown inside a reflection-invoked call arrives wrapped, so the inner
            // exception's message is the one shown.
            var message = exception.InnerException.Message;
            System.Windows.Forms.MessageBox.Show(message,
                Resource.ALVIFEN_ERROR, MessageBoxButtons.OK,  MessageBoxIcon.Error);
            logger.Error(exception);
        }
        catch (AlvifenException exception)
        {
            System.Windows.Forms.MessageBox.Show(exception.Message,
                Resource.ALVIFEN_ERROR, MessageBoxButtons.OK,  MessageBoxIcon.Error);
            logger.Error(exception);
        }
        catch (Exception exception)
        {
            System.Windows.Forms.MessageBox.Show(exception.Message,
                Resource.ALVIFEN_ERROR, MessageBoxButtons.OK,  MessageBoxIcon.Error);
            logger.Error(exception);
        }

        // Reached after any of the three catches.
        return Result.Failed;
    }
}

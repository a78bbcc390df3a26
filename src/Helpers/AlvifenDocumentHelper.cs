/*
 * Returns the document to work on: the active one if a UI document is open, otherwise a new family
 * document made from a template, with a reference plane added and shown inside a transaction. The
 * template path is found by trying three locations in a fixed order, and the call throws
 * FileNotFoundException when none exists. A static list collects temporary file paths.
 * DeleteTemporaryDocuments removes each path from disk together with files sharing its base name,
 * and keeps any path whose deletion failed so a later call can try it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CaltaRia.Entities;
using CaltaRia.Enumeration;
using CaltaRia.Exceptions;
using CaltaRia.Properties;
using NLog;
using CaltaRia.Extensions;

namespace CaltaRia.Helpers;

internal static class AlvifenDocumentHelper
{
    /// <summary>
    /// The bubble end, free end and cut vector passed to NewReferencePlane: a plane running from -Y
    /// to +Y whose cut vector is Z.
    /// </summary>
    private static XYZ[] coordinatesArray = new[]
    {
        -XYZ.BasisY,
        XYZ.BasisY,
        XYZ.BasisZ
    };

    /// <summary>
    /// Paths stay in this static list across calls until DeleteTemporaryDocuments deletes their
    /// files without an exception.
    /// </summary>
    private static List<string> temporaryFiles = new();

    private static Logger logger = LogManager.GetCurrentClassLogger();

    public static Document GetActiveDocument(this UIApplication uIApplication)
    {
        // Throws on a null application before ActiveUIDocument is read.
        uIApplication.ThrowIfNull(nameof(uIApplication));

        var uIDocument = uIApplication.ActiveUIDocument;
        if (uIDocument is null)
        {
            // The new family document is not opened in the UI; the UIDocument built below only
            // wraps it.
            var document = NewMechanicalDocument(uIApplication);
            using (Transaction transaction = new(document, Resource.OPEN_AND_ACTIVE_DOC_TRANSACTION_NAME))
            {
                transaction.Start();
                FilteredElementCollector collector = new(document);
                var view3ds = collector.OfClass(typeof(View3D)).ToElements();
                // The first 3D view found, or null when the template holds no View3D.
                var view3D = view3ds.FirstOrDefault() as View3D;
                uIDocument = new UIDocument(document);
                // The plane is created after transaction.Start because Revit rejects model changes
                // made outside an open transaction.
                var refPlane = document.FamilyCreate.NewReferencePlane(coordinatesArray[0], coordinatesArray[1],
                    coordinatesArray[2], view3D);
                uIDocument.RefreshActiveView();
                uIDocument.ShowElements(refPlane);
                transaction.Commit();
                // Returning inside the using block disposes the transaction after Commit has
                // already run.
                return document;
            }
        }

        return uIDocument.Document;
    }

    public static Document NewMechanicalDocument(UIApplication uiApplication)
    {
        var pathFamilyTemplate = GetTemplateDirectory(uiApplication);
        var document = uiApplication.Application.NewFamilyDocument(pathFamilyTemplate);
        return document;
    }

    public static string GetTemplateDirectory(UIApplication uiApplication)
    {
        // Appends the same relative folder and file name to each candidate root, so only the root
        // differs between the three attempts.
        Func<string, string> combine = x => Path.Combine(x, Constants.PATH_TO_FAMILY_TEMPLATE, Resource.TEMPLATE_FILE_NAME);
        var path = combine(uiApplication.Application.FamilyTemplatePath);
        if (!File.Exists(path))
        {
            // Second attempt uses the parent of FamilyTemplatePath, e.g. root "C:\T\English"
            // becomes "C:\T" before combine runs.
            var fallbackFamilyTemplatePath2023 = Directory.GetParent(uiApplication.Application.FamilyTemplatePath).FullName;
            var fallbackPath = combine(fallbackFamilyTemplatePath2023);
            if (!File.Exists(fallbackPath))
            {
                // Third attempt is rooted at the machine-wide application data folder.
                var newPath = combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                if (File.Exists(newPath))
                {
                    fallbackPath = newPath;

                }
                else
                {
                    logger.Error("Unable to find template directory " + path);
                    // The message and exception name the first candidate path, not the fallback
                    // paths that were also tried.
                    throw new FileNotFoundException(string.Format(Resource.FAMILY_TEMPLATE_NOT_FOUND_ERROR_MESSAGE, path), path);
                }
            }

            return fallbackPath;
        }

        return path;
    }

    public static void AddTemporaryDocument(string path)
    {
        temporaryFiles.Add(path);
    }

    public static void DeleteTemporaryDocuments()
    {
        // Iterates over a copy because the loop removes entries from temporaryFiles, and changing
        // a List during its own foreach throws InvalidOperationException.
        var docs = new List<string>(temporaryFiles);
        foreach(var doc in docs)
        {
            try
            {
                var name = Path.GetFileNameWithoutExtension(doc);
                var directory = Path.GetDirectoryName(doc);
                // Deletes the file and its backups: "x.rfa" also removes "x.0001.rfa", but not
                // "xy.txt" in the same folder.
                var newFiles = Directory.EnumerateFiles(directory, name + ".*")
                    .ToList();
                newFiles.ForEach(x => File.Delete(x));
                // The path is dropped only after every matching file was deleted; if a delete
                // throws, some files may already be gone while the path stays listed.
                temporaryFiles.Remove(doc);
            } catch (Exception e)
            {
                // Logs and swallows the error so the remaining paths are still processed.
                logger.Error(e);
            }

        }
    }
}

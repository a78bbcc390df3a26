using Autodesk.Revit.DB;
using CaltaRia.Extensions;

namespace CaltaRia.Helpers
{
    internal static class GeometryElementUtil
    {
        /// <summary>
        /// Holt das GeometryElement-Objekt für ein Revit-Element mit allen Referenzen.
        /// </summary>
        /// <param name="document">Das Revit-Dokument, in dem sich das Element befindet.</param>
        /// <param name="element">Das Element, dessen Geometrie abgerufen werden soll.</param>
        /// <returns>Das GeometryElement des Elements.</returns>
        public static GeometryElement GetGeometryElement(Document document, Element element)
        {
            document.ThrowIfNull(nameof(document));
            element.ThrowIfNull(nameof(element));

            // Geometry options come from the document's application so the returned geometry
            // belongs to that session.
            var options = document.Application.Create.NewGeometryOptions();
            // Without references the faces cannot be painted or used to host sketch planes later.
            options.ComputeReferences = true; // Referenzen für die Geometrie aktivieren
            return element.get_Geometry(options);
        }
    }
}

/*
 * Narrows an ElementId's Value to an int through an explicit cast.
 */
using Autodesk.Revit.DB;

namespace CaltaRia.Extensions
{
    internal static class ElementExtensions
    {
        public static int GetIntegerValue(this ElementId elementId)
        {
            return (int)elementId.Value;
        }
    }
}

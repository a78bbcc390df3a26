/*
 * Extension methods returning a bounding box's center as the midpoint of its Min and Max, and a UV
 * box's Min corner.
 */
using Autodesk.Revit.DB;

namespace CaltaRia
{
    internal static class BoundingBoxExtensions
    {
        public static UV GetCenter(this BoundingBoxUV boundingBox) => (boundingBox.Min + boundingBox.Max) / 2;
        public static XYZ GetCenter(this BoundingBoxXYZ boundingBox) => (boundingBox.Min + boundingBox.Max) / 2;

        public static UV GetBottomLeft(this BoundingBoxUV boundingBox) => new UV(boundingBox.Min.U, boundingBox.Min.V);
    }
}

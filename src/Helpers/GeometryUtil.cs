/*
 * Builds solid family geometry in a Revit family document: connector and door outlines sketched on
 * a planar face, and box-shaped modules in world coordinates. Each public method turns entity
 * sizes and offsets into a closed CurveArrArray, places it on a sketch plane taken from the face
 * or from world axes, and extrudes it. Doors also get a swing volume revolved about one edge of
 * their outline and painted with a translucent material. Every creation step starts and commits
 * its own Transaction, so callers must not hold an open transaction on the family document.
 */
using System;
using CaltaRia.Entities;
using CaltaRia.Enumeration;
using CaltaRia.Extensions;
using CaltaRia.Properties;
using Autodesk.Revit.DB;
using NLog;

namespace CaltaRia.Helpers
{
    internal static class GeometryUtil
    {
        /// <summary>
        /// Used by the extrusion and revolution helpers, which log an exception here before
        /// rethrowing it.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Create connector geometry
        /// </summary>
        /// <param name="familyDocument">Revit family document</param>
        /// <param name="connector">Connector entity</param>
        /// <param name="face">Revit planar face</param>
        /// <returns>Extrusion object representing connector geometry</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static Extrusion? CreateConnectorGeometry(Document familyDocument, ConnectorEntity connector, FaceType facetype, PlanarFace face)
        {
            familyDocument.ThrowIfNull(nameof(familyDocument));
            connector.ThrowIfNull(nameof(connector));
            face.ThrowIfNull(nameof(face));

            // Exit if connector length is zero
            if (connector.Length == 0)
                return null;

            // Get curve array for connector shape
            CurveArrArray? curveArray = GetCurveArrayForConnector(face, connector);
            // A shape other than Rectangle, Round or Oval yields no profile, so the caller gets
            // null, the same result as a zero length.
            if (curveArray == null)
                return null;

            // The plane reuses the face's origin and axes, so the extrusion of connector.Length
            // runs along the face normal from the sketched outline.
            var plane = GetPlane(face);

            return CreateConnectorExtrusion(familyDocument, connector.Length, curveArray, plane);
        }

        /// <summary>
        /// Builds a thin rectangular door slab on the face and, when the door has an opening angle,
        /// a revolved swing volume from the same outline; only the slab is returned.
        /// </summary>
        public static Extrusion? CreateDoorGeometry(Document familyDocument, DoorEntity door, PlanarFace face)
        {
            familyDocument.ThrowIfNull(nameof(familyDocument));
            face.ThrowIfNull(nameof(face));

            // As with rectangular connectors, DimY and PosY become the size and offset along face
            // U, and DimX and PosX those along V.
            CurveArrArray? curveArray = CreateRectangularCurveArrArray(face, door.DimY, door.DimX, door.PosY, door.PosX);
            if (curveArray == null)
                return null;

            var plane = GetPlane(face);

            double extrudeDepth = UnitsHelper.ConvertToInternal(Constants.DOOR_THICKNESS_MM); // 1mm converted to internal units.
            // The slab's transaction commits before CreateDoorSpacing starts its own, and both use
            // the same curveArray and plane.
            var extrusion = CreateConnectorExtrusion(familyDocument, extrudeDepth, curveArray, plane);

            // Create door spacing
            CreateDoorSpacing(familyDocument, door, curveArray, plane);

            return extrusion;
        }

        /// <summary>
        /// Builds an axis-aligned box: the rectangle from (PosX, PosY) to (PosX+DimX, PosY+DimY) at
        /// height PosZ, extruded up by DimZ. Example: Pos (0,0,1) and Dim (2,3,4) give x 0..2, y
        /// 0..3, z 1..5.
        /// </summary>
        public static Extrusion CreateModuleExtrusion(Document familyDocument, ModuleEntity module)
        {
            var origin = new XYZ(module.PosX, module.PosY, module.PosZ);
            var size = new XYZ(module.DimX, module.DimY, module.DimZ);

            var curveArray = CreateRectangularCurveArrArray(origin.X, origin.Y, origin.Z, size.X, size.Y);

            Extrusion? extrusion = null;
            // There is no catch here, so a failure propagates unlogged, and disposing the
            // uncommitted transaction rolls it back.
            using (Transaction tx = new Transaction(familyDocument, Resource.CREATE_EXTRUSION_TRANSACTION_NAME))
            {
                tx.Start();

                // The sketch plane is normal to Z and passes through the module origin, so the
                // rectangle at constant Z lies in it.
                var sketchPlane = GetSketchPlane(familyDocument, origin);
                extrusion = familyDocument.FamilyCreate.NewExtrusion(true, curveArray, sketchPlane, size.Z);

                tx.Commit();
            }

            return extrusion;
        }

        /// <summary>
        /// Create extrusion element
        /// </summary>
        /// <param name="familyDocument">Document</param>
        /// <param name="length">Length of extrusion</param>
        /// <param name="curveArrArray">Curve array array for extrusion</param>
        /// <param name="plane">Plane to host extrusion</param>
        /// <returns>Extrusion element</returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static Extrusion? CreateConnectorExtrusion(Document familyDocument, double length, CurveArrArray curveArrArray, Plane plane)
        {
            familyDocument.ThrowIfNull(nameof(familyDocument));
            curveArrArray.ThrowIfNull(nameof(curveArrArray));
            plane.ThrowIfNull(nameof(plane));

            Extrusion? extrusion = null;
            // Any exception is logged and rethrown; the throw leaves the using block before
            // Commit, so disposal rolls back the sketch plane and extrusion.
            using (Transaction tx = new Transaction(familyDocument, Resource.CREATE_EXTRUSION_TRANSACTION_NAME))
            {
                try
                {
                    tx.Start();

                    var sketchPlane = SketchPlane.Create(familyDocument, plane);
                    extrusion = familyDocument.FamilyCreate.NewExtrusion(true, curveArrArray, sketchPlane, length);

                    tx.Commit();
                }
                catch (Exception ex)
                {
                    logger.Error(ex);

                    throw;
                }
            }

            return extrusion;
        }

        /// <summary>
        /// Sweeps the profile about axis from startAngle to endAngle, passed straight to
        /// NewRevolution, which takes radians.
        /// </summary>
        private static Revolution CreateRevolution(Document familyDocument, CurveArrArray curveArrArray, Plane plane, Line axis, double startAngle, double endAngle)
        {
            familyDocument.ThrowIfNull(nameof(familyDocument));
            curveArrArray.ThrowIfNull(nameof(curveArrArray));
            plane.ThrowIfNull(nameof(plane));

            Revolution? revolution = null;
            using (Transaction tx = new Transaction(familyDocument, Resource.CREATE_REVOLUTION_FORM))
            {
                try
                {
                    tx.Start();

                    var sketchPlane = SketchPlane.Create(familyDocument, plane);
                    revolution = familyDocument.FamilyCreate.NewRevolution(true, curveArrArray, sketchPlane, axis, startAngle, endAngle);

                    tx.Commit();
                }
                catch (Exception ex)
                {
                    logger.Error(ex);

                    throw;
                }
            }

            return revolution;
        }

        /// <summary>
        /// Corners run counter-clockwise seen from +Z when both lengths are positive, and edges are
        /// indices 0 to 3 in that order.
        /// </summary>
        private static CurveArrArray CreateRectangularCurveArrArray(double x, double y, double z, double lengthX, double lengthY)
        {
            CurveArrArray curveArrArray = new CurveArrArray();
            CurveArray curveArray = new CurveArray();

            XYZ p1 = new XYZ(x, y, z);
            XYZ p2 = new XYZ(x + lengthX, y, z);
            XYZ p3 = new XYZ(x + lengthX, y + lengthY, z);
            XYZ p4 = new XYZ(x, y + lengthY, z);

            curveArray.Append(Line.CreateBound(p1, p2));
            curveArray.Append(Line.CreateBound(p2, p3));
            curveArray.Append(Line.CreateBound(p3, p4));
            curveArray.Append(Line.CreateBound(p4, p1));
            curveArrArray.Append(curveArray);

            return curveArrArray;
        }

        /// <summary>
        /// The corner is the face's UV bounding-box bottom-left shifted by (posX, posY), and dimX,
        /// dimY extend it along U and V; Evaluate maps each corner to 3D. Example: bottom-left
        /// (0,0), pos (1,2), dims (3,4) give UV corners (1,2), (1,6), (4,6), (4,2).
        /// </summary>
        private static CurveArrArray CreateRectangularCurveArrArray(PlanarFace face, double dimX, double dimY, double posX, double posY)
        {
            UV boundingBoxBottomLeft = face.GetBoundingBox().GetBottomLeft();
            UV origin = new(boundingBoxBottomLeft.U + posX, boundingBoxBottomLeft.V + posY);
            XYZ p1 = face.Evaluate(origin);

            UV secondPointUV = new UV(origin.U, origin.V + dimY);
            XYZ p2 = face.Evaluate(secondPointUV);

            UV thirdPointUV = new UV(origin.U + dimX, origin.V + dimY);
            XYZ p3 = face.Evaluate(thirdPointUV);

            UV fourthPointUV = new UV(origin.U + dimX, origin.V);
            XYZ p4 = face.Evaluate(fourthPointUV);

            // Door spacing picks its hinge edge by index: 0 is p1-p2 along V at the starting U, 1
            // is p2-p3 along U, 2 is p3-p4 along V, 3 is p4-p1 along U at the starting V.
            CurveArrArray curveArrArray = new CurveArrArray();
            CurveArray curveArray = new CurveArray();
            curveArray.Append(Line.CreateBound(p1, p2));
            curveArray.Append(Line.CreateBound(p2, p3));
            curveArray.Append(Line.CreateBound(p3, p4));
            curveArray.Append(Line.CreateBound(p4, p1));
            curveArrArray.Append(curveArray);

            return curveArrArray;
        }

        /// <summary>
        /// Unlike the rectangle, the offset point is the circle's centre; the loop is two half
        /// arcs, 0 to π and π to 2π, in a plane through that point normal to the face.
        /// </summary>
        private static CurveArrArray CreateRoundCurveArrArray(PlanarFace face, double diameter, double posX, double posY)
        {
            UV boundingBoxBottomLeft = face.GetBoundingBox().GetBottomLeft();
            UV origin = new UV(boundingBoxBottomLeft.U + posX, boundingBoxBottomLeft.V + posY);
            XYZ point = face.Evaluate(origin);
            XYZ norm = face.FaceNormal;

            double radius = diameter / 2;

            CurveArrArray curveArrArray = new CurveArrArray();
            CurveArray curveArray = new CurveArray();
            Arc arc1 = Arc.Create(Plane.CreateByNormalAndOrigin(norm, point), radius, 0, Math.PI);
            Arc arc2 = Arc.Create(Plane.CreateByNormalAndOrigin(norm, point), radius, Math.PI, 2 * Math.PI);

            curveArray.Append(arc1);
            curveArray.Append(arc2);
            curveArrArray.Append(curveArray);

            return curveArrArray;
        }

        /// <summary>
        /// The offset point is the ellipse centre, with radii of half dimX and dimY along the
        /// face's XVector and YVector; for example dimX 4 and dimY 2 give radii 2 and 1.
        /// </summary>
        private static CurveArrArray CreateOvalCurveArrArray(PlanarFace face, double dimX, double dimY, double posX, double posY)
        {
            UV boundingBoxBottomLeft = face.GetBoundingBox().GetBottomLeft();
            UV origin = new UV(boundingBoxBottomLeft.U + posX, boundingBoxBottomLeft.V + posY);
            XYZ point = face.Evaluate(origin);

            // Define the major and minor radius
            double radiusX = dimX / 2;
            double radiusY = dimY / 2;

            CurveArrArray curveArrArray = new CurveArrArray();
            CurveArray curveArray = new CurveArray();
            var ellipse = Ellipse.CreateCurve(point, radiusX, radiusY, face.XVector, face.YVector, 0.0, 2 * Math.PI);
            curveArray.Append(ellipse);
            curveArrArray.Append(curveArray);

            return curveArrArray;
        }

        private static Plane GetPlane(PlanarFace planarFace)
        {
            Plane plane = Plane.Create(new Frame(planarFace.Origin, planarFace.XVector, planarFace.YVector, planarFace.FaceNormal));

            return plane;
        }

        /// <summary>
        /// For Extrusion function
        /// </summary>
        private static SketchPlane GetSketchPlane(Document document, XYZ origin)
        {
            // Each call creates a new SketchPlane element, so it relies on the caller's open
            // transaction.
            XYZ xVector = XYZ.BasisX;
            XYZ yVector = XYZ.BasisY;
            XYZ normal = XYZ.BasisZ;
            Plane plane = Plane.Create(new Frame(origin, xVector, yVector, normal));
            SketchPlane sketchPlane = SketchPlane.Create(document, plane);

            return sketchPlane;
        }

        /// <summary>
        /// Only a non-zero OpeningAngle creates a swing volume. For OpeningAngle π/2, Left sweeps
        /// 0..π/2 and every other direction -π/2..0. The axis is the outline edge whose index is
        /// HandleLocation's integer value, so that value must be 0 to 3.
        /// </summary>
        private static void CreateDoorSpacing(Document familyDocument, DoorEntity door, CurveArrArray curveArrArray, Plane plane)
        {
            if (door.OpeningAngle != 0)
            {
                // If the opening direction is not left the opening angle should be negative
                var startAngle = (door.OpenDirection == OpenDirections.Left) ? 0 : (-door.OpeningAngle);
                var endAngle = (door.OpenDirection == OpenDirections.Left) ? (door.OpeningAngle) : 0;

                // Get revolution and create door spacing
                var revolutionDoor = CreateRevolution(familyDocument, curveArrArray, plane, curveArrArray[0][(int)door.HandleLocation] as Line, startAngle, endAngle);

                // GetDoorSpacingMaterial finishes its own transaction before ApplyMaterial opens
                // one; with null data and module, every face of the revolution gets the spacing
                // material.
                MaterialUtils.ApplyMaterial(familyDocument, revolutionDoor,
                    MaterialUtils.GetDoorSpacingMaterial(familyDocument), null, null);
            }
        }

        /// <summary>
        /// Rectangle and Oval take (DimY, DimX) as U and V sizes, Round uses DimX as its diameter,
        /// and every shape takes (PosY, PosX) as its U and V offsets.
        /// </summary>
        private static CurveArrArray? GetCurveArrayForConnector(PlanarFace face, ConnectorEntity connector)
        {
            return connector.Shape switch
            {
                ConnectorShape.Rectangle => CreateRectangularCurveArrArray(face, connector.DimY, connector.DimX, connector.PosY, connector.PosX),
                ConnectorShape.Round => CreateRoundCurveArrArray(face, connector.DimX, connector.PosY, connector.PosX),
                ConnectorShape.Oval => CreateOvalCurveArrArray(face, connector.DimY, connector.DimX, connector.PosY, connector.PosX),
                _ => null,
            };
        }
    }
}

/*
 * Finds planar faces of the solids in a geometry element by their normal direction and,
 * optionally, their origin. GetPlanarFaces gathers the candidate faces, GetFace picks the first
 * one whose normal matches a FaceType, and CreateGeometryFaceMap runs that lookup for every
 * FaceType value. Only solids directly inside the geometry element are scanned.
 */
using System;
using CaltaRia.Extensions;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using CaltaRia.Enumeration;

namespace CaltaRia.Helpers;

internal static class FaceUtil
{
    /// <summary>
    /// Origin is not passed, so each entry holds the first face with the matching normal, and
    /// FaceType values without any match are left out of the map.
    /// </summary>
    public static Dictionary<FaceType, PlanarFace> CreateGeometryFaceMap(GeometryElement geometryElement)
    {
        geometryElement.ThrowIfNull(nameof(geometryElement));

        var planarFacesList = GetPlanarFaces(geometryElement);

        // The first dictionary may hold null faces; the Where and the second ToDictionary drop
        // those keys.
        return Enum.GetValues(typeof(FaceType)).OfType<FaceType>()
            .ToDictionary(x => x, x => GetFace(x, planarFacesList))
            .Where(x => x.Value != null)
            .ToDictionary(x => x.Key, x => x.Value);
    }

    public static PlanarFace GetFace(FaceType faceType, IEnumerable<PlanarFace> planarFaces,
        XYZ origin = null)
    {
        planarFaces.ThrowIfNull(nameof(planarFaces));

        PlanarFace planarFace = null;
        // This starting value is always replaced, because every branch of the switch, default
        // included, assigns normal.
        XYZ normal = XYZ.BasisZ;

        switch (faceType)
        {
            case FaceType.XBasisNegative:
                normal = -XYZ.BasisX;
                break;
            case FaceType.YBasisNegative:
                normal = -XYZ.BasisY;
                break;
            case FaceType.XBasis:
                normal = XYZ.BasisX;
                break;
            case FaceType.YBasis:
                normal = XYZ.BasisY;
                break;
            case FaceType.ZBasis:
                normal = XYZ.BasisZ;
                break;
            case FaceType.ZBasisNegative:
                normal = -XYZ.BasisZ;
                break;
            default:
                // A zero normal can never match the unit-length FaceNormal of a face, so an
                // unlisted FaceType always yields null.
                normal = XYZ.Zero;
                break;
        }

        if (origin is null)
        {
            // When several faces share the normal, the first in enumeration order wins.
            planarFace = planarFaces.FirstOrDefault(f => f.FaceNormal.IsAlmostEqualTo(normal));
        }
        else
        {
            // Origin is compared with PlanarFace.Origin, the single point Revit reports for the
            // face, so any other point lying on the face does not match.
            planarFace = planarFaces.FirstOrDefault(f =>
                f.FaceNormal.IsAlmostEqualTo(normal) && f.Origin.IsAlmostEqualTo(origin));
        }

        return planarFace;
    }

    public static List<PlanarFace> GetPlanarFaces(GeometryElement geometryElement)
    {
        geometryElement.ThrowIfNull(nameof(geometryElement));
        List<PlanarFace> planarfaces = new List<PlanarFace>();

        // Geometry instances and other non-solid objects are skipped, as are curved faces, so the
        // list can be empty.
        foreach (GeometryObject geomobject in geometryElement)
        {
            if (geomobject is Solid geomsolid)
            {
                foreach (Face face in geomsolid.Faces)
                {
                    if (face is PlanarFace planarFace)
                    {
                        planarfaces.Add(planarFace);
                    }
                }
            }
        }

        return planarfaces;
    }
}

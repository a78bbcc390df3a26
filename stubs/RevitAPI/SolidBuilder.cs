// Stand-in for the host's API (not the host itself): builds the faces of extrusions and revolutions, doing the real geometry the plug-in asks of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    internal static class SolidBuilder
    {
        /// <summary>
        /// Sweeps the profile loops by direction*distance from where they lie. Faces: bottom cap (-d),
        /// top cap (+d), then one face per curve of each loop (planar for lines, plain otherwise).
        /// </summary>
        public static Solid Extrude(CurveArrArray profile, XYZ direction, double distance)
        {
            CheckProfile(profile);
            if (direction == null) throw new ArgumentNullException(nameof(direction));
            XYZ unit = direction.Normalize();
            if (unit.GetLength() == 0 || distance == 0) throw new ArgumentException("The extrusion needs a direction and a non-zero distance.");
            XYZ d = distance < 0 ? -unit : unit;
            XYZ offset = unit * distance;

            CurveArray loop0 = profile[0];
            List<XYZ> outline = Points(loop0);
            XYZ origin = loop0[0].GetEndPoint(0);
            XYZ capX = Perpendicular(loop0[0] switch
            {
                Line l => l.Direction,
                Arc a => a.XDirection,
                Ellipse e => e.XDirection,
                _ => Plane.AnyPerpendicular(d),
            }, d);

            var faces = new List<Face>
            {
                new PlanarFace(origin, capX, -d, outline),
                new PlanarFace(origin + offset, capX, d, outline.Select(p => p + offset).ToList()),
            };

            foreach (CurveArray loop in profile)
            {
                XYZ centroid = Centroid(Points(loop));
                foreach (Curve curve in loop)
                {
                    if (curve is Line line)
                    {
                        XYZ a = line.GetEndPoint(0), b = line.GetEndPoint(1);
                        XYZ n = line.Direction.CrossProduct(d).Normalize();
                        if (n.DotProduct((a + b) / 2 - centroid) < 0) n = -n;
                        faces.Add(new PlanarFace(a, line.Direction, n, new[] { a, b, b + offset, a + offset }));
                    }
                    else
                        faces.Add(new Face());
                }
            }
            return new Solid(faces);
        }

        /// <summary>
        /// Turns the profile about the axis (right-hand rule about axis.Direction) from startAngle to
        /// endAngle. Faces: start cap, end cap, then one plain face for the swept side.
        /// </summary>
        public static Solid Revolve(CurveArrArray profile, Line axis, double startAngle, double endAngle)
        {
            CheckProfile(profile);
            if (axis == null) throw new ArgumentNullException(nameof(axis));
            if (startAngle >= endAngle) throw new ArgumentException("The start angle must be less than the end angle.");

            CurveArray loop0 = profile[0];
            List<XYZ> outline = Points(loop0);
            XYZ centroid = Centroid(outline);
            XYZ planeNormal = NewellNormal(outline);
            XYZ first = loop0[0] is Line l ? l.Direction : null;
            XYZ k = axis.Direction, o = axis.Origin;

            PlanarFace Cap(double angle, double sign)
            {
                XYZ n = Rotate(planeNormal, k, angle);
                XYZ c = o + Rotate(centroid - o, k, angle);
                if (k.CrossProduct(c - o).DotProduct(n) * sign < 0) n = -n;
                XYZ x = first != null ? Rotate(first, k, angle) : Plane.AnyPerpendicular(n);
                return new PlanarFace(o + Rotate(loop0[0].GetEndPoint(0) - o, k, angle), x, n,
                    outline.Select(p => o + Rotate(p - o, k, angle)).ToList());
            }

            return new Solid(new Face[] { Cap(startAngle, -1), Cap(endAngle, 1), new Face() });
        }

        private static void CheckProfile(CurveArrArray profile)
        {
            if (profile == null) throw new ArgumentNullException(nameof(profile));
            if (profile.IsEmpty || profile[0].IsEmpty) throw new ArgumentException("The profile has no curves.", nameof(profile));
        }

        private static List<XYZ> Points(CurveArray loop) => loop.SelectMany(c => c.Tessellate()).ToList();

        private static XYZ Centroid(List<XYZ> pts) => pts.Aggregate(XYZ.Zero, (s, p) => s + p) / pts.Count;

        /// <summary>The vector with its component along d removed, normalised; any perpendicular if that leaves nothing.</summary>
        private static XYZ Perpendicular(XYZ v, XYZ d)
        {
            XYZ p = v - v.DotProduct(d) * d;
            return p.GetLength() < 1e-9 ? Plane.AnyPerpendicular(d) : p.Normalize();
        }

        /// <summary>Unit normal of a closed loop of points (Newell's method).</summary>
        private static XYZ NewellNormal(IList<XYZ> pts)
        {
            double x = 0, y = 0, z = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                XYZ a = pts[i], b = pts[(i + 1) % pts.Count];
                x += (a.Y - b.Y) * (a.Z + b.Z);
                y += (a.Z - b.Z) * (a.X + b.X);
                z += (a.X - b.X) * (a.Y + b.Y);
            }
            XYZ n = new XYZ(x, y, z).Normalize();
            if (n.GetLength() == 0) throw new ArgumentException("The profile does not span a plane.");
            return n;
        }

        /// <summary>Rodrigues' rotation of v about the unit axis k by angle.</summary>
        private static XYZ Rotate(XYZ v, XYZ k, double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return v * c + k.CrossProduct(v) * s + k * (k.DotProduct(v) * (1 - c));
        }
    }
}

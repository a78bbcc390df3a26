// Stand-in for the host's API (not the host itself): points, curves, planes, faces and solids, doing the real geometry the plug-in asks of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);
        public static XYZ Zero => new XYZ(0, 0, 0);

        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static XYZ operator -(XYZ a) => new XYZ(-a.X, -a.Y, -a.Z);
        public static XYZ operator *(XYZ a, double s) => new XYZ(a.X * s, a.Y * s, a.Z * s);
        public static XYZ operator *(double s, XYZ a) => a * s;
        public static XYZ operator /(XYZ a, double s) => new XYZ(a.X / s, a.Y / s, a.Z / s);

        public bool IsAlmostEqualTo(XYZ other) => DistanceTo(other) <= 1e-9;
        public double DotProduct(XYZ o) => X * o.X + Y * o.Y + Z * o.Z;
        public XYZ CrossProduct(XYZ o) => new XYZ(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X);
        public double GetLength() => Math.Sqrt(DotProduct(this));
        /// <summary>Unit vector; a zero vector stays zero.</summary>
        public XYZ Normalize() { double l = GetLength(); return l == 0 ? Zero : this / l; }
        public double DistanceTo(XYZ o) => (this - o).GetLength();
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.0000}, {1:0.0000}, {2:0.0000})", X, Y, Z);
    }

    public class UV
    {
        public UV() { }
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; }
        public double V { get; }
        public static UV operator +(UV a, UV b) => new UV(a.U + b.U, a.V + b.V);
        public static UV operator -(UV a, UV b) => new UV(a.U - b.U, a.V - b.V);
        public static UV operator *(UV a, double s) => new UV(a.U * s, a.V * s);
        public static UV operator /(UV a, double s) => new UV(a.U / s, a.V / s);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.0000}, {1:0.0000})", U, V);
    }

    public class BoundingBoxUV
    {
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV) { Min = new UV(minU, minV); Max = new UV(maxU, maxV); }
        public UV Min { get; }
        public UV Max { get; }
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    public abstract class GeometryObject { }

    public abstract class Curve : GeometryObject
    {
        private readonly double t0, t1;
        internal Curve(double startParameter, double endParameter) { t0 = startParameter; t1 = endParameter; }
        internal abstract XYZ PointAt(double t);
        /// <summary>
        /// Arcs and ellipses always tessellate into 24 equal parameter steps here, while Revit
        /// picks the number of points adaptively from the curve's shape.
        /// </summary>
        internal virtual int Segments => 24;

        public XYZ GetEndPoint(int index) => index switch
        {
            0 => PointAt(t0),
            1 => PointAt(t1),
            _ => throw new ArgumentOutOfRangeException(nameof(index)),
        };

        public IList<XYZ> Tessellate()
        {
            int n = Segments;
            return Enumerable.Range(0, n + 1).Select(i => PointAt(t0 + (t1 - t0) * i / n)).ToList();
        }
    }

    public class Line : Curve
    {
        private readonly XYZ end;
        private Line(XYZ start, XYZ end) : base(0, 1) { Origin = start; this.end = end; Direction = (end - start).Normalize(); }
        public XYZ Origin { get; }
        public XYZ Direction { get; }
        internal override int Segments => 1;
        internal override XYZ PointAt(double t) => t == 1 ? end : Origin + (end - Origin) * t;

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            if (endpoint1 == null || endpoint2 == null) throw new ArgumentNullException(endpoint1 == null ? nameof(endpoint1) : nameof(endpoint2));
            // This stub only rejects endpoints within 1e-9 of each other. Revit throws for any
            // line shorter than the application's short-curve tolerance, so lines that pass here
            // can fail in Revit.
            if (endpoint1.IsAlmostEqualTo(endpoint2)) throw new ArgumentException("The points are too close to make a line.");
            return new Line(endpoint1, endpoint2);
        }
    }

    public class Arc : Curve
    {
        private Arc(Plane plane, double radius, double start, double end) : base(start, end)
        {
            Center = plane.Origin; Radius = radius; Normal = plane.Normal; XDirection = plane.XVec; YDirection = plane.YVec;
        }
        public XYZ Center { get; }
        public double Radius { get; }
        public XYZ Normal { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        internal override XYZ PointAt(double t) => Center + Radius * (Math.Cos(t) * XDirection + Math.Sin(t) * YDirection);

        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle)
        {
            if (plane == null) throw new ArgumentNullException(nameof(plane));
            if (radius <= 0) throw new ArgumentException("The radius must be positive.", nameof(radius));
            if (startAngle >= endAngle) throw new ArgumentException("The start angle must be less than the end angle.");
            return new Arc(plane, radius, startAngle, endAngle);
        }
    }

    public class Ellipse : Curve
    {
        private Ellipse(XYZ c, double rx, double ry, XYZ x, XYZ y, double t0, double t1) : base(t0, t1)
        {
            // This stub quietly normalises the axes and never checks that they are perpendicular.
            // Revit's Ellipse.CreateCurve throws when an axis is not unit length or the two axes
            // are not orthogonal.
            Center = c; RadiusX = rx; RadiusY = ry; XDirection = x.Normalize(); YDirection = y.Normalize();
            Normal = XDirection.CrossProduct(YDirection).Normalize();
        }
        public XYZ Center { get; }
        public double RadiusX { get; }
        public double RadiusY { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal { get; }
        internal override XYZ PointAt(double t) => Center + RadiusX * Math.Cos(t) * XDirection + RadiusY * Math.Sin(t) * YDirection;

        public static Curve CreateCurve(XYZ center, double radiusX, double radiusY, XYZ xAxis, XYZ yAxis, double startParameter, double endParameter)
        {
            if (center == null || xAxis == null || yAxis == null) throw new ArgumentNullException();
            if (radiusX <= 0 || radiusY <= 0) throw new ArgumentException("The radii must be positive.");
            if (startParameter >= endParameter) throw new ArgumentException("The start parameter must be less than the end parameter.");
            return new Ellipse(center, radiusX, radiusY, xAxis, yAxis, startParameter, endParameter);
        }
    }

    public class CurveArray : IEnumerable<Curve>
    {
        private readonly List<Curve> items = new List<Curve>();
        public void Append(Curve curve) => items.Add(curve);
        public Curve this[int index] => items[index];
        public bool IsEmpty => items.Count == 0;
        public IEnumerator<Curve> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CurveArrArray : IEnumerable<CurveArray>
    {
        private readonly List<CurveArray> items = new List<CurveArray>();
        public void Append(CurveArray curveArray) => items.Add(curveArray);
        public CurveArray this[int index] => items[index];
        public bool IsEmpty => items.Count == 0;
        public IEnumerator<CurveArray> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Frame
    {
        /// <summary>
        /// This stub stores the vectors as given and never checks them. Revit's Frame throws when
        /// the basis is not orthonormal.
        /// </summary>
        public Frame(XYZ origin, XYZ basisX, XYZ basisY, XYZ basisZ) { Origin = origin; BasisX = basisX; BasisY = basisY; BasisZ = basisZ; }
        public XYZ Origin { get; }
        public XYZ BasisX { get; }
        public XYZ BasisY { get; }
        public XYZ BasisZ { get; }
    }

    public class Plane : GeometryObject
    {
        private Plane(XYZ origin, XYZ xVec, XYZ yVec, XYZ normal) { Origin = origin; XVec = xVec; YVec = yVec; Normal = normal; }
        public XYZ Origin { get; }
        public XYZ Normal { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }

        public static Plane Create(Frame frame)
        {
            if (frame == null) throw new ArgumentNullException(nameof(frame));
            return new Plane(frame.Origin, frame.BasisX, frame.BasisY, frame.BasisZ);
        }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            if (normal == null || origin == null) throw new ArgumentNullException(normal == null ? nameof(normal) : nameof(origin));
            XYZ n = normal.Normalize();
            if (n.GetLength() == 0) throw new ArgumentException("The normal must not be zero.", nameof(normal));
            XYZ x = AnyPerpendicular(n);
            return new Plane(origin, x, n.CrossProduct(x), n);
        }

        /// <summary>normalise(BasisZ × n), or BasisX when n is parallel to Z.</summary>
        internal static XYZ AnyPerpendicular(XYZ n)
        {
            XYZ x = XYZ.BasisZ.CrossProduct(n);
            return x.GetLength() < 1e-9 ? XYZ.BasisX : x.Normalize();
        }
    }

    public class Reference
    {
        internal Reference(Face face) { Face = face; }
        public Face Face { get; }
    }

    /// <summary>A curved face (side of an arc or ellipse, or a revolution's swept side).</summary>
    public class Face : GeometryObject
    {
        internal Face() { Reference = new Reference(this); }
        public Reference Reference { get; }
    }

    public class PlanarFace : Face
    {
        private readonly List<XYZ> outline;

        internal PlanarFace(XYZ origin, XYZ xVector, XYZ normal, IList<XYZ> outline)
        {
            Origin = origin; XVector = xVector.Normalize(); FaceNormal = normal.Normalize();
            YVector = FaceNormal.CrossProduct(XVector).Normalize();
            this.outline = outline.ToList();
        }
        public XYZ FaceNormal { get; }
        public XYZ Origin { get; }
        public XYZ XVector { get; }
        public XYZ YVector { get; }

        public BoundingBoxUV GetBoundingBox()
        {
            var us = outline.Select(p => (p - Origin).DotProduct(XVector)).ToList();
            var vs = outline.Select(p => (p - Origin).DotProduct(YVector)).ToList();
            return new BoundingBoxUV(us.Min(), vs.Min(), us.Max(), vs.Max());
        }

        public XYZ Evaluate(UV uv) => Origin + uv.U * XVector + uv.V * YVector;
    }

    public class FaceArray : IEnumerable<Face>
    {
        private readonly List<Face> items;
        internal FaceArray(IEnumerable<Face> faces) { items = faces.ToList(); }
        public int Size => items.Count;
        public IEnumerator<Face> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Solid : GeometryObject
    {
        internal Solid(IEnumerable<Face> faces) { Faces = new FaceArray(faces); }
        public FaceArray Faces { get; }
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> items;
        internal GeometryElement(IEnumerable<GeometryObject> objects) { items = objects.ToList(); }
        public IEnumerator<GeometryObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Options
    {
        public bool ComputeReferences { get; set; }
    }
}

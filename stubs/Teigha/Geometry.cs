// Stand-in for the Teigha CAD engine (no DWG reading): the geometry types and the Services object
// that QuantumConvertor's Exporter uses. See DatabaseServices.cs for the drawing form it reads and
// writes.
using System;

namespace Teigha.Runtime
{
    /// <summary>Stands in for the engine's start-up object; there is nothing to start.</summary>
    public class Services : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

namespace Teigha.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    /// <summary>
    /// A 4x4 matrix given row-major. It is applied to points as columns, p' = M·p, so elements 3, 7
    /// and 11 are the move; e.g. { cos, sin, 0, 0, -sin, cos, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 } turns
    /// clockwise by the angle about (0,0,0).
    /// </summary>
    public struct Matrix3d
    {
        readonly double[] m;

        public Matrix3d(double[] data)
        {
            m = (double[])data.Clone();
        }

        internal Point3d Apply(Point3d p)
        {
            return new Point3d(m[0] * p.X + m[1] * p.Y + m[2] * p.Z + m[3],
                m[4] * p.X + m[5] * p.Y + m[6] * p.Z + m[7],
                m[8] * p.X + m[9] * p.Y + m[10] * p.Z + m[11]);
        }

        /// <summary>How far the matrix turns directions in the XY plane, in degrees anticlockwise.</summary>
        internal double TurnDegrees
        {
            get { return Math.Atan2(m[4], m[0]) * 180 / Math.PI; }
        }

        /// <summary>Turns anticlockwise by degrees about (0,0,0), then moves to position.</summary>
        internal static Matrix3d Placing(Point3d position, double degrees)
        {
            double c = Math.Cos(degrees * Math.PI / 180), s = Math.Sin(degrees * Math.PI / 180);
            return new Matrix3d(new[] { c, -s, 0, position.X, s, c, 0, position.Y, 0, 0, 1, position.Z, 0, 0, 0, 1 });
        }
    }

    public struct Extents3d
    {
        internal Extents3d(Point3d min, Point3d max)
        {
            MinPoint = min;
            MaxPoint = max;
        }

        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }

        public void AddExtents(Extents3d src)
        {
            MinPoint = new Point3d(Math.Min(MinPoint.X, src.MinPoint.X), Math.Min(MinPoint.Y, src.MinPoint.Y), Math.Min(MinPoint.Z, src.MinPoint.Z));
            MaxPoint = new Point3d(Math.Max(MaxPoint.X, src.MaxPoint.X), Math.Max(MaxPoint.Y, src.MaxPoint.Y), Math.Max(MaxPoint.Z, src.MaxPoint.Z));
        }

        /// <summary>The box around the given points.</summary>
        internal static Extents3d Around(params Point3d[] points)
        {
            Extents3d e = new Extents3d(points[0], points[0]);
            foreach (Point3d p in points)
                e.AddExtents(new Extents3d(p, p));
            return e;
        }
    }
}

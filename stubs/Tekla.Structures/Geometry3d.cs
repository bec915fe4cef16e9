// Stand-in for the Tekla Structures Open API (Tekla.Structures.Geometry3d), so that the library
// runs without Tekla Structures.
using System.Globalization;

namespace Tekla.Structures.Geometry3d
{
    public class Point
    {
        public double X;
        public double Y;
        public double Z;

        public Point()
        {
        }

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point(Point point) : this(point.X, point.Y, point.Z)
        {
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", X, Y, Z);
        }
    }

    public class Vector : Point
    {
        public Vector(double x, double y, double z) : base(x, y, z)
        {
        }
    }

    /// <summary>
    /// An axis-aligned box; both corners start at the origin.
    /// </summary>
    public class AABB
    {
        public Point MinPoint = new Point();
        public Point MaxPoint = new Point();
    }
}

/*
 * Defines 2D and 3D points that can be shifted by an offset or combined with another point, with
 * each operator returning a new point. ExpandableObjectConverter exposes the coordinates as nested
 * rows in a property grid.
 */
using System.ComponentModel;
using BelnoFen.Structs.Editor;

namespace BelnoFen.Structs
{
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Position2D
    {
        public Position2D()
        {
            X = 0;
            Y = 0;
        }
        /// <summary>
        /// Copies the coordinates, so later changes to p do not affect this point; p must not be
        /// null.
        /// </summary>
        public Position2D(Position2D p)
        {
            this.X = p.X;
            this.Y = p.Y;
        }
        public Position2D(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }



        /// <summary>
        /// Shifts X and Y only and ignores the offset's Angle, so (1, 1) + (2, 3, 45) gives (3, 4).
        /// </summary>
        public static Position2D operator +(Position2D p, Offset2D f)
        {
            return new Position2D(p.X + f.X, p.Y + f.Y);
        }
        public static Position2D operator -(Position2D p, Offset2D f)
        {
            return new Position2D(p.X - f.X, p.Y - f.Y);
        }

        public static Position2D operator +(Position2D p1, Position2D p2)
        {
            return new Position2D(p1.X + p2.X, p1.Y + p2.Y);
        }

        public static Position2D operator -(Position2D p1, Position2D p2)
        {
            return new Position2D(p1.X - p2.X, p1.Y - p2.Y);
        }

        public override string ToString()
        {
            // Two decimals per axis, for example X:3.00 Y:-0.50.
            return string.Format("X:{0} Y:{1}", X.ToString("0.00"), Y.ToString("0.00"));
        }
    }

    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Position3D
    {
        public Position3D()
        {
            X = 0;
            Y = 0;
            Z = 0;
        }
        public Position3D(Position3D p)
        {
            this.X = p.X;
            this.Y = p.Y;
            this.Z = p.Z;
        }
        public Position3D(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        /// <summary>
        /// The offset's Angle plays no part here; only X, Y and Z are shifted.
        /// </summary>
        public static Position3D operator +(Position3D p, Offset3D f)
        {
            return new Position3D(p.X + f.X, p.Y + f.Y, p.Z + f.Z);
        }
        public static Position3D operator -(Position3D p, Offset3D f)
        {
            return new Position3D(p.X - f.X, p.Y - f.Y, p.Z - f.Z);
        }

        public static Position3D operator +(Position3D p1, Position3D p2)
        {
            return new Position3D(p1.X + p2.X, p1.Y + p2.Y, p1.Z + p2.Z);
        }

        /// <summary>
        /// Component-wise difference, so (5, 5, 5) - (1, 2, 3) gives (4, 3, 2).
        /// </summary>
        public static Position3D operator -(Position3D p1, Position3D p2)
        {
            return new Position3D(p1.X - p2.X, p1.Y - p2.Y, p1.Z - p2.Z);
        }
    }
}

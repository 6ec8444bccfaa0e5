/*
 * Defines 2D and 3D offsets, each a set of axis shifts plus an angle, with component-wise addition
 * and subtraction and a scalar multiply. ExpandableObjectConverter lets a property grid show their
 * fields as nested rows. Every operator returns a new instance and leaves its operands unchanged.
 */
using System.ComponentModel;
using BelnoFen.Structs.Editor;
using BelnoFen.Controls;



namespace BelnoFen.Structs
{
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Offset2D
    {
        public Offset2D()
        {
            this.X = 0;
            this.Y = 0;
            this.Angle = 0;
        }
        public Offset2D(double x, double y, double angle)
        {
            this.X = x;
            this.Y = y;
            this.Angle = angle;
        }
        public double X { get; set; }

        public double Y { get; set; }

        public double Angle { get; set; }

        /// <summary>
        /// Both operands are dereferenced directly, so neither may be null.
        /// </summary>
        public static Offset2D operator +(Offset2D of1, Offset2D of2)
        {
            return new Offset2D(of1.X + of2.X, of1.Y + of2.Y, of1.Angle + of2.Angle);
        }

        public static Offset2D operator -(Offset2D of1, Offset2D of2)
        {
            return new Offset2D(of1.X - of2.X, of1.Y - of2.Y, of1.Angle - of2.Angle);
        }

        /// <summary>
        /// Scales X and Y only and carries the angle over unchanged, so 2 * (1, 3, 90) gives (2, 6,
        /// 90).
        /// </summary>
        public static Offset2D operator *(double multiple, Offset2D of)
        {
            return new Offset2D(multiple * of.X, multiple * of.Y, of.Angle);
        }
    }

    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Offset3D
    {
        public Offset3D()
        {
            this.X = 0;
            this.Y = 0;
            this.Z = 0;
            this.Angle = 0;
        }
        public Offset3D(double x, double y, double z, double angle)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
            this.Angle = angle;
        }
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double Angle { get; set; }

        public static Offset3D operator +(Offset3D of1, Offset3D of2)
        {
            return new Offset3D(of1.X + of2.X, of1.Y + of2.Y, of1.Z + of2.Z, of1.Angle + of2.Angle);
        }

        public static Offset3D operator -(Offset3D of1, Offset3D of2)
        {
            return new Offset3D(of1.X - of2.X, of1.Y - of2.Y, of1.Z - of2.Z, of1.Angle - of2.Angle);
        }

        /// <summary>
        /// Scales X, Y and Z but keeps Angle, so 0.5 * (2, 4, 6, 30) gives (1, 2, 3, 30).
        /// </summary>
        public static Offset3D operator *(double multiple, Offset3D of)
        {
            return new Offset3D(multiple * of.X, multiple * of.Y, multiple * of.Z, of.Angle);
        }

        public override string ToString()
        {
            // Each field is shown with two decimals, for example X:1.50 Y:0.00 Z:-2.25 R:90.00.
            // Offset2D has no such override and shows its type name.
            return string.Format("X:{0} Y:{1} Z:{2} R:{3}", X.ToString("0.00"), Y.ToString("0.00"), Z.ToString("0.00"), Angle.ToString("0.00"));

        }

    }


}

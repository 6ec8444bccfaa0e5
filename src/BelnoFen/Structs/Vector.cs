/*
 * Defines value-type vectors. Vector2D carries X, Y and an angle, with component-wise addition and
 * subtraction. Vector3D carries X, Y, Z and an angle, with property access only. As structs they
 * are copied on assignment, so changing a copy's property leaves the original unchanged.
 */
namespace BelnoFen.Structs
{
    public struct Vector2D
    {
        private double x;
        private double y;
        private double angle;
        public double X
        {
            get { return x; }
            set { x = value; }
        }
        public double Y
        {
            get { return y; }
            set { y = value; }
        }
        public double Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        public Vector2D(double x, double y, double angle)
        {
            this.x = x;
            this.y = y;
            this.angle = angle;
        }


        /// <summary>
        /// Every component, angle included, is subtracted, so (3, 4, 90) - (1, 1, 30) gives (2, 3,
        /// 60).
        /// </summary>
        public static Vector2D operator -(Vector2D op1, Vector2D op2)
        {
            return new Vector2D(op1.x - op2.x, op1.y - op2.y, op1.angle - op2.angle);
        }

        public static Vector2D operator +(Vector2D op1, Vector2D op2)
        {
            return new Vector2D(op1.x + op2.x, op1.y + op2.y, op1.angle + op2.angle);
        }

        public override string ToString()
        {
            // Formats with two decimals, for example X:2.00 Y:3.00 R:60.00.
            return string.Format("X:{0} Y:{1} R:{2}", X.ToString("0.00"), Y.ToString("0.00"), angle.ToString("0.00"));
        }
    }

    public struct Vector3D
    {
        private double x;
        private double y;
        private double z;
        private double angle;
        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        public double Z { get { return z; } set { z = value; } }
        public double Angle { get { return angle; } set { angle = value; } }

        /// <summary>
        /// The default struct value has all four fields at zero.
        /// </summary>
        public Vector3D(double x, double y, double z, double angle)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.angle = angle;
        }
    }
}

/*
 * Extension methods over System.Drawing points, rectangles and colors: straight-line distance,
 * linear interpolation, conversion between integer and float forms, and edge-inclusive containment
 * tests. Each method stands alone and no state is shared between them.
 */
using OpenTK ;
using System ;


namespace Extension.Graphics {
    public static class Graph {

        /// <summary>
        /// Euclidean distance: the X and Y differences are squared and summed before the square
        /// root, so (0,0) to (3,4) gives 5.
        /// </summary>
        public static double DistanceTo ( this System.Drawing.Point point1, System . Drawing . Point point2 ) {
            double s1 = ( point2.X - point1.X );
            double s2 = ( point2.Y - point1.Y );
            return Math.Sqrt(s1 * s1 + s2 * s2);
        }

        public static double DistanceTo(this System.Drawing.PointF point1, System.Drawing.PointF point2) {
            double s1 = (point2.X - point1.X);
            double s2 = (point2.Y - point1.Y);
            return Math.Sqrt(s1 * s1 + s2 * s2);
        }

        /// <summary>
        /// Part is clamped to 0..1, and each offset is rounded with Convert.ToInt32, which sends .5
        /// to the even neighbour. For (0,0) to (10,5) at 0.5 the offsets are 5 and 2.5, giving
        /// (5,2). The integer Point built here is widened to PointF on return.
        /// </summary>
        public static System.Drawing.PointF Interpolate ( this System.Drawing . Point point1 , System . Drawing . Point point2, double Part ) {
            if ( Part < 0.0 ) Part = 0.0;
            if ( Part > 1.0 ) Part = 1.0;
            double s1 = ( point2.X - point1.X ) * Part;
            double s2 = ( point2.Y - point1.Y ) * Part;
            return new System.Drawing.Point ( point1.X + Convert.ToInt32(s1) , point1.Y + Convert.ToInt32(s2) );
        }

        /// <summary>
        /// Same clamping as the integer overload, but the offsets are kept fractional and only
        /// narrowed to float.
        /// </summary>
        public static System.Drawing.PointF Interpolate(this System.Drawing.PointF point1, System.Drawing.PointF point2, double Part) {
            if (Part < 0.0) Part = 0.0;
            if (Part > 1.0) Part = 1.0;
            double s1 = (point2.X - point1.X) * Part;
            double s2 = (point2.Y - point1.Y) * Part;
            return new System.Drawing.PointF(Convert.ToSingle (point1.X + s1 ),  Convert.ToSingle(point1.Y + s2));
        }

        /// <summary>
        /// Each coordinate is rounded to the nearest integer, with .5 going to the even neighbour.
        /// </summary>
        public static System.Drawing . Point ToPoint ( this System.Drawing . PointF P  ) {
            return new System . Drawing . Point (Convert.ToInt32(P.X),Convert.ToInt32(P.Y) );
        }

        public static System.Drawing.PointF ToPointF(this  System.Drawing.Point P ) {
            return new System . Drawing . PointF ( P.X , P.Y     );
        }


        /// <summary>
        /// Value is not clamped, and alpha is not carried over, since three-argument FromArgb makes
        /// the result opaque. A Value outside 0..1 can push a channel outside 0..255, and FromArgb
        /// then throws. Red from 0 to 255 at 0.5 gives 127.5, which rounds to 128.
        /// </summary>
        public static System.Drawing . Color  Interpolate ( this  System.Drawing . Color From  , System.Drawing . Color To , double Value  ) {
            return System.Drawing.Color.FromArgb(
                Convert.ToInt32(From.R * (1.0 - Value) + To.R * Value ),
                Convert.ToInt32(From.G * (1.0 - Value) + To.G * Value ),
                Convert.ToInt32(From.B * (1.0 - Value) + To.B * Value )
                );
        }


        /// <summary>
        /// Both edges count as inside. Bottom is Top plus Height, so for Top 0 and Height 10 a Y of
        /// 10 returns true.
        /// </summary>
        public static bool IsInsideV(this System.Drawing.Rectangle R, Int32 Y) {
            return Y >= R.Top && Y <= R.Bottom;
        }

        public static bool IsInsideH(this System.Drawing.Rectangle R, Int32 X) {
            return X >= R.Left && X <= R.Right;
        }

        public static bool IsInside(this System.Drawing.Rectangle R, System.Drawing.Point P ) {
            return P.X >= R.Left &&
                   P.X <= R.Right &&
                   P.Y >= R.Top &&
                   P.Y <= R.Bottom;
        }

        /// <summary>
        /// X, Y, Width and Height are each rounded on their own, so the far edge can shift by up to
        /// one pixel.
        /// </summary>
        public static System.Drawing.Rectangle ToRectangle(this System.Drawing.RectangleF R) {
            return new System.Drawing.Rectangle(Convert.ToInt32(R.X), Convert.ToInt32(R.Y), Convert.ToInt32(R.Width), Convert.ToInt32(R.Height));
        }

        public static System.Drawing.RectangleF ToRectangleF(this System.Drawing.Rectangle R) {
            return new System.Drawing.RectangleF(R.X, R.Y, R.Width, R.Height);
        }

        public static void DrawClipedLine(this System.Drawing.Graphics G, System.Drawing.Pen P, System.Drawing.Rectangle Clip, System.Drawing.Point From, System.Drawing.Point To) {
            G.DrawLine(P, From, To);
        }





    }
}

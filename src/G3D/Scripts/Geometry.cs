/*
 * Immediate-mode OpenGL helpers: two multiply camera matrices onto whatever matrix is current, and
 * three emit a torus, a sphere or a cube as normal, texture-coordinate and vertex calls between
 * Begin and End. The shape methods give each vertex a unit normal through SetNormal or GetNormal
 * so lighting works on them, and they need a current GL context outside any other Begin/End pair.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace G3D.Scripts
{
    public class Geometry
    {
        public static void Perspective(float fovy, float aspect, float zNear, float zFar)
        {
            // MultMatrix multiplies onto the current matrix instead of replacing it, so the caller
            // picks the matrix mode and loads identity first, or projections stack up.
            Matrix4 mat = Matrix4.CreatePerspectiveFieldOfView(fovy, aspect, zNear, zFar);
            GL.MultMatrix(ref mat);
        }

        public static void LookAt(float cx, float cy, float cz, float tx, float ty, float tz, float ux, float uy, float uz)
        {
            Matrix4 mat = Matrix4.LookAt(new Vector3(cx, cy, cz), new Vector3(tx, ty, tz), new Vector3(ux, uy, uz));
            GL.MultMatrix(ref mat);
        }

        public static void SetNormal(double x, double y, double z)
        {
            Vector3 V = new Vector3(
                System.Convert.ToSingle(x),
                System.Convert.ToSingle(y),
                System.Convert.ToSingle(z));

            // Normalizing (0,0,0) divides by a zero length and gives non-finite components.
            V.Normalize();

            GL.Normal3(V);
        }

        public static Vector3 GetNormal(Vector3 A, Vector3 B, Vector3 C)
        {
            // The normal's sign follows the point order: A=(1,0,0), B=(0,0,0), C=(0,1,0) give
            // (0,0,-1), while C, B, A give (0,0,1).
            Vector3 V = Vector3.Cross(A - B, B - C);
            V.Normalize();
            return V;
        }

        public static void Torus(double ra, double rb, int nph, int nks)
        {
            double x, y, z, r;
            // Each j is one ring of quads joining tube angle j to j+1; i runs from nph down to 0,
            // giving nph+1 vertex pairs so each ring closes on its first angle.
            for (int j = 0; j < nks; j++)
            {
                GL.Begin(PrimitiveType.QuadStrip);
                for (int i = nph; i >= 0; i--)
                {
                    r = ra * System.Math.Cos(2 * i * System.Math.PI / nph);
                    x = ra * System.Math.Sin(2 * i * System.Math.PI / nph);
                    y = 0;

                    // z holds the vertex's first coordinate, the centre-circle point plus the tube
                    // offset; for ra=2, rb=0.5, i=0, j=0, r=2 and x=0, so the vertex is (2.5, 0,
                    // 0).
                    z = r + rb * System.Math.Cos(2 * i * System.Math.PI / nph) * System.Math.Cos(2 * j * System.Math.PI / nks);
                    double x2 = x + rb * System.Math.Sin(2 * i * System.Math.PI / nph) * System.Math.Cos(2 * j * System.Math.PI / nks);
                    double y2 = y + rb * System.Math.Sin(2 * j * System.Math.PI / nks);
                    // Subtracting the centre-circle point leaves the outward tube offset; in that
                    // example (0.5, 0, 0) normalizes to (1, 0, 0).
                    SetNormal(z - r, x2 - x, y2 - y);
                    GL.TexCoord2((double)i / nph, (double)j / nks);
                    GL.Vertex3(z, x2, y2);

                    z = r + rb * System.Math.Cos(2 * i * System.Math.PI / nph) * System.Math.Cos(2 * (j + 1) * System.Math.PI / nks);
                    x2 = x + rb * System.Math.Sin(2 * i * System.Math.PI / nph) * System.Math.Cos(2 * (j + 1) * System.Math.PI / nks);
                    y2 = y + rb * System.Math.Sin(2 * (j + 1) * System.Math.PI / nks);
                    SetNormal(z - r, x2 - x, y2 - y);
                    GL.TexCoord2((double)i / nph, (double)(j + 1) / nks);
                    GL.Vertex3(z, x2, y2);
                }

                GL.End();
            }
        }




        public static void Sphere(double r, int nx, int ny)
        {
            // Bands run from z=r at j=0 to z=-r at j=ny; i goes to nx inclusive so each strip
            // closes on its starting longitude.
            for (int j = 0; j < ny; j++)
            {
                GL.Begin(PrimitiveType.QuadStrip);
                for (int i = 0; i <= nx; i++)
                {
                    double x = r * System.Math.Sin(j * System.Math.PI / ny) * System.Math.Cos(2 * i * System.Math.PI / nx);
                    double y = r * System.Math.Sin(j * System.Math.PI / ny) * System.Math.Sin(2 * i * System.Math.PI / nx);
                    double z = r * System.Math.Cos(j * System.Math.PI / ny);

                    // On a sphere centred at the origin the position points outward, so it serves
                    // as the normal; at j=0 every vertex is (0,0,r), a pole of zero-area quads.
                    SetNormal(x, y, z);
                    GL.TexCoord2((double)i / nx, (double)j / ny);
                    GL.Vertex3(x, y, z);

                    x = r * System.Math.Sin((j + 1) * System.Math.PI / ny) * System.Math.Cos(2 * i * System.Math.PI / nx);
                    y = r * System.Math.Sin((j + 1) * System.Math.PI / ny) * System.Math.Sin(2 * i * System.Math.PI / nx);
                    z = r * System.Math.Cos((j + 1) * System.Math.PI / ny);

                    SetNormal(x, y, z);
                    GL.TexCoord2((double)i / nx, (double)(j + 1) / ny);
                    GL.Vertex3(x, y, z);
                }
                GL.End();
            }
        }

        public static void Cube(float Size)
        {
            Size /= 2f;

            Vector3[] V = {
                new Vector3(-Size, Size, Size),
                new Vector3(Size,  Size, Size),
                new Vector3(Size, -Size, Size),
                new Vector3(-Size,-Size, Size),
                new Vector3(-Size, Size,-Size),
                new Vector3(Size,  Size,-Size),
                new Vector3(Size, -Size,-Size),
                new Vector3(-Size,-Size,-Size)   };

            int[] I = {
                        0, 1,  2, 3,
                        4, 5,  1, 0,
                        3, 2,  6, 7,
                        5, 4,  7, 6,
                        1, 5,  6, 2,
                        4, 0,  3, 7};

            GL.Begin(PrimitiveType.Quads);
            for (int i = 0; i < I.Length / 4; i++)
            {
                // Vertices go out in reverse, 3 to 0, and the normal uses points 2, 1, 0; for the
                // first face this gives (0,0,1) with corners counterclockwise seen from +z, so
                // both face outward.
                GL.Normal3(GetNormal(V[I[i * 4 + 2]], V[I[i * 4 + 1]], V[I[i * 4]]));
                GL.Vertex3(V[I[i * 4 + 3]]);
                GL.Vertex3(V[I[i * 4 + 2]]);
                GL.Vertex3(V[I[i * 4 + 1]]);
                GL.Vertex3(V[I[i * 4]]);
            }
            GL.End();
        }
    }
}

/*
 * Builds a vector, a matrix and a colour from Matchlock.Dnml, multiplies the vector by the matrix
 * and prints every value to the console.
 */
using System;
using Matchlock.Dnml;

class Program
{
	static void Main()
	{
		vector3d v = new vector3d(1f, 0f, 0f, 1f);
		matrix44 m = new matrix44().set_rot_z(FloatMath.to_radian(90f)).mul_translate(10f, 0f, 0f);
		vector3d p = new vector3d().mul(v, m);
		color_rgba c = new color_rgba(1f, 0.5f, 0.25f, 1f);

		Console.WriteLine("v = ({0}, {1}, {2})", v.X, v.Y, v.Z);
		Console.WriteLine("m = rotation by 90 degrees about Z, then translation by (10, 0, 0):");
		for (int row = 0; row < 4; row++)
		{
			// Each entry is padded to six characters with at most three decimals, so the columns
			// line up.
			Console.WriteLine("  {0,6:0.###} {1,6:0.###} {2,6:0.###} {3,6:0.###}", m.m(row, 0), m.m(row, 1), m.m(row, 2), m.m(row, 3));
		}
		Console.WriteLine("v transformed by m = ({0:0.###}, {1:0.###}, {2:0.###})", p.X, p.Y, p.Z);
		Console.WriteLine("colour (RGBA) = ({0}, {1}, {2}, {3})", c.Red, c.Green, c.Blue, c.Alpha);
	}
}

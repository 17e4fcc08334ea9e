/*
 * Exercises the matrix wrapper against explicit results: construction, rotation order variants
 * equal to hand-built products, multiplication where an operand is also the receiver, inversion
 * round trips, transposition, row copies, and point versus direction transforms.
 */
using System;
using Matchlock.Dnml;
using Xunit;

public class MatrixTests
{
	/// <summary>
	/// π/2 rounded to float, so sines and cosines come out near but not exactly 0 and 1; hence Near
	/// instead of exact equality.
	/// </summary>
	const float Quarter = (float)(Math.PI / 2);

	/// <summary>
	/// Compares all 16 elements to 5 decimal places.
	/// </summary>
	static void Near(matrix44 expected, matrix44 actual)
	{
		for (int i = 0; i < 16; i++)
		{
			Assert.Equal(expected.Element(i), actual.Element(i), 5);
		}
	}

	/// <summary>
	/// Computes (a × b) × c, each step into a fresh matrix so no operand is changed.
	/// </summary>
	static matrix44 Product(matrix44 a, matrix44 b, matrix44 c)
	{
		return new matrix44().mul(new matrix44().mul(a, b), c);
	}

	/// <summary>
	/// Row vector v times m, written into a new vector.
	/// </summary>
	static vector3d Turned(vector3d v, matrix44 m)
	{
		return new vector3d().mul(v, m);
	}

	[Fact]
	public void Building()
	{
		// set_unit replaces all 16 elements, while set_unit43 keeps the original 2s in column 3.
		Assert.Equal(matrix44.unit, new matrix44(2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f).set_unit());
		Assert.Equal(new matrix44(1f, 0f, 0f, 2f, 0f, 1f, 0f, 2f, 0f, 0f, 1f, 2f, 0f, 0f, 0f, 2f), new matrix44(2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f).set_unit43());

		matrix44 x = new matrix44().set_rot_x(Quarter);
		Near(new matrix44(1f, 0f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, -1f, 0f, 0f, 0f, 0f, 0f, 1f), x);
		VectorTests.Xyz(0f, 0f, 1f, Turned(vector3d.PositiveY, x));
		VectorTests.Xyz(1f, 0f, 0f, Turned(vector3d.PositiveZ, new matrix44().set_rot_y(Quarter)));
		VectorTests.Xyz(0f, 1f, 0f, Turned(vector3d.PositiveX, new matrix44().set_rot_z(Quarter)));

		Assert.Equal(new matrix44(1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f, 0f, 1f, 2f, 3f, 1f), new matrix44().set_scale(5f, 5f, 5f).set_translate(1f, 2f, 3f));
		Assert.Equal(new matrix44().set_translate(1f, 2f, 3f), new matrix44().set_translate(new vector3d(1f, 2f, 3f, 9f)));
		Assert.Equal(new matrix44(2f, 0f, 0f, 0f, 0f, 3f, 0f, 0f, 0f, 0f, 4f, 0f, 0f, 0f, 0f, 1f), new matrix44().set_translate(1f, 2f, 3f).set_scale(2f, 3f, 4f));
		Assert.Equal(new matrix44().set_scale(2f, 3f, 4f), new matrix44().set_scale(new vector3d(2f, 3f, 4f, 9f)));

		// An axis of length 2 is normalized internally to +Z, and the next check shows the
		// caller's vector is left at length 2.
		vector3d axis = new vector3d(0f, 0f, 2f, 1f);
		Near(new matrix44().set_rot_z(0.7f), new matrix44().set_rot_axis(0.7f, axis));
		VectorTests.Xyz(0f, 0f, 2f, axis);
		Near(new matrix44().set_rot_x(0.7f), new matrix44().set_rot_axis(0.7f, vector3d.PositiveX));
		Near(new matrix44().set_rot_y(0.7f), new matrix44().set_rot_axis(0.7f, vector3d.PositiveY));
	}

	[Fact]
	public void Composing()
	{
		matrix44 rx = new matrix44().set_rot_x(0.3f), ry = new matrix44().set_rot_y(0.5f), rz = new matrix44().set_rot_z(0.7f);
		vector3d angles = new vector3d(0.3f, 0.5f, 0.7f, 1f);
		// Each letter order equals the product in that order, while the angle-to-axis mapping
		// stays x→X, y→Y, z→Z.
		Near(Product(rx, ry, rz), new matrix44().mul_rot_xyz(0.3f, 0.5f, 0.7f));
		Near(Product(rx, ry, rz), new matrix44().mul_rot_xyz(angles));
		Near(Product(rx, rz, ry), new matrix44().mul_rot_xzy(angles));
		Near(Product(ry, rx, rz), new matrix44().mul_rot_yxz(angles));
		Near(Product(ry, rz, rx), new matrix44().mul_rot_yzx(angles));
		Near(Product(rz, rx, ry), new matrix44().mul_rot_zxy(0.3f, 0.5f, 0.7f));
		Near(Product(rz, ry, rx), new matrix44().mul_rot_zyx(angles));

		matrix44 t = new matrix44().set_translate(1f, 2f, 3f);
		// The single-rotation helpers post-multiply: t then Rx, not Rx then t.
		Near(new matrix44().mul(t, rx), t.clone().mul_rot_x(0.3f));
		Near(new matrix44().mul(t, ry), t.clone().mul_rot_y(0.5f));
		Near(new matrix44().mul(t, rz), t.clone().mul_rot_z(0.7f));
		Near(new matrix44().mul(t, rz), t.clone().mul_rot_axis(0.7f, vector3d.PositiveZ));
		Near(new matrix44().mul(rx, t), rx.clone().mul_translate(1f, 2f, 3f));
		// Translation (1,2,3) followed by scaling (2,3,4) scales the translation to (2,6,12); the
		// reverse order, below, leaves it at (1,2,3).
		Assert.Equal(new matrix44(2f, 0f, 0f, 0f, 0f, 3f, 0f, 0f, 0f, 0f, 4f, 0f, 2f, 6f, 12f, 1f), t.clone().mul_scale(2f, 3f, 4f));
		Assert.Equal(new matrix44(2f, 0f, 0f, 0f, 0f, 2f, 0f, 0f, 0f, 0f, 2f, 0f, 1f, 2f, 3f, 1f), new matrix44().mul(new matrix44().set_scale(2f, 2f, 2f), t));
	}

	[Fact]
	public void MultiplyingByItself()
	{
		matrix44 m = new matrix44().set_rot_z(0.5f).mul_translate(1f, 0f, 0f);
		matrix44 expected = new matrix44().mul(m.clone(), m.clone());
		Near(expected, m.clone().mul(m.clone()));
		// Receiver and operand are the same object, which relies on the product being buffered
		// before it is written back.
		Near(expected, m.mul(m));
		matrix44 s = new matrix44().set_rot_z(0.5f);
		// Rz(0.5) squared equals Rz(1).
		Near(new matrix44().set_rot_z(1f), s.mul(s, s));
	}

	[Fact]
	public void Inverting()
	{
		// Rotation plus translation only, so the general and orthogonal inverses must agree.
		matrix44 m = new matrix44().set_rot_axis(0.7f, new vector3d(1f, 2f, 3f, 1f)).mul_rot_z(Quarter).mul_translate(4f, 5f, 6f);
		Near(matrix44.unit, m.clone().mul(m.clone().inverse()));
		Near(matrix44.unit, m.clone().mul(m.clone().inverse_ortho()));
		Near(m.clone().inverse(), m.clone().inverse_ortho());
		// A zero at element 0 forces the general inverse to swap rows before eliminating.
		matrix44 swapped = new matrix44(0f, 2f, 0f, 0f, 3f, 0f, 0f, 0f, 0f, 0f, 4f, 0f, 1f, 2f, 3f, 1f);
		Near(matrix44.unit, swapped.clone().inverse().mul(swapped));
	}

	[Fact]
	public void Transposing()
	{
		matrix44 m = new matrix44(0f, 1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f).transpose();
		Assert.Equal(new matrix44(0f, 4f, 8f, 12f, 1f, 5f, 9f, 13f, 2f, 6f, 10f, 14f, 3f, 7f, 11f, 15f), m);
	}

	[Fact]
	public void RowsAreCopies()
	{
		matrix44 m = new matrix44(0f, 1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f);
		Assert.Equal(new vector3d(0f, 1f, 2f, 3f), m.row(matrix44_row_type.x_axis));
		Assert.Equal(new vector3d(8f, 9f, 10f, 11f), m.row(matrix44_row_type.z_axis));
		Assert.Equal(new vector3d(12f, 13f, 14f, 15f), m.row(matrix44_row_type.translate));
		vector3d t = m.translate();
		Assert.Equal(new vector3d(12f, 13f, 14f, 15f), t);
		t.X = 99f;
		t.Dispose();
		Assert.Equal(12f, m.M30);
	}

	[Fact]
	public void TransformingPointsAndDirections()
	{
		// Rz(π/2) maps (1,2,3) to (−2,1,3). mul then adds the translation (10,20,30), giving
		// (8,21,33), while mul33 uses only the rotation part.
		matrix44 m = new matrix44().set_rot_z(Quarter).mul_translate(10f, 20f, 30f);
		vector3d v = new vector3d(1f, 2f, 3f, 1f);
		VectorTests.Xyz(8f, 21f, 33f, new vector3d().mul(v, m));
		VectorTests.Xyz(8f, 21f, 33f, v.clone().mul(m));
		VectorTests.Xyz(-2f, 1f, 3f, new vector3d().mul33(v, m));
		VectorTests.Xyz(-2f, 1f, 3f, v.clone().mul33(m));
	}
}

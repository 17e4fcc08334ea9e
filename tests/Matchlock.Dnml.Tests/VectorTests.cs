/*
 * Covers vector arithmetic in two forms, into a new receiver from two operands or in place on a
 * clone, plus dot products, lengths, distances, lerp and zero-length handling.
 */
using Matchlock.Dnml;
using Xunit;

public class VectorTests
{
	/// <summary>
	/// Checks only x, y and z to 5 decimals; W is not compared.
	/// </summary>
	internal static void Xyz(float x, float y, float z, vector3d v)
	{
		Assert.Equal(x, v.X, 5);
		Assert.Equal(y, v.Y, 5);
		Assert.Equal(z, v.Z, 5);
	}

	[Fact]
	public void Arithmetic()
	{
		vector3d a = new vector3d(2f, 4f, 8f, 1f);
		vector3d b = new vector3d(1f, 2f, 4f, 1f);
		Xyz(3f, 6f, 12f, new vector3d().add(a, b));
		Xyz(3f, 6f, 12f, a.clone().add(b));
		// A scalar is added to each of x, y and z.
		Xyz(3f, 4f, 6f, new vector3d().add(b, 2f));
		Xyz(3f, 4f, 6f, b.clone().add(2f));
		Xyz(1f, 2f, 4f, new vector3d().sub(a, b));
		Xyz(1f, 2f, 4f, a.clone().sub(b));
		Xyz(0f, 2f, 6f, new vector3d().sub(a, 2f));
		Xyz(0f, 2f, 6f, a.clone().sub(2f));
		Xyz(2f, 8f, 32f, new vector3d().mul(a, b));
		Xyz(2f, 8f, 32f, a.clone().mul(b));
		Xyz(6f, 12f, 24f, new vector3d().mul(a, 3f));
		Xyz(6f, 12f, 24f, a.clone().mul(3f));
		// Division is per component: (2,4,8) / (1,2,4) = (2,2,2).
		Xyz(2f, 2f, 2f, new vector3d().div(a, b));
		Xyz(2f, 2f, 2f, a.clone().div(b));
		Xyz(0.5f, 1f, 2f, new vector3d().div(a, 4f));
		Xyz(0.5f, 1f, 2f, a.clone().div(4f));
	}

	[Fact]
	public void Geometry()
	{
		vector3d a = new vector3d(3f, 4f, 0f, 1f);
		// (3,4,0)·(1,2,3) = 3 + 8 + 0 = 11, so W takes no part in the dot product.
		Assert.Equal(11f, a.dot(new vector3d(1f, 2f, 3f, 1f)), 5);
		Assert.Equal(5f, a.length(), 5);
		Assert.Equal(25f, a.length_sq(), 5);
		// √(3² + 4² + 12²) = √169 = 13.
		Assert.Equal(13f, a.distance(new vector3d(0f, 0f, 12f, 1f)), 5);
		Assert.Equal(169f, a.distance_sq(new vector3d(0f, 0f, 12f, 1f)), 5);
		Xyz(0.6f, 0.8f, 0f, a.clone().normalize());
		Xyz(6f, 8f, 0f, a.clone().set_length(10f));

		// A quarter of the way from (0,0,0) to (4,8,12) is (1,2,3), and the receiver's W of 7
		// survives the lerp.
		vector3d target = new vector3d(9f, 9f, 9f, 7f).lerp(0.25f, new vector3d(0f, 0f, 0f, 1f), new vector3d(4f, 8f, 12f, 1f));
		Xyz(1f, 2f, 3f, target);
		Assert.Equal(7f, target.W);
		// The one-argument form starts from the receiver: (1,2,3) + 0.25 × ((5,6,7) − (1,2,3)) =
		// (2,3,4).
		Xyz(2f, 3f, 4f, target.lerp(0.25f, new vector3d(5f, 6f, 7f, 1f)));
		Assert.Equal(vector3d.unit, a.set_unit());
	}

	[Fact]
	public void ZeroLengthVectorIsLeftAsItWas()
	{
		Xyz(0f, 0f, 0f, new vector3d(0f, 0f, 0f, 1f).normalize());
		Xyz(0f, 0f, 0f, new vector3d(0f, 0f, 0f, 1f).set_length(3f));
	}
}

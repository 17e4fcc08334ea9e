/*
 * Pins down the FloatMath helpers: basic functions, inclusive clamp and range bounds, and nearness
 * measured against the float spacing at 1.
 */
using Matchlock.Dnml;
using Xunit;

public class FloatMathTests
{
	[Fact]
	public unsafe void Functions()
	{
		Assert.Equal(2f, FloatMath.Min(2f, 3f));
		Assert.Equal(3f, FloatMath.Max(2f, 3f));
		Assert.Equal(2.5f, FloatMath.Abs(-2.5f));
		Assert.Equal(0.25f, FloatMath.inverse(4f));
		// Zero selects the second value and −0.5 the third.
		Assert.Equal(1f, FloatMath.select(0f, 1f, 2f));
		Assert.Equal(2f, FloatMath.select(-0.5f, 1f, 2f));
		Assert.Equal(3f, FloatMath.SqrtSingle(9f));
		Assert.Equal(0.5f, FloatMath.inverse_sqrtf(4f));
		// Compared to only 3 decimals because π is rounded to float before conversion.
		Assert.Equal(180f, FloatMath.to_degree((float)System.Math.PI), 3);
		Assert.Equal((float)System.Math.PI, FloatMath.to_radian(180f), 5);
		float a = 1f, b = 2f;
		FloatMath.Swap(&a, &b);
		Assert.Equal(new[] { 2f, 1f }, new[] { a, b });
	}

	[Fact]
	public void BoundsAreInclusive()
	{
		Assert.Equal(1f, FloatMath.clamp(1f, 1f, 2f));
		Assert.Equal(1f, FloatMath.clamp(0.5f, 1f, 2f));
		Assert.Equal(2f, FloatMath.clamp(3f, 1f, 2f));
		Assert.Equal(1.5f, FloatMath.clamp(1.5f, 1f, 2f));
		Assert.True(FloatMath.is_between(1f, 1f, 2f));
		Assert.True(FloatMath.is_between(2f, 1f, 2f));
		Assert.False(FloatMath.is_between(0.99f, 1f, 2f));
		Assert.False(FloatMath.is_between(2.01f, 1f, 2f));
	}

	[Fact]
	public void Nearness()
	{
		FloatMath math = new FloatMath();
		// With a tolerance of 0, negative and positive zero still count as near.
		Assert.True(math.is_near(-0f, 0f, 0));
		// The smallest positive and negative floats are two representable steps apart across zero,
		// so tolerance 2 passes and 1 fails.
		Assert.True(math.is_near(float.Epsilon, -float.Epsilon, 2));
		Assert.False(math.is_near(-float.Epsilon, float.Epsilon, 1));
		// 1.1920929E-07 is the float spacing at 1: one step apart passes tolerance 1, two steps
		// fail.
		Assert.True(math.is_near(1f, 1f + 1.1920929E-07f, 1));
		Assert.False(math.is_near(1f, 1f + 2 * 1.1920929E-07f, 1));
		// Magnitude 4 steps is inside tolerance 4 regardless of sign; 5 steps is outside.
		Assert.True(FloatMath.is_near_zero(-4 * 1.1920929E-07f, 4));
		Assert.False(FloatMath.is_near_zero(5 * 1.1920929E-07f, 4));
	}
}

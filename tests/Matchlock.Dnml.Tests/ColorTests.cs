/*
 * Checks that component indices follow the class name: index 0 is alpha for color_argb, and index
 * 3 is alpha for color_rgba. set_v and Assign use that same positional order.
 */
using Matchlock.Dnml;
using Xunit;

public class ColorTests
{
	[Fact]
	public void ArgbKeepsAlphaFirst()
	{
		color_argb c = new color_argb(0.1f, 0.2f, 0.3f, 0.4f);
		Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 0.4f }, new[] { c.Alpha, c.Red, c.Green, c.Blue });
		Assert.Equal(0.1f, c.Component(0));
		// In argb order, index 1 is red.
		c.set_v(1, 0.9f);
		Assert.Equal(0.9f, c.Red);
		c.Assign(1f, 0.5f, 0.25f, 0f);
		Assert.Equal(new[] { 1f, 0.5f, 0.25f, 0f }, new[] { c.Component(0), c.Component(1), c.Component(2), c.Component(3) });
	}

	[Fact]
	public void RgbaKeepsAlphaLast()
	{
		color_rgba c = new color_rgba(0.1f, 0.2f, 0.3f, 0.4f);
		Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 0.4f }, new[] { c.Red, c.Green, c.Blue, c.Alpha });
		Assert.Equal(0.4f, c.Component(3));
		// In rgba order, index 1 is green.
		c.set_v(1, 0.9f);
		Assert.Equal(0.9f, c.Green);
		c.Assign(1f, 0.5f, 0.25f, 0f);
		Assert.Equal(new[] { 1f, 0.5f, 0.25f, 0f }, new[] { c.Component(0), c.Component(1), c.Component(2), c.Component(3) });
	}
}

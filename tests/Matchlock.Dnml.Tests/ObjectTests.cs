/*
 * Checks object behaviour shared by the four wrappers: value equality, clone versus copy, repeated
 * Dispose, and round trips through BinaryFormatter and XmlSerializer using one sample of each
 * type.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Matchlock.Dnml;
using Xunit;

public class ObjectTests
{
	/// <summary>
	/// Each sample uses distinct component values, so a field restored into the wrong slot fails
	/// equality.
	/// </summary>
	public static IEnumerable<object[]> Values()
	{
		yield return new object[] { new vector3d(1f, 2f, 3f, 4f) };
		yield return new object[] { new matrix44(1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f, 16f) };
		yield return new object[] { new color_argb(0.1f, 0.2f, 0.3f, 0.4f) };
		yield return new object[] { new color_rgba(0.1f, 0.2f, 0.3f, 0.4f) };
	}

	[Fact]
	public void CloneCopyAndEquals()
	{
		vector3d v = new vector3d(1f, 2f, 3f, 4f);
		vector3d dst = new vector3d();
		// copy fills the argument but returns the source object itself, not the destination.
		Assert.Same(v, v.copy(dst));
		Assert.Equal(v, dst);
		Assert.Equal(v, v.clone());
		// clone yields a different object that is equal by value.
		Assert.NotSame(v, v.clone());
		Assert.False(v.Equals(new vector3d(1f, 2f, 3f, 5f)));
		Assert.False(v.Equals(null));
		// The same four numbers in a different wrapper type are not equal.
		Assert.False(v.Equals(new color_rgba(1f, 2f, 3f, 4f)));

		matrix44 m = new matrix44().set_rot_x(0.5f).mul_translate(1f, 2f, 3f);
		Assert.Equal(m, m.clone());
		// Because copy returns m, this compares m with m's own clone.
		Assert.Equal(m, m.copy(new matrix44()).clone());
		Assert.False(m.Equals(new matrix44()));

		color_argb argb = new color_argb(0.1f, 0.2f, 0.3f, 0.4f);
		Assert.Equal(argb, argb.clone());
		color_argb argbCopy = new color_argb();
		argb.copy(argbCopy);
		Assert.Equal(argb, argbCopy);
		Assert.False(argb.Equals(new color_argb(0.1f, 0.2f, 0.3f, 0.5f)));

		color_rgba rgba = new color_rgba(0.1f, 0.2f, 0.3f, 0.4f);
		Assert.Equal(rgba, rgba.clone());
		color_rgba rgbaCopy = new color_rgba();
		rgba.copy(rgbaCopy);
		Assert.Equal(rgba, rgbaCopy);
		Assert.False(rgba.Equals(new color_rgba(0.5f, 0.2f, 0.3f, 0.4f)));
	}

	[Fact]
	public unsafe void DisposeTwiceFreesOnce()
	{
		vector3d v = new vector3d();
		v.Dispose();
		Assert.True(v.impl_ == null);
		v.Dispose();
		matrix44 m = new matrix44();
		m.Dispose();
		Assert.True(m.impl_ == null);
		m.Dispose();
		color_argb argb = new color_argb();
		argb.Dispose();
		Assert.True(argb.impl_ == null);
		argb.Dispose();
		color_rgba rgba = new color_rgba();
		rgba.Dispose();
		Assert.True(rgba.impl_ == null);
		rgba.Dispose();
	}

	[Theory, MemberData(nameof(Values))]
	public void BinaryFormatterRoundTrip(object value)
	{
		BinaryFormatter formatter = new BinaryFormatter();
		using (MemoryStream stream = new MemoryStream())
		{
			formatter.Serialize(stream, value);
			stream.Position = 0;
			// Deserialization yields a new object, so this relies on value equality.
			Assert.Equal(value, formatter.Deserialize(stream));
		}
	}

	[Theory, MemberData(nameof(Values))]
	public void XmlSerializerRoundTrip(object value)
	{
		XmlSerializer serializer = new XmlSerializer(value.GetType());
		using (StringWriter writer = new StringWriter())
		{
			serializer.Serialize(writer, value);
			// Reads back from the text just written.
			Assert.Equal(value, serializer.Deserialize(new StringReader(writer.ToString())));
		}
	}
}

/*
 * Declares field-less value types whose only content is an explicit byte size, so that managed
 * code can allocate and pass blocks of the right size for classes that the attributes mark as
 * native C++ types.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace ml
{
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
	public struct vector3d
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
	public struct ColorA
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
	public struct ColorB
	{
	}

	/// <summary>
	/// Four times the 16-byte size of vector3d.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 64)]
	[DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
	public struct matrix44
	{
		public struct row
		{
			public enum type
			{
				x_axis,
				y_axis,
				z_axis,
				translate
			}
		}
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
	public struct false_type
	{
	}
}

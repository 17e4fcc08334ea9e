/*
 * The matrix wrapper owns one unmanaged native matrix from AllocHGlobal. Explicit values are
 * written row-major through SetElements, the parameterless form starts as identity, and
 * deserialization reads keys M00–M33 row by row into the same constructor.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Matchlock.Dnml
{
	public partial class matrix44
	{
		public unsafe matrix44(float m00, float m01, float m02, float m03, float m10, float m11, float m12, float m13, float m20, float m21, float m22, float m23, float m30, float m31, float m32, float m33)
		{
			this.impl_ = (ml.matrix44*)Marshal.AllocHGlobal(sizeof(ml.matrix44));
			Module1.SetElements(this.impl_, m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33);
		}

		public unsafe matrix44()
		{
			this.impl_ = (ml.matrix44*)Marshal.AllocHGlobal(sizeof(ml.matrix44));
			Module1.SetIdentity(this.impl_);
		}

		/// <summary>
		/// Each key is M followed by row then column, passed row-major to match the SetElements
		/// argument order.
		/// </summary>
		protected matrix44(SerializationInfo info, StreamingContext context)
			: this(info.GetSingle("M00"), info.GetSingle("M01"), info.GetSingle("M02"), info.GetSingle("M03"),
				info.GetSingle("M10"), info.GetSingle("M11"), info.GetSingle("M12"), info.GetSingle("M13"),
				info.GetSingle("M20"), info.GetSingle("M21"), info.GetSingle("M22"), info.GetSingle("M23"),
				info.GetSingle("M30"), info.GetSingle("M31"), info.GetSingle("M32"), info.GetSingle("M33"))
		{
		}

		~matrix44()
		{
			this.Dispose(false);
		}
	}
}

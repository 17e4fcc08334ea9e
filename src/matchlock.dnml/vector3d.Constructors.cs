/*
 * Each vector wrapper allocates its own unmanaged native vector, then fills it from four
 * components, copies another native vector, or zeroes it. Deserialization reads X, Y, Z and W.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Matchlock.Dnml
{
	public partial class vector3d
	{
		public unsafe vector3d(float x, float y, float z, float w)
		{
			this.impl_ = (ml.vector3d*)Marshal.AllocHGlobal(sizeof(ml.vector3d));
			Module1.SetComponentsAndReturn(this.impl_, x, y, z, w);
		}

		/// <summary>
		/// Copies the value behind v into fresh storage, so the new object never shares memory with
		/// v and the caller keeps ownership of v.
		/// </summary>
		public unsafe vector3d(ml.vector3d* v)
		{
			this.impl_ = (ml.vector3d*)Marshal.AllocHGlobal(sizeof(ml.vector3d));
			*this.impl_ = *v;
		}

		public unsafe vector3d()
		{
			this.impl_ = (ml.vector3d*)Marshal.AllocHGlobal(sizeof(ml.vector3d));
			Module1.ZeroVector(this.impl_);
		}

		protected vector3d(SerializationInfo info, StreamingContext context)
			: this(info.GetSingle("X"), info.GetSingle("Y"), info.GetSingle("Z"), info.GetSingle("W"))
		{
		}

		~vector3d()
		{
			this.Dispose(false);
		}
	}
}

/*
 * Constructors and finalizers for the two colour wrappers. Each instance owns an unmanaged native
 * colour block allocated with Marshal.AllocHGlobal and filled by Module1 helpers. color_argb takes
 * alpha first and color_rgba takes alpha last; each serialization constructor reads the named
 * components and forwards them in that class's order. The finalizers release through
 * Dispose(false).
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Matchlock.Dnml
{
	public partial class color_argb
	{
		public unsafe color_argb(float a, float r, float g, float b)
		{
			this.impl_ = (ml.ColorA*)Marshal.AllocHGlobal(sizeof(ml.ColorA));
			Module1.ConstructColorA(this.impl_, a, r, g, b);
		}

		public unsafe color_argb()
		{
			this.impl_ = (ml.ColorA*)Marshal.AllocHGlobal(sizeof(ml.ColorA));
			Module1.ClearColorA(this.impl_);
		}

		/// <summary>
		/// Reads alpha, red, green, blue in the parameter order of the component constructor; the
		/// key names must match those used when the object is serialized.
		/// </summary>
		protected color_argb(SerializationInfo info, StreamingContext context)
			: this(info.GetSingle("A"), info.GetSingle("R"), info.GetSingle("G"), info.GetSingle("B"))
		{
		}

		~color_argb()
		{
			this.Dispose(false);
		}
	}

	public partial class color_rgba
	{
		public unsafe color_rgba(float r, float g, float b, float a)
		{
			this.impl_ = (ml.ColorB*)Marshal.AllocHGlobal(sizeof(ml.ColorB));
			Module1.ConstructColorB(this.impl_, r, g, b, a);
		}

		public unsafe color_rgba()
		{
			this.impl_ = (ml.ColorB*)Marshal.AllocHGlobal(sizeof(ml.ColorB));
			Module1.ClearColorB(this.impl_);
		}

		/// <summary>
		/// Forwards in red, green, blue, alpha order, unlike color_argb.
		/// </summary>
		protected color_rgba(SerializationInfo info, StreamingContext context)
			: this(info.GetSingle("R"), info.GetSingle("G"), info.GetSingle("B"), info.GetSingle("A"))
		{
		}

		~color_rgba()
		{
			this.Dispose(false);
		}
	}
}

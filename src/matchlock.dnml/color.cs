/*
 * Wraps two native four-float color structs in managed classes whose properties read and write
 * each channel through the impl_ pointer at a fixed byte offset. The two classes differ only in
 * channel order: color_argb keeps alpha first (A at 0, R 4, G 8, B 12), and color_rgba keeps it
 * last (R 0, G 4, B 8, A 12). clone, copy, Equals and GetObjectData all go through those
 * properties, and Assign hands impl_ to Module1. So impl_ must point at live native memory for
 * every call until Dispose frees it and clears the pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Matchlock.Dnml
{
	/// <summary>This object provides color an ARGB color management.</summary>
	[Serializable]
	public partial class color_argb : ISerializable, IDisposable
	{
		/// <summary>
		/// Holds the native color this object owns; no accessor checks it, so it must be non-null
		/// whenever any member runs.
		/// </summary>
		[NonSerialized, XmlIgnore]
		public unsafe ml.ColorA* impl_;

		private void DisposeManaged()
		{
			FreeNative();
		}

		/// <summary>
		/// Both Dispose paths end here; clearing impl_ after delete keeps a freed address out of
		/// the field.
		/// </summary>
		private unsafe void FreeNative()
		{
			Module1.delete(impl_);
			impl_ = null;
		}

		/// <summary>
		/// Stores the four channels as floats under the names A, R, G and B, in alpha-first order.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("A", this.Alpha);
			info.AddValue("R", this.Red);
			info.AddValue("G", this.Green);
			info.AddValue("B", this.Blue);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			color_argb other = null;
			if (obj == null)
			{
				return false;
			}
			other = obj as color_argb;
			if (other == null)
			{
				return false;
			}
			// Widening float to double keeps plain float equality, so a NaN channel makes the
			// color unequal even to itself, and 0 equals -0.
			if ((double)this.Alpha != (double)other.Alpha || (double)this.Red != (double)other.Red || (double)this.Green != (double)other.Green || (double)this.Blue != (double)other.Blue)
			{
				return false;
			}
			return true;
		}

		public color_argb clone()
		{
			// The constructor takes alpha first here, the same order Assign uses.
			color_argb result = new color_argb(this.Alpha, this.Red, this.Green, this.Blue);
			return result;
		}

		/// <summary>
		/// Writes this color's channels into dst and returns this, the source, not dst, so a
		/// chained call continues on the source.
		/// </summary>
		public color_argb copy(color_argb dst)
		{
			dst.Alpha = this.Alpha;
			dst.Red = this.Red;
			dst.Green = this.Green;
			dst.Blue = this.Blue;
			return this;
		}

		public unsafe color_argb Assign(float a, float r, float g, float b)
		{
			Module1.SetColorA(this.impl_, a, r, g, b);
			return this;
		}

		[XmlAttribute("B")]
		public unsafe float Blue
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 12);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 12) = value;
			}
		}

		[XmlAttribute("G")]
		public unsafe float Green
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 8);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 8) = value;
			}
		}

		[XmlAttribute("R")]
		public unsafe float Red
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 4);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 4) = value;
			}
		}

		[XmlAttribute("A")]
		public unsafe float Alpha
		{
			get
			{
				return *(float*)this.impl_;
			}
			set
			{
				*(float*)this.impl_ = value;
			}
		}

		public unsafe float Component(int index)
		{
			// Steps in whole floats from the start of the struct, so index 1 is Red here but Green
			// in color_rgba; the index must lie in 0 to 3 to stay inside the channels.
			return *((float*)this.impl_ + index);
		}

		public unsafe void set_v(int index, float v)
		{
			*((float*)this.impl_ + index) = v;
		}

		public unsafe void* Impl
		{
			get
			{
				return this.impl_;
			}
		}

		/// <summary>
		/// Fixed at 4, the same byte stride the accessors use between channels.
		/// </summary>
		public static int element_size
		{
			get
			{
				return 4;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches release the native color; the true path only adds a step through
			// DisposeManaged before reaching FreeNative.
			if (!disposing)
			{
				this.FreeNative();
			}
			else
			{
				this.DisposeManaged();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			// Suppressing finalization only after the native memory is freed keeps the release
			// from running twice.
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>This object provides color an RGBA color management.</summary>
	[Serializable]
	public partial class color_rgba : ISerializable, IDisposable
	{
		[NonSerialized, XmlIgnore]
		public unsafe ml.ColorB* impl_;

		private void DisposeManaged()
		{
			FreeNative();
		}

		private unsafe void FreeNative()
		{
			Module1.delete(impl_);
			impl_ = null;
		}

		/// <summary>
		/// Uses the same four names as color_argb, so stored data gives no sign of which channel
		/// order it came from.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("A", this.Alpha);
			info.AddValue("R", this.Red);
			info.AddValue("G", this.Green);
			info.AddValue("B", this.Blue);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			color_rgba other = null;
			if (obj == null)
			{
				return false;
			}
			other = obj as color_rgba;
			if (other == null)
			{
				return false;
			}
			if ((double)this.Alpha != (double)other.Alpha || (double)this.Red != (double)other.Red || (double)this.Green != (double)other.Green || (double)this.Blue != (double)other.Blue)
			{
				return false;
			}
			return true;
		}

		public color_rgba clone()
		{
			// Unlike color_argb, the constructor here takes red first and alpha last.
			color_rgba result = new color_rgba(this.Red, this.Green, this.Blue, this.Alpha);
			return result;
		}

		public color_rgba copy(color_rgba dst)
		{
			dst.Red = this.Red;
			dst.Green = this.Green;
			dst.Blue = this.Blue;
			dst.Alpha = this.Alpha;
			return this;
		}

		public unsafe color_rgba Assign(float r, float g, float b, float a)
		{
			Module1.SetColorB(this.impl_, r, g, b, a);
			return this;
		}

		[XmlAttribute("B")]
		public unsafe float Blue
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 8);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 8) = value;
			}
		}

		[XmlAttribute("G")]
		public unsafe float Green
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 4);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 4) = value;
			}
		}

		[XmlAttribute("R")]
		public unsafe float Red
		{
			get
			{
				return *(float*)this.impl_;
			}
			set
			{
				*(float*)this.impl_ = value;
			}
		}

		[XmlAttribute("A")]
		public unsafe float Alpha
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 12);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 12) = value;
			}
		}

		public unsafe float Component(int index)
		{
			// In this layout index 0 is Red and index 3 is Alpha.
			return *((float*)this.impl_ + index);
		}

		public unsafe void set_v(int index, float v)
		{
			*((float*)this.impl_ + index) = v;
		}

		public unsafe void* Impl
		{
			get
			{
				return this.impl_;
			}
		}

		public static int element_size
		{
			get
			{
				return 4;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (!disposing)
			{
				this.FreeNative();
			}
			else
			{
				this.DisposeManaged();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

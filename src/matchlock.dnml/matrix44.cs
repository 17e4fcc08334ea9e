/*
 * Wraps a native 4x4 float matrix so managed code can read and write its sixteen elements and run
 * transforms on it. Elements are read row-major from impl_: element (r, c) lies (r * 4 + c) * 4
 * bytes in, so M23 is at (2 * 4 + 3) * 4 = 44. The named properties, m and Element all use that
 * same layout. Every set_, mul_, transpose and inverse method passes impl_, plus any argument
 * impls or floats, to a Module1 function and then returns this so calls can be chained. translate
 * and row build new vector3d objects from native results, and Dispose frees the native matrix.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Matchlock.Dnml
{
	/// <summary>This object provides a matrix44.</summary>
	[Serializable]
	public partial class matrix44 : ISerializable, IDisposable
	{
		/// <summary>
		/// Holds the native matrix this object owns; no member checks it for null, so it must stay
		/// valid until Dispose.
		/// </summary>
		[NonSerialized, XmlIgnore]
		public unsafe ml.matrix44* impl_;

		private void DisposeManaged()
		{
			FreeNative();
		}

		/// <summary>
		/// Both Dispose paths end here; impl_ is cleared so the freed address is not kept.
		/// </summary>
		private unsafe void FreeNative()
		{
			Module1.delete(impl_);
			impl_ = null;
		}

		/// <summary>
		/// Stores all sixteen elements as floats, each named by row digit then column digit.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("M00", this.M00);
			info.AddValue("M01", this.M01);
			info.AddValue("M02", this.M02);
			info.AddValue("M03", this.M03);
			info.AddValue("M10", this.M10);
			info.AddValue("M11", this.M11);
			info.AddValue("M12", this.M12);
			info.AddValue("M13", this.M13);
			info.AddValue("M20", this.M20);
			info.AddValue("M21", this.M21);
			info.AddValue("M22", this.M22);
			info.AddValue("M23", this.M23);
			info.AddValue("M30", this.M30);
			info.AddValue("M31", this.M31);
			info.AddValue("M32", this.M32);
			info.AddValue("M33", this.M33);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			matrix44 other = null;
			if (obj == null)
			{
				return false;
			}
			other = obj as matrix44;
			if (other == null)
			{
				return false;
			}
			// All sixteen elements must match. Widening to double keeps plain float equality, so
			// any NaN element makes the matrix unequal even to itself.
			if ((double)this.M00 != (double)other.M00 || (double)this.M01 != (double)other.M01 || (double)this.M02 != (double)other.M02 || (double)this.M03 != (double)other.M03 || (double)this.M10 != (double)other.M10 || (double)this.M11 != (double)other.M11 || (double)this.M12 != (double)other.M12 || (double)this.M13 != (double)other.M13 || (double)this.M20 != (double)other.M20 || (double)this.M21 != (double)other.M21 || (double)this.M22 != (double)other.M22 || (double)this.M23 != (double)other.M23 || (double)this.M30 != (double)other.M30 || (double)this.M31 != (double)other.M31 || (double)this.M32 != (double)other.M32 || (double)this.M33 != (double)other.M33)
			{
				return false;
			}
			return true;
		}

		public matrix44 clone()
		{
			// Arguments go in row-major order, M00 through M33, the same order Assign takes.
			matrix44 result = new matrix44(this.M00, this.M01, this.M02, this.M03, this.M10, this.M11, this.M12, this.M13, this.M20, this.M21, this.M22, this.M23, this.M30, this.M31, this.M32, this.M33);
			return result;
		}

		/// <summary>
		/// Copies every element into dst one property at a time and returns this, the source, not
		/// dst.
		/// </summary>
		public matrix44 copy(matrix44 dst)
		{
			dst.M00 = this.M00;
			dst.M01 = this.M01;
			dst.M02 = this.M02;
			dst.M03 = this.M03;
			dst.M10 = this.M10;
			dst.M11 = this.M11;
			dst.M12 = this.M12;
			dst.M13 = this.M13;
			dst.M20 = this.M20;
			dst.M21 = this.M21;
			dst.M22 = this.M22;
			dst.M23 = this.M23;
			dst.M30 = this.M30;
			dst.M31 = this.M31;
			dst.M32 = this.M32;
			dst.M33 = this.M33;
			return this;
		}

		public unsafe matrix44 Assign(float m00, float m01, float m02, float m03, float m10, float m11, float m12, float m13, float m20, float m21, float m22, float m23, float m30, float m31, float m32, float m33)
		{
			// All sixteen values go to the native SetElements in the same row-major order as the M
			// property names.
			Module1.SetElements(this.impl_, m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33);
			return this;
		}

		public unsafe matrix44 set_unit()
		{
			Module1.SetIdentity(this.impl_);
			return this;
		}

		public unsafe matrix44 set_unit43()
		{
			Module1.SetIdentity43(this.impl_);
			return this;
		}

		/// <summary>
		/// The angle r is passed unchanged; no unit conversion or range check happens on the
		/// managed side.
		/// </summary>
		public unsafe matrix44 set_rot_x(float r)
		{
			Module1.SetRotationX(this.impl_, r);
			return this;
		}

		public unsafe matrix44 set_rot_y(float r)
		{
			Module1.SetRotationY(this.impl_, r);
			return this;
		}

		public unsafe matrix44 set_rot_z(float r)
		{
			Module1.SetRotationZ(this.impl_, r);
			return this;
		}

		/// <summary>
		/// This overload passes v's native pointer, so v must not be disposed yet; the float
		/// overload below passes the three components directly.
		/// </summary>
		public unsafe matrix44 set_translate(vector3d v)
		{
			Module1.SetTranslation(this.impl_, v.impl_);
			return this;
		}

		public unsafe matrix44 set_translate(float x, float y, float z)
		{
			Module1.SetTranslation(this.impl_, x, y, z);
			return this;
		}

		public unsafe matrix44 set_scale(vector3d v)
		{
			Module1.SetScaling(this.impl_, v.impl_);
			return this;
		}

		public unsafe matrix44 set_scale(float x, float y, float z)
		{
			Module1.SetScaling(this.impl_, x, y, z);
			return this;
		}

		public unsafe matrix44 mul_rot_x(float r)
		{
			Module1.MultiplyRotationX(this.impl_, r);
			return this;
		}

		public unsafe matrix44 mul_rot_y(float r)
		{
			Module1.MultiplyRotationY(this.impl_, r);
			return this;
		}

		public unsafe matrix44 mul_rot_z(float r)
		{
			Module1.MultiplyRotationZ(this.impl_, r);
			return this;
		}

		/// <summary>
		/// Each rotation-order variant calls its own native function, and every vector3d overload
		/// passes v.impl_ rather than its components.
		/// </summary>
		public unsafe matrix44 mul_rot_xyz(vector3d v)
		{
			Module1.MultiplyRotationXyz(this.impl_, v.impl_);
			return this;
		}

		public unsafe matrix44 mul_rot_xyz(float x, float y, float z)
		{
			Module1.MultiplyRotationXyz(this.impl_, x, y, z);
			return this;
		}

		public unsafe matrix44 mul_rot_xzy(vector3d v)
		{
			Module1.MultiplyRotationXzy(this.impl_, v.impl_);
			return this;
		}

		public unsafe matrix44 mul_rot_xzy(float x, float y, float z)
		{
			Module1.MultiplyRotationXzy(this.impl_, x, y, z);
			return this;
		}

		public unsafe matrix44 mul_rot_yxz(vector3d v)
		{
			Module1.MultiplyRotationYxz(this.impl_, v.impl_);
			return this;
		}

		public unsafe matrix44 mul_rot_yxz(float x, float y, float z)
		{
			Module1.MultiplyRotationYxz(this.impl_, x, y, z);
			return this;
		}

		public unsafe matrix44 mul_rot_yzx(vector3d v)
		{
			Module1.MultiplyRotationYzx(this.impl_, v.impl_);
			return this;
		}

		public unsafe matrix44 mul_rot_yzx(float x, float y, float z)
		{
			Module1.MultiplyRotationYzx(this.impl_, x, y, z);
			return this;
		}

		public unsafe matrix44 mul_rot_zxy(vector3d v)
		{
			Module1.MultiplyRotationZxy(this.impl_, v.impl_);
			return this;
		}

		public unsafe matrix44 mul_rot_zxy(float x, float y, float z)
		{
			Module1.MultiplyRotationZxy(this.impl_, x, y, z);
			return this;
		}

		public unsafe matrix44 mul_rot_zyx(vector3d v)
		{
			Module1.MultiplyRotationZyx(this.impl_, v.impl_);
			return this;
		}

		public unsafe matrix44 mul_rot_zyx(float x, float y, float z)
		{
			Module1.MultiplyRotationZyx(this.impl_, x, y, z);
			return this;
		}

		public unsafe matrix44 mul_translate(float x, float y, float z)
		{
			Module1.MultiplyTranslation(this.impl_, x, y, z);
			return this;
		}

		public unsafe matrix44 mul_scale(float x, float y, float z)
		{
			Module1.MultiplyScaling(this.impl_, x, y, z);
			return this;
		}

		/// <summary>
		/// Passes this, s and d to the three-argument MultiplyMatrix, so neither operand may be
		/// disposed. The method returns this whichever matrix the native side writes.
		/// </summary>
		public unsafe matrix44 mul(matrix44 s, matrix44 d)
		{
			Module1.MultiplyMatrix(this.impl_, s.impl_, d.impl_);
			return this;
		}

		/// <summary>
		/// Passes m's native pointer with this to the two-argument MultiplyMatrix; m must still be
		/// undisposed.
		/// </summary>
		public unsafe matrix44 mul(matrix44 m)
		{
			Module1.MultiplyMatrix(this.impl_, m.impl_);
			return this;
		}

		public unsafe matrix44 mul_rot_axis(float r, vector3d v)
		{
			Module1.MultiplyRotationAxis(this.impl_, r, v.impl_);
			return this;
		}

		public unsafe matrix44 set_rot_axis(float r, vector3d v)
		{
			Module1.SetRotationAxis(this.impl_, r, v.impl_);
			return this;
		}

		public unsafe matrix44 transpose()
		{
			Module1.Transpose(this.impl_);
			return this;
		}

		public unsafe matrix44 inverse()
		{
			// Nothing is checked here for a singular matrix; that case is left wholly to
			// Module1.Invert.
			Module1.Invert(this.impl_);
			return this;
		}

		public unsafe matrix44 inverse_ortho()
		{
			Module1.InvertOrthogonal(this.impl_);
			return this;
		}

		/// <summary>
		/// Wraps the native translation result in a new vector3d, which the caller then owns and
		/// should dispose.
		/// </summary>
		public unsafe vector3d translate()
		{
			vector3d result = new vector3d(Module1.GetTranslation(this.impl_));
			return result;
		}

		public unsafe vector3d row(matrix44_row_type row)
		{
			// The managed row enum is cast straight to the native row type, so their numeric
			// values must line up one to one.
			vector3d result = new vector3d(Module1.GetRow(this.impl_, (ml.matrix44.row.type)row));
			return result;
		}

		[XmlAttribute("M33")]
		public unsafe float M33
		{
			get
			{
				// Offset 60 is the last float, (3 * 4 + 3) * 4; the other M properties step down
				// by 4 bytes each.
				return *(float*)((byte*)this.impl_ + 60);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 60) = value;
			}
		}

		[XmlAttribute("M32")]
		public unsafe float M32
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 56);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 56) = value;
			}
		}

		[XmlAttribute("M31")]
		public unsafe float M31
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 52);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 52) = value;
			}
		}

		[XmlAttribute("M30")]
		public unsafe float M30
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 48);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 48) = value;
			}
		}

		[XmlAttribute("M23")]
		public unsafe float M23
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 44);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 44) = value;
			}
		}

		[XmlAttribute("M22")]
		public unsafe float M22
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 40);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 40) = value;
			}
		}

		[XmlAttribute("M21")]
		public unsafe float M21
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 36);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 36) = value;
			}
		}

		[XmlAttribute("M20")]
		public unsafe float M20
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 32);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 32) = value;
			}
		}

		[XmlAttribute("M13")]
		public unsafe float M13
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 28);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 28) = value;
			}
		}

		[XmlAttribute("M12")]
		public unsafe float M12
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 24);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 24) = value;
			}
		}

		[XmlAttribute("M11")]
		public unsafe float M11
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 20);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 20) = value;
			}
		}

		[XmlAttribute("M10")]
		public unsafe float M10
		{
			get
			{
				return *(float*)((byte*)this.impl_ + 16);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 16) = value;
			}
		}

		[XmlAttribute("M03")]
		public unsafe float M03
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

		[XmlAttribute("M02")]
		public unsafe float M02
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

		[XmlAttribute("M01")]
		public unsafe float M01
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

		[XmlAttribute("M00")]
		public unsafe float M00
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

		/// <summary>
		/// Raw pointer to element 0 of the sixteen; it is only valid until Dispose frees impl_.
		/// </summary>
		public unsafe float* Elements
		{
			get
			{
				return (float*)this.impl_;
			}
		}

		public unsafe float m(int row_index, int column_index)
		{
			// Row-major lookup: m(1, 2) reads float 1 * 4 + 2 = 6, which is M12 at byte 24.
			// Indices are not checked, so each must lie in 0 to 3.
			return *((float*)this.impl_ + row_index * 4 + column_index);
		}

		/// <summary>
		/// Flat index 0 to 15 in the same layout; for example Element(7) is M13.
		/// </summary>
		public unsafe float Element(int index)
		{
			return *((float*)this.impl_ + index);
		}

		public unsafe void* Impl
		{
			get
			{
				return this.impl_;
			}
		}

		/// <summary>
		/// Both branches release the native matrix; true only routes through DisposeManaged first.
		/// </summary>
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

		/// <summary>
		/// Identity values in row-major order, with ones at M00, M11, M22 and M33. The field is one
		/// shared, mutable instance, so running any set_ or mul_ method on it changes it for every
		/// user; clone it before changing it.
		/// </summary>
		public static matrix44 unit = new matrix44(1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f);
	}
}

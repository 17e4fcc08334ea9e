/*
 * Wraps a native four-float vector (X at byte 0, Y 4, Z 8, W 12) and hands its arithmetic and
 * transforms to Module1, returning this from each mutating call for chaining. Overloads that take
 * source vectors or a matrix44 pass their impl_ pointers alongside this.impl_, so those arguments
 * must stay undisposed during the call. The shorter overloads pass only this.impl_ and a scalar or
 * single vector. Static direction vectors are preset with W = 1 and are shared, mutable instances.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Matchlock.Dnml
{
	/// <summary>This object provides a vector3d.</summary>
	[Serializable]
	public partial class vector3d : ISerializable, IDisposable
	{
		/// <summary>
		/// Holds the native vector this object owns; every accessor and operation dereferences it
		/// unchecked, so it must be non-null.
		/// </summary>
		[NonSerialized, XmlIgnore]
		public unsafe ml.vector3d* impl_;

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
		/// Stores all four components, W included, under the names X, Y, Z and W.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("X", this.X);
			info.AddValue("Y", this.Y);
			info.AddValue("Z", this.Z);
			info.AddValue("W", this.W);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			vector3d other = null;
			if (obj == null)
			{
				return false;
			}
			other = obj as vector3d;
			if (other == null)
			{
				return false;
			}
			// W takes part, so vectors equal in X, Y and Z but with W 0 and 1 are unequal; a NaN
			// component makes the vector unequal even to itself.
			if ((double)this.X != (double)other.X || (double)this.Y != (double)other.Y || (double)this.Z != (double)other.Z || (double)this.W != (double)other.W)
			{
				return false;
			}
			return true;
		}

		public vector3d clone()
		{
			// W is carried over along with X, Y and Z.
			vector3d result = new vector3d(this.X, this.Y, this.Z, this.W);
			return result;
		}

		/// <summary>
		/// Copies all four components into dst and returns this, the source, not dst.
		/// </summary>
		public vector3d copy(vector3d dst)
		{
			dst.X = this.X;
			dst.Y = this.Y;
			dst.Z = this.Z;
			dst.W = this.W;
			return this;
		}

		public unsafe vector3d Assign(float x, float y, float z, float w)
		{
			Module1.SetComponents(this.impl_, x, y, z, w);
			return this;
		}

		public unsafe vector3d normalize()
		{
			Module1.NormalizeInPlace(this.impl_);
			return this;
		}

		public unsafe float dot(vector3d v)
		{
			// Returns the native result directly and changes neither vector.
			return Module1.DotProduct(this.impl_, v.impl_);
		}

		public unsafe float length()
		{
			return Module1.GetLength(this.impl_);
		}

		public unsafe float length_sq()
		{
			return Module1.GetLengthSquared(this.impl_);
		}

		public unsafe vector3d set_length(float l)
		{
			// The target length l goes to the native side unchanged; a zero-length vector is not
			// checked here.
			Module1.ScaleToLength(this.impl_, l);
			return this;
		}

		public unsafe float distance(vector3d v)
		{
			return Module1.DistanceBetween(this.impl_, v.impl_);
		}

		public unsafe float distance_sq(vector3d v)
		{
			return Module1.DistanceSquaredBetween(this.impl_, v.impl_);
		}

		public unsafe vector3d set_unit()
		{
			Module1.SetUnitVector(this.impl_);
			return this;
		}

		public unsafe vector3d mul33(vector3d v, matrix44 m)
		{
			Module1.TransformDirectionTo(this.impl_, v.impl_, m.impl_);
			return this;
		}

		public unsafe vector3d mul33(matrix44 m)
		{
			Module1.TransformDirectionInPlace(this.impl_, m.impl_);
			return this;
		}

		/// <summary>
		/// The mul overloads are chosen by argument types: (vector3d, float), (float), (vector3d,
		/// vector3d), (vector3d), (vector3d, matrix44) and (matrix44). Each one calls a different
		/// native function.
		/// </summary>
		public unsafe vector3d mul(vector3d v, float f)
		{
			Module1.ScaleTo(this.impl_, v.impl_, f);
			return this;
		}

		public unsafe vector3d mul(float f)
		{
			Module1.ScaleSelf(this.impl_, f);
			return this;
		}

		public unsafe vector3d mul(vector3d v0, vector3d v1)
		{
			Module1.HadamardTo(this.impl_, v0.impl_, v1.impl_);
			return this;
		}

		public unsafe vector3d mul(vector3d v)
		{
			Module1.HadamardSelf(this.impl_, v.impl_);
			return this;
		}

		public unsafe vector3d mul(vector3d v, matrix44 m)
		{
			Module1.TransformPointTo(this.impl_, v.impl_, m.impl_);
			return this;
		}

		public unsafe vector3d mul(matrix44 m)
		{
			Module1.TransformPointInPlace(this.impl_, m.impl_);
			return this;
		}

		/// <summary>
		/// add, sub and div follow the same overload pattern as mul, each pairing with a distinct
		/// native function.
		/// </summary>
		public unsafe vector3d add(vector3d v, float f)
		{
			Module1.AddScalar(this.impl_, v.impl_, f);
			return this;
		}

		public unsafe vector3d add(float f)
		{
			Module1.AddScalarInPlace(this.impl_, f);
			return this;
		}

		public unsafe vector3d add(vector3d v0, vector3d v1)
		{
			Module1.AddTo(this.impl_, v0.impl_, v1.impl_);
			return this;
		}

		public unsafe vector3d add(vector3d v)
		{
			Module1.AddInPlace(this.impl_, v.impl_);
			return this;
		}

		public unsafe vector3d sub(vector3d v, float f)
		{
			Module1.SubtractScalar(this.impl_, v.impl_, f);
			return this;
		}

		public unsafe vector3d sub(float f)
		{
			Module1.SubtractScalarInPlace(this.impl_, f);
			return this;
		}

		public unsafe vector3d sub(vector3d v0, vector3d v1)
		{
			Module1.SubtractTo(this.impl_, v0.impl_, v1.impl_);
			return this;
		}

		public unsafe vector3d sub(vector3d v)
		{
			Module1.SubtractInPlace(this.impl_, v.impl_);
			return this;
		}

		/// <summary>
		/// A zero divisor is not checked here; what happens is up to the native function.
		/// </summary>
		public unsafe vector3d div(vector3d v, float f)
		{
			Module1.DivideScalar(this.impl_, v.impl_, f);
			return this;
		}

		public unsafe vector3d div(float f)
		{
			Module1.DivideScalarInPlace(this.impl_, f);
			return this;
		}

		public unsafe vector3d div(vector3d v0, vector3d v1)
		{
			Module1.DivideTo(this.impl_, v0.impl_, v1.impl_);
			return this;
		}

		public unsafe vector3d div(vector3d v)
		{
			Module1.DivideInPlace(this.impl_, v.impl_);
			return this;
		}

		/// <summary>
		/// rate is passed unchanged with no clamping, so values outside 0 to 1 reach the native
		/// side as given.
		/// </summary>
		public unsafe vector3d lerp(float rate, vector3d v0, vector3d v1)
		{
			Module1.Interpolate(this.impl_, rate, v0.impl_, v1.impl_);
			return this;
		}

		public unsafe vector3d lerp(float rate, vector3d v)
		{
			Module1.Interpolate(this.impl_, rate, v.impl_);
			return this;
		}

		[XmlAttribute("W")]
		public unsafe float W
		{
			get
			{
				// W sits in the fourth float, byte 12, after Z at 8.
				return *(float*)((byte*)this.impl_ + 12);
			}
			set
			{
				*(float*)((byte*)this.impl_ + 12) = value;
			}
		}

		[XmlAttribute("Z")]
		public unsafe float Z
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

		[XmlAttribute("Y")]
		public unsafe float Y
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

		[XmlAttribute("X")]
		public unsafe float X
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
			// Index 0 is X and index 3 is W; the index is not checked, so it must lie in 0 to 3.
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
		/// Fixed at 4, the same byte stride the component properties use.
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
			// Both branches release the native vector; true only adds a step through
			// DisposeManaged.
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
		/// X, Y and Z are 0 and only W is 1. Like the direction vectors after it, this is one
		/// shared instance, so mutating it changes it for every caller.
		/// </summary>
		public static vector3d unit = new vector3d(0f, 0f, 0f, 1f);

		/// <summary>X プラス方向の単位ベクトルを求めます。</summary>
		public static vector3d PositiveX = new vector3d(1f, 0f, 0f, 1f);

		/// <summary>X マイナス方向の単位ベクトルを求めます。</summary>
		public static vector3d NegativeX = new vector3d(-1f, 0f, 0f, 1f);

		/// <summary>Y プラス方向の単位ベクトルを求めます。</summary>
		public static vector3d PositiveY = new vector3d(0f, 1f, 0f, 1f);

		/// <summary>Y マイナス方向の単位ベクトルを求めます。</summary>
		public static vector3d NegativeY = new vector3d(0f, -1f, 0f, 1f);

		/// <summary>Z プラス方向の単位ベクトルを求めます。</summary>
		public static vector3d PositiveZ = new vector3d(0f, 0f, 1f, 1f);

		/// <summary>Z マイナス方向の単位ベクトルを求めます。</summary>
		public static vector3d NegativeZ = new vector3d(0f, 0f, -1f, 1f);
	}
}

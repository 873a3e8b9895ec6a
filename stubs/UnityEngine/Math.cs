// Stand-in for Unity's math types (UnityEngine), on System.Numerics. Quaternions keep Unity's Euler order: z, then x, then y.
using System;
using SN = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(SN.Vector3 v) : this(v.X, v.Y, v.Z)
		{
		}

		internal SN.Vector3 N
		{
			get { return new SN.Vector3(x, y, z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.N + b.N);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.N - b.N);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.N * d);
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		const float Degrees = 180 / MathF.PI;
		internal SN.Quaternion q;
		public static readonly Quaternion identity = new Quaternion(SN.Quaternion.Identity);

		Quaternion(SN.Quaternion q)
		{
			this.q = q;
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion(SN.Quaternion.CreateFromYawPitchRoll(y / Degrees, x / Degrees, z / Degrees));
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		public Vector3 eulerAngles
		{
			get
			{
				SN.Quaternion r = SN.Quaternion.Normalize(q);
				float sinX = 2 * (r.W * r.X - r.Y * r.Z);
				if (MathF.Abs(sinX) > 0.9999f)
				{
					return Angles(MathF.CopySign(MathF.PI / 2, sinX), MathF.Atan2(-2 * (r.X * r.Z - r.W * r.Y), 1 - 2 * (r.Y * r.Y + r.Z * r.Z)), 0);
				}
				return Angles(MathF.Asin(sinX), MathF.Atan2(2 * (r.X * r.Z + r.W * r.Y), 1 - 2 * (r.X * r.X + r.Y * r.Y)), MathF.Atan2(2 * (r.X * r.Y + r.W * r.Z), 1 - 2 * (r.X * r.X + r.Z * r.Z)));
			}
		}

		static Vector3 Angles(float x, float y, float z)
		{
			return new Vector3((x * Degrees + 360) % 360, (y * Degrees + 360) % 360, (z * Degrees + 360) % 360);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(SN.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			SN.Quaternion r = new SN.Quaternion(SN.Vector3.Cross(from.N, to.N), SN.Vector3.Dot(from.N, to.N) + from.N.Length() * to.N.Length());
			// Opposite vectors give identity here, whereas Unity returns a half turn.
			return r.Length() < 1e-6f ? identity : new Quaternion(SN.Quaternion.Normalize(r));
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			SN.Vector3 f = SN.Vector3.Normalize(forward.N), right = SN.Vector3.Cross(upwards.N, f);
			if (right.Length() < 1e-6f)
			{
				return FromToRotation(new Vector3(0, 0, 1), forward);
			}
			right = SN.Vector3.Normalize(right);
			SN.Vector3 up = SN.Vector3.Cross(f, right);
			return new Quaternion(SN.Quaternion.CreateFromRotationMatrix(new SN.Matrix4x4(right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(SN.Quaternion.Inverse(rotation.q));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.q * b.q);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			return new Vector3(SN.Vector3.Transform(point.N, rotation.q));
		}
	}

	// Laid out as Unity's: [row, column], for column vectors. System.Numerics builds for row vectors, hence the transposes.
	public struct Matrix4x4
	{
		SN.Matrix4x4 m;
		public static readonly Matrix4x4 identity = new Matrix4x4(SN.Matrix4x4.Identity);

		Matrix4x4(SN.Matrix4x4 m)
		{
			this.m = m;
		}

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4(SN.Matrix4x4.Transpose(SN.Matrix4x4.CreateScale(scale.N) * SN.Matrix4x4.CreateFromQuaternion(rotation.q) * SN.Matrix4x4.CreateTranslation(position.N)));
		}

		public Matrix4x4 inverse
		{
			get
			{
				SN.Matrix4x4 result;
				SN.Matrix4x4.Invert(m, out result);
				return new Matrix4x4(result);
			}
		}

		public float this[int row, int column]
		{
			get { return m[row, column]; }
		}

		public Vector3 MultiplyVector(Vector3 vector)
		{
			return new Vector3(SN.Vector3.TransformNormal(vector.N, SN.Matrix4x4.Transpose(m)));
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			return new Matrix4x4(a.m * b.m);
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, width, height);
		}
	}
}

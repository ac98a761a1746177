// Stand-in for the Unity engine (UnityEngine): 4x4 transformation matrix (column vectors, m<row><column>).
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public float this[int row, int column]
		{
			get
			{
				switch (row * 4 + column)
				{
					case 0: return m00;
					case 1: return m01;
					case 2: return m02;
					case 3: return m03;
					case 4: return m10;
					case 5: return m11;
					case 6: return m12;
					case 7: return m13;
					case 8: return m20;
					case 9: return m21;
					case 10: return m22;
					case 11: return m23;
					case 12: return m30;
					case 13: return m31;
					case 14: return m32;
					case 15: return m33;
					default: throw new System.IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (row * 4 + column)
				{
					case 0: m00 = value; break;
					case 1: m01 = value; break;
					case 2: m02 = value; break;
					case 3: m03 = value; break;
					case 4: m10 = value; break;
					case 5: m11 = value; break;
					case 6: m12 = value; break;
					case 7: m13 = value; break;
					case 8: m20 = value; break;
					case 9: m21 = value; break;
					case 10: m22 = value; break;
					case 11: m23 = value; break;
					case 12: m30 = value; break;
					case 13: m31 = value; break;
					case 14: m32 = value; break;
					case 15: m33 = value; break;
					default: throw new System.IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f;
				m.m11 = 1f;
				m.m22 = 1f;
				m.m33 = 1f;
				return m;
			}
		}

		public static Matrix4x4 Scale(Vector3 vector)
		{
			Matrix4x4 m = new Matrix4x4();
			m.m00 = vector.x;
			m.m11 = vector.y;
			m.m22 = vector.z;
			m.m33 = 1f;
			return m;
		}

		// Translation, rotation and scale: scales first, then rotates, then moves.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z;
			float xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z;
			float wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
			Matrix4x4 m = new Matrix4x4();
			m.m00 = (1f - 2f * (yy + zz)) * s.x;
			m.m01 = 2f * (xy - wz) * s.y;
			m.m02 = 2f * (xz + wy) * s.z;
			m.m03 = pos.x;
			m.m10 = 2f * (xy + wz) * s.x;
			m.m11 = (1f - 2f * (xx + zz)) * s.y;
			m.m12 = 2f * (yz - wx) * s.z;
			m.m13 = pos.y;
			m.m20 = 2f * (xz - wy) * s.x;
			m.m21 = 2f * (yz + wx) * s.y;
			m.m22 = (1f - 2f * (xx + yy)) * s.z;
			m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		// All zero when the matrix cannot be inverted, as Unity's.
		public Matrix4x4 inverse
		{
			get
			{
				// Gauss-Jordan elimination with partial pivoting on [this | identity].
				double[,] a = new double[4, 8];
				for (int row = 0; row < 4; row++)
				{
					for (int column = 0; column < 4; column++)
						a[row, column] = this[row, column];
					a[row, row + 4] = 1.0;
				}
				for (int column = 0; column < 4; column++)
				{
					int pivot = column;
					for (int row = column + 1; row < 4; row++)
					{
						if (System.Math.Abs(a[row, column]) > System.Math.Abs(a[pivot, column]))
							pivot = row;
					}
					if (System.Math.Abs(a[pivot, column]) < 1e-12)
						return new Matrix4x4();
					for (int k = 0; k < 8; k++)
					{
						double swap = a[column, k];
						a[column, k] = a[pivot, k];
						a[pivot, k] = swap;
					}
					double divisor = a[column, column];
					for (int k = 0; k < 8; k++)
						a[column, k] /= divisor;
					for (int row = 0; row < 4; row++)
					{
						if (row == column)
							continue;
						double factor = a[row, column];
						for (int k = 0; k < 8; k++)
							a[row, k] -= factor * a[column, k];
					}
				}
				Matrix4x4 result = new Matrix4x4();
				for (int row = 0; row < 4; row++)
				{
					for (int column = 0; column < 4; column++)
						result[row, column] = (float)a[row, column + 4];
				}
				return result;
			}
		}

		// Full projective transform (divides by w).
		public Vector3 MultiplyPoint(Vector3 point)
		{
			Vector3 p = MultiplyPoint3x4(point);
			float w = m30 * point.x + m31 * point.y + m32 * point.z + m33;
			return w == 0f ? p : p / w;
		}

		// Affine transform: rotation, scale and translation.
		public Vector3 MultiplyPoint3x4(Vector3 point)
		{
			return new Vector3(
				m00 * point.x + m01 * point.y + m02 * point.z + m03,
				m10 * point.x + m11 * point.y + m12 * point.z + m13,
				m20 * point.x + m21 * point.y + m22 * point.z + m23);
		}

		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			Matrix4x4 result = new Matrix4x4();
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					float sum = 0f;
					for (int k = 0; k < 4; k++)
						sum += lhs[row, k] * rhs[k, column];
					result[row, column] = sum;
				}
			}
			return result;
		}

		public static Vector4 operator *(Matrix4x4 lhs, Vector4 vector)
		{
			return new Vector4(
				lhs.m00 * vector.x + lhs.m01 * vector.y + lhs.m02 * vector.z + lhs.m03 * vector.w,
				lhs.m10 * vector.x + lhs.m11 * vector.y + lhs.m12 * vector.z + lhs.m13 * vector.w,
				lhs.m20 * vector.x + lhs.m21 * vector.y + lhs.m22 * vector.z + lhs.m23 * vector.w,
				lhs.m30 * vector.x + lhs.m31 * vector.y + lhs.m32 * vector.z + lhs.m33 * vector.w);
		}
	}
}

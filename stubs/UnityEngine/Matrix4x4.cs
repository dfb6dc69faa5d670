// Stand-in for Unity's UnityEngine.Matrix4x4: a 4x4 transform matrix, mRC = row R, column C, acting on column vectors.
using System;

namespace UnityEngine
{
	public partial struct Matrix4x4
	{
		public float m00, m10, m20, m30;
		public float m01, m11, m21, m31;
		public float m02, m12, m22, m32;
		public float m03, m13, m23, m33;

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = m.m11 = m.m22 = m.m33 = 1f;
				return m;
			}
		}

		public float this[int row, int column]
		{
			get { return this[row + column * 4]; }
			set { this[row + column * 4] = value; }
		}

		// Column-major: index = row + column * 4.
		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
					case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
					case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
					case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
					case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
					case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
					case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public Vector4 GetColumn(int index)
		{
			return new Vector4(this[0, index], this[1, index], this[2, index], this[3, index]);
		}

		public void SetColumn(int index, Vector4 column)
		{
			this[0, index] = column.x;
			this[1, index] = column.y;
			this[2, index] = column.z;
			this[3, index] = column.w;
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
			Vector3 r = q * new Vector3(s.x, 0f, 0f);
			Vector3 u = q * new Vector3(0f, s.y, 0f);
			Vector3 f = q * new Vector3(0f, 0f, s.z);
			Matrix4x4 m = new Matrix4x4();
			m.SetColumn(0, new Vector4(r.x, r.y, r.z, 0f));
			m.SetColumn(1, new Vector4(u.x, u.y, u.z, 0f));
			m.SetColumn(2, new Vector4(f.x, f.y, f.z, 0f));
			m.SetColumn(3, new Vector4(pos.x, pos.y, pos.z, 1f));
			return m;
		}

		public Matrix4x4 transpose
		{
			get
			{
				Matrix4x4 t = new Matrix4x4();
				for (int i = 0; i < 4; i++)
					for (int j = 0; j < 4; j++)
						t[i, j] = this[j, i];
				return t;
			}
		}

		// The inverse matrix; all zeros when the matrix is singular.
		public Matrix4x4 inverse
		{
			get
			{
				double[,] a = new double[4, 8];
				for (int i = 0; i < 4; i++)
				{
					for (int j = 0; j < 4; j++) a[i, j] = this[i, j];
					a[i, 4 + i] = 1.0;
				}
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int i = c + 1; i < 4; i++)
						if (Math.Abs(a[i, c]) > Math.Abs(a[p, c])) p = i;
					if (Math.Abs(a[p, c]) < 1e-12) return new Matrix4x4();
					for (int j = 0; j < 8; j++)
					{
						double t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t;
					}
					double d = a[c, c];
					for (int j = 0; j < 8; j++) a[c, j] /= d;
					for (int i = 0; i < 4; i++)
					{
						if (i == c || a[i, c] == 0.0) continue;
						double f = a[i, c];
						for (int j = 0; j < 8; j++) a[i, j] -= f * a[c, j];
					}
				}
				Matrix4x4 m = new Matrix4x4();
				for (int i = 0; i < 4; i++)
					for (int j = 0; j < 4; j++)
						m[i, j] = (float)a[i, 4 + j];
				return m;
			}
		}

		// lhs * rhs applies rhs first, then lhs.
		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			Matrix4x4 m = new Matrix4x4();
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					m[i, j] = lhs[i, 0] * rhs[0, j] + lhs[i, 1] * rhs[1, j] + lhs[i, 2] * rhs[2, j] + lhs[i, 3] * rhs[3, j];
			return m;
		}

		// Full projective transform of a point (divides by the resulting w).
		public Vector3 MultiplyPoint(Vector3 point)
		{
			Vector3 v = MultiplyPoint3x4(point);
			float w = m30 * point.x + m31 * point.y + m32 * point.z + m33;
			// A w of 0 returns the point undivided in this stub; Unity divides by it anyway,
			// giving infinite or NaN components.
			return w == 0f || w == 1f ? v : v / w;
		}

		// Affine transform of a point: rotation/scale plus translation, no projection.
		public Vector3 MultiplyPoint3x4(Vector3 point)
		{
			return new Vector3(
				m00 * point.x + m01 * point.y + m02 * point.z + m03,
				m10 * point.x + m11 * point.y + m12 * point.z + m13,
				m20 * point.x + m21 * point.y + m22 * point.z + m23);
		}

		// Transforms a direction: rotation and scale only.
		public Vector3 MultiplyVector(Vector3 vector)
		{
			return new Vector3(
				m00 * vector.x + m01 * vector.y + m02 * vector.z,
				m10 * vector.x + m11 * vector.y + m12 * vector.z,
				m20 * vector.x + m21 * vector.y + m22 * vector.z);
		}
	}
}

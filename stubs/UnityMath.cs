// Stand-in for the Unity engine's maths types (part of the engine stand-in): the members that the
// scripts call, computed for real.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float _x, float _y)
		{
			x = _x;
			y = _y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }

		public static Vector2 operator +(Vector2 _a, Vector2 _b) { return new Vector2(_a.x + _b.x, _a.y + _b.y); }
		public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }

		public static float Distance(Vector2 _a, Vector2 _b)
		{
			return Mathf.Sqrt((_a.x - _b.x) * (_a.x - _b.x) + (_a.y - _b.y) * (_a.y - _b.y));
		}

		/// <summary>The unsigned angle in degrees, 0 to 180.</summary>
		public static float Angle(Vector2 _from, Vector2 _to)
		{
			float lengths = Distance(_from, zero) * Distance(_to, zero);
			return lengths == 0 ? 0 : (float)(Math.Acos(Math.Clamp((_from.x * _to.x + _from.y * _to.y) / lengths, -1, 1)) * 180 / Math.PI);
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float _x, float _y, float _z)
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator -(Vector3 _a) { return new Vector3(-_a.x, -_a.y, -_a.z); }
		public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
		public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }

		public static Vector3 Cross(Vector3 _a, Vector3 _b)
		{
			return new Vector3(_a.y * _b.z - _a.z * _b.y, _a.z * _b.x - _a.x * _b.z, _a.x * _b.y - _a.y * _b.x);
		}

		public static float Distance(Vector3 _a, Vector3 _b)
		{
			return (_a - _b).magnitude;
		}

		public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t)
		{
			return _a + (_b - _a) * Mathf.Clamp01(_t);
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float _x, float _y, float _z, float _w)
		{
			x = _x;
			y = _y;
			z = _z;
			w = _w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion _a, Quaternion _b)
		{
			return new Quaternion(_a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
				_a.w * _b.y + _a.y * _b.w + _a.z * _b.x - _a.x * _b.z,
				_a.w * _b.z + _a.z * _b.w + _a.x * _b.y - _a.y * _b.x,
				_a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
		}

		public static Vector3 operator *(Quaternion _q, Vector3 _v)
		{
			var axis = new Vector3(_q.x, _q.y, _q.z);
			var twice = Vector3.Cross(axis, _v) * 2;
			return _v + twice * _q.w + Vector3.Cross(axis, twice);
		}

		public static Quaternion AngleAxis(float _angle, Vector3 _axis)
		{
			var half = _angle * Math.PI / 360;
			var axis = _axis * (float)(Math.Sin(half) / _axis.magnitude);
			return new Quaternion(axis.x, axis.y, axis.z, (float)Math.Cos(half));
		}

		/// <summary>Unity's order: about z, then x, then y.</summary>
		public static Quaternion Euler(Vector3 _euler)
		{
			return AngleAxis(_euler.y, Vector3.up) * AngleAxis(_euler.x, new Vector3(1, 0, 0)) * AngleAxis(_euler.z, new Vector3(0, 0, 1));
		}

		/// <summary>Faces _forward with the world's up kept up.</summary>
		public static Quaternion LookRotation(Vector3 _forward)
		{
			// A zero _forward divides by zero and gives NaN here; Unity logs a message and returns
			// identity.
			var pitch = -Math.Asin(_forward.y / _forward.magnitude) * 180 / Math.PI;
			return Euler(new Vector3((float)pitch, (float)(Math.Atan2(_forward.x, _forward.z) * 180 / Math.PI), 0));
		}

		public static Quaternion Slerp(Quaternion _a, Quaternion _b, float _t)
		{
			_t = Mathf.Clamp01(_t);
			float dot = _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w;
			if (dot < 0)
			{
				dot = -dot;
				_b = new Quaternion(-_b.x, -_b.y, -_b.z, -_b.w);
			}
			double wa = 1 - _t, wb = _t;
			if (dot < 0.9995f)
			{
				double angle = Math.Acos(dot);
				wa = Math.Sin(wa * angle) / Math.Sin(angle);
				wb = Math.Sin(_t * angle) / Math.Sin(angle);
			}
			var q = new Quaternion((float)(wa * _a.x + wb * _b.x), (float)(wa * _a.y + wb * _b.y), (float)(wa * _a.z + wb * _b.z), (float)(wa * _a.w + wb * _b.w));
			float length = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public override string ToString()
		{
			return string.Format("({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float _x, float _y, float _width, float _height)
		{
			x = _x;
			y = _y;
			width = _width;
			height = _height;
		}

		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

		public bool Contains(Vector2 _point)
		{
			return _point.x >= x && _point.x < x + width && _point.y >= y && _point.y < y + height;
		}
	}

	public static class Mathf
	{
		public static float Abs(float _f)
		{
			return Math.Abs(_f);
		}

		public static float Sqrt(float _f)
		{
			return (float)Math.Sqrt(_f);
		}

		public static float Clamp01(float _f)
		{
			return Math.Clamp(_f, 0, 1);
		}

		public static float Lerp(float _a, float _b, float _t)
		{
			return _a + (_b - _a) * Clamp01(_t);
		}

		public static bool Approximately(float _a, float _b)
		{
			return Math.Abs(_b - _a) < Math.Max(1e-6f * Math.Max(Math.Abs(_a), Math.Abs(_b)), float.Epsilon * 8);
		}

		/// <summary>Goes 0 to _length and back as _t grows.</summary>
		public static float PingPong(float _t, float _length)
		{
			// For a negative _t, % keeps the sign, so PingPong(-0.05, 0.1) gives 0.1 - 0.15 =
			// -0.05; Unity wraps _t first and gives 0.05.
			float cycle = _t % (2 * _length);
			return _length - Math.Abs(cycle - _length);
		}
	}
}

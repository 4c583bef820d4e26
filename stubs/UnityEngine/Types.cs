// Stand-in of the Unity engine so that the scripts in src/ run here: vectors, rotations, colours and
// the plain components the scripts use, with nothing of a renderer, a sound device or physics.
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;

	public Vector2(float x, float y) {
		this.x = x;
		this.y = y;
	}

	public static implicit operator Vector3(Vector2 v) {
		return new Vector3(v.x, v.y, 0);
	}
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) {
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static Vector3 operator -(Vector3 a, Vector3 b) {
		return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) {
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	/// <summary>
	/// Turns about z, then x, then y, by those degrees.
	/// </summary>
	public static Quaternion Euler(float x, float y, float z) {
		return Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);
	}

	public static Quaternion Euler(Vector3 angles) {
		return Euler(angles.x, angles.y, angles.z);
	}

	static Quaternion Turn(float ax, float ay, float az, float degrees) {
		float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
		return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
	}

	public static Quaternion Inverse(Quaternion q) {
		return new Quaternion(-q.x, -q.y, -q.z, q.w);
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	/// <summary>
	/// The vector turned by this rotation.
	/// </summary>
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
		return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
	}
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}
}

public class SpriteRenderer : Component {
	public Color color = new Color(1, 1, 1, 1);
}

public class Animator : Behaviour {
}

public class AudioSource : Component {
	public bool isPlaying;

	public void Play() {
		isPlaying = true;
	}
}

/// <summary>
/// A box of the given size around its object's position.
/// </summary>
public class Collider2D : Component {
	public bool isTrigger;
	public Vector2 size = new Vector2(1, 1);
}

public class Collision2D {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
}
}

namespace UnityEngine.UI {

public class Text : UnityEngine.Component {
	public string text = "";
}
}

// Stand-in of the Unity engine so that the scripts in src/ run here: objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

/// <summary>
/// Base of all that lives in a scene; a destroyed object compares equal to null.
/// </summary>
public class Object {
	public string name;
	internal bool destroyed;

	public static bool operator ==(Object a, Object b) {
		bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) {
		return !(a == b);
	}

	/// <summary>
	/// Copies a GameObject with its components and children into the scene as "name(Clone)"; a copied
	/// field that referred into the original refers to the same part of the copy.
	/// </summary>
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
		var map = new Dictionary<Object, Object>();
		GameObject copy = Copy(original, map);
		copy.name += "(Clone)";
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		foreach (Component c in map.Values.OfType<Component>())
			for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object m))
						f.SetValue(c, m);
					if (v is Object[] list) {
						list = (Object[])list.Clone();
						for (int i = 0; i < list.Length; i++)
							if (list[i] is Object e && map.TryGetValue(e, out Object n))
								list[i] = n;
						f.SetValue(c, list);
					}
				}
		return copy;
	}

	static GameObject Copy(GameObject g, Dictionary<Object, Object> map) {
		var n = new GameObject(g.name) { tag = g.tag, active = g.active };
		map[g] = n;
		map[g.transform] = n.transform;
		n.transform.localPosition = g.transform.localPosition;
		n.transform.localRotation = g.transform.localRotation;
		foreach (Component c in g.components.Skip(1)) {
			var k = (Component)c.MemberwiseClone();
			k.gameObject = n;
			n.components.Add(k);
			map[c] = k;
		}
		foreach (Transform child in g.transform.children)
			Copy(child.gameObject, map).transform.SetParent(n.transform);
		return n;
	}

	/// <summary>
	/// Removes the object at the end of this frame, or after that many seconds of scaled time.
	/// </summary>
	public static void Destroy(GameObject obj, float seconds = 0) {
		if (obj == null)
			return;
		if (seconds > 0)
			Engine.Later(obj, seconds, 0, () => Destroy(obj));
		else
			Engine.pending.Add(obj);
	}

	/// <summary>
	/// The components of type T on the active objects of the scene.
	/// </summary>
	public static T[] FindObjectsOfType<T>() where T : Component {
		return Engine.Scene().SelectMany(g => g.components.OfType<T>()).ToArray();
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	internal bool active = true, prefab;
	internal List<Component> components = new List<Component>();

	/// <summary>
	/// A new object in the scene, with a transform.
	/// </summary>
	public GameObject(string name = "GameObject") {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.all.Add(this);
	}

	public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;

	public void SetActive(bool value) {
		active = value;
	}

	public T GetComponent<T>() where T : Component {
		return components.OfType<T>().FirstOrDefault();
	}

	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	/// <summary>
	/// Find and FindWithTag look only at active objects in the scene, never at a prefab.
	/// </summary>
	public static GameObject Find(string name) {
		return Engine.Scene().FirstOrDefault(g => g.name == name);
	}

	public static GameObject FindWithTag(string tag) {
		return FindGameObjectsWithTag(tag).FirstOrDefault();
	}

	public static GameObject[] FindGameObjectsWithTag(string tag) {
		return Engine.Scene().Where(g => g.tag == tag).ToArray();
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
}

/// <summary>
/// Position and rotation; a child keeps its local ones, so it follows its parent.
/// </summary>
public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	internal Transform parent;
	internal List<Transform> children = new List<Transform>();

	public Vector3 position {
		get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
		set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
	}

	public Quaternion rotation {
		get { return parent == null ? localRotation : parent.rotation * localRotation; }
		set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
	}

	/// <summary>
	/// Moves along the object's own rotated axes.
	/// </summary>
	public void Translate(float x, float y, float z) {
		position += rotation * new Vector3(x, y, z);
	}

	public void SetParent(Transform p) {
		parent = p;
		p.children.Add(this);
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

/// <summary>
/// A script: Start once before its first Update, Update once a frame while its object is active.
/// </summary>
public class MonoBehaviour : Behaviour {
	internal bool started;

	public void Invoke(string method, float seconds) {
		InvokeRepeating(method, seconds, 0);
	}

	public void InvokeRepeating(string method, float seconds, float repeat) {
		Engine.Later(this, seconds, repeat, () => Send(method, null));
	}

	internal void Send(string method, object argument) {
		MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { argument });
	}
}
}

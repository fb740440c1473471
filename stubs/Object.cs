// Stand-in for the Unity engine (not the engine): objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

#pragma warning disable 660, 661
public class Object {
	public string name { get; set; }
	internal bool destroyed;

	static bool Gone(Object o) { return o is null || o.destroyed; }
	public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || Gone(a) && Gone(b); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }

	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
		var copy = new GameObject(original.name + "(Clone)");
		copy.tag = original.tag;
		copy.activeSelf = original.activeSelf;
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		// Only the original's own components are copied, shallowly; its child objects are not
		// cloned, unlike Unity, which clones the whole hierarchy.
		foreach(var c in original.components.Skip(1)) {
			copy.components.Add(c.CopyTo(copy));
		}
		Engine.Wake();
		return copy;
	}

	public static void Destroy(Object obj) {
		// Only a GameObject can be passed here; a component fails the cast, whereas Unity destroys
		// just that component.
		Engine.doomed.Add((GameObject)obj);
	}
}

public class GameObject : Object {
	public readonly List<Component> components = new List<Component>();
	public string tag = "Untagged";
	public bool activeSelf = true;

	public GameObject(string name) {
		this.name = name;
		AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public Transform transform { get { return (Transform)components[0]; } }
	public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

	public T AddComponent<T>() where T : Component, new() {
		var c = new T();
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
	public bool CompareTag(string t) { return tag == t; }

	public void SetActive(bool value) {
		activeSelf = value;
		Engine.Wake();
	}

	public static GameObject Find(string name) {
		return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } }

	public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	public bool CompareTag(string t) { return gameObject.CompareTag(t); }

	public T[] GetComponentsInChildren<T>() {
		return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
	}

	internal Component CopyTo(GameObject owner) {
		var c = (Component)MemberwiseClone();
		c.gameObject = owner;
		return c;
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;

	public void StartCoroutine(IEnumerator routine) {
		if(routine.MoveNext()) {
			Engine.coroutines.Add((this, routine));
		}
	}
}

public class Transform : Component, IEnumerable {
	Vector3 local;
	internal Transform parent;
	internal readonly List<Transform> children = new List<Transform>();
	public Quaternion rotation = Quaternion.identity;

	public Vector3 position {
		// Position is the parent's position plus a local offset, ignoring rotation and scale,
		// unlike Unity.
		get { return parent == null ? local : parent.position + local; }
		set { local = parent == null ? value : value - parent.position; }
	}

	public void SetParent(Transform p) {
		var world = position;
		parent?.children.Remove(this);
		parent = p;
		p?.children.Add(this);
		position = world;
	}

	public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
}

[AttributeUsage(AttributeTargets.Class)]
public class RequireComponent : Attribute {
	public RequireComponent(Type type) { }
}
}

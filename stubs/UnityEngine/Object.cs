// Engine stand-in (not Unity): objects, game objects, components and transforms, with copying and end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object {
			// Only GameObject originals work here, and a component throws InvalidCastException;
			// Unity also clones a component by copying its object and returns the copied
			// component.
			return (T)(Object)Clone((GameObject)(Object)original);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Clone((GameObject)original);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return copy;
		}
		public static void Destroy(Object obj) {
			if (obj != null) SceneManager.toDestroy.Add(obj);
		}
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// Any object marks its root's whole tree as kept here; Unity only honours
			// DontDestroyOnLoad for root objects and components on them.
			go.transform.root.gameObject.kept = true;
		}

		// Copies a tree as Unity does: the copy is in the scene, references inside the tree point at the copies,
		// lists are copied, and a script keeps only its public fields (the serialized ones).
		static GameObject Clone(GameObject original) {
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyNode(original, null, map, pairs);
			copy.name = original.name + "(Clone)";
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			return copy;
		}
		static GameObject CopyNode(GameObject o, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs) {
			var c = new GameObject(o.name);
			c.activeSelf = o.activeSelf;
			map[o] = c;
			foreach (Component oc in o.components) {
				if (oc.destroyed) continue;
				Component cc = oc is Transform ? (oc is RectTransform ? c.AddComponent<RectTransform>() : c.transform) : c.AddComponent(oc.GetType());
				map[oc] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(oc, cc));
			}
			if (parent != null) c.transform.SetParentLocal(parent);
			foreach (Transform ch in o.transform.children.ToArray()) CopyNode(ch.gameObject, c.transform, map, pairs);
			return c;
		}
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType) {
				bool script = !t.Assembly.Equals(typeof(Object).Assembly);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Private fields marked [SerializeField] are skipped here as well, while
					// Unity's copy includes them.
					if ((script && !f.IsPublic) || typeof(Delegate).IsAssignableFrom(f.FieldType) || (t == typeof(Transform) && (f.Name == "parentT" || f.Name == "children"))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}
		static object Remap(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return o != null && map.TryGetValue(o, out Object m) ? m : v;
			if (v is Array a) {
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Remap(a.GetValue(i), map), i);
				return r;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				IList r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) r.Add(Remap(e, map));
				return r;
			}
			return v;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool asset, kept;
		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; } = true;
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			// No Awake is called on the new component, and the frame loop only calls Start and
			// Update; Unity runs Awake as soon as the component is added to an active object.
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			if (c is Transform t) {
				if (transform != null) {
					components.Remove(transform);
					t.localPosition = transform.localPosition; t.localRotation = transform.localRotation; t.localScale = transform.localScale;
				}
				transform = t;
			}
			// Unity's serializer never leaves a script's list empty-handed: public lists start empty.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			components.Add(c);
			if (c is MonoBehaviour mb) SceneManager.behaviours.Add(mb);
			return c;
		}
		public static GameObject Find(string name) {
			foreach (GameObject go in SceneManager.objects)
				if (go.name == name && !go.asset && !go.destroyed && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentT;
		internal List<Transform> children = new List<Transform>();

		// Assigning a parent keeps the world position, as Unity's parent property does.
		public Transform parent {
			get { return parentT; }
			set { Vector3 p = position; Quaternion r = rotation; SetParentLocal(value); position = p; rotation = r; }
		}
		internal void SetParentLocal(Transform p) {
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition); }
			set { localPosition = parentT == null ? value : Vector3.Unscale(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossyScale); }
		}
		public Quaternion rotation {
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) {
			foreach (Transform c in children)
				if (c.gameObject.name == name && !c.destroyed) return c;
			return null;
		}
		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4 { position = position, rotation = rotation, scale = lossyScale }; } }
	}

	// A UI object's transform; the anchored position is the local position (anchors and pivot at the centre).
	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}

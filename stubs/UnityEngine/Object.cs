// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): just what the game calls, with Unity 4 semantics.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		internal bool destroyed;
		string objName;

		public string name
		{
			get { GameObject go = this as GameObject ?? (this is Component c ? c.gameObject : null); return go != null && go != this ? go.name : objName; }
			set { GameObject go = this as GameObject ?? (this is Component c ? c.gameObject : null); if (go != null && go != this) go.name = value; else objName = value; }
		}

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, (Quaternion?)rotation); }

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = src.CloneTree(null, map);
			foreach (Object o in map.Values) if (o is Component c) c.Relink(map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			// The copy's root is always made active here, while Unity keeps the original's active
			// state, so an inactive original gives an inactive copy.
			copy.activeSelf = true;
			copy.Wake();
			return map[original];
		}

		public static void Destroy(Object obj) { if (obj != null) PlayerLoop.destroyQueue.Add(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.Root().gameObject.keep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in PlayerLoop.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			var result = (Object[])System.Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result[i] = found[i];
			return result;
		}
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
	}

	public partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public bool activeSelf { get; internal set; } = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			PlayerLoop.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) Wake();
			else if (was && !activeInHierarchy) ForTree(go => { foreach (Component c in go.components.ToArray()) if (c is Behaviour b && b.enabled) PlayerLoop.Send(c, "OnDisable"); });
		}
		public void SetActiveRecursively(bool value) { ForTree(go => go.activeSelf = value); if (value) Wake(); }

		void ForTree(Action<GameObject> act)
		{
			act(this);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.ForTree(act);
		}

		// Awake then OnEnable for every component of the active tree not yet woken.
		internal void Wake()
		{
			if (PlayerLoop.loading || !activeInHierarchy) return;
			var list = new List<Component>();
			ForTree(go => { if (go.activeInHierarchy) list.AddRange(go.components); });
			foreach (Component c in list) if (!c.awoken && !c.destroyed) { c.awoken = true; PlayerLoop.Send(c, "Awake"); }
			foreach (Component c in list) if (!c.enabledSent && !c.destroyed && c is Behaviour b && b.enabled) { c.enabledSent = true; PlayerLoop.Send(c, "OnEnable"); }
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Wake();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in transform.children)
				if ((c = child.gameObject.GetComponentInChildren(type)) != null) return c;
			return null;
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			// Copies keep the original's name, while Unity appends (Clone) to the name of the
			// instantiated root.
			var copy = new GameObject(name) { activeSelf = activeSelf, tag = tag };
			map[this] = copy;
			copy.transform.CopyFrom(transform);
			map[transform] = copy.transform;
			if (parent != null) copy.transform.parent = parent;
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.Clone();
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}
	}

	public partial class Component : Object
	{
		internal bool awoken, enabledSent, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }

		// The Unity 4 shortcuts.
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		internal Component Clone()
		{
			// Every field is copied as it stands, private unserialized ones too, and lists and
			// other references stay shared with the original unless CloneState replaces them;
			// Unity copies only serialized fields and gives the copy its own lists.
			var c = (Component)MemberwiseClone();
			c.awoken = c.enabledSent = c.started = false;
			c.CloneState();
			return c;
		}
		internal virtual void CloneState() { }

		// Fields that point inside the cloned hierarchy point at the copies.
		internal void Relink(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					if (v is Object o && !ReferenceEquals(o, gameObject) && map.TryGetValue(o, out Object n)) f.SetValue(this, n);
					else if (v is Object[] arr && f.FieldType.IsArray)
					{
						var copy = (Object[])arr.Clone();
						for (int i = 0; i < copy.Length; i++) if (copy[i] is Object e && map.TryGetValue(e, out Object m)) copy[i] = m;
						f.SetValue(this, copy);
					}
				}
		}
	}

	public partial class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) PlayerLoop.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;
	}

	public partial class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// World position and rotation are kept, but localScale is left as is, while Unity
				// also adjusts localScale to keep the world scale.
				Vector3 p = position; Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p; rotation = r;
			}
		}
		internal Transform Root() { return parentTransform == null ? this : parentTransform.Root(); }
		internal void CopyFrom(Transform t) { localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale; }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return parentTransform == null ? m : parentTransform.localToWorldMatrix * m;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.localToWorldMatrix.MultiplyPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.localToWorldMatrix.inverse.MultiplyPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}

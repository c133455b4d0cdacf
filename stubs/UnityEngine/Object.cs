// Stand-in of the Unity engine (Unity itself is not rebuilt): objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyedFlag;
		internal bool kept;

		internal virtual bool destroyed { get { return destroyedFlag; } }
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Here the object counts as destroyed at once, while Unity delays actual destruction until
		/// after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null) obj.destroyedFlag = true;
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			obj.kept = true;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		/// <summary>A GameObject goes with its parent.</summary>
		internal override bool destroyed
		{
			get { return destroyedFlag || transform.parent is not null && transform.parent.gameObject.destroyed; }
		}

		/// <summary>A UI object passes typeof(RectTransform) and gets a RectTransform as its transform.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// Any listed type other than RectTransform is ignored here, while Unity attaches a
			// component of each listed type.
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			attach(transform);
			Host.objects.Add(this);
		}

		void attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			attach(c);
			if (c is MonoBehaviour b)
			{
				initSerializedFields(b);
				Host.behaviours.Add(b);
				Host.call(b, "Awake");
			}
			return c;
		}

		// Fields that Unity serializes start as its serializer leaves them.
		static void initSerializedFields(object c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.IsInitOnly || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsClass && Attribute.IsDefined(ft, typeof(SerializableAttribute)) && !typeof(Object).IsAssignableFrom(ft)) f.SetValue(c, Activator.CreateInstance(ft));
				}
		}

		public T GetComponent<T>()
		{
			return live().OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type)
		{
			return live().FirstOrDefault(c => c.GetType().Name == type);
		}

		public T[] GetComponents<T>()
		{
			return live().OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			return found;
		}

		internal IEnumerable<Component> live()
		{
			return components.Where(c => !c.destroyed).ToList();
		}

		/// <summary>Calls the method on every script of this object, public or not, as Unity does.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in live())
				if (c is MonoBehaviour) Host.call(c, methodName, value);
		}

		/// <summary>
		/// The name is compared whole here, while Unity reads a name containing '/' as a path
		/// through the hierarchy and returns only active objects.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => !g.destroyed && g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		/// <summary>A component goes with its GameObject.</summary>
		internal override bool destroyed { get { return destroyedFlag || gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// enabled is a plain field here, so setting it calls no OnEnable or OnDisable, as Unity's
		/// property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		/// <summary>Keeps the local position, rotation and scale (worldPositionStays false).</summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			// worldPositionStays is ignored, while Unity, given true, changes the local values so
			// that world position, rotation and scale stay the same.
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		List<Transform> liveChildren() { return children.Where(c => !c.gameObject.destroyed).ToList(); }
		public int childCount { get { return liveChildren().Count; } }
		public Transform GetChild(int index) { return liveChildren()[index]; }
		public Transform Find(string n) { return liveChildren().FirstOrDefault(c => c.name == n); }

		internal Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null) { localPosition = value; return; }
				Vector3 s = parent.lossyScale, v = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
			}
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		/// <summary>Bottom left, top left, top right, bottom right, in screen pixels.</summary>
		public void GetWorldCorners(Vector3[] corners)
		{
			// Rotation and anchors are ignored here, and sizeDelta is taken as the whole size;
			// Unity rotates the corners with the transform and sizes the rect from its anchors as
			// well.
			Vector3 s = lossyScale, p = position;
			float w = sizeDelta.x * s.x, h = sizeDelta.y * s.y;
			float left = p.x - pivot.x * w, bottom = p.y - pivot.y * h;
			corners[0] = new Vector3(left, bottom, p.z);
			corners[1] = new Vector3(left, bottom + h, p.z);
			corners[2] = new Vector3(left + w, bottom + h, p.z);
			corners[3] = new Vector3(left + w, bottom, p.z);
		}
	}
}

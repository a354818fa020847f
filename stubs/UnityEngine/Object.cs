// Stand-in for the Unity engine: objects, components and the transform tree, without drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool bDestroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.bDestroyed;
			bool bNull = (object)b == null || b.bDestroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object o) { Engine.QueueDestroy(o); }

		// Copies a GameObject (or a component's GameObject) with its children and components.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = Cloner.Clone(source);
			copy.transform.position = position;
			if (original is Component) return copy.GetComponent(original.GetType());
			return copy;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool bPrefab;
		public Transform transform;

		public GameObject() : this("GameObject") { }
		public GameObject(string sName)
		{
			name = sName;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Register(this);
		}

		// Only active scene objects are found: prefabs and destroyed objects are not.
		public static GameObject Find(string sName)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name == sName) return go;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// Awake is never called, here or by Engine, unlike Unity, which calls it as soon as the
		/// component is added.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.bDestroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T && !c.bDestroyed) list.Add((T)c);
			return list.ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// In the scene: not a prefab (nor inside one) and not destroyed.
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (t.gameObject.bPrefab || t.gameObject.bDestroyed) return false;
				}
				return true;
			}
		}

		public void SendMessage(string sMethod) { SendMessage(sMethod, null); }
		/// <summary>
		/// A message that no component handles passes silently here, unlike Unity, whose default
		/// logs an error for a message without a receiver.
		/// </summary>
		public void SendMessage(string sMethod, object value)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour) ((MonoBehaviour)c).Call(sMethod, value);
			}
		}
		public void BroadcastMessage(string sMethod, object value)
		{
			SendMessage(sMethod, value);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.BroadcastMessage(sMethod, value);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; name = value.name; } }
		public Transform transform { get { return owner.transform; } }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
		public GUIText guiText { get { return owner.guiText; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
		public void SendMessage(string sMethod, object value) { owner.SendMessage(sMethod, value); }
		public void BroadcastMessage(string sMethod, object value) { owner.BroadcastMessage(sMethod, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float fSeconds;
		public WaitForSeconds(float f) { fSeconds = f; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool bStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
			return new Coroutine();
		}
		public Coroutine StartCoroutine(string sMethod)
		{
			MethodInfo m = Engine.FindMethod(GetType(), sMethod);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public void StopAllCoroutines() { Engine.StopRoutines(this); }

		// Calls a message method by name (no argument or one), as SendMessage and the lifecycle do.
		internal object Call(string sMethod, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), sMethod);
			if (m == null) return null;
			try
			{
				object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
				if (result is IEnumerator) StartCoroutine((IEnumerator)result);
				return result;
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, an exception in one script is logged and the frame goes on.
				Debug.LogError(e.InnerException);
				return null;
			}
		}
	}

	public enum Space { World, Self }

	// Positions add up the parent chain; rotation and scale are held but do not move children.
	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				Vector3 worldAngles = eulerAngles;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
				eulerAngles = worldAngles;
			}
		}
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Vector3 eulerAngles
		{
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}
		/// <summary>
		/// Always world up here, unlike Unity, which turns it with the transform's rotation.
		/// </summary>
		public Vector3 up { get { return Vector3.up; } }
		public void Translate(Vector3 v) { localPosition = localPosition + v; }
		/// <summary>
		/// relativeTo and the rotation are ignored, and v is simply added to localPosition, unlike
		/// Unity, which moves along the rotated local axes by default.
		/// </summary>
		public void Translate(Vector3 v, Space relativeTo) { localPosition = localPosition + v; }

		public Transform FindChild(string sName)
		{
			foreach (Transform child in children)
			{
				if (child.name == sName && !child.bDestroyed) return child;
			}
			return null;
		}
		internal void Detach() { if (parentTransform != null) parentTransform.children.Remove(this); parentTransform = null; }
		internal void Attach(Transform p) { parentTransform = p; p.children.Add(this); }
	}
}

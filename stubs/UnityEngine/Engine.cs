// Stand-in for the Unity engine: the player loop the host drives, one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float fWakeTime;
			public bool bEndOfFrame;
			public int iSteppedFrame;
		}

		static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static List<Object> destroyQueue = new List<Object>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static GameObject hovered;
		static List<KeyValuePair<GameObject, string>> mouseMessages = new List<KeyValuePair<GameObject, string>>();
		static Event frameEvent = new Event();

		// Builds the named scene's objects; the host supplies it.
		public static Action<string> SceneBuilder;
		public static bool bQuit;
		public static List<GUIControl> LastControls = new List<GUIControl>();

		internal static void Register(GameObject go) { objects.Add(go); }

		// Marks an object (and so its children) as a prefab: kept off-scene, never run or found.
		public static GameObject Prefab(GameObject go) { go.bPrefab = true; return go; }

		public static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects) if (go.activeInHierarchy) list.Add(go);
			return list;
		}

		public static void LoadFirstScene(string sName)
		{
			Application.LoadLevel(sName);
			LoadPendingLevel();
		}

		// ---- input for the next frame ----
		public static void PressKey(KeyCode key)
		{
			Input.keysDown.Add(key);
			frameEvent = new Event();
			frameEvent.type = EventType.KeyDown;
			frameEvent.keyCode = key;
		}
		public static void MoveMouse(float x, float y)
		{
			Input.mousePosition = new Vector3(x, Screen.height - y, 0);
			PointAt(null);
		}
		// A click at a GUI point (origin top-left): the button goes down and up in one frame.
		public static void Click(float x, float y)
		{
			MoveMouse(x, y);
			Input.bButton = Input.bButtonDown = Input.bButtonUp = true;
			frameEvent = new Event();
			frameEvent.type = EventType.MouseDown;
			frameEvent.mousePosition = new Vector2(x, y);
		}
		// The mouse moves onto an object: OnMouseExit on the old one, OnMouseEnter on the new one.
		public static void PointAt(GameObject go)
		{
			if (go == hovered) return;
			if (hovered != null) mouseMessages.Add(new KeyValuePair<GameObject, string>(hovered, "OnMouseExit"));
			if (go != null)
			{
				mouseMessages.Add(new KeyValuePair<GameObject, string>(go, "OnMouseEnter"));
				Camera cam = Camera.main;
				if (cam != null) Input.mousePosition = cam.WorldToScreenPoint(go.transform.position);
			}
			hovered = go;
		}
		public static void Press(GameObject go)
		{
			PointAt(go);
			mouseMessages.Add(new KeyValuePair<GameObject, string>(go, "OnMouseDown"));
		}
		public static void Release() { Input.bButton = false; Input.bButtonUp = true; }

		// Objects that take mouse clicks: an enabled collider and an OnMouse method.
		public static List<GameObject> Clickables()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in SceneObjects())
			{
				Collider c = go.GetComponent<Collider>();
				if (c == null || !c.enabled) continue;
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				{
					if (FindMethod(mb.GetType(), "OnMouseDown") != null || FindMethod(mb.GetType(), "OnMouseEnter") != null) { list.Add(go); break; }
				}
			}
			return list;
		}

		// ---- one frame ----
		public static void Frame()
		{
			Time.frameCount++;
			// Every frame lasts exactly a sixtieth of a second times timeScale here, unlike Unity,
			// which measures the real time between frames.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;

			foreach (KeyValuePair<GameObject, string> m in mouseMessages)
			{
				if (m.Value == "OnMouseDown") Input.bButton = Input.bButtonDown = true;
				if (m.Key == null || !m.Key.activeInHierarchy) continue;
				Collider c = m.Key.GetComponent<Collider>();
				if (c != null && c.enabled) m.Key.SendMessage(m.Value);
			}
			mouseMessages.Clear();

			for (int iPass = 0; iPass < 10; iPass++)
			{
				bool bAny = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (mb.enabled && !mb.bStarted && !mb.bDestroyed) { mb.bStarted = true; bAny = true; mb.Call("Start", null); }
				}
				if (!bAny) break;
			}
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.enabled && mb.bStarted && !mb.bDestroyed && mb.gameObject.activeInHierarchy) mb.Call("Update", null);
			}
			StepRoutines(false);

			Event.current = frameEvent;
			GUI.controls = new List<GUIControl>();
			GUI.bClickUsed = false;
			// OnGUI runs once per frame with a single event here, unlike Unity, which calls it
			// again for each GUI event, such as a layout pass and a repaint.
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.enabled || !mb.bStarted || mb.bDestroyed || !mb.gameObject.activeInHierarchy) continue;
				GUI.tooltip = "";
				mb.Call("OnGUI", null);
			}
			LastControls = GUI.controls;
			GUI.lastNames = new List<string>();
			foreach (GUIControl c in GUI.controls) if (c.sName != null) GUI.lastNames.Add(c.sName);
			StepRoutines(true);

			DestroyQueued();
			LoadPendingLevel();

			Input.keysDown.Clear();
			Input.bButtonDown = Input.bButtonUp = false;
			frameEvent = new Event();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects()) list.AddRange(go.GetComponents<MonoBehaviour>());
			return list;
		}

		// ---- coroutines ----
		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			routines.Add(r);
			Step(r);
		}
		static void Step(Routine r)
		{
			r.iSteppedFrame = Time.frameCount;
			r.bEndOfFrame = false;
			bool bMore;
			try { bMore = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); bMore = false; }
			if (!bMore) { routines.Remove(r); return; }
			object wait = r.body.Current;
			r.bEndOfFrame = wait is WaitForEndOfFrame;
			// Any other yielded value waits exactly one frame here, including a Coroutine, unlike
			// Unity, where yielding a Coroutine waits until that coroutine finishes.
			r.fWakeTime = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).fSeconds : 0;
		}
		static void StepRoutines(bool bEndOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.bDestroyed) { routines.Remove(r); continue; }
				if (r.bEndOfFrame != bEndOfFrame) continue;
				if (!bEndOfFrame && (r.iSteppedFrame == Time.frameCount || Time.time < r.fWakeTime)) continue;
				Step(r);
			}
		}
		internal static void StopRoutines(MonoBehaviour owner) { routines.RemoveAll(delegate(Routine r) { return r.owner == owner; }); }

		// ---- destruction and scene loads ----
		internal static void QueueDestroy(Object o) { if ((object)o != null) destroyQueue.Add(o); }

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o.bDestroyed) continue;
				if (o is GameObject) DestroyTree((GameObject)o);
				else if (o is Component)
				{
					Component c = (Component)o;
					if (c is MonoBehaviour) ((MonoBehaviour)c).Call("OnDestroy", null);
					c.bDestroyed = true;
					c.gameObject.components.Remove(c);
				}
				else o.bDestroyed = true;
			}
		}
		static void DestroyTree(GameObject go)
		{
			if (go.bDestroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) mb.Call("OnDestroy", null);
			foreach (Component c in go.components) c.bDestroyed = true;
			go.bDestroyed = true;
			go.transform.Detach();
			objects.Remove(go);
			if (hovered == go) hovered = null;
		}

		static void LoadPendingLevel()
		{
			if (Application.sPendingLevel == null) return;
			string sName = Application.sPendingLevel;
			Application.sPendingLevel = null;
			foreach (GameObject go in SceneObjects()) if (go.transform.parent == null) DestroyTree(go);
			destroyQueue.Clear();
			routines.Clear();
			hovered = null;
			Application.loadedLevelName = sName;
			SceneBuilder(sName);
		}

		// ---- message methods by name, as Unity finds them ----
		public static MethodInfo FindMethod(Type type, string sName)
		{
			string sKey = type.FullName + "." + sName;
			MethodInfo found;
			if (methods.TryGetValue(sKey, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == sName && m.GetParameters().Length <= 1) { found = m; break; }
				}
			}
			methods[sKey] = found;
			return found;
		}
	}

	// Instantiate's copy: children and components, fields by value, inner references pointing at the copy.
	static class Cloner
	{
		public static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> originals = new List<Component>();
			GameObject root = CopyTree(source, null, map, originals);
			root.name = source.name + "(Clone)";
			foreach (Component c in originals) CopyFields(c, (Component)map[c], map);
			return root;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> originals)
		{
			GameObject go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) go.transform.Attach(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.bDestroyed) continue;
				Component copy = go.AddComponent(c.GetType());
				map[c] = copy;
				originals.Add(c);
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map, originals);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			if (to is Renderer) ((Renderer)to).ForgetCopy();
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) return map.ContainsKey(o) ? map[o] : o;
			if (value is Array && ((Array)value).Rank == 1)
			{
				Array copy = (Array)((Array)value).Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}

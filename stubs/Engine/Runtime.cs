// Stand-in for the engine's player loop (UnityEngine): life cycle messages, coroutines on a simulated
// clock of 1/30 s frames, destroys at the end of the frame, scene loading through builders that the
// host registers, Instantiate as a deep copy, and the host's entry points for input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int resumeFrame;
		internal float resumeAt;
		internal bool endOfFrame;
		internal int endOfFrameFrame;
		internal Coroutine waitingOn;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// The host's side of the engine: it registers scene builders, loads the first scene, runs frames
	/// and delivers input.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static int frame;
		internal static bool building;
		internal static bool inUIClick;
		static bool inEndOfFrame;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static string pendingScene;
		static readonly List<KeyValuePair<string, Action<string>>> builders = new List<KeyValuePair<string, Action<string>>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static GameObject mouseTarget;

		/// <summary>
		/// Set by Application.Quit; the host stops running frames.
		/// </summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>
		/// Every exception a script threw, as the engine's console would list them.
		/// </summary>
		public static readonly List<string> Errors = new List<string>();

		internal static void AddRoot(GameObject go)
		{
			if (!go.inRoots)
			{
				go.inRoots = true;
				roots.Add(go);
			}
		}

		internal static void RemoveRoot(GameObject go)
		{
			if (go.inRoots)
			{
				go.inRoots = false;
				roots.Remove(go);
			}
		}

		#region Host

		/// <summary>
		/// The device the player runs on: its screen, its data folder and its language.
		/// </summary>
		public static void Configure(int screenWidth, int screenHeight, string dataPath, SystemLanguage language)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Screen.screenWidth = screenWidth;
			Screen.screenHeight = screenHeight;
			Application.systemLanguage = language;
			Application.SetDataPath(dataPath);
		}

		/// <summary>
		/// The touches of the frames to come, until changed.
		/// </summary>
		public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }

		/// <summary>
		/// A key that is down during the next frame.
		/// </summary>
		public static void PressKey(KeyCode key) { Input.PressKey(key); }

		public static void RegisterScene(string prefix, Action<string> builder)
		{
			builders.Add(new KeyValuePair<string, Action<string>>(prefix, builder));
		}

		/// <summary>
		/// Loads a scene at once, as the first scene is loaded when the player starts.
		/// </summary>
		public static void LoadFirstScene(string name) { LoadNow(name); }

		/// <summary>
		/// Takes an object out of the scene so that it serves only as a prefab for Instantiate.
		/// </summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.transform.Detach();
			return go;
		}

		/// <summary>
		/// Finds an object by name or path whether it is active or not.
		/// </summary>
		public static GameObject FindAny(string path)
		{
			Transform t = FindTransform(path, false);
			return t == null ? null : t.gameObject;
		}

		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) RunFrame();
		}

		/// <summary>
		/// Runs an action as a UI click: the pointer is over the UI while it runs.
		/// </summary>
		public static void UIClick(Action action)
		{
			inUIClick = true;
			try
			{
				action();
			}
			catch (Exception e)
			{
				LogException(e);
			}
			finally
			{
				inUIClick = false;
			}
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in LiveBehaviours())
			{
				if (b.live) Send(b, "OnApplicationPause", paused);
			}
		}

		#endregion

		#region Frame

		public static void RunFrame()
		{
			if (QuitRequested) return;
			foreach (MonoBehaviour b in LiveBehaviours())
			{
				if (b.live && !b.started)
				{
					b.started = true;
					IEnumerator routine = Send(b, "Start") as IEnumerator;
					if (routine != null) StartCoroutine(b, routine, null);
				}
			}
			SendMouseEvents();
			Pass("Update");
			// FixedUpdate runs exactly once per frame, after Update, whereas Unity runs it on its
			// own fixed step, zero or more times per frame, before Update.
			Pass("FixedUpdate");
			RunCoroutines(false);
			Pass("LateUpdate");
			inEndOfFrame = true;
			RunCoroutines(true);
			inEndOfFrame = false;
			ProcessDestroys();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadNow(name);
			}
			Input.EndFrame();
			frame++;
		}

		static void Pass(string message)
		{
			foreach (MonoBehaviour b in LiveBehaviours())
			{
				if (b.live && b.started) Send(b, message);
			}
		}

		/// <summary>
		/// The enabled behaviours of active objects, in the order they became so.
		/// </summary>
		internal static MonoBehaviour[] LiveBehaviours() { return live.ToArray(); }

		static void SetLive(Component c, bool value)
		{
			c.live = value;
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			if (value) live.Add(b);
			else live.Remove(b);
		}

		/// <summary>
		/// Every object in the scene in hierarchy order; with activeOnly, inactive branches are skipped.
		/// </summary>
		internal static List<GameObject> Preorder(bool activeOnly)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) Collect(root.transform, activeOnly, list);
			return list;
		}

		static void Collect(Transform t, bool activeOnly, List<GameObject> list)
		{
			if (t.destroyed || (activeOnly && !t.gameObject.activeSelf)) return;
			list.Add(t.gameObject);
			foreach (Transform c in t.children.ToArray()) Collect(c, activeOnly, list);
		}

		static void SendMouseEvents()
		{
			if (Input.touchCount == 0) return;
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				mouseTarget = PickCollider(touch.position);
				if (mouseTarget != null) SendToObject(mouseTarget, "OnMouseDown");
			}
			else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				if (mouseTarget != null) SendToObject(mouseTarget, "OnMouseDrag");
			}
			else if (mouseTarget != null)
			{
				GameObject target = mouseTarget;
				mouseTarget = null;
				SendToObject(target, "OnMouseUp");
			}
		}

		/// <summary>
		/// The nearest (smallest world z) active, enabled collider whose bounds hold the screen point.
		/// </summary>
		internal static GameObject PickCollider(Vector3 screenPoint)
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			Vector3 world = cam.ScreenToWorldPoint(screenPoint);
			GameObject best = null;
			float bestZ = float.MaxValue;
			foreach (Component c in AllColliders())
			{
				Bounds b = ColliderBounds(c);
				float z = c.transform.position.z;
				if (b.Contains2D(world) && z < bestZ)
				{
					best = c.gameObject;
					bestZ = z;
				}
			}
			return best;
		}

		internal static List<Component> AllColliders()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in Preorder(true))
			{
				foreach (Component c in go.components)
				{
					if ((c is Collider2D || c is Collider) && ((Behaviour)c).enabled && !c.destroyed) list.Add(c);
				}
			}
			return list;
		}

		internal static Bounds ColliderBounds(Component c)
		{
			Collider2D c2 = c as Collider2D;
			return c2 != null ? c2.bounds : ((Collider)c).bounds;
		}

		static void SendToObject(GameObject go, string message)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed && go.activeInHierarchy) Send(c, message);
			}
		}

		#endregion

		#region Messages

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		internal static object Send(Component c, string message, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), message);
			if (m == null) return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
			}
			catch (Exception e)
			{
				LogException(e);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string where = string.Empty;
			if (e.StackTrace != null)
			{
				string[] lines = e.StackTrace.Split('\n');
				where = lines[0].Trim();
			}
			string text = e.GetType().Name + ": " + e.Message + " " + where;
			Errors.Add(text);
			Console.WriteLine("[exception] " + text);
		}

		#endregion

		#region Life cycle

		static bool InWorld(GameObject go)
		{
			return !go.destroyed && go.transform.root.gameObject.inRoots;
		}

		/// <summary>
		/// Brings the object's branch up to date after a change of activity or parent: Awake and
		/// OnEnable for what became active, OnDisable and a stop of coroutines for what did not.
		/// </summary>
		internal static void Refresh(GameObject go)
		{
			if (building || !InWorld(go)) return;
			List<GameObject> branch = new List<GameObject>();
			Collect(go.transform, false, branch);
			foreach (GameObject obj in branch)
			{
				if (obj.destroyed) continue;
				foreach (Component c in obj.components.ToArray()) RefreshComponent(c, obj.activeInHierarchy);
				if (!obj.activeInHierarchy) StopAll(obj);
			}
		}

		internal static void RefreshComponent(Component c)
		{
			if (building || !InWorld(c.gameObject)) return;
			RefreshComponent(c, c.gameObject.activeInHierarchy);
		}

		static void RefreshComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (active && !c.awoken)
			{
				c.awoken = true;
				if (c is MonoBehaviour) Send(c, "Awake");
				if (c.destroyed) return;
				active = c.gameObject.activeInHierarchy;
			}
			Behaviour b = c as Behaviour;
			if (b == null) return;
			bool should = active && b.enabled && c.awoken;
			if (should && !c.live)
			{
				SetLive(c, true);
				if (c is MonoBehaviour) Send(c, "OnEnable");
			}
			else if (!should && c.live)
			{
				SetLive(c, false);
				if (c is MonoBehaviour) Send(c, "OnDisable");
			}
		}

		internal static void Destroy(Object obj)
		{
			// Only GameObjects and components are ever destroyed here, whereas Unity's Destroy
			// also removes other objects such as materials and textures.
			if (Object.IsNull(obj) || !(obj is GameObject || obj is Component)) return;
			pendingDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list)
				{
					if (o is GameObject) DestroyNow((GameObject)o);
					else DestroyComponentNow((Component)o);
				}
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			List<GameObject> branch = new List<GameObject>();
			Collect(go.transform, false, branch);
			foreach (GameObject obj in branch)
			{
				foreach (Component c in obj.components.ToArray())
				{
					if (c.live)
					{
						SetLive(c, false);
						if (c is MonoBehaviour) Send(c, "OnDisable");
					}
				}
			}
			foreach (GameObject obj in branch)
			{
				foreach (Component c in obj.components.ToArray())
				{
					if (c.awoken && c is MonoBehaviour) Send(c, "OnDestroy");
				}
			}
			go.transform.Detach();
			foreach (GameObject obj in branch)
			{
				obj.destroyed = true;
				foreach (Component c in obj.components) c.destroyed = true;
				StopAll(obj);
				if (obj == mouseTarget) mouseTarget = null;
			}
		}

		static void DestroyComponentNow(Component c)
		{
			if (c.destroyed) return;
			if (c is Transform)
			{
				DestroyNow(c.gameObject);
				return;
			}
			if (c.live)
			{
				SetLive(c, false);
				if (c is MonoBehaviour) Send(c, "OnDisable");
			}
			if (c.awoken && c is MonoBehaviour) Send(c, "OnDestroy");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) coroutines.RemoveAll(co => co.owner == b);
		}

		#endregion

		#region Scenes

		internal static void LoadScene(string name)
		{
			pendingScene = name;
		}

		static void LoadNow(string name)
		{
			foreach (GameObject root in roots.ToArray())
			{
				if (!root.keepOnLoad) DestroyNow(root);
			}
			Application.loadedScene = name;
			Console.WriteLine("[scene] " + name);
			Action<string> builder = null;
			int best = -1;
			foreach (KeyValuePair<string, Action<string>> b in builders)
			{
				if (name.StartsWith(b.Key, StringComparison.Ordinal) && b.Key.Length > best)
				{
					builder = b.Value;
					best = b.Key.Length;
				}
			}
			building = true;
			try
			{
				if (builder != null) builder(name);
			}
			catch (Exception e)
			{
				LogException(e);
			}
			finally
			{
				building = false;
			}
			mouseTarget = null;
			foreach (GameObject root in roots.ToArray()) Refresh(root);
			ProcessDestroys();
		}

		internal static Transform FindTransform(string path, bool activeOnly)
		{
			bool fromRoot = path.StartsWith("/");
			string[] parts = path.TrimStart('/').Split('/');
			List<GameObject> candidates = fromRoot ? new List<GameObject>(roots) : Preorder(activeOnly);
			foreach (GameObject go in candidates)
			{
				if (go.destroyed || go.name != parts[0] || (activeOnly && !go.activeInHierarchy)) continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
				{
					t = t.Find(parts[i]);
					if (t != null && activeOnly && !t.gameObject.activeSelf) t = null;
				}
				if (t != null) return t;
			}
			return null;
		}

		#endregion

		#region Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (co.done) return;
			if (!more)
			{
				Finish(co);
				return;
			}
			object current = co.routine.Current;
			co.waitingOn = null;
			co.endOfFrame = false;
			co.resumeAt = 0;
			co.resumeFrame = frame + 1;
			// A yielded value of any other type, null included, resumes on the next frame, whereas
			// Unity would wait for an AsyncOperation to complete.
			if (current is WaitForSeconds)
			{
				co.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
			}
			else if (current is WaitForEndOfFrame)
			{
				co.endOfFrame = true;
				co.endOfFrameFrame = inEndOfFrame ? frame + 1 : frame;
			}
			else if (current is Coroutine)
			{
				if (!((Coroutine)current).done) co.waitingOn = (Coroutine)current;
			}
			else if (current is IEnumerator)
			{
				Coroutine child = StartCoroutine(co.owner, (IEnumerator)current, null);
				if (!child.done) co.waitingOn = child;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
			foreach (Coroutine parent in coroutines.ToArray())
			{
				if (parent.waitingOn == co && !parent.done && Alive(parent))
				{
					parent.waitingOn = null;
					Step(parent);
				}
			}
		}

		static bool Alive(Coroutine co)
		{
			return !co.owner.destroyed && co.owner.gameObject.activeInHierarchy;
		}

		static void RunCoroutines(bool endOfFramePhase)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!Alive(co))
				{
					co.done = true;
					coroutines.Remove(co);
					continue;
				}
				if (co.waitingOn != null) continue;
				if (endOfFramePhase)
				{
					if (co.endOfFrame && co.endOfFrameFrame <= frame) Step(co);
				}
				else if (!co.endOfFrame && frame >= co.resumeFrame && Time.time + 1e-4f >= co.resumeAt)
				{
					Step(co);
				}
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner == owner && co.methodName == name)
				{
					co.done = true;
					coroutines.Remove(co);
				}
			}
		}

		static void StopAll(GameObject go)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.gameObject == go)
				{
					co.done = true;
					coroutines.Remove(co);
				}
			}
		}

		#endregion

		#region Instantiate

		internal static Object Instantiate(Object original)
		{
			if (original is Material) return new Material((Material)original);
			GameObject source = original as GameObject;
			if (source == null && original is Component) source = ((Component)original).gameObject;
			// Unity can also clone other objects, such as ScriptableObjects, but here anything
			// other than a material, GameObject or component throws.
			if (source == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name);
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPos = source.transform.position;
			copy.transform.localScl = source.transform.lossyScale;
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			AddRoot(copy);
			Refresh(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			if (!source.activeSelf) copy.SetActive(false);
			copy.layer = source.layer;
			copy.tag = source.tag;
			if (source.transform is RectTransform) copy.transform.ReplaceWith(new RectTransform());
			copy.transform.localPos = source.transform.localPos;
			copy.transform.localScl = source.transform.localScl;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.owner = copy;
				copy.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.children)
			{
				if (child.destroyed) continue;
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Copies what the engine serialises: public fields of scripts, all but [NonSerialized] fields
		/// of engine components. References into the copied branch point into the copy.
		/// </summary>
		static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			bool script = source.GetType().Assembly != typeof(Engine).Assembly;
			if (source is Behaviour) ((Behaviour)copy).enabledFlag = ((Behaviour)source).enabledFlag;
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					// Non-public script fields are skipped even when marked [SerializeField],
					// which Unity would copy.
					if (script && !f.IsPublic) continue;
					f.SetValue(copy, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object o in (IList)value) copy.Add(CopyValue(o, map));
				return copy;
			}
			// Dictionaries are copied here although Unity's serialiser does not handle them, so a
			// clone keeps entries that Unity would not carry over.
			if (value is IDictionary)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry e in (IDictionary)value) copy[e.Key] = CopyValue(e.Value, map);
				return copy;
			}
			return value;
		}

		#endregion
	}
}

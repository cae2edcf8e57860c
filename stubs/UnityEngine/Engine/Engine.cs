// Stands in for the Unity engine (UnityEngine.dll): the engine's core: scene objects, messages, the frame, Instantiate, Destroy, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		static long lastId;
		internal static long NextId() => ++lastId;

		internal static readonly List<GameObject> scene = new List<GameObject>();  // scene objects in creation order
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static bool deferring, inEndOfFrame;
		internal static long frame;
		internal static double time;
		internal static int pendingLevel = -1;

		internal class Inv { public MonoBehaviour owner; public string method; public double due; public float rate; public bool cancelled; }
		internal static readonly List<Inv> invokes = new List<Inv>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(long, long)> overlaps = new HashSet<(long, long)>();
		static Collider mouseTarget;

		internal static void ResetAll()
		{
			foreach (var g in scene) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			scene.Clear(); scenes.Clear(); toDestroy.Clear(); invokes.Clear(); coroutines.Clear(); overlaps.Clear();
			deferring = inEndOfFrame = false; frame = 0; time = 0; pendingLevel = -1; mouseTarget = null;
		}

		// ---- messages: found by name whatever their access modifier, cached per type ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (methods.TryGetValue(key, out var m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
			return methods[key] = m;
		}

		// Sends a message; an exception is logged with its stack and the frame goes on. False when there is no such method.
		internal static bool Call(MonoBehaviour mb, string name, params object[] args)
		{
			var m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null && args.Length > 0) { m = FindMethod(mb.GetType(), name, 0); args = null; }
			if (m == null) return false;
			try { m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { LogException(e); }
			return true;
		}

		internal static void LogException(Exception e) => Host.Output?.Invoke(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

		// ---- activation ----
		static bool Live(GameObject go) => !deferring && !go.isAsset && !go.destroyed && go.activeInHierarchy;

		internal static Component AddComponent(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (c is TextMesh && go.GetComponent(typeof(Renderer)) == null) AddComponent(go, typeof(MeshRenderer));
			if (c is MonoBehaviour && Live(go)) ActivateOwn(go);
			return c;
		}

		// Awake once, then OnEnable when enabled, for the behaviours of one active object.
		internal static void ActivateOwn(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (!Live(go)) return;
				if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
				if (mb.enabled && !mb.enabledSent && !mb.destroyed && Live(go)) { mb.enabledSent = true; Call(mb, "OnEnable"); }
			}
		}

		static void ActivateTree(GameObject go)
		{
			ActivateOwn(go);
			foreach (var t in go._transform.children.ToArray()) if (t.go._activeSelf && !t.go.destroyed) ActivateTree(t.go);
		}

		// OnDisable on it and its children; their coroutines stop; they are no longer seen or touching.
		static void DeactivateTree(GameObject go)
		{
			foreach (var co in coroutines) if (ReferenceEquals(co.owner.go, go)) co.done = true;
			foreach (var c in go.components.ToArray())
			{
				if (c is Renderer r) r.visible = false;
				if (c is Collider col) overlaps.RemoveWhere(k => k.Item1 == col.id || k.Item2 == col.id);
				if (c is MonoBehaviour mb && mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable"); }
			}
			foreach (var t in go._transform.children.ToArray()) if (t.go._activeSelf) DeactivateTree(t.go);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go._activeSelf == value) return;
			bool was = go.activeInHierarchy;
			go._activeSelf = value;
			if (was != go.activeInHierarchy) ActiveChanged(go);
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (go.destroyed || go.isAsset) return;
			if (!go.activeInHierarchy) DeactivateTree(go);
			else if (!deferring) ActivateTree(go);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.enabled) { if (mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable"); } }
			else if (mb.awoken && !mb.enabledSent && Live(mb.go)) { mb.enabledSent = true; Call(mb, "OnEnable"); }
		}

		// Runs make with messages deferred, then Awake+OnEnable for the new active scene objects in creation order.
		internal static void Build(Action make)
		{
			bool was = deferring;
			deferring = true;
			try { make(); }
			finally { deferring = was; }
			if (deferring) return;
			foreach (var g in scene.ToArray()) if (!g.destroyed && g.activeInHierarchy) ActivateOwn(g);
		}

		internal static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			scene.Remove(go);
			foreach (var t in go._transform.children) MakeAsset(t.go);
		}

		// ---- Destroy: at the end of the frame ----
		internal static void Destroy(Object obj) { if (obj) toDestroy.Add(obj); }

		static void ProcessDestroys()
		{
			while (toDestroy.Count > 0)
			{
				var list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			scene.RemoveAll(g => g.destroyed);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy && !go.isAsset) DeactivateTree(go);
				go._transform._parent?.children.Remove(go._transform);
				go._transform._parent = null;
				Kill(go);
			}
			else if (o is Component c)
			{
				// Destroying a Transform is silently ignored in this stub, whereas Unity logs an
				// error that a Transform component can't be destroyed.
				if (c is Transform) return;
				if (c is MonoBehaviour mb)
				{
					if (mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable"); }
					if (mb.awoken) Call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			foreach (var t in go._transform.children.ToArray()) Kill(t.go);
		}

		// ---- Instantiate: the whole hierarchy with every component's field values ----
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			// Only a GameObject, or a component on one, can be cloned in this stub; Unity's
			// Instantiate also copies other Objects, such as a Material or a ScriptableObject.
			if (src == null) throw new ArgumentException("Instantiate of " + original.GetType().Name + " is not supported");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			GameObject root = CloneTree(src, null, map, pairs);
			foreach (var (a, b) in pairs)
				foreach (var f in Fields(a.GetType())) f.SetValue(b, CloneValue(f.GetValue(a), map));
			root._name = src._name + "(Clone)";
			root._transform.lp = pos ?? src._transform.position;
			root._transform.lr = rot ?? src._transform.rotation;
			if (Live(root)) ActivateTree(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src._name) { tag = src.tag, _activeSelf = src._activeSelf };
			var t = go._transform;
			map[src] = go;
			map[src._transform] = t;
			t.lp = src._transform.lp; t.lr = src._transform.lr; t.ls = src._transform.ls;
			if (parent != null) { t._parent = parent; parent.children.Add(t); }
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (var ch in src._transform.children) CloneTree(ch.go, t, map, pairs);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Every instance field incl. private and base classes, except the engine's own bookkeeping.
		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				if (t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
				foreach (var f in t.GetFields(AllInstance))
					if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
			}
			return fieldCache[type] = list.ToArray();
		}

		// References into the original hierarchy point into the clone; arrays, lists and serializable classes are copied.
		static object CloneValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Delegate) return v;
			if (map.TryGetValue(v, out var done)) return done;
			if (v is Array a)
			{
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (var e in (IList)v) n.Add(CloneValue(e, map));
				return n;
			}
			if (t.IsSerializable && t.Namespace?.StartsWith("System") != true)
			{
				var n = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (var f in b.GetFields(AllInstance))
						if (!f.IsNotSerialized) f.SetValue(n, CloneValue(f.GetValue(v), map));
				return n;
			}
			return v;
		}

		// Active scene objects and their components of a type (also by base type).
		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (var g in scene.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (var c in g.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		// ---- invokes: by method name, kept for disabled and inactive objects ----
		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (var i in invokes) if (ReferenceEquals(i.owner, mb) && (name == null || i.method == name)) i.cancelled = true;
			invokes.RemoveAll(i => i.cancelled);
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => time + 1e-6 >= i.due).OrderBy(i => i.due).ToArray())
			{
				if (i.cancelled) continue;
				if (i.owner.destroyed) { i.cancelled = true; continue; }
				if (i.rate > 0) i.due += i.rate; else i.cancelled = true;
				if (!Call(i.owner, i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (mb.go.isAsset || !mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, name = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.endOfFrame = false; c.www = null; c.waitFor = null; c.resumeTime = 0;
			while (true)
			{
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
				c.resumeFrame = frame + 1;
				if (y is WaitForSeconds w) c.resumeTime = time + w.seconds;
				else if (y is WaitForEndOfFrame) { c.endOfFrame = true; c.resumeFrame = inEndOfFrame ? frame + 1 : frame; }
				else if (y is WWW www) c.www = www;
				else if (y is Coroutine co) c.waitFor = co;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			inEndOfFrame = endOfFrame;
			foreach (var c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed) { c.done = true; continue; }
				if (c.endOfFrame != endOfFrame || frame < c.resumeFrame || time + 1e-6 < c.resumeTime) continue;
				if (c.www != null && !c.www.isDone) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			inEndOfFrame = false;
		}

		// ---- a frame ----
		internal static void Frame()
		{
			frame++;
			time += Host.Step;
			WWW.Pace();
			Input.BeginFrame();
			RunStarts();
			MouseEvents();
			Broadcast("Update");
			RunInvokes();
			RunCoroutines(false);
			Broadcast("LateUpdate");
			RunStarts();  // objects made active this frame have their Start before they can touch anything
			Triggers();
			Visibility();
			RunCoroutines(true);
			ProcessDestroys();
			if (pendingLevel >= 0) LoadLevelNow(pendingLevel);
			Input.EndFrame();
		}

		static void RunStarts()
		{
			foreach (var g in scene.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (var c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.enabledSent && !mb.started && !mb.destroyed && g.activeInHierarchy)
					{
						mb.started = true;
						Call(mb, "Start");
					}
			}
		}

		static void Broadcast(string message)
		{
			foreach (var g in scene.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (var c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.started && mb.enabledSent && !mb.destroyed && g.activeInHierarchy) Call(mb, message);
			}
		}

		static void SendAll(GameObject g, string message, params object[] args)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			foreach (var c in g.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && g.activeInHierarchy) Call(mb, message, args);
		}

		internal static void ApplicationPause(bool paused)
		{
			foreach (var g in scene.ToArray()) SendAll(g, "OnApplicationPause", paused);
		}

		// Two enabled colliders on active objects that begin to overlap: OnTriggerEnter(other) to both objects.
		static void Triggers()
		{
			// Any two enabled colliders raise events in this stub, with no isTrigger flag or
			// Rigidbody needed, and only OnTriggerEnter is ever sent; Unity needs a trigger
			// collider and a Rigidbody on one side, and also sends OnTriggerStay and
			// OnTriggerExit.
			var cols = new List<(Collider c, Bounds b)>();
			foreach (var g in scene)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (var c in g.components) if (c is Collider col && col.enabled) cols.Add((col, col.WorldBounds()));
			cols.Sort((a, b) => a.b.min.z != b.b.min.z ? a.b.min.z.CompareTo(b.b.min.z) : a.c.id.CompareTo(b.c.id));
			var now = new HashSet<(long, long)>();
			var enter = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
			{
				float maxZ = cols[i].b.max.z;
				for (int j = i + 1; j < cols.Count && cols[j].b.min.z <= maxZ; j++)
				{
					var a = cols[i]; var b = cols[j];
					if (ReferenceEquals(a.c.go, b.c.go) || !a.b.Intersects(b.b)) continue;
					var key = a.c.id < b.c.id ? (a.c.id, b.c.id) : (b.c.id, a.c.id);
					now.Add(key);
					if (!overlaps.Contains(key)) enter.Add((a.c, b.c));
				}
			}
			overlaps = now;
			foreach (var (a, b) in enter)
			{
				SendAll(a.go, "OnTriggerEnter", b);
				SendAll(b.go, "OnTriggerEnter", a);
			}
		}

		// OnBecameVisible / OnBecameInvisible on each change of "an enabled camera on an active object has it in view".
		static void Visibility()
		{
			var cams = Host.Cameras();
			foreach (var g in scene.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (var c in g.components.ToArray())
				{
					if (!(c is Renderer r)) continue;
					Bounds b = r.bounds;
					bool vis = r.enabled && cams.Exists(cam => cam.Sees(b));
					if (vis == r.visible) continue;
					r.visible = vis;
					SendAll(g, vis ? "OnBecameVisible" : "OnBecameInvisible");
				}
			}
		}

		// A press raycasts from the enabled cameras, highest depth first; the collider hit gets OnMouseDown, and on release
		// OnMouseUp, plus OnMouseUpAsButton when released over it.
		static void MouseEvents()
		{
			if (Input.mouseDown)
			{
				mouseTarget = MouseHit();
				if (mouseTarget != null) SendAll(mouseTarget.go, "OnMouseDown");
			}
			if (Input.mouseUp && mouseTarget != null)
			{
				var t = mouseTarget;
				mouseTarget = null;
				SendAll(t.go, "OnMouseUp");
				if (ReferenceEquals(MouseHit(), t)) SendAll(t.go, "OnMouseUpAsButton");
			}
		}

		static Collider MouseHit()
		{
			foreach (var cam in Host.Cameras())
				if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out var hit, cam.farClipPlane)) return hit.collider;
			return null;
		}

		// ---- scenes ----
		internal static void LoadLevelNow(int index)
		{
			pendingLevel = -1;
			foreach (var g in scene.ToArray())
				if (!g.destroyed && g._transform._parent == null && !g.keep) DestroyNow(g);
			scene.RemoveAll(g => g.destroyed);
			if (scenes.TryGetValue(index, out var build)) Build(build);
			else Debug.LogError("Level " + index + " couldn't be loaded");
		}
	}
}

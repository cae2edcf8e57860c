// Stands in for the Unity engine (UnityEngine.dll): the host side that the example and the tests drive (scenes, frames, input, data, reports).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Host
	{
		public static float Step = 1f / 30;
		public static Action<string> Output = Console.WriteLine;
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;

		// A fresh engine as at app launch, with the game's statics reloaded.
		public static void Reset(string dataFolder, int seed = 0)
		{
			Engine.ResetAll();
			Resources.Clear();
			Input.Clear();
			Directory.CreateDirectory(dataFolder);
			PlayerPrefs.Open(Path.Combine(dataFolder, "PlayerPrefs.json"));
			Application.persistentDataPath = dataFolder;
			Random.InitState(seed);
			AudioListener.volume = 1;
			SetScreen(720, 1280);
			QuitRequested = false;
			OpenedUrls.Clear();
			ReloadDomain();
		}

		public static void RegisterScene(int index, Action build) => Engine.scenes[index] = build;
		public static void LoadScene(int index) => Engine.LoadLevelNow(index);
		public static void Build(Action make) => Engine.Build(make);

		// Marks go and its hierarchy as an asset: out of the scene; Instantiate gives an active scene clone.
		public static GameObject Prefab(GameObject go) { Engine.MakeAsset(go); return go; }
		public static void RegisterAsset(string path, Object asset) => Resources.assets[path] = asset;

		public static void Frame() => Engine.Frame();
		public static void Run(float seconds)
		{
			double end = Engine.time + seconds - 1e-6;
			while (Engine.time < end) Engine.Frame();
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		// Input for the next frame only.
		public static void SetTouch(Vector2 deltaPosition) => Input.nextTouch = new Touch { deltaPosition = deltaPosition };
		public static void SetMouse(Vector2 position, bool down, bool up)
		{
			Input.mousePosition = position;
			Input.nextDown |= down;
			Input.nextUp |= up;
		}
		public static void KeyUp(KeyCode key) => Input.nextKeyUp = key;

		public static void ApplicationPause(bool paused) => Engine.ApplicationPause(paused);

		// Enabled cameras on active objects, highest depth first.
		public static List<Camera> Cameras()
		{
			var list = new List<Camera>();
			foreach (var g in Engine.scene)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (var c in g.components) if (c is Camera cam && cam.enabled) list.Add(cam);
			return list.OrderByDescending(c => c.depth).ToList();
		}

		public static bool Sees(Camera cam, GameObject go)
		{
			if (!go || !go.activeInHierarchy) return false;
			var r = go.GetComponent<Renderer>();
			if (r != null) return cam.Sees(r.bounds);
			var col = go.GetComponent<Collider>();
			return col != null && cam.Sees(col.WorldBounds());
		}

		public static List<GameObject> Objects() => Engine.scene.Where(g => !g.destroyed && g.activeInHierarchy).ToList();

		// A "domain reload": the statics of the game's libraries (those referencing UnityEngine; not UnityEngine, programs
		// or test assemblies) go back to default and their type initializers run again.
		// TypeInitializer.Invoke runs a type initializer only once; a small method that calls it runs it again.
		static void RunAgain(ConstructorInfo cctor)
		{
			var dm = new DynamicMethod("reinit", null, Type.EmptyTypes, cctor.Module, true);
			var il = dm.GetILGenerator();
			il.Emit(OpCodes.Call, cctor);
			il.Emit(OpCodes.Ret);
			((Action)dm.CreateDelegate(typeof(Action)))();
		}

		static void ReloadDomain()
		{
			var asms = AppDomain.CurrentDomain.GetAssemblies().Where(a => a != typeof(Host).Assembly && !a.IsDynamic && a.EntryPoint == null
				&& a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine") && !a.GetReferencedAssemblies().Any(r => r.Name.StartsWith("xunit"))).ToList();
			var types = new List<Type>();
			foreach (var asm in asms)
			{
				Type[] all;
				try { all = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
				foreach (var t in all)
				{
					if (t.IsGenericTypeDefinition || t.IsInterface || t.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
					types.Add(t);
					// closed generic bases such as Singleton<T> keep their own statics
					for (Type b = t.BaseType; b != null; b = b.BaseType)
						if (b.IsGenericType && asms.Contains(b.Assembly) && !types.Contains(b)) types.Add(b);
				}
			}
			foreach (var t in types)
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						try { f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null); } catch (Exception) { }
			foreach (var t in types)
				if (t.TypeInitializer != null)
					try { RunAgain(t.TypeInitializer); } catch (Exception) { }
		}
	}
}

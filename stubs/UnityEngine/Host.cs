// Host side of the Unity engine stand-in: the scene, scene loading, cloning and the frame loop
// (Awake, Start, Update, coroutines, deferred Destroy and LoadLevel).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 32;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static string levelToLoad;
		static bool loading;

		public class Routine
		{
			public IEnumerator body;
			internal int frame;
			internal float at;
		}

		/// <summary>The objects of the scene, kept ones included; prefabs are not among them.</summary>
		public static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed).ToArray();

		/// <summary>Empties the scene and points PlayerPrefs at the save folder.</summary>
		public static void Reset(string saveFolder)
		{
			foreach (var g in objects.ToArray()) Kill(g);
			destroyQueue.Clear();
			levelToLoad = null;
			Directory.CreateDirectory(saveFolder);
			Application.persistentDataPath = Path.GetFullPath(saveFolder);
			PlayerPrefs.Reload();
			Time.timeScale = 1;
		}

		/// <summary>Takes a built object and its children out of the scene, so it serves as a prefab.</summary>
		public static GameObject Prefab(GameObject g)
		{
			objects.Remove(g);
			foreach (var t in g.transform.children) Prefab(t.gameObject);
			return g;
		}

		/// <summary>Destroys what was not kept with DontDestroyOnLoad, builds the scene, then wakes it.</summary>
		public static void LoadScene(string name)
		{
			foreach (var g in objects.Where(g => !Root(g).keep).ToArray()) Kill(g);
			loading = true;
			Scenes[name]();
			loading = false;
			foreach (var g in objects.ToArray()) Awaken(g);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;
			var behaviours = Behaviours();
			foreach (var b in behaviours.Where(b => !b.started && Runs(b)))
			{
				b.started = true;
				Invoke(b, Method(b, "Start"), null);
			}
			foreach (var b in behaviours.Where(Runs)) Invoke(b, Method(b, "Update"), null);
			foreach (var b in behaviours)
				foreach (var r in b.routines.ToArray())
					if (!b.destroyed && Time.frameCount > r.frame && Time.time >= r.at) Step(b, r);

			foreach (var o in destroyQueue.ToArray())
			{
				if (o is GameObject g)
				{
					g.transform.parent = null;
					Kill(g);
				}
				else if (o is Component c)
				{
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			destroyQueue.Clear();
			if (levelToLoad != null)
			{
				var level = levelToLoad;
				levelToLoad = null;
				LoadScene(level);
			}
		}

		/// <summary>Saves PlayerPrefs, as Unity does when the player quits.</summary>
		public static void Stop() => PlayerPrefs.Save();

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		static GameObject Root(GameObject g) => g.transform.parent is null ? g : Root(g.transform.parent.gameObject);

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (var c in g.components) c.destroyed = true;
			foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject);
		}

		/// <summary>Runs Awake once on each component of an active object of the scene.</summary>
		internal static void Awaken(GameObject g)
		{
			if (loading || !g.activeInHierarchy || !objects.Contains(g)) return;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
			{
				if (b.awoken) continue;
				b.awoken = true;
				Invoke(b, Method(b, "Awake"), null);
			}
			foreach (var t in g.transform.children.ToArray()) Awaken(t.gameObject);
		}

		/// <summary>Stops the coroutines of a hidden object and its children, as Unity does.</summary>
		internal static void StopRoutines(GameObject g)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>()) b.routines.Clear();
			foreach (var t in g.transform.children) StopRoutines(t.gameObject);
		}

		internal static void Step(MonoBehaviour owner, Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			owner.routines.Remove(r);
			if (!more) return;
			r.frame = Time.frameCount;
			r.at = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			owner.routines.Add(r);
		}

		internal static MethodInfo Method(object target, string name) =>
			target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		/// <summary>Calls a script's method as the engine does: a text argument is converted to the
		/// parameter's type, and an exception is logged, not thrown.</summary>
		internal static object Invoke(object target, MethodInfo method, object value)
		{
			if (method == null) return null;
			var parameters = method.GetParameters();
			if (parameters.Length > 0 && value is string text && parameters[0].ParameterType != typeof(string))
				value = Convert.ChangeType(text, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
			try { return method.Invoke(target, parameters.Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}

		/// <summary>Copies the tree with its components; a field that points into the tree points
		/// to the copy. Awake runs at once on the copy's active components.</summary>
		internal static GameObject Clone(GameObject original, Vector3? position)
		{
			var map = new Dictionary<Object, Object>();
			var clone = Copy(original, null, map);
			clone.name = original.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			foreach (var c in map.Values.OfType<Component>().Where(c => c is not Transform))
				for (var type = c.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var value = field.GetValue(c);
						if (value is Object o && map.TryGetValue(o, out var copy)) field.SetValue(c, copy);
						else if (value is Array array)
						{
							var items = (Array)array.Clone();
							for (int i = 0; i < items.Length; i++)
								if (items.GetValue(i) is Object item && map.TryGetValue(item, out var itemCopy)) items.SetValue(itemCopy, i);
							field.SetValue(c, items);
						}
					}
			Awaken(clone);
			return clone;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(original.name) { tag = original.tag };
			g.SetActive(original.activeSelf);
			g.transform.position = original.transform.position;
			g.transform.localScale = original.transform.localScale;
			g.transform.parent = parent;
			map[original] = g;
			map[original.transform] = g.transform;
			foreach (var c in original.components.Skip(1))
			{
				var copy = (Component)c.Copy();
				copy.gameObject = g;
				if (copy is MonoBehaviour b)
				{
					b.awoken = b.started = false;
					b.routines = new List<Routine>();
				}
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (var t in original.transform.children) Copy(t.gameObject, g.transform, map);
			return g;
		}
	}
}

// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members that the game's scripts and the other stand-ins call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed Object equals null and is false, as in Unity.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Live(o) is not null;
		static Object Live(Object o) => o is null || o.destroyed ? null : o;
		internal Object Copy() => (Object)MemberwiseClone();
		public override string ToString() => name;

		/// <summary>
		/// Only a GameObject can be cloned here; passing a component throws InvalidCastException,
		/// whereas Unity clones the component's object.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)Host.Clone((GameObject)(Object)original, null);
		/// <summary>
		/// The rotation is ignored here.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)(Object)Host.Clone((GameObject)(Object)original, position);
		public static void Destroy(Object obj) => Host.destroyQueue.Add(obj);
		public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).keep = true;
		public static Object FindObjectOfType(Type type) => Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal bool keep;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		/// <summary>A new object is in the scene; Host.Prefab takes it out.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Unlike Unity, no OnEnable or OnDisable is sent; hiding stops coroutines, and showing
		/// wakes components not yet awoken.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (!value) Host.StopRoutines(this);
			Host.Awaken(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			Host.Awaken(this);
			return component;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var component in components.OfType<MonoBehaviour>().ToArray())
			{
				var method = Host.Method(component, methodName);
				if (method == null) continue;
				received = true;
				Host.Invoke(component, method, value);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>
		/// Only the name is compared, so a path with "/" finds nothing, unlike in Unity.
		/// </summary>
		public static GameObject Find(string name) => Host.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives an empty array here, whereas Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Host.Routine> routines = new List<Host.Routine>();

		/// <summary>Runs the named method, private too, up to its first yield.</summary>
		public void StartCoroutine(string methodName, object value = null)
		{
			var method = Host.Method(this, methodName);
			if (method == null) Debug.LogError("Coroutine '" + methodName + "' couldn't be started");
			else if (Host.Invoke(this, method, value) is System.Collections.IEnumerator routine)
				StartCoroutine(routine);
		}

		public void StartCoroutine(System.Collections.IEnumerator routine) => Host.Step(this, new Host.Routine { body = routine });
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			// Setting the parent here leaves position and scale untouched, whereas Unity keeps the
			// world position by adjusting the local values.
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}
}

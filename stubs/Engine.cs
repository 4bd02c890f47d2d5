// Stand-in for the Unity engine, not Unity itself: the scene, its objects and components, and the
// frames that the host steps (Awake, Start, Update, physics, coroutines, Invoke, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Holds the scene and steps it by frames of 0.02 s of game time; the host builds the scene
	/// through build, which LoadLevel(0) calls anew.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this much game time, so Time.deltaTime is always 0.02 ×
		/// timeScale, where Unity measures the real frame time.
		/// </summary>
		public const float frame = 0.02f;
		public static Action build;
		public static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Delayed> invokes = new List<Delayed>();
		static readonly List<Delayed> destroys = new List<Delayed>();
		internal static bool load;
		static int frames;

		// What starts during a frame waits from the next one on, so a wait lasts its whole time.
		class Routine { public MonoBehaviour owner; public IEnumerator body; public string name; public double left; public WWW www; public int frame = frames; }
		class Delayed { public Object target; public string method; public double left; public int frame = frames; }

		/// <summary>Destroys the whole scene and builds it anew.</summary>
		public static void Load()
		{
			load = false;
			foreach (var root in roots.ToList()) DestroyNow(root);
			roots.Clear();
			components.Clear();
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			Resources.prefabs.Clear();
			build();
		}

		/// <summary>Takes the object out of the scene and keeps it as a prefab, under path if given.</summary>
		public static GameObject Prefab(GameObject prefab, string path = null)
		{
			roots.Remove(prefab);
			components.RemoveAll(c => c.transform.IsUnder(prefab.transform));
			if (path != null) Resources.prefabs[path] = prefab;
			return prefab;
		}

		/// <summary>The object at a path of names from the root, inactive ones too; null if none.</summary>
		public static GameObject Find(string path)
		{
			var names = path.Split('/');
			var t = roots.FirstOrDefault(r => r.name == names[0])?.transform;
			for (int i = 1; i < names.Length && t != null; i++) t = t.Find(names[i]);
			return t?.gameObject;
		}

		public static void Step()
		{
			if (load) Load();
			frames++;
			Time.deltaTime = frame * Time.timeScale;
			components.RemoveAll(c => c.destroyed);
			var now = components.ToList();
			foreach (var b in now.OfType<MonoBehaviour>())
			{
				if (b.started || !Running(b)) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in now.OfType<MonoBehaviour>())
				if (b.started && Running(b)) Call(b, "Update");
			Physics(now);
			foreach (var r in routines.ToList())
			{
				if (r.owner.destroyed) { routines.Remove(r); continue; }
				if (r.frame == frames) continue;
				if (r.www != null) r.www.Wait();
				else if ((r.left -= Time.deltaTime) > 1e-6) continue;
				Resume(r);
			}
			foreach (var d in Due(invokes)) Call((Component)d.target, d.method);
			foreach (var d in Due(destroys)) DestroyNow(d.target);
			Input.EndFrame();
		}

		static bool Running(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void Physics(List<Component> now)
		{
			// Bodies move only by their velocity, with no gravity, mass, drag or collision
			// response, unlike Unity's physics.
			foreach (var body in now.OfType<Rigidbody>())
				if (!body.destroyed && body.gameObject.activeInHierarchy)
					body.transform.position += body.velocity * Time.deltaTime;
			var colliders = now.OfType<Collider>().ToList();
			foreach (var body in now.OfType<Rigidbody>())
			{
				var own = body.GetComponent<Collider>();
				float radius = own == null ? 0 : own.radius;
				foreach (var other in colliders)
				{
					if (body.destroyed || !body.gameObject.activeInHierarchy) break;
					if (other == own || !Running(other) || Vector3.Distance(body.transform.position, other.transform.position) >= radius + other.radius) continue;
					// Only the moving body's scripts get OnTriggerStay, every frame, for each
					// running collider whose sphere overlaps by radius; unlike Unity, the other
					// object is not told and no OnTriggerEnter, OnTriggerExit or collision
					// messages are sent.
					foreach (var b in body.gameObject.comps.OfType<MonoBehaviour>().ToList()) Call(b, "OnTriggerStay", other);
				}
			}
		}

		static List<Delayed> Due(List<Delayed> list)
		{
			var due = list.Where(d => d.frame != frames && (d.left -= Time.deltaTime) <= 1e-6).ToList();
			list.RemoveAll(due.Contains);
			return due.Where(d => !d.target.destroyed).ToList();
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string name = null)
		{
			var r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Resume(r);
		}

		/// <summary>Stops the owner's coroutines that were started by that method name.</summary>
		internal static void StopRoutines(MonoBehaviour owner, string name) => routines.RemoveAll(r => r.owner == owner && r.name == name);

		static void Resume(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.Log(e); more = false; }
			if (!more) { routines.Remove(r); return; }
			r.www = r.body.Current as WWW;
			r.left = r.body.Current is WaitForSeconds w ? w.seconds : 0;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time) =>
			invokes.Add(new Delayed { target = owner, method = method, left = time });

		internal static void Destroy(Object target, float time)
		{
			if (target is null) return;
			if (time > 0) destroys.Add(new Delayed { target = target, left = time });
			else DestroyNow(target);
		}

		static void DestroyNow(Object target)
		{
			if (target.destroyed) return;
			if (!(target is GameObject g)) { target.destroyed = true; return; }
			g.destroyed = true;
			foreach (var c in g.comps)
			{
				c.destroyed = true;
				if (c is MonoBehaviour) Call(c, "OnDestroy");
			}
			foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
			g.transform.Detach();
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a method of the component by name, private too, as Unity's messages do.</summary>
		internal static void Call(Component c, string name, params object[] args)
		{
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}

		internal static void Added(Component c)
		{
			components.Add(c);
			Call(c, "Awake");
		}

		/// <summary>Copies the object with its children and components; references inside the copy point at the copies.</summary>
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			var made = map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList();
			// Every field is copied, private and unserialized ones too, where Unity's Instantiate
			// carries over only serialized fields.
			foreach (var p in made)
				for (var t = p.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(p.Value, Map(f.GetValue(p.Key), map));
			foreach (var p in made)
			{
				if (p.Value is MonoBehaviour b) b.started = false;
				Added((Component)p.Value);
			}
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(original.name) { tag = original.tag };
			g.SetActive(original.activeSelf);
			map[original] = g;
			map[original.transform] = g.transform;
			if (parent != null) g.transform.SetParent(parent);
			g.transform.localPosition = original.transform.localPosition;
			g.transform.eulerAngles = original.transform.eulerAngles;
			g.transform.localScale = original.transform.localScale;
			foreach (var c in original.comps.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				g.comps.Add(n);
				map[c] = n;
			}
			foreach (var child in original.transform.children) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (value is IDictionary d)
			{
				var n = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry e in d) n[e.Key] = e.Value;
				return n;
			}
			if (value is IList l && !(value is Array))
			{
				var n = (IList)Activator.CreateInstance(value.GetType());
				foreach (var e in l) n.Add(Map(e, map));
				return n;
			}
			return value;
		}
	}

	public class Object
	{
		internal bool destroyed;
		string ownName;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		/// <summary>A destroyed object equals null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool noA = a is null || a.destroyed, noB = b is null || b.destroyed;
			return noA || noB ? noA && noB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original) where T : Object =>
			(T)(Object)Engine.Clone((GameObject)(Object)original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);
		public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		bool self = true;
		internal readonly List<Component> comps = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			Engine.roots.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active => activeInHierarchy;
		/// <summary>
		/// Only the flag changes; unlike Unity, no OnEnable or OnDisable is called.
		/// </summary>
		public void SetActive(bool value) => self = value;

		public T GetComponent<T>() where T : class => comps.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : class => comps.OfType<T>().ToArray();
		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponentInChildren<T>() where T : class =>
			GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			comps.Add(c);
			Engine.Added(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
		public void StartCoroutine(string methodName) => Engine.StartRoutine(this, (IEnumerator)GetType().GetMethod(methodName).Invoke(this, null), methodName);
		public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);
		public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>
	/// Position is the parent's position plus the local one; rotation is the object's own, kept
	/// with eulerAngles in 0-360.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		Quaternion turn = Quaternion.identity;
		Vector3 euler;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent => up;
		public int GetChildCount() => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Matches direct children by name only, whereas Unity's Find also takes a path such as
		/// a/b.
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public Vector3 position
		{
			// Parent rotation and scale are ignored here, unlike Unity, which applies them to the
			// local position.
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		public Quaternion rotation
		{
			get { return turn; }
			set { turn = value; euler = Wrap(value.eulerAngles); }
		}

		public Vector3 eulerAngles
		{
			get { return euler; }
			set { euler = Wrap(value); turn = Quaternion.Euler(euler.x, euler.y, euler.z); }
		}

		static Vector3 Wrap(Vector3 v) => new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
		static float Wrap(float a)
		{
			a %= 360;
			if (a < 0) a += 360;
			return a >= 360 ? 0 : a;
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z) => position += turn * new Vector3(x, y, z);
		public void Rotate(float x, float y, float z) => rotation = turn * Quaternion.Euler(x, y, z);

		/// <summary>Keeps the world position, as Unity's SetParent does.</summary>
		public void SetParent(Transform p)
		{
			var world = position;
			Detach();
			up = p;
			if (p == null) Engine.roots.Add(gameObject);
			else p.children.Add(this);
			position = world;
		}

		internal void Detach()
		{
			if (up == null) Engine.roots.Remove(gameObject);
			else up.children.Remove(this);
			up = null;
		}

		internal bool IsUnder(Transform t) => this == t || (up != null && up.IsUnder(t));
	}
}

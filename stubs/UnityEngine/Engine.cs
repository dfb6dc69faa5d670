// Stand-in for Unity's player loop: messages by name, Awake/Start/Update/..., coroutines, invokes, destroys, level loads and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation { public string method; public double at; public float repeat; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static int? pendingLevel;
		internal static int building;
		internal static double time, realtime, fixedTime;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static GameObject[] Scene() { return objects.Where(g => !g.isAsset && !g.destroyed).ToArray(); }
		static MonoBehaviour[] Scripts(bool enabledOnly)
		{
			return Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(m => !m.destroyed && m.awoken && (!enabledOnly || m.enabled)).ToArray();
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).First(t => t != null);
		}

		static MethodInfo Method(Type type, string name, bool withArg)
		{
			string key = type.FullName + "." + name + withArg;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					var found = t.GetMethods(All | BindingFlags.DeclaredOnly).Where(x => x.Name == name && x.GetParameters().Length <= 1).ToArray();
					m = found.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? found.FirstOrDefault();
				}
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls the named method of the script, if it has one, and returns what it returned.</summary>
		internal static object Call(Component target, string name, object value)
		{
			var m = Method(target.GetType(), name, value != null);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { value };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		/// <summary>A message to one script: a method returning IEnumerator runs as a coroutine; an exception is logged, and the frame goes on.</summary>
		internal static bool Send(Component target, string name, object value)
		{
			if (!(target is MonoBehaviour) || Method(target.GetType(), name, value != null) == null) return false;
			try
			{
				var r = Call(target, name, value) as IEnumerator;
				if (r != null) ((MonoBehaviour)target).StartCoroutine(r);
			}
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}
		internal static bool Send(GameObject go, string name, object value, bool enabledOnly)
		{
			bool any = false;
			foreach (var c in go.components.OfType<MonoBehaviour>().ToArray())
				if (!c.destroyed && (!enabledOnly || c.enabled)) any |= Send(c, name, value);
			return any;
		}

		static void Awake(MonoBehaviour m)
		{
			if (m.awoken || m.destroyed) return;
			m.awoken = true;
			Send(m, "Awake", null);
			if (m.enabled) Send(m, "OnEnable", null);
		}
		internal static void Added(Component c)
		{
			if (building == 0 && c is MonoBehaviour && c.gameObject.activeInHierarchy) Awake((MonoBehaviour)c);
		}
		internal static void AwakeAll(IEnumerable<GameObject> family)
		{
			foreach (var go in family.ToArray())
				if (go.activeInHierarchy)
					foreach (var m in go.components.OfType<MonoBehaviour>().ToArray()) Awake(m);
		}
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now) return;
			if (now) { if (building == 0) AwakeAll(go.Family()); return; }
			foreach (var g in go.Family())
				foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
				{
					m.StopAllCoroutines();
					if (m.awoken && m.enabled) Send(m, "OnDisable", null);
				}
		}

		/// <summary>Builds objects whose fields are set before any Awake runs, as a scene is loaded.</summary>
		internal static void Build(Action build)
		{
			var before = new HashSet<GameObject>(objects);
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) AwakeAll(objects.Where(g => !before.Contains(g) && !g.isAsset));
		}

		internal static void Frame(float realDelta)
		{
			Time.unscaledDeltaTime = realDelta;
			realtime += realDelta;
			double dt = realDelta * Time.timeScale;
			time += dt;
			Time.deltaTime = (float)dt;
			Time.frameCount++;
			Input.NewFrame();

			foreach (var m in Scripts(true).Where(m => !m.started))
			{
				m.started = true;
				Send(m, "Main", null);
				Send(m, "Start", null);
			}
			while (fixedTime + Time.fixedDeltaTime <= time)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Run("FixedUpdate");
				Physics.Simulate();
				Time.deltaTime = (float)dt;
			}
			Run("Update");
			foreach (var m in Scripts(false))
			{
				foreach (var co in m.coroutines.ToArray())
					if (co.done || (co.Ready && !co.Step())) m.coroutines.Remove(co);
				foreach (var inv in m.invokes.Where(i => i.at <= time).ToArray())
				{
					if (inv.repeat < 0) m.invokes.Remove(inv); else inv.at += Math.Max(inv.repeat, 0.0001f);
					Send(m, inv.method, null);
				}
			}
			Run("LateUpdate");
			// OnGUI runs once a frame here; Unity calls it once for each GUI event, often several
			// times a frame.
			Run("OnGUI");

			foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToArray())
			{
				destroyQueue.Remove(d);
				if (d.Key) d.Key.Kill();
			}
			if (pendingLevel.HasValue) LoadLevel();
		}

		/// <summary>Sends a frame message to each started script, checking each just before its call, as an earlier one may disable it.</summary>
		static void Run(string message)
		{
			foreach (var m in Scripts(true))
				if (m.started && m.enabled && m.gameObject.activeInHierarchy) Send(m, message, null);
		}

		static void LoadLevel()
		{
			int index = pendingLevel.Value;
			pendingLevel = null;
			foreach (var go in Scene().Where(g => g.transform.parent == null && !g.keepOnLoad)) go.Kill();
			destroyQueue.RemoveAll(d => !d.Key);
			KeyValuePair<string, Action> level;
			// A level with no registered entry still clears the scene, sets loadedLevel and leaves
			// the scene empty; Unity refuses to load a level that is not in the build.
			levels.TryGetValue(index, out level);
			Application.loadedLevel = index;
			Application.loadedLevelName = level.Key ?? index.ToString();
			if (level.Value != null) Build(level.Value);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			building++;
			var copy = CloneTree(source, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			building--;
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (building == 0) AwakeAll(copy.Family());
			return (Object)map[original];
		}

		/// <summary>As the engine's serializer leaves them: arrays, strings and [Serializable] class fields are never null.</summary>
		internal static void Serialized(object target, int depth)
		{
			for (Type t = target.GetType(); depth < 5 && !bases.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(target) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(target, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						var v = Activator.CreateInstance(ft);
						Serialized(v, depth + 1);
						f.SetValue(target, v);
					}
				}
		}

		static GameObject CloneTree(GameObject go, Dictionary<object, object> map)
		{
			var c = new GameObject(go.name) { tag = go.tag, layer = go.layer };
			if (!go.activeSelf) c.SetActive(false);
			map[go] = c;
			map[go.transform] = c.transform;
			c.transform.localPosition = go.transform.localPosition;
			c.transform.localRotation = go.transform.localRotation;
			c.transform.localScale = go.transform.localScale;
			foreach (var comp in go.components.Where(x => !(x is Transform)))
			{
				var cc = (Component)Activator.CreateInstance(comp.GetType());
				c.Attach(cc);
				map[comp] = cc;
				if (comp is Behaviour) ((Behaviour)cc).enabled = ((Behaviour)comp).enabled;
			}
			foreach (var child in go.transform.children)
			{
				var cg = CloneTree(child.gameObject, map);
				cg.transform.SetParentLocal(c.transform);
			}
			return c;
		}

		static readonly HashSet<Type> bases = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; !bases.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
		}
		static object Remap(object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object) return v;
			var array = v as Array;
			if (array != null)
			{
				var copy = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				var copy = Activator.CreateInstance(v.GetType(), true);
				map[v] = copy;
				CopyFields(v, copy, v.GetType(), map);
				return copy;
			}
			return v;
		}
	}

	/// <summary>
	/// The host's part (not Unity API): builds levels, steps frames and seconds, presses keys, clicks, touches and sizes the screen.
	/// </summary>
	public static class Host
	{
		/// <summary>Real seconds one frame takes.</summary>
		public static float FrameTime = 0.02f;
		public static readonly List<string> Log = new List<string>();
		public static bool Echo;

		/// <summary>Clears the scene, the clocks, input, levels and the log; saved prefs go to the given file.</summary>
		public static void Reset(string prefsFile)
		{
			foreach (var go in Engine.objects.ToArray()) go.Kill();
			Engine.objects.Clear();
			Engine.destroyQueue.Clear();
			Engine.levels.Clear();
			Engine.pendingLevel = null;
			Engine.time = Engine.realtime = Engine.fixedTime = 0;
			Time.timeScale = 1;
			FrameTime = 0.02f;
			Time.frameCount = 0;
			Application.loadedLevel = 0;
			Application.loadedLevelName = null;
			Input.Reset(); cInput.Reset();
			Screen(1024, 768); UnityEngine.Screen.showCursor = true; AudioSource.playedAtPoint.Clear();
			Physics.Reset();
			Log.Clear();
			PlayerPrefs.Open(prefsFile);
		}

		/// <summary>What Application.LoadLevel(index or name) builds.</summary>
		public static void Level(int index, string name, Action build) { Engine.levels[index] = new KeyValuePair<string, Action>(name, build); }
		/// <summary>Builds objects as a scene holds them: fields are set before any Awake.</summary>
		public static void Build(Action build) { Engine.Build(build); }
		/// <summary>Takes the object out of the scene as a prefab asset for Instantiate.</summary>
		public static GameObject Prefab(GameObject go) { foreach (var g in go.Family()) g.isAsset = true; return go; }

		public static void Frame() { Engine.Frame(FrameTime); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		/// <summary>Runs frames for so many real seconds.</summary>
		public static void Seconds(float seconds)
		{
			double end = Engine.realtime + seconds - FrameTime / 2;
			while (Engine.realtime < end) Frame();
		}
		/// <summary>Runs frames until game time has gone on by so many (scaled) seconds.</summary>
		public static void GameSeconds(float seconds)
		{
			double end = Engine.time + seconds - 1e-6;
			while (Engine.time < end) Frame();
		}

		public static void Press(KeyCode key) { Input.Press(key.ToString()); }
		public static void Release(KeyCode key) { Input.Release(key.ToString()); }
		/// <summary>Presses the key for one frame.</summary>
		public static void Tap(KeyCode key) { Press(key); Frame(); Release(key); }
		/// <summary>An NGUI click on the object.</summary>
		public static void Click(GameObject go) { go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); }
		public static void Mouse(Vector3 position, bool down) { Input.Mouse(position, down); }
		public static void Touch(Vector2 position) { Input.Touch(position); }
		public static void Screen(int width, int height) { UnityEngine.Screen.width = width; UnityEngine.Screen.height = height; }
	}
}

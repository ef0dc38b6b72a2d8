// The host side of the engine stand-in: the player loop, object registry, destruction and reflection callbacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static Action<int, string> SceneBuilder;
		public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static readonly List<Exception> LoggedExceptions = new List<Exception>();
		public static readonly List<string> Log = new List<string>();
		public static bool Echo;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static int building, deferring;
		internal static bool inFrame;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Coroutine> endOfFrame = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<(Animator anim, string message, int frame)> animEvents = new List<(Animator, string, int)>();
		static readonly List<Component> deferred = new List<Component>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static int[] pendingLevel;
		static string pendingLevelName;

		public static List<GameObject> AllObjects() { return objects.FindAll(g => !g.destroyed && !g.asset); }

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>
		/// PlayerPrefs are flushed after every frame, even one that threw, whereas Unity writes
		/// them only on PlayerPrefs.Save or when the application quits.
		/// </summary>
		static void Frame()
		{
			inFrame = true;
			try
			{
				WWW.Settle();
				Time.Advance();
				Input.BeginFrame();
				MonoBehaviour[] list = behaviours.ToArray();
				foreach (MonoBehaviour b in list)
					if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
				foreach (MonoBehaviour b in list)
					if (b.started && Live(b)) Call(b, "Update");
				foreach (Coroutine c in coroutines.ToArray())
					if (!c.done && !(c.wait is WaitForEndOfFrame) && Running(c) && Ready(c)) Step(c);
				var events = animEvents.FindAll(e => e.frame <= Time.frameCount);
				animEvents.RemoveAll(e => e.frame <= Time.frameCount);
				foreach (var e in events)
					if (e.anim && e.anim.isActiveAndEnabled) SendAnimEvent(e.anim.gameObject, e.message);
				foreach (MonoBehaviour b in list)
					if (b.started && Live(b)) Call(b, "LateUpdate");
				Coroutine[] eof = endOfFrame.ToArray();
				endOfFrame.Clear();
				foreach (Coroutine c in eof)
					if (!c.done && Running(c)) Step(c);
				coroutines.RemoveAll(c => c.done);
				foreach (var d in destroyQueue.ToArray())
					if (d.Value <= Time.time + 1e-6) { destroyQueue.Remove(d); DestroyNow(d.Key); }
				objects.RemoveAll(g => g.destroyed);
				behaviours.RemoveAll(b => b.destroyed);
				if (pendingLevel != null) { int[] l = pendingLevel; pendingLevel = null; LoadLevel(l[0], pendingLevelName); }
			}
			finally { inFrame = false; PlayerPrefs.Flush(); }
		}

		// Scene objects are destroyed; loaded prefabs stay usable for whoever holds them (as assets do in Unity).
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && !g.asset && g.transform.parentT == null) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); endOfFrame.Clear();
			destroyQueue.Clear(); animEvents.Clear(); deferred.Clear();
			pendingLevel = null; building = deferring = 0;
			Resources.Clear(); WWW.Clear(); Input.Reset(); Time.Reset(); Random.Reset();
			Application.loadedLevel = 0; Application.loadedLevelName = "";
			LoggedExceptions.Clear(); Log.Clear();
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && !b.go.asset && b.go.activeInHierarchy; }
		static bool Running(Coroutine c) { return !c.owner.destroyed && !c.owner.go.asset && c.owner.go.activeInHierarchy; }

		// ---- scene loading ----
		internal static void RequestLevel(int index, string name)
		{
			if (inFrame) { pendingLevel = new[] { index }; pendingLevelName = name; }
			else LoadLevel(index, name);
		}
		static void LoadLevel(int index, string name)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && !g.asset && g.transform.parentT == null && !g.keepOnLoad) DestroyNow(g);
			Application.loadedLevel = index;
			Application.loadedLevelName = name ?? "";
			deferring++;
			try { if (SceneBuilder != null) SceneBuilder(index, name); }
			finally
			{
				if (--deferring == 0)
				{
					Component[] l = deferred.ToArray();
					deferred.Clear();
					foreach (Component c in l) if (!c.destroyed && c.go.activeInHierarchy) Awaken(c);
				}
			}
		}

		// ---- activation ----
		internal static void Awaken(Component c)
		{
			if (deferring > 0) { deferred.Add(c); return; }
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null)
			{
				if (!c.engineAwoken) { c.engineAwoken = true; c.OnEngineAwake(); }
				if (c is Animator) ((Animator)c).Fire("@enable");
				return;
			}
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.onEnabled && !b.destroyed && b.go.activeInHierarchy) { b.onEnabled = true; Call(b, "OnEnable"); }
		}
		internal static void Activate(GameObject g)
		{
			if (!g.selfActive || g.destroyed) return;
			foreach (Component c in g.comps.ToArray()) if (!c.destroyed && g.activeInHierarchy) Awaken(c);
			foreach (Transform k in g.transform.kids.ToArray()) if (g.activeInHierarchy) Activate(k.go);
		}
		internal static List<GameObject> ActiveTree(GameObject g)
		{
			var r = new List<GameObject>();
			CollectActive(g, r);
			return r;
		}
		static void CollectActive(GameObject g, List<GameObject> r)
		{
			if (!g.selfActive) return;
			r.Add(g);
			foreach (Transform k in g.transform.kids) CollectActive(k.go, r);
		}
		internal static void Deactivate(List<GameObject> list)
		{
			foreach (GameObject g in list)
				foreach (Component c in g.comps.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					StopCoroutines(b, x => true);
					if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
				}
		}
		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (b.go == null || b.go.asset || !b.go.activeInHierarchy || !b.awoken) return;
			if (b.enabled && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable"); }
			else if (!b.enabled && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
		}

		// ---- destruction ----
		internal static void QueueDestroy(Object o, double at) { destroyQueue.Add(new KeyValuePair<Object, double>(o, at)); }
		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				var all = new List<GameObject>();
				Tree(g, all);
				foreach (GameObject x in all)
					foreach (Component c in x.comps.ToArray()) Teardown(c);
				foreach (GameObject x in all) x.destroyed = true;
				g.transform.Detach();
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
			else if (o is Component) { Teardown((Component)o); ((Component)o).go.comps.Remove((Component)o); }
			else o.destroyed = true;
		}
		static void Tree(GameObject g, List<GameObject> r) { r.Add(g); foreach (Transform k in g.transform.kids) Tree(k.go, r); }
		static void Teardown(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !b.destroyed)
			{
				StopCoroutines(b, x => true);
				if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
				if (b.awoken) Call(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (owner.go == null || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines) if (c.owner == owner && which(c)) c.done = true;
		}
		static bool Ready(Coroutine c)
		{
			object w = c.wait;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is WaitForSeconds) return Time.frameCount > c.frame && Time.timeD >= c.until - 1e-6;
			return Time.frameCount > c.frame;
		}
		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (c.done) return;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator) { c.stack.Push((IEnumerator)cur); continue; }
				c.wait = cur;
				c.frame = Time.frameCount;
				if (cur is WaitForSeconds) c.until = Time.timeD + ((WaitForSeconds)cur).seconds;
				if (cur is WaitForEndOfFrame) endOfFrame.Add(c);
				return;
			}
		}

		// ---- animation events (Animator SetBool/SetTrigger/SetInteger; "@enable": the default clip, from the next frame on), delivered in the frame's animation step ----
		internal static void QueueAnimEvent(Animator a, string message, bool nextFrame) { animEvents.Add((a, message, nextFrame ? Time.frameCount + 1 : 0)); }
		// "Method" or "Method:string argument"; a leading '^' sends it up the parents too (a clip of an ancestor's Animator)
		static void SendAnimEvent(GameObject g, string message)
		{
			bool up = message.StartsWith("^");
			if (up) message = message.Substring(1);
			int i = message.IndexOf(':');
			string arg = i < 0 ? null : message.Substring(i + 1);
			if (i >= 0) message = message.Substring(0, i);
			for (Transform t = g.transform; t != null; t = up ? t.parentT : null)
				t.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// ---- reflection callbacks ----
		static MethodInfo[] Methods(Type type, string name)
		{
			var key = (type, name);
			MethodInfo[] r;
			if (methods.TryGetValue(key, out r)) return r;
			var found = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !found.Exists(f => f.GetBaseDefinition() == m.GetBaseDefinition()))
						found.Add(m);
			return methods[key] = found.ToArray();
		}
		static object Invoke(MonoBehaviour b, MethodInfo m, object value)
		{
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
		internal static void Call(MonoBehaviour b, string name)
		{
			foreach (MethodInfo m in Methods(b.GetType(), name))
				if (m.GetParameters().Length == 0)
				{
					IEnumerator e = Invoke(b, m, null) as IEnumerator;
					if (e != null) StartCoroutine(b, e, null);
					return;
				}
		}
		static MethodInfo Pick(MonoBehaviour b, string name, object value)
		{
			MethodInfo[] ms = Methods(b.GetType(), name);
			foreach (MethodInfo m in ms) if ((m.GetParameters().Length == 1) == (value != null)) return m;
			// A message sent with no value still reaches a one-parameter method, which gets null
			// (or the default for a value type); Unity instead logs that the function requires a
			// parameter.
			return ms.Length > 0 ? ms[0] : null;
		}
		internal static bool CallMessage(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Pick(b, name, value);
			if (m == null) return false;
			IEnumerator e = Invoke(b, m, value) as IEnumerator;
			if (e != null) StartCoroutine(b, e, name);
			return true;
		}
		internal static IEnumerator InvokeForEnumerator(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Pick(b, name, value);
			if (m == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
			return Invoke(b, m, value) as IEnumerator;
		}
	}
}

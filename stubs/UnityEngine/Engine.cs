// Stand-in for the Unity engine's player loop, Time, Input, Debug and SceneManager: written for
// this project from its callers, not Unity's code. Lifecycle methods are called by name, private
// ones too, as Unity does; a frame is Start, FixedUpdate, Update, coroutines, Invokes, LateUpdate,
// delayed Destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour owner; public string method; public float time; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
		internal static bool loading;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Every live object of the scene, active or not, in creation order.
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void Frame()
		{
			Input.NextFrame();
			foreach (MonoBehaviour b in Running(false))
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
			foreach (string phase in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in Running(true)) if (Runs(b)) Call(b, phase);
			foreach (Coroutine co in coroutines.ToArray())
				if (co.afterFrame < Time.frameCount && Time.time + 0.0001f >= co.until) Resume(co);
			foreach (Pending p in invokes.ToArray())
				if (p.time <= Time.time + 0.0001f) { invokes.Remove(p); Call(p.owner, p.method); }
			foreach (MonoBehaviour b in Running(true)) if (Runs(b)) Call(b, "LateUpdate");
			foreach (var d in delayedDestroys.ToArray())
				if (d.Value <= Time.time + 0.0001f) { delayedDestroys.Remove(d); Object.Destroy(d.Key); }
			Time.frameCount++;
			Time.time = Time.frameCount * Time.deltaTime;
		}

		static List<MonoBehaviour> Running(bool started)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy)
					foreach (Component c in o.components)
						if (c is MonoBehaviour b && b.enabled && (b.started || !started)) list.Add(b);
			return list;
		}

		static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Activate(GameObject go)
		{
			if (!go.activeSelf) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && c) Wake(b);
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && b) Call(b, "OnEnable");
		}

		internal static void Deactivate(GameObject go)
		{
			if (!go.activeSelf) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && b.enabled && c) Call(b, "OnDisable");
			coroutines.RemoveAll(co => co.owner.gameObject == go);
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
		}

		internal static void Forget(Component c)
		{
			invokes.RemoveAll(p => p.owner == c);
			coroutines.RemoveAll(co => co.owner == c);
		}

		internal static void Resume(Coroutine co)
		{
			coroutines.Remove(co);
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); return; }
			if (!more) return;
			co.afterFrame = Time.frameCount;
			co.until = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
			if (co.owner && co.owner.gameObject.activeInHierarchy) coroutines.Add(co);
		}

		// Calls the named method, private too, with no argument or with the given one; an
		// exception from it is printed and the caller goes on, as in Unity.
		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return methods[(type, name)] = found;
		}
	}

	public static class Time
	{
		public static float time;
		public static int frameCount;
		public const float deltaTime = 0.02f;
	}

	public enum KeyCode { Space }

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		// The host presses a key: it is down during the next frame only.
		public static void Press(KeyCode key) { pressed.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void NextFrame()
		{
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();

		// The host registers the builder of each scene.
		public static void Register(string sceneName, Action builder) { builders[sceneName] = builder; }

		// Destroys every object of the scene, then builds the named one; its objects wake once
		// the whole scene is built, as when Unity loads a scene.
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject o in Engine.objects.ToArray()) if (o.transform.parent == null) Object.Destroy(o);
			Engine.loading = true;
			try { builders[sceneName](); }
			finally { Engine.loading = false; }
			foreach (GameObject o in Engine.objects.ToArray())
				if (o.transform.parent == null && o.activeInHierarchy) Engine.Activate(o);
		}
	}
}

// The example host: does the engine's part for the game, no more. It builds the scene, then runs
// frames and reports physics and input from the commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Invariant culture makes numbers in commands parse, and numbers in reports print, with a dot
	/// as the decimal mark on any machine.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static void Main()
	{
		// The scene must exist before the first command, since commands look up its objects by
		// name.
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Execute(line);
	}

	// What the phone does when the game is opened: a new process, signed out, the scene loaded.
	public static void Start()
	{
		GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
		SceneManager.Register(Scene.Name, Scene.Build);
		SceneManager.LoadScene(Scene.Name);
	}

	// Finds an object by its name, an active one first.
	static GameObject Find(string name)
	{
		GameObject[] all = Engine.Objects.Where(o => o.name == name).ToArray();
		// Several objects can share a name; when none of them is active the first inactive one is
		// returned, so Execute can report it as inactive rather than missing.
		GameObject found = all.FirstOrDefault(o => o.activeInHierarchy) ?? all.FirstOrDefault();
		if (found == null) Console.WriteLine("no object: " + name);
		return found;
	}

	static float F(string s) { return float.Parse(s, Inv); }

	public static void Execute(string line)
	{
		int hash = line.IndexOf('#');
		// Everything from '#' on is dropped and the rest is split on whitespace, so "hit Head 0 -5
		// 0 # fall" gives five words.
		string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// Object commands name their object in the second word; one not found, or found but
		// inactive, is reported and the command goes no further.
		bool onObject = w.Length > 1 && new[] { "click", "hit", "enter", "turn", "velocity" }.Contains(w[0]);
		GameObject target = onObject ? Find(w[1]) : null;
		if (onObject && target == null) return;
		if (onObject && !target.activeInHierarchy) { Console.WriteLine("inactive object: " + target.name); return; }
		switch (w[0])
		{
			case "frames":
				// "frames 3" runs three engine frames; a count of zero or less runs none.
				for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame();
				break;
			case "key" when w.Length > 1 && w[1] == "space":
				Input.Press(KeyCode.Space);
				break;
			case "click" when w.Length > 2:
				Click(target, w[2], w.Length > 3 ? w[3] : null);
				break;
			case "hit" when w.Length > 4:
				var velocity = new Vector3(F(w[2]), F(w[3]), F(w[4]));
				// The collision carries the given velocity and one contact at the target's own
				// position, as if something struck it there.
				target.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = velocity, contacts = new[] { new ContactPoint { point = target.transform.position } } });
				break;
			case "enter":
				// The target's own collider is passed as the collider that entered.
				target.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
				break;
			case "turn" when w.Length > 2:
				Vector3 e = target.transform.eulerAngles;
				// Only the z angle is replaced; x and y keep their values.
				target.transform.eulerAngles = new Vector3(e.x, e.y, F(w[2]));
				break;
			case "velocity" when w.Length > 4:
				target.GetComponent<Rigidbody>().velocity = new Vector3(F(w[2]), F(w[3]), F(w[4]));
				break;
			case "signin":
				GooglePlayConnection.SignIn("Player");
				Console.WriteLine("signed in to Google Play");
				break;
			// Cases are tried in order, so "show sky" reports the skybox material here and any
			// other show lists the named objects below.
			case "show" when w.Length == 2 && w[1] == "sky":
				Color tint = RenderSettings.skybox.GetColor("_Tint");
				Console.WriteLine(string.Format(Inv, "sky: tint=({0:F3}, {1:F3}, {2:F3}) rotation={3:F2}", tint.r, tint.g, tint.b, RenderSettings.skybox.GetFloat("_Rotation")));
				break;
			case "show":
				foreach (string name in w.Skip(1)) { GameObject o = Find(name); if (o != null) Console.WriteLine(Show(o)); }
				break;
			case "prefs":
				foreach (var kv in PlayerPrefs.All) Console.WriteLine(kv.Key + " = " + Convert.ToString(kv.Value, Inv));
				break;
			default:
				Console.WriteLine("unknown command: " + line.Trim());
				break;
		}
	}

	// What a UI button does: a public method of one of the object's components.
	static void Click(GameObject target, string call, string arg)
	{
		// A call is written Type.Method: the first component whose type name matches is used, and
		// a call with no dot looks for a method named "" and so is reported as missing.
		string[] parts = call.Split('.');
		Component component = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == parts[0]);
		MethodInfo method = component?.GetType().GetMethod(parts.Length > 1 ? parts[1] : "", BindingFlags.Public | BindingFlags.Instance);
		if (method == null) { Console.WriteLine("no method: " + call + " on " + target.name); return; }
		ParameterInfo[] p = method.GetParameters();
		// Only the first parameter is filled: an int one from arg, 0 when arg is absent, and any
		// other gets arg as a string; so "click X T.M 2" passes 2 to an M(int).
		object[] args = p.Length == 0 ? null : new object[] { p[0].ParameterType == typeof(int) ? int.Parse(arg ?? "0") : (object)arg };
		// A throwing method arrives wrapped in TargetInvocationException; its inner exception is
		// logged and the run goes on.
		try { method.Invoke(component, args); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
	}

	static string Show(GameObject o)
	{
		var s = new List<string> { o.name + ": " + (o.activeInHierarchy ? "active" : "inactive") };
		if (o.GetComponent<Text>() is Text text) s.Add("text=\"" + text.text + "\"");
		if (o.GetComponent<Button>() is Button button) s.Add("interactable=" + button.interactable);
		if (o.GetComponent<CanvasGroup>() is CanvasGroup group) s.Add(string.Format(Inv, "alpha={0:F2} interactable={1}", group.alpha, group.interactable));
		s.Add("position=" + o.transform.position);
		s.Add(string.Format(Inv, "rotation z={0:F1}", o.transform.eulerAngles.z));
		// Scale is reported only when it differs from (1, 1, 1).
		if (!o.transform.localScale.Equals(Vector3.one)) s.Add("scale=" + o.transform.localScale);
		if (o.GetComponent<ConfigurableJoint>() is ConfigurableJoint joint) s.Add(string.Format(Inv, "target x={0:F1}", joint.targetRotation.eulerAngles.x));
		return string.Join(" ", s);
	}
}

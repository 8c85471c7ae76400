// Stand-in for iTween: written for this project from its callers, not the library's code. Each
// tween is a component added to its target that runs in frames while the target is active; the
// value goes to "onupdate" through SendMessage, and "oncomplete" to "oncompletetarget" at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInExpo, easeOutExpo }

	Hashtable args;
	Action<float> apply;
	float time = 1f, elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	bool linear;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		Launch(target, args, k =>
		{
			if (args["onupdate"] is string method)
				target.SendMessage(method, from + (to - from) * k);
		});
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.position, amount = (Vector3)args["amount"];
		Launch(target, args, k => target.transform.position = start + amount * k);
	}

	// The target is put at "position" at once and moves back to where it was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Vector3 end = target.transform.position, start = (Vector3)args["position"];
		target.transform.position = start;
		Launch(target, args, k => target.transform.position = start + (end - start) * k);
	}

	public static void PunchScale(GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.localScale, amount = (Vector3)args["amount"];
		Launch(target, args, k => target.transform.localScale = start + amount * ((1f - k) * (float)Math.Sin(Mathf.PI * 3f * k))).linear = true;
	}

	static iTween Launch(GameObject target, Hashtable args, Action<float> apply)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.apply = apply;
		if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args["easetype"] is EaseType ease) tween.easeType = ease;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = Mathf.Clamp01(elapsed / time);
		apply(k >= 1f || linear ? k : Eased(k));
		if (k < 1f) return;
		Destroy(this);
		if (args["oncomplete"] is string method)
			((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage(method);
	}

	float Eased(float k)
	{
		return easeType == EaseType.easeInExpo ? (float)Math.Pow(2, 10 * (k - 1)) : 1f - (float)Math.Pow(2, -10 * k);
	}
}

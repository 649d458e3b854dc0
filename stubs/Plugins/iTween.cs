// Replacement for the iTween tweening library, written from the game's calls. Each tween is an
// iTween component on its object, which the engine updates every frame: it ends with its object
// and calls its callbacks with SendMessage.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBounce }

	Hashtable args;
	string kind;
	float begin, duration, from, to;
	bool running;
	Vector3[] path;
	Quaternion startRotation;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// "from" to "to" over "time", sending "onupdate" with the value every frame.
	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "value", args);

	// To "position", or along "path", at "speed" or over "time".
	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);

	// The alpha "a" of the object's GUITexture.
	public static void FadeTo(GameObject target, Hashtable args) => Launch(target, "fade", args);

	// Turns to "looktarget", only about "axis" when given.
	public static void LookTo(GameObject target, Hashtable args) => Launch(target, "look", args);

	// Called every step: turns part of the way to "looktarget"; a shorter "time" turns faster.
	public static void LookUpdate(GameObject target, Hashtable args)
	{
		float part = Math.Min(1f, Time.deltaTime / Number(args, "time", 1f));
		target.transform.rotation = Turn(target.transform, (Vector3)args["looktarget"], args["axis"], part);
	}

	public static void Stop(GameObject target)
	{
		foreach (var tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.begin = tween.Now + Number(args, "delay", 0f);
	}

	static float Number(Hashtable args, string key, float otherwise) => args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;

	float Now => true.Equals(args["ignoretimescale"]) ? Time.realtimeSinceStartup : Time.time;

	void Update()
	{
		if (Now < begin) return;
		if (!running) Begin();
		float t = duration > 0 ? Math.Min(1f, (Now - begin) / duration) : 1f;
		Apply(Ease(t));
		if (t < 1f) return;
		enabled = false;
		Destroy(this);
		if (args.Contains("oncomplete"))
			((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
	}

	// The starting values are read when the tween begins, after its delay.
	void Begin()
	{
		running = true;
		duration = Number(args, "time", 1f);
		startRotation = transform.rotation;
		if (kind == "value")
		{
			from = Number(args, "from", 0f);
			to = Number(args, "to", 1f);
		}
		else if (kind == "fade")
		{
			from = GetComponent<GUITexture>().color.a;
			to = Number(args, "a", 0f);
		}
		else if (kind == "move")
		{
			path = args.Contains("path") ? (Vector3[])args["path"] : new[] { (Vector3)args["position"] };
			if (!false.Equals(args["movetopath"]) || !args.Contains("path"))
				path = new[] { transform.position }.Concat(path).ToArray();
			if (args.Contains("speed"))
				duration = Length(path.Length) / Number(args, "speed", 1f);
		}
	}

	void Apply(float t)
	{
		if (kind == "value" && args.Contains("onupdate"))
			gameObject.SendMessage((string)args["onupdate"], from + (to - from) * t);
		else if (kind == "fade")
		{
			var texture = GetComponent<GUITexture>();
			texture.color = new Color(texture.color.r, texture.color.g, texture.color.b, from + (to - from) * t);
		}
		else if (kind == "look")
			transform.rotation = Turn(transform, (Vector3)args["looktarget"], args["axis"], t, startRotation);
		else if (kind == "move")
		{
			var before = transform.position;
			transform.position = PointAt(t * Length(path.Length));
			if (true.Equals(args["orienttopath"]) && Vector3.Distance(before, transform.position) > 1e-4f)
				transform.rotation = Quaternion.LookRotation(transform.position - before, Vector3.up);
		}
	}

	// Length of the path up to node n.
	float Length(int n)
	{
		float total = 0;
		for (int i = 1; i < n; i++)
			total += Vector3.Distance(path[i - 1], path[i]);
		return total;
	}

	Vector3 PointAt(float distance)
	{
		for (int i = 1; i < path.Length; i++)
		{
			float segment = Vector3.Distance(path[i - 1], path[i]);
			if (distance <= segment && segment > 0)
				return path[i - 1] + (path[i] - path[i - 1]) * (distance / segment);
			distance -= segment;
		}
		return path[path.Length - 1];
	}

	float Ease(float t)
	{
		if (!EaseType.easeOutBounce.Equals(args["easetype"])) return t;
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	// Part of the way from the start rotation to one facing the target; with an axis, only the
	// angle about that axis changes.
	static Quaternion Turn(Transform turning, Vector3 target, object axis, float part, Quaternion? start = null)
	{
		var a = (start ?? turning.rotation).eulerAngles;
		var b = Quaternion.LookRotation(target - turning.position, Vector3.up).eulerAngles;
		if (axis != null)
			b = new Vector3("x".Equals(axis) ? b.x : a.x, "y".Equals(axis) ? b.y : a.y, "z".Equals(axis) ? b.z : a.z);
		float Angle(float from, float to) => from + (((to - from) % 360 + 540) % 360 - 180) * part;
		return Quaternion.Euler(Angle(a.x, b.x), Angle(a.y, b.y), Angle(a.z, b.z));
	}
}

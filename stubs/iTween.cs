// Small working stand-in for the iTween library: MoveTo (position.y) and FadeFrom (a GUITexture's
// alpha) with the eases the game uses, each run as a component by the engine stand-in's frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutQuint, easeInOutQuint, linear }

	bool fade;
	float from, to, start, delay, time;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, args, false, target.transform.position.y, Number(args, "y", 0));
	}

	public static void FadeFrom(GameObject target, Hashtable args)
	{
		Color c = target.guiTexture.color;
		float own = c.a;
		c.a = Number(args, "a", 0);
		target.guiTexture.color = c;
		Add(target, args, true, c.a, own);
	}

	static void Add(GameObject target, Hashtable args, bool fade, float from, float to)
	{
		iTween t = target.AddComponent<iTween>();
		t.fade = fade;
		t.from = from;
		t.to = to;
		t.start = Time.time;
		t.delay = Number(args, "delay", 0);
		t.time = Number(args, "time", 1);
		// A missing easetype gives linear here, where iTween defaults to easeOutExpo.
		t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
	}

	static float Number(Hashtable args, string key, float value) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value; }

	void Update()
	{
		if (Time.time < start + delay) return;
		float p = Math.Min(1, (Time.time - start - delay) / time);
		float e = ease == EaseType.linear ? p
			: ease == EaseType.easeOutQuint || p >= 0.5f ? 1 + (ease == EaseType.easeOutQuint ? 1 : 16) * (float)Math.Pow(p - 1, 5)
			: 16 * (float)Math.Pow(p, 5);
		float v = from + (to - from) * e;
		if (fade) { Color c = guiTexture.color; c.a = v; guiTexture.color = c; }
		else transform.position = new Vector3(transform.position.x, v, transform.position.z);
		if (p >= 1) gameObject.components.Remove(this);
	}
}

// Working replacement for iTween (the calls the game makes: Hash, MoveTo, ValueTo, StopByName). As in
// iTween, each tween is a component added to the target GameObject and advanced in its Update by
// Time.deltaTime. Arguments: "time" (default 1), "delay", "name", "easetype" ("linear" or the default
// "easeOutExpo"), "looptype" ("none", "loop", "pingPong"), MoveTo "position" (Vector3 or Transform)
// and "islocal", ValueTo "from"/"to" (numbers). "onstart"/"onupdate"/"oncomplete" method names are
// sent with SendMessage to "<name>target" (default: the tweened object) with "<name>params";
// ValueTo's onupdate gets the current value.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static readonly List<iTween> tweens = new List<iTween>();

	Hashtable args;
	bool isMove, started, stopped;
	string tweenName, easeType, loopType;
	float time, delay, elapsed, fromF, toF;
	Vector3 from3, to3;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, true); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	public static void StopByName(string name)
	{
		foreach (iTween t in tweens.ToArray())
			if (t.tweenName == name) t.Kill();
	}

	static void Launch(GameObject target, Hashtable args, bool isMove)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.isMove = isMove;
		t.tweenName = args["name"] as string;
		t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.easeType = args.ContainsKey("easetype") ? args["easetype"].ToString() : "easeOutExpo";
		t.loopType = args.ContainsKey("looptype") ? args["looptype"].ToString() : "none";
		tweens.Add(t);
	}

	void Kill()
	{
		stopped = true;
		tweens.Remove(this);
		Destroy(this);
	}

	void OnDestroy() { tweens.Remove(this); }

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started)
		{
			started = true;
			Begin();
			Call("onstart", null);
		}
		float p = time <= 0 ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		float e = p >= 1f ? 1f : easeType == "linear" ? p : 1f - Mathf.Pow(2f, -10f * p);
		object value = null;
		if (isMove)
		{
			Vector3 v = from3 + (to3 - from3) * e;
			if (IsLocal) transform.localPosition = v; else transform.position = v;
		}
		else value = fromF + (toF - fromF) * e;
		Call("onupdate", value);
		if (p < 1f) return;
		if (loopType == "none")
		{
			Kill();
			Call("oncomplete", null);
			return;
		}
		elapsed = delay;
		if (loopType == "pingPong")
		{
			(from3, to3) = (to3, from3);
			(fromF, toF) = (toF, fromF);
		}
	}

	bool IsLocal { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	void Begin()
	{
		if (isMove)
		{
			from3 = IsLocal ? transform.localPosition : transform.position;
			object pos = args["position"];
			to3 = pos is Transform tr ? (IsLocal ? tr.localPosition : tr.position) : (Vector3)pos;
		}
		else
		{
			fromF = Convert.ToSingle(args["from"]);
			toF = Convert.ToSingle(args["to"]);
		}
	}

	void Call(string callback, object value)
	{
		string method = args[callback] as string;
		if (method == null) return;
		GameObject target = args[callback + "target"] as GameObject ?? gameObject;
		object param = args.ContainsKey(callback + "params") ? args[callback + "params"] : value;
		if (param == null) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
	}
}

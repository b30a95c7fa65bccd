// Replacement for iTween: MoveTo with the Hash arguments "position" (Vector3 or Transform), "time", "delay",
// "easetype", "islocal" and "oncomplete"/"oncompletetarget"/"oncompleteparams". An iTween component added to the
// object moves it each frame by Time.deltaTime; the easing curves are DaikonForge's (stubs/DaikonForge).
using System;
using System.Collections;
using UnityEngine;
using DaikonForge.Tween;

public class iTween : MonoBehaviour {
	Hashtable args = new Hashtable();
	Vector3 from, to;
	float elapsed;
	bool started;

	public static Hashtable Hash(params object[] a) {
		Hashtable h = new Hashtable();
		for(int i = 0; i + 1 < a.Length; i += 2) h[a[i]] = a[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		iTween t = target.AddComponent<iTween>();
		foreach(DictionaryEntry e in args) t.args[e.Key.ToString().ToLower()] = e.Value;
	}

	float Arg(string key, float def) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : def; }

	void Update() {
		bool local = args["islocal"] is bool b && b;
		float delay = Arg("delay", 0), time = Arg("time", 1);
		if((elapsed += Time.deltaTime) < delay) return;
		if(!started) {
			started = true;
			from = local ? transform.localPosition : transform.position;
			to = args["position"] is Transform p ? p.position : (Vector3)args["position"];
		}
		float f = time > 0 ? Math.Min((elapsed - delay) / time, 1) : 1;
		EasingType ease = (EasingType)Enum.Parse(typeof(EasingType), (args["easetype"] ?? "easeOutExpo").ToString(), true);
		Vector3 v = from + (to - from) * TweenEasingFunctions.GetFunction(ease)(f);
		if(local) transform.localPosition = v; else transform.position = v;
		if(f < 1) return;
		Destroy(this);
		if(args["oncomplete"] is string m)
			((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(m, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}

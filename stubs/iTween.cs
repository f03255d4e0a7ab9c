// Stand-in for the iTween tween library: a small working replacement written from its callers.
// Each tween is a component on its object and runs on scaled time.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeOutCubic, easeOutQuart, easeInBack, easeOutBack }

	private string kind;
	private Hashtable args;
	private Vector3 from, to;
	private float time, elapsed;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2){
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void FadeTo (GameObject target, Hashtable args) { Launch(target, "fade", args); }

	public static void Stop (GameObject target) {
		target.components.RemoveAll(c => c is iTween);
	}

	// A tween of the same kind replaces the running one, unless all its arguments are the same.
	private static void Launch (GameObject target, string kind, Hashtable args) {
		iTween old = target.components.OfType<iTween>().FirstOrDefault(t => t.kind == kind);
		if(old != null){
			if(args.Count == old.args.Count && args.Keys.Cast<object>().All(k => Equals(args[k], old.args[k]))) return;
			target.components.Remove(old);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.from = tween.to = tween.Get();
		if(kind == "scale") tween.to = (Vector3)args["scale"];
		if(kind == "fade") tween.to.x = Number(args["alpha"]);
		if(args.ContainsKey("x")) tween.to.x = Number(args["x"]);
		if(args.ContainsKey("y")) tween.to.y = Number(args["y"]);
		Vector3 d = tween.to - tween.from;
		// With neither speed nor time, the duration is 0 and the tween ends on its first frame;
		// iTween defaults to one second.
		tween.time = args.ContainsKey("speed") ? (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) / Number(args["speed"]) : Number(args["time"]);
	}

	private static float Number (object value) { return Convert.ToSingle(value); }

	private bool Local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	private Vector3 Get () {
		if(kind == "scale") return transform.localScale;
		if(kind == "fade") return new Vector3(renderer.material.color.a,0,0);
		return Local ? transform.localPosition : transform.position;
	}

	// A move sets only the axes it names.
	private void Set (Vector3 v) {
		if(kind == "scale") transform.localScale = v;
		if(kind == "fade") renderer.material.color.a = v.x;
		if(kind != "move") return;
		Vector3 p = Get();
		if(args.ContainsKey("x")) p.x = v.x;
		if(args.ContainsKey("y")) p.y = v.y;
		if(Local) transform.localPosition = p; else transform.position = p;
	}

	private static float Ease (object type, float t) {
		const float s = 1.70158f;
		// With no easetype the tween is linear, unlike iTween, whose default is easeOutExpo.
		switch(type == null ? EaseType.linear : (EaseType)type){
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2 - t);
			case EaseType.easeOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
			case EaseType.easeOutQuart: return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
			case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
			case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
			default: return t;
		}
	}

	private void Message (string name, string target) {
		if(!args.ContainsKey(name)) return;
		GameObject receiver = args.ContainsKey(target) ? (GameObject)args[target] : gameObject;
		receiver.SendMessage((string)args[name]);
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = time > 0 ? Math.Min(elapsed / time, 1) : 1;
		Set(from + (to - from) * Ease(args["easetype"], t));
		Message("onupdate", "onupdatetarget");
		if(t < 1) return;
		gameObject.components.Remove(this);
		Message("oncomplete", "oncompletetarget");
	}
}

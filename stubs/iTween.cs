// Stand-in for iTween, the outside tweening library: a small working replacement written from the scripts' calls.
// A tween is a component on the tweened object; it ends on its exact target value, then sends "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutCubic, easeInQuint, easeOutCirc }

	static GameObject fade;
	Hashtable args;
	Func<Vector3> read;
	Func<Vector3, Vector3> aim;
	Action<Vector3> write;
	Vector3 from, to;
	float elapsed;
	bool begun;

	public static Hashtable Hash(params object[] pairs) {
		var hash = new Hashtable();
		for (int i = 0; i < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
		return hash;
	}
	static float Get(Hashtable args, string key, float otherwise) => args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	static void Launch(GameObject target, Hashtable args, Func<Vector3> read, Func<Vector3, Vector3> aim, Action<Vector3> write) {
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.read = read;
		tween.aim = aim;
		tween.write = write;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, args, () => target.transform.position, at => args["position"] is Transform goal ? goal.position
			: new Vector3(Get(args, "x", at.x), Get(args, "y", at.y), Get(args, "z", at.z)), at => target.transform.position = at);
	}
	public static void MoveBy(GameObject target, Hashtable args) {
		Launch(target, args, () => target.transform.position, at => at + new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0)),
			at => target.transform.position = at);
	}
	public static void RotateTo(GameObject target, Hashtable args) {
		Launch(target, args, () => target.transform.eulerAngles, at => (Vector3)args["rotation"], at => target.transform.eulerAngles = at);
	}
	public static void ValueTo(GameObject target, Hashtable args) {
		Launch(target, args, () => new Vector3(Get(args, "from", 0), 0, 0), at => new Vector3(Get(args, "to", 0), 0, 0),
			at => target.SendMessage((string)args["onupdate"], at.x));
	}
	// The fade is a black GUITexture over the view.
	public static void CameraFadeAdd() {
		fade = new GameObject("iTween Camera Fade");
		fade.AddComponent<GUITexture>().color = new Color(0, 0, 0, 0);
	}
	public static void CameraFadeTo(Hashtable args) {
		Launch(fade, args, () => new Vector3(fade.guiTexture.color.a, 0, 0), at => new Vector3(Get(args, "amount", 0), 0, 0),
			at => fade.guiTexture.color = new Color(0, 0, 0, at.x));
	}

	void Update() {
		elapsed += args["ignoretimescale"] is true ? Engine.step : Time.deltaTime;
		float delay = Get(args, "delay", 0), t = Math.Min((elapsed - delay) / Get(args, "time", 1), 1);
		if (elapsed < delay) return;
		if (!begun) {
			begun = true;
			from = read();
			to = aim(from);
		}
		write(t < 1 ? from + (to - from) * Ease(t) : to);
		if (t < 1) return;
		Destroy(this);
		if (args["oncomplete"] is string method) (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(method);
	}
	/// <summary>
	/// A missing or other easetype moves linearly here, while iTween's default is easeOutExpo.
	/// </summary>
	float Ease(float t) {
		switch (args["easetype"]) {
			case EaseType.easeOutCubic: return 1 + (t - 1) * (t - 1) * (t - 1);
			case EaseType.easeInQuint: return t * t * t * t * t;
			case EaseType.easeOutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
			default: return t;
		}
	}
}

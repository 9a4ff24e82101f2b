// Stand-in for the iTween tweening library: MoveTo and ValueTo as components run frame by frame.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutQuint }

	// What the tween drives: the object's position (to a point or along a path) or a plain value.
	enum Kind { Position, Path, Value }

	Kind kind;
	float time = 1f;
	float delay;
	EaseType easeType = EaseType.linear;
	string onComplete;
	string onUpdate;
	bool orientToPath;

	object positionArg;       // Vector3 or Transform, read when the tween starts
	Vector3 from, to;         // Position: start and end points
	Transform[] pathArg;      // Path: its points, read when the tween starts
	Vector3[] points;
	float[] lengths;          // Path: length of each segment
	float pathLength;
	float valueFrom, valueTo; // Value

	float age;
	bool started;
	bool done;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// "position" (Vector3 or Transform) or "path" (Transform[]); "time", "delay", "easetype",
	// "oncomplete", "orienttopath". "looktime" and "movetopath" are ignored.
	public static void MoveTo (GameObject target, Hashtable args) {
		iTween tween = Add(target, args);
		if (args["path"] != null) {
			tween.kind = Kind.Path;
			tween.pathArg = (Transform[])args["path"];
		} else {
			tween.kind = Kind.Position;
			tween.positionArg = args["position"];
		}
		if (args["orienttopath"] != null)
			tween.orientToPath = (bool)args["orienttopath"];
	}

	// "from", "to", "time", "easetype", "onupdate" (sent the current value each frame), "oncomplete".
	public static void ValueTo (GameObject target, Hashtable args) {
		iTween tween = Add(target, args);
		tween.kind = Kind.Value;
		tween.valueFrom = Number(args["from"], 0f);
		tween.valueTo = Number(args["to"], 0f);
		tween.onUpdate = (string)args["onupdate"];
	}

	// Stops the tweens running on one object.
	public static void Stop (GameObject target) {
		foreach (Component c in target.components.ToArray()) {
			iTween tween = c as iTween;
			if (tween != null) {
				tween.done = true;
				Destroy(tween);
			}
		}
	}

	// Editor gizmos: nothing to draw here.
	public static void DrawLine (Transform[] path, Color color) {
	}

	// Editor gizmos: nothing to draw here.
	public static void DrawPath (Transform[] path, Color color) {
	}

	static iTween Add (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.time = Number(args["time"], 1f);
		tween.delay = Number(args["delay"], 0f);
		if (args["easetype"] != null)
			tween.easeType = (EaseType)args["easetype"];
		tween.onComplete = (string)args["oncomplete"];
		return tween;
	}

	static float Number (object value, float defaultValue) {
		return value == null ? defaultValue : System.Convert.ToSingle(value);
	}

	void Update () {
		if (done)
			return;
		age += Time.deltaTime;
		if (age < delay)
			return;
		if (!started) {
			started = true;
			Begin();
		}
		float t = time > 0f ? Mathf.Clamp01((age - delay) / time) : 1f;
		Apply(Ease(t));
		if (t >= 1f) {
			done = true;
			if (onComplete != null)
				gameObject.SendMessage(onComplete);
			Destroy(this);
		}
	}

	void Begin () {
		if (kind == Kind.Position) {
			from = transform.position;
			Transform point = positionArg as Transform;
			to = point != null ? point.position : (Vector3)positionArg;
		} else if (kind == Kind.Path) {
			points = new Vector3[pathArg.Length];
			lengths = new float[System.Math.Max(0, pathArg.Length - 1)];
			for (int i = 0; i < pathArg.Length; i++) {
				points[i] = pathArg[i].position;
				if (i > 0) {
					lengths[i - 1] = (points[i] - points[i - 1]).magnitude;
					pathLength += lengths[i - 1];
				}
			}
		}
	}

	float Ease (float t) {
		if (easeType == EaseType.easeOutQuint) {
			float u = 1f - t;
			return 1f - u * u * u * u * u;
		}
		return t;
	}

	void Apply (float e) {
		if (kind == Kind.Position) {
			transform.position = Vector3.Lerp(from, to, e);
		} else if (kind == Kind.Path) {
			ApplyPath(e);
		} else {
			float value = valueFrom + (valueTo - valueFrom) * e;
			if (onUpdate != null)
				gameObject.SendMessage(onUpdate, value);
		}
	}

	// Places the object at fraction e of the path's length, at constant speed along its segments.
	void ApplyPath (float e) {
		if (points.Length < 2) {
			if (points.Length == 1)
				transform.position = points[0];
			return;
		}
		float distance = e * pathLength;
		int segment = 0;
		while (segment < points.Length - 2 && distance > lengths[segment]) {
			distance -= lengths[segment];
			segment++;
		}
		Vector3 a = points[segment];
		Vector3 b = points[segment + 1];
		float length = lengths[segment];
		transform.position = length > 0f ? Vector3.Lerp(a, b, Mathf.Clamp01(distance / length)) : b;
		if (orientToPath) {
			Vector3 direction = b - a;
			if (direction.magnitude > 0f)
				transform.rotation = Quaternion.LookRotation(direction);
		}
	}
}

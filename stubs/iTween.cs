// Replacement for the iTween library (outside code): MoveTo with the keys and eases that MoveWindow uses.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutBounce, easeOutQuart }

	private Hashtable args;
	private Vector3 from;
	private float t;

	public static Hashtable Hash(params object[] pairs) {
		Hashtable h = new Hashtable();
		for (int i = 0; i < pairs.Length; i += 2) {
			h[pairs[i]] = pairs[i + 1];
		}
		return h;
	}

	// A new move on the same object replaces the running one.
	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.args = args;
		tween.t = 0;
		tween.from = tween.Is("isLocal") ? target.transform.localPosition : target.transform.position;
	}

	private bool Is(string key) => Equals(this.args[key], true);

	private static float Ease(EaseType type, float t) {
		if (type == EaseType.easeOutQuart) {
			return 1 - (float)Math.Pow(1 - t, 4);
		}
		float[] ends = { 1, 2, 2.5f, 2.75f }, mids = { 0, 1.5f, 2.25f, 2.625f };
		int i = Array.FindIndex(ends, e => t * 2.75f <= e);
		float d = t - mids[i] / 2.75f;
		return 7.5625f * d * d + 1 - (float)Math.Pow(4, -i);
	}

	void Update() {
		if (this.args == null) {
			return;
		}
		// A missing time or easeType key throws here, unlike iTween, which uses its default time
		// and ease.
		this.t = Math.Min(this.t + (this.Is("ignoreTimeScale") ? Time.unscaledDeltaTime : Time.deltaTime) / (float)this.args["time"], 1);
		Vector3 p = this.from + ((Vector3)this.args["position"] - this.from) * Ease((EaseType)this.args["easeType"], this.t);
		if (this.Is("isLocal")) {
			this.transform.localPosition = p;
		} else {
			this.transform.position = p;
		}
		if (this.t == 1) {
			this.args = null;
		}
	}
}

// Stand-in for the iTween plug-in: ScaleTo scales the object for real over the time (keys are not
// case-sensitive), then sends oncomplete to oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBounce }

	Vector3 from, to;
	float time = 1, elapsed;
	/// <summary>
	/// Without an easetype key this stub eases linearly, while iTween's default is easeOutExpo.
	/// </summary>
	EaseType easeType;
	string oncomplete;
	GameObject oncompletetarget;

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var a = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		var tween = target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = new Vector3(a.ContainsKey("x") ? Convert.ToSingle(a["x"]) : tween.from.x,
			a.ContainsKey("y") ? Convert.ToSingle(a["y"]) : tween.from.y, a.ContainsKey("z") ? Convert.ToSingle(a["z"]) : tween.from.z);
		if (a.ContainsKey("time")) tween.time = Convert.ToSingle(a["time"]);
		// Only an EaseType value works here; a string such as "easeOutBounce", which iTween
		// accepts, throws InvalidCastException.
		if (a.ContainsKey("easetype")) tween.easeType = (EaseType)a["easetype"];
		tween.oncomplete = a["oncomplete"] as string;
		tween.oncompletetarget = a["oncompletetarget"] as GameObject ?? target;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = Math.Min(1, elapsed / time);
		transform.localScale = from + (to - from) * (easeType == EaseType.easeOutBounce ? Bounce(p) : p);
		if (p < 1) return;
		enabled = false;
		if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
	}

	static float Bounce(float p)
	{
		if (p < 1 / 2.75f) return 7.5625f * p * p;
		if (p < 2 / 2.75f) return 7.5625f * (p -= 1.5f / 2.75f) * p + 0.75f;
		if (p < 2.5f / 2.75f) return 7.5625f * (p -= 2.25f / 2.75f) * p + 0.9375f;
		return 7.5625f * (p -= 2.625f / 2.75f) * p + 0.984375f;
	}
}

// Stand-in for the iTween plug-in (global namespace): a tween is a component on its target that moves
// (world position) or scales it linearly over its time, with no easing; time 0 applies at once.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool scale;
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash (params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time) => Run(target, false, target.transform.position, position, time);
	public static void MoveFrom (GameObject target, Vector3 position, float time) => Run(target, false, position, target.transform.position, time);
	public static void ScaleFrom (GameObject target, Vector3 scale, float time) => Run(target, true, scale, target.transform.localScale, time);

	/// <summary>Reads "x", "y", "z" (absent: unchanged) and "time"; other keys are ignored.</summary>
	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Vector3 scale = target.transform.localScale;
		if (args.Contains("x")) scale.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) scale.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) scale.z = Convert.ToSingle(args["z"]);
		Run(target, true, target.transform.localScale, scale, Convert.ToSingle(args["time"]));
	}

	public static void Stop (GameObject target)
	{
		foreach (var tween in target.components.FindAll(c => c is iTween)) Host.Remove(tween);
	}

	static void Run (GameObject target, bool scale, Vector3 from, Vector3 to, float time)
	{
		Set(target, scale, time > 0 ? from : to);
		if (time <= 0) return;
		var tween = target.AddComponent<iTween>();
		tween.scale = scale;
		tween.from = from;
		tween.to = to;
		tween.time = time;
	}

	static void Set (GameObject target, bool scale, Vector3 value)
	{
		if (scale) target.transform.localScale = value;
		else target.transform.position = value;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float done = Mathf.Clamp(elapsed / time, 0, 1);
		Set(gameObject, scale, from + (to - from) * done);
		if (done >= 1) Host.Remove(this);
	}
}

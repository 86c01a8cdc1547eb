// Stand-in for iTween, the animation plugin: only what LevelAnimation calls. MoveTo moves an object's y to
// the given value over "time" seconds after "delay", on unscaled time with "ignoretimescale".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float from, to, time, delay, elapsed;
	bool ignoreTimeScale;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.from = target.transform.position.y;
		tween.to = (float)args["y"];
		tween.time = (float)args["time"];
		tween.delay = args.ContainsKey ("delay") ? (float)args["delay"] : 0;
		tween.ignoreTimeScale = args.ContainsKey ("ignoretimescale") && (bool)args["ignoretimescale"];
	}

	void Update ()
	{
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = System.Math.Clamp ((elapsed - delay) / time, 0, 1);
		Vector3 p = transform.position;
		transform.position = new Vector3 (p.x, from + (to - from) * t, p.z);
		if (t >= 1) enabled = false;
	}
}

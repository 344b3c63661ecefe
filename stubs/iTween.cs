// Small working replacement for iTween, the tweening script that the screens call. MoveTo adds a
// behaviour that, after "delay" seconds, moves the object's transform.position to the given "x", "y"
// and "z" over "time" seconds, eased by "easetype"; an axis not given stays where it is.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	Hashtable args;
	float begin;
	bool moving, finished;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.begin = Time.time + tween.Arg ("delay", 0);
	}

	float Arg (string name, float otherwise) => args.ContainsKey (name) ? Convert.ToSingle (args [name]) : otherwise;

	/// <summary>easeOutQuint, or with no easetype given iTween's default, easeOutExpo.</summary>
	static float Ease (object easetype, float t)
	{
		if ((easetype as string) == "easeOutQuint")
			return 1 + (float)Math.Pow (t - 1, 5);
		return t >= 1 ? 1 : 1 - (float)Math.Pow (2, -10 * t);
	}

	void Update ()
	{
		if (finished || Time.time < begin)
			return;
		if (!moving) {
			from = transform.position;
			to = new Vector3 (Arg ("x", from.x), Arg ("y", from.y), Arg ("z", from.z));
			moving = true;
		}
		float t = Math.Min (1, (Time.time - begin) / Arg ("time", 1));
		float e = Ease (args ["easetype"], t);
		transform.position = new Vector3 (from.x * (1 - e) + to.x * e, from.y * (1 - e) + to.y * e, from.z * (1 - e) + to.z * e);
		finished = t >= 1;
	}
}

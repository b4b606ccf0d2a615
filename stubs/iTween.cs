// Stand-in for the iTween library: each tween sets its end value at once.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		// An unpaired last argument is dropped here, whereas iTween logs an error and returns
		// null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	static float Value(Hashtable args, string key, float current) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current; }

	static Vector3 Apply(Hashtable args, Vector3 v) { return new Vector3(Value(args, "x", v.x), Value(args, "y", v.y), Value(args, "z", v.z)); }

	public static void MoveTo(GameObject target, Hashtable args) { target.transform.position = Apply(args, target.transform.position); }

	public static void ScaleTo(GameObject target, Hashtable args) { target.transform.localScale = Apply(args, target.transform.localScale); }

	public static void FadeTo(GameObject target, Hashtable args)
	{
		var texture = target.GetComponent<GUITexture>();
		if (texture) texture.alpha = Value(args, "alpha", texture.alpha);
	}
}

// Replacement for the iTween tweening library, written from this project's two callers: MoveBy
// and RotateBy add an iTween behaviour to the target that moves or turns it on each Update, with
// delay, time, the two easings named and the pingPong loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool rotate;
	Vector3 start;
	Vector3 by;
	float delay;
	float time;
	bool pingPong;
	string easeType;
	float elapsed;

	/// <summary>Makes a table of alternating keys and values.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves the target's position by "x", "y" and "z" units.</summary>
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	/// <summary>Turns the target's eulerAngles by "x", "y" and "z" fractions of a full turn.</summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.rotate = rotate;
		tween.start = rotate ? target.transform.eulerAngles : target.transform.position;
		tween.by = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0)) * (rotate ? 360f : 1f);
		tween.delay = Number(args, "delay", 0);
		tween.time = Number(args, "time", 1);
		tween.pingPong = (args["loopType"] as string) == "pingPong";
		tween.easeType = args["easeType"] as string;
	}

	// Values arrive boxed as int or double, so they are converted rather than cast.
	static float Number(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		double t = (elapsed - delay) / time;
		if (t < 0)
			return;
		if (pingPong)
		{
			t %= 2;
			if (t > 1)
				t = 2 - t;
		}
		else if (t > 1)
		{
			t = 1;
		}
		Vector3 value = start + by * (float)Ease(easeType, t);
		if (rotate)
			transform.eulerAngles = value;
		else
			transform.position = value;
	}

	static double Ease(string easeType, double t)
	{
		switch (easeType)
		{
			case "easeInOutExpo":
				if (t <= 0 || t >= 1)
					return t;
				return t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, -20 * t + 10)) / 2;
			case "easeInOutBack":
				const double c2 = 1.70158 * 1.525;
				return t < 0.5
					? Math.Pow(2 * t, 2) * ((c2 + 1) * 2 * t - c2) / 2
					: (Math.Pow(2 * t - 2, 2) * ((c2 + 1) * (2 * t - 2) + c2) + 2) / 2;
			default:
				return t;
		}
	}
}

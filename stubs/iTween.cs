// Stands in for the iTween tweening library, with the project's own StaticEven / sFinishEven hook
// that a finished move calls. Each call adds an iTween component to the target that tweens it per
// frame by Time.deltaTime. Keys (any case): x, y, position, color, time (default 1), delay,
// easetype, looptype (pingPong; others play once).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public delegate void StaticEven();
	// Called when a MoveTo or MoveBy ends.
	public static StaticEven sFinishEven;

	enum Kind { Move, Scale, Color }
	Kind mKind;
	Hashtable mArgs;
	bool mBy, mBegun, mPingPong;
	float mTime, mDelay, mRun;
	string mEase;
	Vector3 mFrom, mTo;
	Color mFromColor, mToColor;

	// Pairs of key and value; keys are kept in lower case.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i].ToString().ToLower()] = args[i + 1];
		return h;
	}

	public static void MoveBy(GameObject target, Hashtable args) { Add(target, Kind.Move, args, true); }
	public static void MoveTo(GameObject target, Hashtable args) { Add(target, Kind.Move, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, Kind.Scale, args, false); }
	public static void ColorTo(GameObject target, Hashtable args) { Add(target, Kind.Color, args, false); }

	static void Add(GameObject target, Kind kind, Hashtable args, bool by)
	{
		iTween t = target.AddComponent<iTween>();
		t.mKind = kind;
		t.mArgs = args;
		t.mBy = by;
		t.mTime = F(args, "time", 1f);
		t.mDelay = F(args, "delay", 0f);
		t.mEase = args.ContainsKey("easetype") ? args["easetype"].ToString().ToLower() : "easeoutexpo";
		t.mPingPong = args.ContainsKey("looptype") && args["looptype"].ToString().ToLower() == "pingpong";
	}

	static float F(Hashtable args, string key, float def)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : def;
	}

	// x and y from the keys, the basis's where a key is missing.
	Vector3 Axes(Vector3 basis)
	{
		return new Vector3(F(mArgs, "x", basis.x), F(mArgs, "y", basis.y), basis.z);
	}

	// Start values are taken when the delay has passed.
	void Begin()
	{
		if (mKind == Kind.Move)
		{
			mFrom = transform.position;
			if (mBy) mTo = mFrom + Axes(Vector3.zero);
			else mTo = (Vector3)mArgs["position"];
		}
		else if (mKind == Kind.Scale)
		{
			mFrom = transform.localScale;
			mTo = Axes(mFrom);
		}
		else if (renderer != null)
		{
			mFromColor = renderer.material.color;
			mToColor = (Color)mArgs["color"];
		}
	}

	void Update()
	{
		mRun += Time.deltaTime;
		if (!mBegun)
		{
			if (mRun < mDelay) return;
			mRun -= mDelay;
			mBegun = true;
			Begin();
		}
		float p = mTime > 0f ? mRun / mTime : 1f;
		if (mPingPong)
		{
			float n = (float)Math.Floor(p);
			p -= n;
			if (((int)n & 1) == 1) p = 1f - p;
		}
		else if (p >= 1f)
		{
			Apply(1f);
			Destroy(this);
			StaticEven f = sFinishEven;
			if (mKind == Kind.Move && f != null) f();
			return;
		}
		Apply(Ease(mEase, p));
	}

	void Apply(float e)
	{
		if (mKind == Kind.Move) transform.position = mFrom + (mTo - mFrom) * e;
		else if (mKind == Kind.Scale) transform.localScale = mFrom + (mTo - mFrom) * e;
		else if (renderer != null) renderer.material.color = mFromColor + (mToColor - mFromColor) * e;
	}

	// Eased progress for p in 0..1 (elastic and bounce overshoot on the way).
	static float Ease(string ease, float p)
	{
		switch (ease)
		{
		case "easeinoutexpo":
			if (p <= 0f || p >= 1f) return p;
			return p < 0.5f ? (float)Math.Pow(2, 20 * p - 10) / 2f : (2f - (float)Math.Pow(2, -20 * p + 10)) / 2f;
		case "easeoutelastic":
			if (p <= 0f || p >= 1f) return p;
			return (float)(Math.Pow(2, -10 * p) * Math.Sin((p * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
		case "easeoutbounce":
			const float k = 7.5625f, d = 2.75f;
			if (p < 1f / d) return k * p * p;
			if (p < 2f / d) { p -= 1.5f / d; return k * p * p + 0.75f; }
			if (p < 2.5f / d) { p -= 2.25f / d; return k * p * p + 0.9375f; }
			p -= 2.625f / d;
			return k * p * p + 0.984375f;
		default:	// easeOutExpo
			return p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);
		}
	}
}

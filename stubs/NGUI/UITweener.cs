// Stand-in for NGUI's UITweener and its TweenPosition, TweenAlpha and TweenScale: while enabled, a tween
// moves its factor over duration (after delay) and applies the eased value; a Once tween then stops at
// its end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// NGUI also has ease-in, ease-out and bounce methods and shapes the factor with an
	/// animationCurve; neither is here.
	/// </summary>
	public enum Method { Linear, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method;
	public Style style;
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	float mFactor;
	float mWait;
	int mDir = 1;
	bool mStarted;

	protected void Update()
	{
		// NGUI uses unscaled time only when ignoreTimeScale is set; here it always does.
		float dt = Time.unscaledDeltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mWait = delay;
		}
		if (mWait > 0f)
		{
			mWait -= dt;
			if (mWait > 0f) return;
			dt = -mWait;
		}
		mFactor += (duration > 0f ? dt / duration : 1f) * mDir;
		if (style == Style.Loop) mFactor -= Mathf.Floor(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor > 1f ? 2f - mFactor : -mFactor);
			mDir = -mDir;
		}
		if (style == Style.Once && (mDir > 0 ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			// No onFinished callbacks run here, unlike NGUI.
			enabled = false;
			mStarted = false;
		}
		else Sample(mFactor);
	}

	public void Play(bool forward)
	{
		mDir = forward ? 1 : -1;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDir > 0 ? 0f : 1f;
		Sample(mFactor);
	}

	public void Sample(float factor)
	{
		OnUpdate(method == Method.EaseInOut ? factor - Mathf.Sin(2f * Mathf.PI * factor) / (2f * Mathf.PI) : factor);
	}

	protected abstract void OnUpdate(float factor);

	// Starts a tween of type T on go from its start.
	public static T Begin<T>(GameObject go, float duration, float delay = 0f) where T : UITweener
	{
		T t = go.GetComponent<T>();
		if (t == null) t = go.AddComponent<T>();
		// NGUI's Begin also sets style to Once; here an existing Loop tween keeps looping.
		t.mStarted = false;
		t.mFactor = 0f;
		t.mDir = 1;
		t.duration = duration;
		t.delay = delay;
		t.enabled = true;
		return t;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = go.transform.localPosition;
		t.to = pos;
		return t;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = Begin<TweenScale>(go, duration);
		t.from = go.transform.localScale;
		t.to = scale;
		return t;
	}
}

// Tweens the alpha of the UIWidget or UIPanel on its object.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIRect r = GetComponent<UIRect>();
		if (r != null) r.alpha = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		TweenAlpha t = Begin<TweenAlpha>(go, duration, delay);
		UIRect r = go.GetComponent<UIRect>();
		t.from = r != null ? r.alpha : 1f;
		t.to = alpha;
		return t;
	}
}

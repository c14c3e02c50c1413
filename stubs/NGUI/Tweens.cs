// Stand-in for NGUI's tweens: PlayForward/PlayReverse enable the tween, it runs for its duration
// (in real time, as NGUI's tweens ignore the time scale), then disables itself and calls
// onFinished. ResetToBeginning rewinds it. A tween made by the scene starts disabled.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public Callback callback;

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate del in list)
		{
			if (del.callback == callback)
			{
				return;
			}
		}
		list.Add(new EventDelegate { callback = callback });
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
		{
			del.callback();
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public float factor;
	int direction = 1;

	public UITweener()
	{
		enabled = false;
	}

	public void PlayForward()
	{
		direction = 1;
		enabled = true;
	}

	public void PlayReverse()
	{
		direction = -1;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = direction > 0 ? 0f : 1f;
		apply(factor);
	}

	void Update()
	{
		// This stub moves the factor linearly, with no animation curve, delay or loop style,
		// whereas NGUI's tweener shapes the factor by its curve and can loop or ping-pong.
		factor = Mathf.Clamp01(factor + direction * Time.unscaledDeltaTime / duration);
		apply(factor);
		if ((direction > 0 && factor >= 1f) || (direction < 0 && factor <= 0f))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void apply(float f);
}

public class TweenAlpha : UITweener
{
	public float from = 0f;
	public float to = 1f;

	protected override void apply(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			Color c = widget.color;
			widget.color = new Color(c.r, c.g, c.b, Mathf.Lerp(from, to, f));
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void apply(float f)
	{
		transform.localPosition = Vector3.Lerp(from, to, f);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void apply(float f)
	{
		transform.localScale = Vector3.Lerp(from, to, f);
	}
}

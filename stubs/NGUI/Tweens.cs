// Replacement for the NGUI kit (not NGUI itself): tweens that play from "from" to "to" over their
// duration after their delay, then turn themselves off; enabling one starts it over.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    float elapsed;

    void OnEnable()
    {
        elapsed = 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= delay)
        {
            float factor = duration > 0f ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
            Apply(factor);
            if (factor >= 1f)
            {
                enabled = false;
            }
        }
    }

    protected abstract void Apply(float factor);

    protected static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.delay = delay;
        tween.elapsed = 0f;
        tween.enabled = true;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }

    /// <summary>
    /// Moves the object from where it stands to pos.
    /// </summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration, 0f);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float factor)
    {
        transform.localScale = from + (to - from) * factor;
    }
}

/// <summary>
/// Fades the alpha of the widget on its object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Apply(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, from + (to - from) * factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration, delay);
        tween.from = go.GetComponent<UIWidget>().color.a;
        tween.to = alpha;
        return tween;
    }
}

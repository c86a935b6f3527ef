// Stand-in for LeanTween (tweening library): tweens interpolate their targets over game time on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
    linear,
    easeOutQuad,
    easeInOutQuad,
    easeInQuart,
    easeOutQuart,
    easeInOutQuart,
    easeInSine,
    easeOutSine,
    easeInExpo,
    easeOutExpo,
    easeOutCirc,
    easeInBack,
}

public class LTDescr
{
    static int lastId;

    public int id { get; private set; }

    internal readonly GameObject target;
    internal readonly bool hasTarget;
    internal bool running = true;
    // Called when the delay has passed: reads the start values and returns the step, which applies an eased ratio and returns the value for onUpdate.
    readonly Func<Func<float, float>> start;
    Func<float, float> step;
    readonly float time;
    float delay, passed;
    LeanTweenType ease = LeanTweenType.linear;
    Action<float> onUpdate;
    Action onComplete;
    Action<object> onCompleteObject;
    object onCompleteParam;

    internal LTDescr(GameObject target, float time, Func<Func<float, float>> start)
    {
        // The id here is a running count from 1, unlike LeanTween, whose id packs the tween's pool
        // slot together with a reuse counter.
        id = ++lastId;
        this.target = target;
        hasTarget = target != null;
        this.time = time;
        this.start = start;
    }

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setEaseLinear() { return setEase(LeanTweenType.linear); }
    public LTDescr setEaseOutQuad() { return setEase(LeanTweenType.easeOutQuad); }
    public LTDescr setEaseInOutQuad() { return setEase(LeanTweenType.easeInOutQuad); }
    public LTDescr setEaseInQuart() { return setEase(LeanTweenType.easeInQuart); }
    public LTDescr setEaseOutQuart() { return setEase(LeanTweenType.easeOutQuart); }
    public LTDescr setEaseInOutQuart() { return setEase(LeanTweenType.easeInOutQuart); }
    public LTDescr setEaseInSine() { return setEase(LeanTweenType.easeInSine); }
    public LTDescr setEaseOutSine() { return setEase(LeanTweenType.easeOutSine); }
    public LTDescr setEaseInExpo() { return setEase(LeanTweenType.easeInExpo); }
    public LTDescr setEaseOutExpo() { return setEase(LeanTweenType.easeOutExpo); }
    public LTDescr setEaseInBack() { return setEase(LeanTweenType.easeInBack); }

    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    // The optional parameter keeps a parameterless `delegate { }` bound to the Action overload.
    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam = null)
    {
        onCompleteObject = onComplete;
        this.onCompleteParam = onCompleteParam;
        return this;
    }

    // Advances the tween by dt; returns false when it has ended.
    internal bool Update(float dt)
    {
        passed += dt;
        if (passed < delay) return true;
        float ratio = time > 0f ? Math.Min(1f, (passed - delay) / time) : 1f;
        EngineLoop.Guard(() =>
        {
            if (step == null) step = start();
            float value = step(ratio < 1f ? Ease(ease, ratio) : 1f);
            if (onUpdate != null) onUpdate(value);
        });
        return ratio < 1f;
    }

    internal void Complete()
    {
        if (onComplete != null) EngineLoop.Guard(onComplete);
        if (onCompleteObject != null) EngineLoop.Guard(() => onCompleteObject(onCompleteParam));
    }

    static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 2) / 2f;
            case LeanTweenType.easeInQuart: return t * t * t * t;
            case LeanTweenType.easeOutQuart: return 1f - (float)Math.Pow(1f - t, 4);
            case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 4) / 2f;
            case LeanTweenType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
            case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case LeanTweenType.easeOutCirc: return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
            case LeanTweenType.easeInBack: return 2.70158f * t * t * t - 1.70158f * t * t;
            default: return t;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static bool hooked;

    // Sets the capacity of the tween pool; tweens here are not pooled.
    public static void init(int maxSimultaneousTweens) { }

    public static LTDescr value(float from, float to, float time)
    {
        return Add(null, time, () => t => Lerp(from, to, t));
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Add(gameObject, time, () => t => Lerp(from, to, t));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            Vector3 from = tr.position;
            return t => { tr.position = Lerp(from, to, t); return t; };
        });
    }

    // Moves toward the target transform's current position.
    public static LTDescr move(GameObject gameObject, Transform to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            Vector3 from = tr.position;
            return t =>
            {
                if (to != null) tr.position = Lerp(from, to.position, t);
                return t;
            };
        });
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            Vector3 from = tr.localPosition;
            return t => { tr.localPosition = Lerp(from, to, t); return t; };
        });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) =>
        Axis(gameObject, to, time, 0, tr => tr.localPosition, (tr, v) => tr.localPosition = v);

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) =>
        Axis(gameObject, to, time, 1, tr => tr.localPosition, (tr, v) => tr.localPosition = v);

    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time) =>
        Axis(gameObject, to, time, 2, tr => tr.localPosition, (tr, v) => tr.localPosition = v);

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            Vector3 from = tr.localScale;
            return t => { tr.localScale = Lerp(from, to, t); return t; };
        });
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time) =>
        Axis(gameObject, to, time, 0, tr => tr.localScale, (tr, v) => tr.localScale = v);

    public static LTDescr scaleY(GameObject gameObject, float to, float time) =>
        Axis(gameObject, to, time, 1, tr => tr.localScale, (tr, v) => tr.localScale = v);

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return Add(canvasGroup.gameObject, time, () =>
        {
            float from = canvasGroup.alpha;
            return t => { canvasGroup.alpha = Lerp(from, to, t); return canvasGroup.alpha; };
        });
    }

    // Tweens the color of the UI graphic (Image, Text) on the rect transform.
    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        Graphic graphic = rectTrans.GetComponent<Graphic>();
        return Add(rectTrans.gameObject, time, () =>
        {
            Color from = graphic != null ? graphic.color : to;
            return t =>
            {
                if (graphic != null) graphic.color = Color.LerpUnclamped(from, to, t);
                return t;
            };
        });
    }

    public static bool isTweening(RectTransform rect)
    {
        GameObject gameObject = rect.gameObject;
        return tweens.Exists(d => d.hasTarget && d.target == gameObject);
    }

    // Returns the tween with that id while it runs, else null.
    public static LTDescr descr(int uniqueId)
    {
        return tweens.Find(d => d.id == uniqueId);
    }

    // Cancelling ends a tween without calling its onComplete.
    public static void cancel(int uniqueId)
    {
        Remove(d => d.id == uniqueId);
    }

    public static void cancel(GameObject gameObject)
    {
        Remove(d => d.hasTarget && d.target == gameObject);
    }

    public static void cancel(RectTransform rect)
    {
        cancel(rect.gameObject);
    }

    public static void cancelAll()
    {
        Remove(d => true);
    }

    // Cancels every running tween except those in the list.
    public static void ForceStopNotCase(List<LTDescr> keep)
    {
        Remove(d => !keep.Contains(d));
    }

    // Exact at both ends, so a tween ends on its target value.
    // Tweens one axis (0 x, 1 y, 2 z) of a transform's vector: its local position or its scale.
    static LTDescr Axis(GameObject gameObject, float to, float time, int axis, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
    {
        Transform tr = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            float from = get(tr)[axis];
            return t => { Vector3 v = get(tr); v[axis] = Lerp(from, to, t); set(tr, v); return v[axis]; };
        });
    }

    static float Lerp(float from, float to, float t) { return from * (1f - t) + to * t; }
    static Vector3 Lerp(Vector3 from, Vector3 to, float t) { return from * (1f - t) + to * t; }

    static LTDescr Add(GameObject target, float time, Func<Func<float, float>> start)
    {
        if (!hooked)
        {
            hooked = true;
            EngineLoop.OnFrame += Update;
        }
        var d = new LTDescr(target, time, start);
        tweens.Add(d);
        return d;
    }

    static void Remove(Predicate<LTDescr> match)
    {
        for (int i = tweens.Count - 1; i >= 0; i--)
        {
            if (!match(tweens[i])) continue;
            tweens[i].running = false;
            tweens.RemoveAt(i);
        }
    }

    static void Update()
    {
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!d.running) continue;
            // A tween whose target was destroyed just ends.
            bool destroyed = d.hasTarget && d.target == null;
            if (!destroyed && d.Update(dt)) continue;
            d.running = false;
            tweens.Remove(d);
            if (!destroyed) d.Complete();
        }
    }
}

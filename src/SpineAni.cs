/*
 * Drives a Spine SkeletonGraphic in the UI, playing one-shot or looping animations and fading them
 * through the graphic's alpha. It tracks a coarse playing/stopped state from Spine's track events.
 * Initialize must be called before any play call: it hides the graphic and subscribes the End and
 * Complete handlers that set the stopped state. Each call subscribes them again. Subclasses
 * override OnAnimationAppreanceEnd to react when the appearance animation finishes.
 */
using Spine.Unity;
using Spine;
using System;
using System.Collections;
using UnityEngine;

public class SpineAni : MonoBehaviour {

    public enum enumAnimState {
        ANIM_STATE_NONE,
        ANIM_STATE_PLAYING,
        ANIM_STATE_STOP,
    };

    [SpineAnimation]
    public string AppearanceAimationName;
    [SpineAnimation]
    public string StayingAimationName;

    /// <summary>
    /// Set to PLAYING by the play methods and to STOP by either track event; IsAnimStop reads it.
    /// </summary>
    private enumAnimState animState = enumAnimState.ANIM_STATE_NONE;

    [Header("Spine Skeleton Graphic")]
    public SkeletonGraphic              SkeletonGraphicSpine;

    public virtual void Initialize() {

        animState = enumAnimState.ANIM_STATE_NONE;

        // Starts fully transparent, so nothing shows until a play call raises alpha.
        SkeletonGraphicSpine.color = new Color(1f, 1f, 1f, 0f);

        SkeletonGraphicSpine.AnimationState.End += AnimationState_End;
        SkeletonGraphicSpine.AnimationState.Complete += Animation_Complete;
    }

    public virtual void PlayAnimation(string AnimationName, float delayTime = 0.1f) {

        animState = enumAnimState.ANIM_STATE_PLAYING;
        
        // Track 0 replaces whatever is playing there, and the animation plays once.
        SkeletonGraphicSpine.AnimationState.SetAnimation(0, AnimationName, false);

        // Alpha goes to 1 only after delayTime, hiding the first frames. The coroutine runs on
        // this behaviour, so disabling it before then leaves the graphic invisible.
        StartCoroutine(DelayMethod(() => {

            SkeletonGraphicSpine.color              = new Color(1f, 1f, 1f, 1f);

        }, delayTime));
    }

    public virtual void PlayAnimationLoop(string AnimationName) {

        // Shown at once, unlike PlayAnimation's delayed reveal.
        SkeletonGraphicSpine.color = new Color(1f, 1f, 1f, 1f);
        animState = enumAnimState.ANIM_STATE_PLAYING;

        SkeletonGraphicSpine.AnimationState.SetAnimation(0, AnimationName, true);
    }

    protected virtual void AnimationState_End(TrackEntry trackEntry) {

        animState = enumAnimState.ANIM_STATE_STOP;

        // The same hook is reached from the Complete handler, so it can be called for each event
        // of one entry.
        if (trackEntry.animation.name.Equals(AppearanceAimationName)) {

            OnAnimationAppreanceEnd();
        }
    }

    protected virtual void Animation_Complete(TrackEntry trackEntry)
    {

        // Complete fires on every loop of a looping animation, so a looping play is marked stopped
        // while it keeps running.
        animState = enumAnimState.ANIM_STATE_STOP;

        if (trackEntry.animation.name.Equals(AppearanceAimationName))
        {

            OnAnimationAppreanceEnd();
        }
    }

    protected virtual void OnAnimationAppreanceEnd() {

        Debug.Log("Done Ani");
    }

    public IEnumerator DelayMethod(Action callback, float delay) {

        yield return new WaitForSeconds(delay);
        callback();
    }

    public void DisAppearAnim(float timeDone, float delayTime = 0f) {
        // Tweens alpha from 1 to 0 over timeDone seconds after delayTime. Ease-out-expo puts most
        // of the fade early, and the tween starts from 1 whatever the current alpha is.
        LeanTween.value(1, 0, timeDone).setEaseOutExpo().setDelay(delayTime).setOnUpdate((float value) =>
        {
            SkeletonGraphicSpine.color = new Color(1f, 1f, 1f, value);
        });
    }

    public void DisAppearNow()
    {
        SkeletonGraphicSpine.color = new Color(1f, 1f, 1f, 0);
    }

    public void ResetAni() {

        Debug.Log("<<<<<----- GameObject: " + gameObject.name);

        if (SkeletonGraphicSpine != null) {

            Debug.Log("<>===### SkeletonGraphicSpine.AnimationState: " + SkeletonGraphicSpine.AnimationState);

            if (SkeletonGraphicSpine.AnimationState != null) {

                // Sets track 0 to the empty animation. The null checks let this be called before
                // the skeleton state exists.
                SkeletonGraphicSpine.AnimationState.SetEmptyAnimations(0);
            }
        }
    }

    public bool IsAnimStop() {
        
        return animState == enumAnimState.ANIM_STATE_STOP;
    }

    public void SetAnimState(enumAnimState state) {
        
        animState = state;
    }

    /// <summary>
    /// Scales playback speed of the graphic; for example, 0.5 halves it.
    /// </summary>
    public void SetTimeScale(float tscale) {

        SkeletonGraphicSpine.timeScale = tscale;
    }

    public float GetTimeScale() {

        return SkeletonGraphicSpine.timeScale;
    }
}

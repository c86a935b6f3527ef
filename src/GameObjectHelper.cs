/*
 * Shared helpers on a scene object that survives scene loads. Awake keeps the first instance as a
 * persistent singleton and destroys any later copies. The helpers are press and release scale
 * tweens guarded by busy flags, unit directions around a circle, sprite alpha toggles, and delayed
 * callbacks. They also include frame-driven move and scale loops that report completion through
 * callbacks, and a screen-resolution code. Methods returning IEnumerator are Unity coroutines;
 * those returning IEnumerator<float> are stepped by MEC's Timing.
 */
using MEC;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectHelper : MonoBehaviour
{
    public static GameObjectHelper Instance;

    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    #region Button
    /// <summary>
    /// Each flag is false while its tween runs, and calls that arrive before the tween's OnComplete
    /// are ignored. The down and up animations are throttled separately.
    /// </summary>
    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;

    private float timetool = 0.2f;
    /// <summary>
    /// Scales this helper's own GameObject to 0.8 over 0.2 s. btnNumber 0 and 1 produce the same
    /// animation.
    /// </summary>
    public void AniButtonDown(int btnNumber)
    {
        if (!_isBtnDownDone)
        {
            return;
        }
        _isBtnDownDone = false;
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                  {
                      _isBtnDownDone = true;
                  });
                break;
            case 1:
                LeanTween.scale(gameObject, Vector3.one*0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                  {
                      _isBtnDownDone = true;
                  });
                break;
        }
    }

    /// <summary>
    /// Returns the scale to one with the same 0.2 s ease-out.
    /// </summary>
    public void AniButtonUp(int btnNumber)
    {
        if (!_isBtnUpDone)
        {
            return;
        }
        _isBtnUpDone = false;
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
            case 1:

                LeanTween.scale(gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
        }
    }
    #endregion

    #region GetVector
    public static List<Vector3> GetVectorCircle(int numberAngle, float circleR)
    {
        List<Vector3> target = new List<Vector3>();
        // Angles are evenly spaced, so numberAngle 4 gives steps of 90°: 0°, 90°, 180° and 270°.
        float angle = 360f / numberAngle;
        for (int i = 0; i < numberAngle; i++)
        {
            float radian = angle * i * 3.14f / 180f;
            var x = Mathf.Cos(radian) * circleR;
            var y = Mathf.Sin(radian) * circleR;
            Vector3 vector = new Vector3(x, y, 0);
            // Normalizing gives every entry unit length, so a positive circleR does not change the
            // result.
            vector.Normalize();
            target.Add(vector);
        }
        return target;
    }
    #endregion

    #region Sprite
    /// <summary>
    /// Sets only alpha to 0 and keeps the renderer's RGB.
    /// </summary>
    public static void DisAppearSprite(SpriteRenderer renderer)
    {
        var color = renderer.color;
        color.a = 0f;
        renderer.color = color;
    }

    public static void AppearSprite(SpriteRenderer renderer)
    {
        var color = renderer.color;
        color.a = 1f;
        renderer.color = color;
    }
    #endregion

    #region Delay
    /// <summary>
    /// Waits delayTime through MEC's Timing, then invokes callback. It must be run through Timing
    /// rather than StartCoroutine.
    /// </summary>
    public IEnumerator<float> DelayMethodCoro_Float(float delayTime,Action callback)
    {
        yield return Timing.WaitForSeconds(delayTime);
        callback.Invoke();
    }

    /// <summary>
    /// Unity-coroutine form of the same delay; start it with StartCoroutine.
    /// </summary>
    public IEnumerator DelayMethodCore(float delay, Action callback)
    {
        yield return new WaitForSeconds(delay);
        callback.Invoke();
    }
    #endregion

    #region Jump
    /// <summary>
    /// Eases objBug's z toward HightJump each frame. After timeJumpUp seconds it calls the callback
    /// with true and ends.
    /// </summary>
    public IEnumerator JumpActionCoro(GameObject objBug, float HightJump, float timeJumpUp, Action<bool> callBackFunction)
    {
        float timeTick = 0f;
        float jumpSpeed = 5f;
        while (true)
        {
            timeTick += Time.deltaTime;
            // The fraction is deltaTime divided by (remaining distance / 5), giving about 5 units
            // per second. With 1 unit left and deltaTime 0.02, that is 0.02 / 0.2 = 0.1, so z
            // moves 0.1.
            float jumpTimepercent = Time.deltaTime / (Mathf.Abs(HightJump - objBug.transform.position.z) / jumpSpeed);
            objBug.transform.SetPositionZ(Mathf.Lerp(objBug.transform.position.z, HightJump, jumpTimepercent));
            if (timeTick > timeJumpUp)
            {
                callBackFunction(true);
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Pulls z toward 0 each frame using a 10·deltaTime smoothing factor, then reports true after
    /// TimeDown seconds. x and y are read once at the start, and only local z is written.
    /// </summary>
    public IEnumerator JumpActionDownCoro(GameObject objBug, float TimeDown, Action<bool> callBackFunction)
    {
        float timeTick = 0f;
        float jumpSpeed = 10f;

        float objBugX = objBug.transform.position.x;
        float objBugY = objBug.transform.position.y;

        while (true)
        {
            timeTick += Time.deltaTime;
            var desiredPosition = new Vector3(objBugX, objBugY, 0);
            var smoothedPositon = Vector3.Lerp(new Vector3(objBugX, objBugY, objBug.transform.position.z), desiredPosition, jumpSpeed * Time.deltaTime);
            objBug.transform.SetLocalPositionZ(smoothedPositon.z);

            if (timeTick > TimeDown)
            {
                callBackFunction(true);
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// The same shrink with nothing to call when it ends.
    /// </summary>
    public IEnumerator<float> ScaleSizeDownCoro(GameObject objScale, float scaleTaget, float timeDone)
    {
        return ScaleSizeDownCoro(objScale, scaleTaget, timeDone, () => { });
    }

    /// <summary>
    /// Shrinks the x and y scale toward 0, waiting 0.01 s of MEC time between steps, for at most
    /// 1000 steps. The callback runs only if timeDone elapses first.
    /// </summary>
    public IEnumerator<float> ScaleSizeDownCoro(GameObject objScale, float scaleTaget, float timeDone, Action callBackFunction)
    {
        float timeTick = 0f;
        float speedScale = 4f;
        scaleTaget = 0;
        if (objScale != null)
        {
            for (int i = 0; i < 1000; i++)
            {
                // Unity's null check becomes true once the object is destroyed, which ends the
                // loop without calling back.
                if (objScale == null)
                {
                    break;
                }
                timeTick += Time.deltaTime;
                float currentSpeedScale = speedScale * 1.085f;
                // The rate uses the z-scale gap and a speed of 4 × 1.085 = 4.34. With z scale 1
                // and deltaTime 0.02, the fraction is 0.02 / (1 / 4.34) ≈ 0.087.
                float scaleTimepercent = Time.deltaTime / (Mathf.Abs(scaleTaget - objScale.transform.localScale.z) / currentSpeedScale);
                objScale.transform.SetLocalScaleX(Mathf.Lerp(objScale.transform.localScale.x, scaleTaget, scaleTimepercent));
                objScale.transform.SetLocalScaleY(Mathf.Lerp(objScale.transform.localScale.y, scaleTaget, scaleTimepercent));
                if (timeTick > timeDone)
                {
                    callBackFunction();
                    break;
                }
                yield return Timing.WaitForSeconds(0.01f);
            }
        }
    }

    /// <summary>
    /// Moves from toward to in x and y each frame. It calls back with true once their 2D distance
    /// is below caculation, and z is left unchanged.
    /// </summary>
    public IEnumerator MoveToMain(GameObject from, GameObject to, float caculation, Action<bool> callBackFunction)
    {
        float smoothSpeed = 25f;
        while (true)
        {
            // Checked before moving, so objects already closer than caculation trigger the
            // callback on the first frame without any motion.
            if (Vector2.Distance(from.transform.position, to.transform.position) < caculation)
            {
                callBackFunction(true);
                break;
            }
            float currentSpeedScale = smoothSpeed * 1.085f;
            // The speed is 25 × 1.085 = 27.125, divided by the x gap only. The same fraction also
            // drives y.
            float scaleTimepercent = Time.deltaTime / (Mathf.Abs(to.transform.position.x - from.transform.position.x) / currentSpeedScale);
            from.transform.position = new Vector3(Mathf.Lerp(from.transform.position.x, to.transform.position.x, scaleTimepercent), from.transform.position.y, from.transform.position.z);
            from.transform.position = new Vector3(from.transform.position.x, Mathf.Lerp(from.transform.position.y, to.transform.position.y, scaleTimepercent), from.transform.position.z);
            yield return null;
        }
    }
    #endregion

    #region CheckScreenDeviceName
    /// <summary>
    /// Return 0 by default, 1 for a 2960x1440 screen, 2 for a 2436x1125 screen
    /// </summary>
    public static int DetectScreen()
    {
        int result = 0;

        // Exact width and height match only, so the same panel reported as 1440x2960 returns 0.
        int device1 = Screen.width;
        int device2 = Screen.height;
        if (device1 == 2960 && device2 == 1440)
        {
            result = 1;
            return result;
        }
        else
        {
            if (device1 == 2436 && device2 == 1125)
            {
                result = 2;
                return result;
            }
        }
        return result;
    }
    #endregion
}

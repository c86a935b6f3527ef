/*
 * Fades a UI Text's alpha in and out. Awake stores this component as the shared Instance.
 * TextChopChop starts a new half-second LeanTween every half second: it fades in once, then
 * switches between full and 0.2 opacity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameFunctionHelper : MonoBehaviour
{
    public static GameFunctionHelper Instance;

    void Awake()
    {
        Instance = this;
    }

    #region Text
    public IEnumerator TextChopChop(Text txtTap)
    {
        // The color is copied once, so the starting RGB is kept and only alpha changes. Every
        // tween callback writes this same captured copy back to the Text.
        Color color = txtTap.color;

        // 100 steps of 0.5 s run for about 50 seconds. Step 0 fades 0→1, odd steps fade 1→0.2, and
        // even steps fade 0.2→1.
        for (int i = 0; i < 100; i++)
        {
            if (i == 0)
            {
                LeanTween.value(0f, 1f, 0.5f).setEaseLinear().setOnUpdate((float value) =>
                {
                    color.a = value;
                    txtTap.color = color;

                }).setOnComplete(() =>
                {
                    color.a = 1;
                    txtTap.color = color;
                });
            }
            else if (i % 2 == 0)
            {
                LeanTween.value(0.2f, 1f, 0.5f).setEaseLinear().setOnUpdate((float value) =>
                {
                    color.a = value;
                    txtTap.color = color;

                }).setOnComplete(() =>
                {
                    color.a = 1;
                    txtTap.color = color;
                });
            }
            else
            {
                LeanTween.value(1f, 0.2f, 0.5f).setEaseLinear().setOnUpdate((float value) =>
                {
                    color.a = value;
                    txtTap.color = color;

                }).setOnComplete(() =>
                {
                    color.a = 0.2f;
                    txtTap.color = color;
                });
            }
            yield return new WaitForSeconds(0.5f);
        }

    }
    #endregion
}

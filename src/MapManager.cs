/*
 * Shows the four map lines and makes them pulse. Init must run before ActiveLine, because it
 * caches the SpriteRenderers that LineColor writes to. ActiveLine shows the lines and restarts the
 * pulse coroutine, and DisActiveLine hides them and stops it. corouLineColor holds the running
 * handle, so a second ActiveLine call stops the old pulse instead of starting a parallel one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public static MapManager Instance;
    [Header("Map Setting")]
    public int TotalOfCloud;
    public float MapSize = 160;
    public GameObject cloud01, cloud02, cloud03, cloud04, cloud05;
    public GameObject Line, Line1, Line2, Line3;
    public SpriteRenderer C_Line, C_Line1, C_Line2,C_Line3;
    /// <summary>
    /// TimeDelay is the gap between tween starts. TimeColor is slightly shorter, so each tween ends
    /// before the next begins.
    /// </summary>
    public float TimeDelay = 4;
    public float TimeColor = 3.9f;
    Coroutine corouLineColor;

    private void Awake()
    {
        Instance = this;
    }
    public void Init() {
        C_Line = Line.GetComponent<SpriteRenderer>();
        C_Line1 = Line1.GetComponent<SpriteRenderer>();
        C_Line2 = Line2.GetComponent<SpriteRenderer>();
        C_Line3 = Line3.GetComponent<SpriteRenderer>();
    }

    public void ActiveLine() {
        Line.SetActive(true);
        Line1.SetActive(true);
        Line2.SetActive(true);
        Line3.SetActive(true);
        if (corouLineColor != null)
        {
            StopCoroutine(corouLineColor);
        }
        corouLineColor = StartCoroutine(LineColor());
    }
    public void DisActiveLine()
    {
        Line.SetActive(false);
        Line1.SetActive(false);
        Line2.SetActive(false);
        Line3.SetActive(false);
        if (corouLineColor != null)
        {
            StopCoroutine(corouLineColor);
        }
    }
   

    IEnumerator LineColor() {
        WaitForSeconds waitForSeconds = new WaitForSeconds(TimeDelay);
        // Color is a struct, so this is a copy of the first line's color. Its alpha is changed and
        // then written to all four lines.
        Color colorChange = C_Line.color;
        float from =1f;

        float to = 0.7f;
       

        while (true)
        {
            // Each tween drives the alpha and the X scale together: alpha goes from 1 to 0.7 and X
            // scale from 4 to 2.8, then the reverse on the next pass.
            LeanTween.value(from, to, TimeColor).setOnUpdate((float value) =>
            {
                colorChange.a = value;
                C_Line.color = colorChange;
                C_Line1.color = colorChange;
                C_Line2.color = colorChange;
                C_Line3.color = colorChange;
                C_Line.transform.SetLocalScaleX( value*4);
                C_Line1.transform.SetLocalScaleX( value * 4);
                C_Line2.transform.SetLocalScaleX( value * 4);
                C_Line3.transform.SetLocalScaleX( value * 4);
            }).setOnComplete(()=> {
                float swap = from;
                from = to;
                to = swap;
            });
            yield return waitForSeconds;
        }
    }
}

/*
 * Shows a short "You stomped/chomped <bug>" popup, rotating through five text slots so that each
 * new kill lands in the next slot while earlier ones may still be animating. ShowWowText builds
 * the rich-text message and fills the slot picked by countTurn. It clears the other four texts
 * through HideTextWow, restarts that slot's particles and runs a pop-then-fade tween chain on the
 * slot's CanvasGroup. countTurn is the only state kept between calls, and it wraps from 4 back to
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class PanelWowText : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so whichever instance wakes last is the one other scripts reach.
    /// </summary>
    public static PanelWowText Instance;

    public ParticleSystem WowParticle;
    public ParticleSystem WowParticle1;
    public ParticleSystem WowParticle2;
    public ParticleSystem WowParticle3;
    public ParticleSystem WowParticle4;
    public ParticleSystem WowParticle5;


    public GameObject WowText;
    public GameObject WowText1;
    public GameObject WowText2;
    public GameObject WowText3;
    public GameObject WowText4;
    public Text txtWow;
    public Text txtWow1;
    public Text txtWow2;
    public Text txtWow3;
    public Text txtWow4;

    /// <summary>
    /// Index, 0 to 4, of the slot the next ShowWowText call will use.
    /// </summary>
    int countTurn;

    void Awake()
    {
        Instance = this;
    }

    public void ShowWowText(string bugName, int killBy)
    {
        // Names longer than eight characters are cut to eight plus an ellipsis, e.g. "Grasshopper"
        // becomes "Grasshop...".
        if(bugName.Length > 8)
        {
            bugName = bugName.Substring(0,8) + "...";
        }

        // Any killBy other than 0 or 1 keeps this default.
        string killByName = "stomped";
        switch (killBy)
        {
            case 0:
                killByName = "stomped";
                break;
            case 1:
                killByName = "chomped";
                break;
        }

        string txtWowTemp = string.Format("<color=#000000FF>You {0} </color><color=#08A1F5BA>{1}</color>", killByName, bugName);

        GameObject WowTextTemp = WowText;
        switch (countTurn)
        {
            case 0:
                // Simulate(0, true) sets the slot's particle system and its children back to time
                // zero.
                WowParticle.Simulate(0, true);
                WowTextTemp = WowText;
                txtWow.text = txtWowTemp;
                break;
            case 1:
                WowParticle1.Simulate(0, true);
                WowTextTemp = WowText1;
                txtWow1.text = txtWowTemp;
                break;
            case 2:
                WowParticle2.Simulate(0, true);
                WowTextTemp = WowText2;
                txtWow2.text = txtWowTemp;
                break;
            case 3:
                WowParticle3.Simulate(0, true);
                WowTextTemp = WowText3;
                txtWow3.text = txtWowTemp;
                break;
            case 4:
                WowParticle4.Simulate(0, true);
                WowTextTemp = WowText4;
                txtWow4.text = txtWowTemp;
                break;
        }

        // Each slot object must carry a CanvasGroup. Its alpha is forced to 1 so that a slot still
        // fading from an earlier call shows fully again.
        CanvasGroup canvasGroup = WowTextTemp.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 1;

        // Blanks the other four texts so only the newest message is readable.
        HideTextWow(countTurn);

        // Timeline: grow to 1.2x in 0.1s, shrink to 1x in 0.2s, hold 0.4s through an MEC
        // coroutine, then fade alpha linearly from 1 to 0 over 1s, about 1.7s in all.
        LeanTween.scale(WowTextTemp, Vector3.one * 1.2f, 0.1f).setOnComplete(()=> {
            LeanTween.scale(WowTextTemp, Vector3.one, 0.2f).setOnComplete(()=> {

                Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.4f, () => {
                    LeanTween.value(1,0,1).setEaseLinear().setOnUpdate((float value) => {
                        canvasGroup.alpha = value;
                    }).setOnComplete(() => {
                        canvasGroup.alpha = 0;
                    });
                }));
            });
        });

        // Advance to the next slot. After slot 4 it wraps, so the sixth call reuses slot 0.
        countTurn++;
        if(countTurn == 5)
        {
            countTurn = 0;
        }
    }

    void HideTextWow(int index)
    {
        switch (index)
        {
            case 0:
                txtWow1.text = string.Empty;
                txtWow2.text = string.Empty;
                txtWow3.text = string.Empty;
                txtWow4.text = string.Empty;
                break;
            case 1:
                txtWow.text = string.Empty;
                txtWow2.text = string.Empty;
                txtWow3.text = string.Empty;
                txtWow4.text = string.Empty;
                break;
            case 2:
                txtWow.text = string.Empty;
                txtWow1.text = string.Empty;
                txtWow3.text = string.Empty;
                txtWow4.text = string.Empty;
                break;
            case 3:
                txtWow.text = string.Empty;
                txtWow2.text = string.Empty;
                txtWow1.text = string.Empty;
                txtWow4.text = string.Empty;
                break;
            case 4:
                txtWow.text = string.Empty;
                txtWow2.text = string.Empty;
                txtWow1.text = string.Empty;
                txtWow3.text = string.Empty;
                break;
        }
    }
}

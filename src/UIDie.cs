/*
 * Death screen for the player. BlockDieActive fades the panel in and writes what killed the player
 * from MainCharacterController's flags. It also drops that message in with a small bounce and
 * starts a 3-to-0 countdown that schedules the revive. BlockDieEnd fades the panel out and puts
 * the message back at its start height for the next death. Nothing is shown while the pause panel
 * is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class UIDie : MonoBehaviour
{
    public static UIDie Instance;

    public GameObject PanelDie;
    public Text txtRevenger;
    public Text txtTimeDie;
    public Image imgEnd;
    public bool IsActive;

    void Awake()
    {
        Instance = this;
    }

    public void BlockDieActive()
    {
        if (PanelPause.Instance._isActive)
            return;

        /// Panel
        PanelDie.SetActive(true);
        IsActive = true;

        // Defaults kept when the controller has no BugRevenger.
        string killedByStr = "CHOMPED";
        string killedByBugName = "Boom";

        CanvasGroup canvasGroupDie = PanelDie.GetComponent<CanvasGroup>();
        canvasGroupDie.alpha = 0;
        LeanTween.value(0, 1, 0.5f).setEaseLinear().setOnUpdate((float value) => {
            canvasGroupDie.alpha = value;
        }).setOnComplete(() => {
            canvasGroupDie.alpha = 1;
        });
        StartCoroutine(TimeDieSet());

        /// text
        if (MainCharacterController.Instance.BugRevenger != null)
        {
            killedByBugName = MainCharacterController.Instance.BugRevenger.BugName;

            if (MainCharacterController.Instance._isDieByStomped)
                killedByStr = "STOMPED";
        }
        /// text
        string txtKilledByStr = string.Format("<color=#F53222FF>YOU WERE {0} BY </color><color=#FFFFFFFF>{1}</color>", killedByStr, killedByBugName);
        // Precedence: a spike death replaces the bug message, and a fence hit replaces both. The
        // fence case also sets _isDieByBoom and clears _isDieByWall on the controller.
        if (MainCharacterController.Instance._isDieByBoom)
        {
            txtKilledByStr = "YOU GOT POPPED BY A SPIKE";
        }
        if(MainCharacterController.Instance._isDieByWall)
        {
            MainCharacterController.Instance._isDieByBoom = true;
            MainCharacterController.Instance._isDieByWall = false;
            txtKilledByStr = "YOU GOT KILLED BY HITTING FENCE";
        }
        txtRevenger.text = txtKilledByStr;
        /// Move
        float timeMove = 0.3f;
        // Drops to y 0 in 0.3s, overshoots to 5 in 0.1s and settles back at 0 in 0.05s. It starts
        // from the y 100 that BlockDieEnd sets.
        LeanTween.moveLocalY(txtRevenger.gameObject, 0f, timeMove).setEaseInQuart().setOnComplete(() => {
            LeanTween.moveLocalY(txtRevenger.gameObject, 5f, 0.1f).setEaseOutQuart().setOnComplete(() => {
                LeanTween.moveLocalY(txtRevenger.gameObject, 0, 0.05f).setEaseInQuart();
            });
        });
        CanvasGroup canvasGroup = txtRevenger.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        LeanTween.value(0, 1, timeMove).setEaseLinear().setOnUpdate((float value) => {
            canvasGroup.alpha = value;
        }).setOnComplete(() => {
            canvasGroup.alpha = 1;
        });
    }

    public IEnumerator TimeDieSet()
    {
        txtTimeDie.text = "3s";
        // Four ticks (3, 2, 1, 0), each with a sound and a one-second wait. On the "1" tick OnLive
        // is scheduled one second later, so it runs about when "0" appears.
        for (int i = 3; i > -1; i--)
        {
            txtTimeDie.text = i + "s";
            if (i == 1)
                Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(1f, () => { MainCharacterController.Instance.OnLive(); }));

            MusicGameController.Instance.PlaySoundOneShort("sfx_revive_counting", 1f);
            yield return new WaitForSeconds(1);
        }
    }

    public void BlockDieEnd()
    {
        CanvasGroup canvasGroupDie = PanelDie.GetComponent<CanvasGroup>();
        LeanTween.value(1, 0, 0.2f).setEaseLinear().setOnUpdate((float value) => {
            canvasGroupDie.alpha = value;
        }).setOnComplete(() => {
            // Restores the start height the next drop animation begins from.
            txtRevenger.transform.SetLocalPositionY(100f);
            canvasGroupDie.alpha = 0;
            PanelDie.SetActive(false);
            IsActive = false;
        });
        
    }
}

/*
 * Event popup. ActiveUI and Init return the panel to its hidden state and make sure the Halloween
 * UI is active. EventMoveIn dims the background and pops the panel in, and EventMoveOut shrinks
 * and fades it before deactivating the object. RollLineActive is a separate helper that scrolls a
 * lane downward and wraps it.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class UIEvent : MonoBehaviour
{
    public static UIEvent Instance;
    public GameObject PanelEvent;
    CanvasGroup canvasGroupUI;
    public Image imgBG;
    Coroutine CoroEventOut;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        // Turns off raycasts on this object's own Image; imgBG becomes a click target only when
        // EventMoveIn finishes.
        gameObject.GetComponent<Image>().raycastTarget = false;
        this.transform.localPosition = Vector3.zero;

        PanelEvent.transform.localScale = Vector3.zero;
        canvasGroupUI = PanelEvent.transform.GetComponent<CanvasGroup>();
        canvasGroupUI.alpha = 1;
        Color c = imgBG.color;
        c.a = 0;
        imgBG.color = c;

        // Stops a stored CoroEventOut coroutine, if any, before the panel is reused.
        if (CoroEventOut != null)
            StopCoroutine(CoroEventOut);

        if(UIHalloween.Instance.IsActive == false)
        {
            UIHalloween.Instance.ActiveUI();
        }
    }

    public void Reset()
    {
        
    }

    public void ActiveUI()
    {
        this.gameObject.SetActive(true);
        Init();
    }

    public void DisActiveUI()
    {
        Reset();
        this.gameObject.SetActive(false);
    }

    public void RollLineActive(Transform LaneTranform, float speed, float bottom, Vector3 tagetPosition, float stopPosition)
    {
        // Moves the lane down by speed on each call and jumps it to bottom once it is below
        // stopPosition. For example, with y 10, speed 4 and stop 0, y goes 10 → 6 → 2 → -2, then
        // jumps to bottom.
        Vector3 headMoveSpeedWithDelta = new Vector3(0, LaneTranform.localPosition.y - speed, 0);
        
        LaneTranform.SetLocalPositionY(headMoveSpeedWithDelta.y);
        if (LaneTranform.localPosition.y < stopPosition)
        {
            LaneTranform.SetLocalPositionY(bottom);
        }
    }

    public void EventMoveIn()
    {
        Debug.Log("EventMoveIn EventMoveIn EventMoveIn");
        ActiveUI();

        Color colorBG = imgBG.color;
        LeanTween.value(0, 0.5f, 0.2f).setOnUpdate((float value) => {
            colorBG.a = value;
            imgBG.color = colorBG;
        });

        // Pops from the zero scale set in Init to 1.2x over 0.4s after a 0.1s delay, then to 1x
        // over 0.2s.
        LeanTween.scale(PanelEvent, Vector3.one * 1.2f, 0.4f).setDelay(0.1f).setOnComplete(()=> {
            LeanTween.scale(PanelEvent, Vector3.one, 0.2f).setOnComplete(() => {
                imgBG.raycastTarget = true;
            });
        });
    }

    public void EventMoveOut()
    {
        float timeMove = 0.2f;
        LeanTween.scale(PanelEvent, Vector3.zero, timeMove);
        LeanTween.value(1, 0, timeMove).setOnUpdate((float value) => {
            canvasGroupUI.alpha = value;
        });
        Color colorBG = imgBG.color;
        // DisActiveUI runs when this 0.2s background fade ends, alongside the shrink and the alpha
        // fade.
        LeanTween.value(0.5f, 0, timeMove).setOnUpdate((float value) => {
            colorBG.a = value;
            imgBG.color = colorBG;
        }).setOnComplete(()=> { DisActiveUI(); });
    }
}

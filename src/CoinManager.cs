/*
 * A UI coin that reports itself once to PanelInGame when a collider tagged "BugUI" stays in its
 * trigger, then turns its trigger off. Init makes it reusable by restoring the anchored position
 * captured in Awake, restarting the idle loop and clearing the one-shot flag.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
    public static CoinManager Instance;
    RectTransform _cachedRTF;
    public RectTransform C_RectTransform
    {
        get
        {
            if (_cachedRTF == null)
            {
                _cachedRTF = (RectTransform)gameObject.transform;
            }
            return _cachedRTF;
        }
    }
    Vector3 posStart;
    private void Awake()
    {
        Instance = this;
        posStart = C_RectTransform.anchoredPosition;
    }

    public void Init()
    {
        gameObject.SetActive(true);
        C_RectTransform.anchoredPosition = posStart;
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        SpineAni _coinSpine = gameObject.transform.GetChild(0).GetComponent<SpineAni>();
        _coinSpine.PlayAnimationLoop("anim_Gold_idle");
        _coinSpine.SetTimeScale(1);
        hasCheck = false;
    }
    bool hasCheck;
    private void OnTriggerStay2D(Collider2D other)
    {
        // OnTriggerStay2D fires on every physics step while the colliders overlap, so hasCheck
        // limits the report to once per Init.
        if (other.gameObject.CompareTag("BugUI") && !hasCheck)
        {
            hasCheck = true;
            PanelInGame.Instance.AddCoinCollected(gameObject, 0);
            gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        }
    }
}

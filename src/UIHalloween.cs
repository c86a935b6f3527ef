/*
 * Drives a timed event offer panel. While IsActive, each frame scrolls the lane items through
 * UIEvent.RollLineActive and counts down to the saved event end time, writing the remaining time
 * to two labels. ButtonBuy spends coinValue coins to grant a fixed set of skins, or opens the
 * no-coins dialog when the balance is short. ActiveUI must call Init before Update does anything,
 * since Init builds the item list and the countdown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIHalloween : MonoBehaviour {
    public static UIHalloween Instance;

    public bool IsActive;

    public GameObject PanelLane;
    public GameObject PanelLane1;
    public GameObject PanelLane2;

    public Button btnBuy;

    public Text txtTimeEventButton;
    public Text txtTimeEvent;

    /// <summary>
    /// Rolling parameters handed unchanged to UIEvent.RollLineActive for every item.
    /// </summary>
    float speed = 5f;
    float bottom = 600f;
    Vector3 tagetPosition = new Vector3(0f, -600f, 0f);
    float stopPosition = -590f;

    List<GameObject> listLane;
    List<Transform> listLaneItem;

    /// <summary>
    /// Price of the offer in coins.
    /// </summary>
    int coinValue = 100;

    /// <summary>
    /// Seconds left, computed once in Init from local time and then reduced by frame time each
    /// Update; it goes negative after the end time passes.
    /// </summary>
    double toalTime;  
    DateTime TimeEndEventHalloween;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        TimeEndEventHalloween = SaveGameManager.SaveDataGame.TimeEndEventHalloween;
        // Example: an end time 1 hour 2 minutes 5 seconds after now gives 3725 seconds.
        toalTime = (TimeEndEventHalloween - DateTime.Now).TotalSeconds;
        Debug.Log("toalTime : " + toalTime);
        AddListLane();
        _isBtnUpDone = true;
        _isBtnDownDone = true;
        IsActive = true;
    }

    void Update()
    {
        if (IsActive)
        {
            RollLineActive();

            toalTime = toalTime - Time.deltaTime;
            TimeCountEvent(toalTime);
        }
    }

    public void Reset()
    {

    }

    public void ActiveUI()
    {
        gameObject.SetActive(true);

        Init();
    }

    public void DisActiveUI()
    {
        Reset();
        gameObject.SetActive(false);
    }

    void RollLineActive()
    {     
        foreach (Transform item in listLaneItem)
        {          
            UIEvent.Instance.RollLineActive(item, speed, bottom, tagetPosition, stopPosition);
        }


    }

    /// <summary>
    /// Collects the first four children of each of the three lanes, 12 transforms in all, so each
    /// lane must have at least four children. The list is rebuilt on every Init.
    /// </summary>
    void AddListLane() {
        listLane = new List<GameObject>();
        listLaneItem = new List<Transform>();
        listLane.Add(PanelLane);
        listLane.Add(PanelLane1);
        listLane.Add(PanelLane2);
        int maxChild = 4;

        for (int i = 0; i < listLane.Count; i++)
        {
            for (int j = 0; j < maxChild; j++)
            {
                listLaneItem.Add(listLane[i].transform.GetChild(j).gameObject.transform);
            }
        }

    }

    /// <summary>
    /// With fewer coins than the price, the no-coins dialog receives the full price of 100 as the
    /// value needed. Otherwise five skins are granted and the price is deducted. The event is then
    /// cleared in save data, its button hidden, the countdown stopped and the panel closed through
    /// UIEvent.
    /// </summary>
    public void ButtonBuy()
    {
        if (PanelButton.Instance.GetCurrentC() < coinValue)
        {
            UINoCoins.Instance.MoveInUI(coinValue, false);
        }
        else
        {
            PanelButton.Instance.AddSkin(21, 2, 1);
            PanelButton.Instance.AddSkin(22, 2, 1);
            PanelButton.Instance.AddSkin(11, 3, 1);
            PanelButton.Instance.AddSkin(12, 3, 1);
            PanelButton.Instance.AddSkin(6, 4, 1);
            PanelButton.Instance.AddcurrentC(-coinValue);
            SaveGameManager.SaveDataGame.IsEventActive = false;
            PanelButton.Instance.btnEvent.gameObject.SetActive(false);
            IsActive = false;
            UIEvent.Instance.EventMoveOut();
        }
    }

    /// <summary>
    /// Hours come from TotalHours, so the value can exceed 24. Example: 3725.4 s gives 1h: 2m: 5s.
    /// A negative remaining time gives negative or zero parts, which are clamped to 0h: 0m: 0s.
    /// </summary>
    public void TimeCountEvent(double toalTimeCount)
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(toalTimeCount);

        int hours = (int)timeSpan.TotalHours;
        int minutes = timeSpan.Minutes;
        int seconds = timeSpan.Seconds;

        if (seconds < 0) {
            seconds = 0;
        }
        if (minutes < 0)
        {
            minutes = 0;
        }
        if (hours < 0)
        {
            hours = 0;
        }
        txtTimeEvent.text = string.Format("{0}h: {1}m: {2}s", hours, minutes, seconds);

        txtTimeEventButton.text = string.Format("{0}h: {1}m: {2}s", hours, minutes, seconds);
    }


    private bool _isBtnUpDone = true;

    private bool _isBtnDownDone = true;

    private float timetool = 0.2f;

    public void AniButtonDown(int btnNumber)
    {
        if (!_isBtnDownDone)
            return;

        _isBtnDownDone = false;

        // The tap sound plays before the animation switch.
        MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap", 1f);

        switch (btnNumber)
        {
            case 0:
                LeanTween
                 .scale(btnBuy.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                 {
                     _isBtnDownDone = true;
                 });
                break;
            
        }
    }

    public void AniButtonUp(int btnNumber)
    {
        if (!_isBtnUpDone)
            return;

        _isBtnUpDone = false;
        switch (btnNumber)
        {
            case 0:
                LeanTween
                .scale(btnBuy.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;

        }
    }

}

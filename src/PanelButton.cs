/*
 * Drives the main menu's five-tab bar and the player's saved wallet, level, skins and flags,
 * through a single scene-wide instance set in Awake. Init must run first: it builds the button
 * list that onClickButton and the press animations index into, initialises the sub-panels and
 * restores purchases. onClickButton decides which panel transitions to play from the pair
 * (currentBtn, new index), using LeanTween moves and fades plus Show/Hide calls on other
 * singletons. A click lock and four press-animation flags are shared with the tween callbacks, and
 * a delayed callback re-arms them all. Every currency, skin and flower change writes to
 * SaveGameManager.SaveDataGame and most call SaveGame straight away.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

public class PanelButton : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other objects must not read it before this component has woken.
    /// </summary>
    public static PanelButton Instance;
    public GameObject PanelNoAds;
    public GameObject PanelRestore;
    public GameObject PanelBugCount;

    public Button btnEvent;
    public Button btnAvaBitCoin;
    public Button btnAvaSunCoin;

    public Image imgNew;
    /// <summary>
    /// Filled by Init in a fixed order: 0–4 are the Home, Skin, Tree, Shop and Setting buttons, 5–9
    /// are their "Dis" twins at the same index plus countButton, and 10 is btnNoAds.
    /// </summary>
    List<Button> _listButton;

    /// <summary>
    /// Local Y that the home panels and tree panels move to when the tree main scene is enabled.
    /// </summary>
    public float PostionRoof;

    public SkeletonGraphic testAni;

    public Text txtBitCoin;
    public Text txtSunCoin;
    public Text txtName;

    [Header("Button Menu")]
    public Button btnHome;
    public Button btnSkin;
    public Button btnTree;
    public Button btnShop;
    public Button btnSetting;
    public Button btnHomeDis;
    public Button btnSkinDis;
    public Button btnTreeDis;
    public Button btnShopDis;
    public Button btnSettingDis;
    public Button btnNoAds;
    public LevelItemList levelItemList;
    public ExpItemList expItemList;

    [Header("Home")]
    public GameObject PanelTop;
    public GameObject PanelBottom;
    public GameObject PanelAvatar;
    public GameObject Panel_Main_menu_effect;
    public ParticleSystem rain_effect;
    public ParticleSystem cloud_effect;
    public ParticleSystem leaf_effect;

    public Slider sliderExp;
    public Slider sliderExpFull;
    /// <summary>
    /// Off-screen local Y targets for panel slides. Top is also where both home panels go on exit.
    /// </summary>
    public float PostionTop = 1000;
    public float PostionBottom = -1000;

    private float PostionRight = 500;
    private float PostionLeft = -500;
    /// <summary>
    /// Number of tabs, and the offset from a tab button to its "Dis" twin in _listButton.
    /// </summary>
    private int countButton = 5;
    public Text txtLevel;
    /// <summary>
    /// Duration in seconds of the panel slides. onClickButton re-enables input timeHome - 0.5
    /// seconds after a click, which is 0.5 s with the default of 1.
    /// </summary>
    public float timeHome = 1;
	private bool _isIconNewActive;

    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;
    /// <summary>
    /// Duration of the press and release scale tweens, 0.2 s.
    /// </summary>
    private float timetool = 0.2f;
    /// <summary>
    /// Click lock. onClickButton clears it and a delayed callback sets it again, so a second tab
    /// switch cannot start while panels are still sliding.
    /// </summary>
    public bool _isCanClick = true;
    private bool _isBtnUpDone2 = true;
    private bool _isBtnDownDone2 = true;

    [Header("SkinBee")]
    public GameObject PanelSkinBee;
    public int newSkinType;
    public int newSkinId;

    [Header("Tree")]
    public Image TreeBG;
    public GameObject PanelTreeHabi;

    [Header("ShopCoin")]
    public GameObject PanelShopCoin;

    [Header("Setting")]
    public GameObject PanelSetting;
    [Header("Avatar Panel")]
    public Image AvatarBackgroundLongImg;
    public Image AvatarBackgroundSmallImg;
    public Button BackupDataBtn;

    /// <summary>
    /// Index of the open tab, in the same order as the first five entries of _listButton.
    /// </summary>
    public int currentBtn = 0; // Default Home;


    void Awake()
    {
        Instance = this;
    }



    public void ButtonShowRewardVideo()
    {
        AdsController.Instance.ShowAds(FirebaseRemoteConstant.enumAdsType.ADS_TYPE_REWARD);
    }

    public void ButtonShowInterstitial()
	{
		StartGameManager.Instance.CallShowAdsPopUp(false);
    }

    public void GetCountryCode()
    {

        // Writes the country code into txtLevel. On a network error it writes "US" instead.
        CountriesFlags.GetLocation(this, (CountriesFlags.LocationData LocationData, bool isNetworkError) =>
        {
            if (!isNetworkError)
            {
                Sprite Flag = CountriesFlags.LoadFlag(LocationData.countryCode);
                txtLevel.text = "" + LocationData.countryCode;
            }
            else
            {
                Debug.LogError("You must be connected to internet");
                txtLevel.text = "US";
                Sprite Flag = CountriesFlags.LoadFlag("US");
            }
        });


    }
    public void Init()
    {
        // Shortens long names and writes the result back into the save data. For example, a
        // 12-character name becomes its first 10 characters plus "...", which is 13 characters.
        // Running this again produces the same text, so repeated Init calls are stable.
        if (SaveGameManager.SaveDataGame.Name.Length > 10)
        {
            SaveGameManager.SaveDataGame.Name = SaveGameManager.SaveDataGame.Name.Substring(0, 10) + "...";
        }
        StartGameManager.Instance.inputName.text = SaveGameManager.SaveDataGame.Name;
        // Both counters show GetCurrentC, so each shows whichever currency currentCostIsSun
        // selects, not necessarily its own.
        txtBitCoin.text = Instance.GetCurrentC().ToString("n0");

        txtSunCoin.text = Instance.GetCurrentC().ToString("n0");
        // The order of the Add calls below fixes the indices that onClickButton, AniButtonDown and
        // AniButtonUp rely on.
        _listButton = new List<Button>();
        _listButton.Add(btnHome);
        _listButton.Add(btnSkin);
        _listButton.Add(btnTree);
        _listButton.Add(btnShop);
        _listButton.Add(btnSetting);

        _listButton.Add(btnHomeDis);
        _listButton.Add(btnSkinDis);
        _listButton.Add(btnTreeDis);
        _listButton.Add(btnShopDis);
        _listButton.Add(btnSettingDis);

        _listButton.Add(btnNoAds);
        // Only the five tab buttons are touched: Home (index 0) starts fully visible and tabs 1–4
        // start at alpha 0, matching currentBtn's default of 0.
        for (int i = 0; i < countButton; i++)
        {
            if (i == 0)
            {
                AppearButton(_listButton[i]);
            }
            else
            {
                DisAppearButton(_listButton[i]);
            }
        }

        PanelTree.Instance.Init();
        PanelShopBee.Instance.Init();
        PanelShopBee.Instance.AddContent();
        PanelShiftBug.Instance.Init();
        PanelSpeedUp.Instance.Init();
        UIDiscovered.Instance.Init();
        UISetting.Instance.Init();
        UIShopCoin.Instance.Init();

        // The tree panel is initialised while active and then hidden. MainSCreenFakeInByOpac turns
        // it back on when it is needed.
        PanelTree.Instance.gameObject.SetActive(false);


        RectTransform rectTransform = PanelBugCount.GetComponent<RectTransform>();
        // Sizes the bug counter for the screen type: 20×20 on normal screens and 150×150 on the
        // two tall layouts. Any other value leaves the size unchanged.
        switch ((GameDefineConstant.enumDeviceScenceType)GameObjectHelper.DetectScreen())
        {
            case GameDefineConstant.enumDeviceScenceType.DEVICE_TYPE_NORMAL:
                rectTransform.sizeDelta = new Vector2(20, 20);
                break;
            case GameDefineConstant.enumDeviceScenceType.DEVICE_TYPE_NOTE8:
                rectTransform.sizeDelta = new Vector2(150, 150);
                break;
            case GameDefineConstant.enumDeviceScenceType.DEVICE_TYPE_IPHONEX:
                rectTransform.sizeDelta = new Vector2(150, 150);
                break;
        }


        // Fresh lists are created before AddLevel, which compares the saved level with
        // levelItemList.itemList.Count.
        levelItemList = new LevelItemList();
        expItemList = new ExpItemList();
        AddLevel();

        // If no-ads is already owned, the button and purchase panels are hidden. Otherwise a
        // restore is attempted, and each restored product string is handed to
        // UIShopCoin.AutoRestore.
        if (SaveGameManager.SaveDataGame._IsNoAds)
        {
            RemoveBtnNoAds();
        }
        else
        {
            // Only exceptions thrown while the RestorePurchases call itself runs are caught here;
            // they are logged and Init finishes normally.
            try
            {
                UnityIAPController.Instance.RestorePurchases((string onBuySuccess) =>
                {
                    UIShopCoin.Instance.AutoRestore(onBuySuccess);
                    Debug.Log("<>==### onBuySuccess SHOW: " + onBuySuccess);
                }, (string onBuyFail, string onBuyFail2) =>
                {
                    Debug.Log("<>==### onBuyFail SHOW: " + onBuyFail + "==" + onBuyFail2);
                }, (bool onComplete) =>
                {
                    Debug.Log("<>==### onComplete SHOW: " + onComplete);
                }, (string onRestoreFail) =>
                {
                    Debug.Log("<>==### onRestoreFail SHOW: " + onRestoreFail);

                });
            }
            catch (Exception ex)
            {
                Debug.Log("<===### Restore Error " + ex);
            }
        }
    }

    /// <summary>
    /// Shows or hides the "new" marker through its alpha only, so its layout never changes. The
    /// flag lets the Tree tab clear the marker when opened.
    /// </summary>
    public void ActiveNewIcon()
    {
        Color color = imgNew.color;
        color.a = 1;
        imgNew.color = color;
		_isIconNewActive = true;
    }

    public void DisActiveNewIcon()
    {
        Color color = imgNew.color;
        color.a = 0;
        imgNew.color = color;
		_isIconNewActive = false;
    }

    /// <summary>
    /// Handles a tab press (0 Home, 1 Skin, 2 Tree, 3 Shop, 4 Setting). It plays the transition
    /// from currentBtn to index, updates button visibility and records index as the new currentBtn.
    /// </summary>
    public void onClickButton(int index)
    {
		if (!_isCanClick)
		{
			return;
		}
		_isCanClick = false;
		
		// Without the tree main scene, Home and Tree are the same page, so a Home press is handled
		// as Tree.
		if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
		{
			if (index == 0)
			{
				index = 2;
			}
		}
		
		if (index == 10)
		{
			return;
		}
		// Pressing the open tab only releases the lock; no ad, sound or animation is played.
		if (currentBtn == index)
		{
			_isCanClick = true;
			return;
		}

		// isDisableAdsPopUp suppresses exactly one ad popup: it is consumed here and reset to
		// false.
		if (StartGameManager.Instance.isDisableAdsPopUp == false)
		{
			StartGameManager.Instance.CallShowAdsPopUp(false);
		}
		else
		{
			StartGameManager.Instance.isDisableAdsPopUp = false;
		}

		StartGameManager.Instance.ForceOffEffectCoin();
		// Re-arms the click lock and all four press-animation flags together after the slides.
		// With the default timeHome of 1 this happens after 0.5 s.
		StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(timeHome - 0.5f, () =>
       {
			_isCanClick = true;
			_isBtnDownDone = true;
			_isBtnUpDone = true;
			_isBtnUpDone2 = true;
			_isBtnDownDone2 = true;
		}));
		
		if (GameDefineConstant.Instance.particalBg == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
		{
			Panel_Main_menu_effect.gameObject.SetActive(true);
        }
		
		MusicGameController.Instance.PlaySoundOneShort("sfx_menu_slide_in", 1);
		
		// Only the pressed tab runs its transition and stays lit. Every other tab button is faded
		// to alpha 0.
		for (int i = 0; i < countButton; i++)
		{
			if (i == index)
			{
				if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
				{
					// In the merged Home/Tree layout, the Tree page is shown by lighting the Home
					// button.
					if (index == 2)
					{
						AppearButton(_listButton[0]);
					}else
					{
						AppearButton(_listButton[i]);
					}
				}else
				{
					AppearButton(_listButton[i]);
				}
				// Resets both the tab button and its twin at i + countButton to full scale after
				// the press shrink.
				LeanTween.scale(_listButton[i].gameObject, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
				{
				});
				LeanTween.scale(_listButton[i + countButton].gameObject, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
				{
				});
				
				// Each case branches on currentBtn, the tab being left. A transition from a tab
				// with no matching branch plays only the common lines at the end of the case.
				switch (i)
				{
					case 0:
						if (currentBtn == 2)
						{
							// Leaving Tree moves the tree panel down to -1000 and brings the home
							// panels back.
							PanelTree.Instance.PanelTreeMoveToTarget(-1000);
							ButtonHomeMoveIn();
						}
						if (currentBtn == 1)
						{
							ButtonSkinMoveOutTopDown();
							if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
							{
								ButtonHomeMoveIn();
							}
						}

						if (currentBtn == 3)
						{
							ShopCoinToHome();
						}

						if (currentBtn == 4)
						{
							SettingToHome();
						}

						PanelShopBee.Instance._isActive = false;
						// Bugs found since the last visit home are shown once the home animation ends.
						if (UIDiscovered.Instance._haveNewBug)
						{
							UIDiscovered.Instance.MoveIn();
						}
						break;
					case 1:
						if (currentBtn == 0)
						{
							if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
							{
								ButtonHomeMoveOut();
							}
							ButtonSkinMoveInBottomUp();
						}
						else if (currentBtn == 2)
						{
							if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
							{
								PanelTree.Instance.PanelTreeMoveToTarget(-1000);
								ButtonSkinMoveInTopDown();
							}
							else
							{
								// With the tree scene enabled, the tree panel leaves upward to
								// 1000 while the skin shop shows.
								ButtonTreeMoveOutBottomUp();
								PanelTree.Instance.PanelTreeMoveToTarget(1000);
								ButtonSkinMoveInBottomUp();
							}
							
						}

						// The shop data is refreshed before the panel is shown, and the tree panel
						// stops being active.
						PanelShopBee.Instance.UpdateShopSave();
						PanelShopBee.Instance._isActive = true; ;
						PanelShopBee.Instance.Show();
						PanelTree.Instance._isActive = false; ;
						break;

					case 2:
					if (_isIconNewActive)
					{
						DisActiveNewIcon();
					}
						
						if (currentBtn == 0)
						{
							if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
							{
								ButtonHomeMoveOut();
							}
							
							ButtonTreeMoveInBottomUp();
						}

						if (currentBtn == 1)
						{
							ButtonSkinMoveOutTopDown();
							ButtonTreeMoveInBottomUp();
						}

						if (currentBtn == 3)
						{
							// Coming from Shop or Settings, the tab bar slides back before that
							// panel is hidden and the tree appears.
							PanelButtonUIIn();
							UIShopCoin.Instance.Hide();
							ButtonTreeMoveInBottomUp();

						}

						if (currentBtn == 4)
						{
							PanelButtonUIIn();
							UISetting.Instance.Hide();
							ButtonTreeMoveInBottomUp();

						}
						PanelTree.Instance.ResetFlower();
						PanelShopBee.Instance._isActive = false;
						break;

					case 3:
						// Shop and Settings reset their own state on every entry, before the
						// previous tab is closed.
						UIShopCoin.Instance.ResetUIShopCoin();
						if (currentBtn == 0)
						{
							// PanelButtonUIOut slides the tab bar aside. With the tree scene
							// enabled it also hides the tree and brings the home panels in.
							PanelButtonUIOut();

							if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
							{
								ButtonHomeMoveOut();
							}
							ShopCoinMoveIn();
						}

						if (currentBtn == 1)
						{
							PanelButtonUIOut();
							ButtonSkinMoveOutBottomUp();
							ShopCoinMoveIn();
						}

						if (currentBtn == 2)
						{
							PanelButtonUIOut();
							ButtonTreeMoveOutBottomUp();
							ShopCoinMoveIn();
						}
						PanelTree.Instance._isActive = false; ;
						break;

					case 4:
						UISetting.Instance.ResetPanelSetting();
						if (currentBtn == 0)
						{
							PanelButtonUIOut();
							if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
							{
								ButtonHomeMoveOut();
							}
							SettingMoveIn();
						}

						if (currentBtn == 1)
						{
							PanelButtonUIOut();
							ButtonSkinMoveOutBottomUp();
							SettingMoveIn();
						}

						if (currentBtn == 2)
						{
							PanelButtonUIOut();
							ButtonTreeMoveOutBottomUp();
							SettingMoveIn();
						}

						PanelTree.Instance._isActive = false; ;
						break;
				}
			}
			else
			
			{
				DisAppearButton(_listButton[i]);
			}
		}
		currentBtn = index;
	}

    public void UpdateExp()
    {
    }

    /// <summary>
    /// Shows the saved level on the label and exp bar. At the level equal to the list count the
    /// level is shown as is with both bars full. Below that it shows CurrentLevel + 1 with an empty
    /// bar, so 3 is displayed as 4. Saves afterwards.
    /// </summary>
    public void AddLevel()
    {
		if (SaveGameManager.SaveDataGame.CurrentLevel == levelItemList.itemList.Count)
		{
			txtLevel.text = SaveGameManager.SaveDataGame.CurrentLevel.ToString();
			sliderExp.value = 1;
			sliderExpFull.gameObject.SetActive(true);
			sliderExpFull.value = 1;
		}else
		{
			txtLevel.text = (SaveGameManager.SaveDataGame.CurrentLevel + 1).ToString();
			sliderExp.value = 0;
		}
		SaveGameManager.SaveGame();
    }

    /// <summary>
    /// Adds a signed amount of sun coins, clamps the total at 0, refreshes the label and saves. For
    /// example, 30 plus -50 gives -20, which is stored as 0. Spending (a negative amount) also
    /// plays a sound.
    /// </summary>
    public void AddSunCoin(int suncoin)
    {
        if (suncoin < 0)
        {
            MusicGameController.Instance.PlaySoundOneShort("sfx_use_suns", 1);
        }
        SaveGameManager.SaveDataGame.SunCoin += suncoin;
        if (SaveGameManager.SaveDataGame.SunCoin < 0)
        {
            SaveGameManager.SaveDataGame.SunCoin = 0;
        }
        txtSunCoin.text = SaveGameManager.SaveDataGame.SunCoin.ToString("n0");
        SaveGameManager.SaveGame();

    }

    /// <summary>
    /// Same as AddSunCoin for bit coins, with the same clamp at 0 but without the spending sound.
    /// </summary>
    public void AddBitCoin(int bitcoin)
    {
        SaveGameManager.SaveDataGame.BitCoin += bitcoin;
        if (SaveGameManager.SaveDataGame.BitCoin < 0)
        {
            SaveGameManager.SaveDataGame.BitCoin = 0;
        }
        txtBitCoin.text = SaveGameManager.SaveDataGame.BitCoin.ToString("n0");
        SaveGameManager.SaveGame();
    }

    /// <summary>
    /// Adds to whichever currency currentCostIsSun selects, the same one GetCurrentC reads, with
    /// the clamp at 0, the spending sound on negative amounts and a save.
    /// </summary>
    public void AddcurrentC(int value)
    {

        if (GameDefineConstant.Instance.currentCostIsSun == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
        {
            if (value < 0)
            {
                MusicGameController.Instance.PlaySoundOneShort("sfx_use_suns", 1);
            }
            SaveGameManager.SaveDataGame.SunCoin += value;
            if (SaveGameManager.SaveDataGame.SunCoin < 0)
            {
                SaveGameManager.SaveDataGame.SunCoin = 0;
            }
            txtSunCoin.text = SaveGameManager.SaveDataGame.SunCoin.ToString("n0");
        }
        else
        {
            if (value < 0)
            {
                MusicGameController.Instance.PlaySoundOneShort("sfx_use_suns", 1);
            }
            SaveGameManager.SaveDataGame.BitCoin += value;
            if (SaveGameManager.SaveDataGame.BitCoin < 0)
            {
                SaveGameManager.SaveDataGame.BitCoin = 0;
            }
            txtBitCoin.text = SaveGameManager.SaveDataGame.BitCoin.ToString("n0");
        }
        SaveGameManager.SaveGame();
    }

    public int GetCurrentC()
    {
        if (GameDefineConstant.Instance.currentCostIsSun == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
        {
            return SaveGameManager.SaveDataGame.SunCoin;
        }
        else
        {
            return SaveGameManager.SaveDataGame.BitCoin;
        }
    }

    /// <summary>
    /// Records the no-ads purchase in the save data, saves it and hides the no-ads button, its
    /// panel and the restore panel.
    /// </summary>
    public void RemoveBtnNoAds()
    {
        SaveGameManager.SaveDataGame._IsNoAds = true;
        btnNoAds.gameObject.SetActive(false);

        PanelNoAds.gameObject.SetActive(false);
        PanelRestore.gameObject.SetActive(false);

        SaveGameManager.SaveGame();
    }

    /// <summary>
    /// If the increment throws, the count is reset to 0. The save runs in both cases.
    /// </summary>
    public void AddPlayCount()
    {
        try
        {
            SaveGameManager.SaveDataGame.CountPlay++;
        }
        catch (Exception ex)
        {
            Debug.LogError("<====##### Error PanelButton/AddPlayCount() : " + ex);
            SaveGameManager.SaveDataGame.CountPlay = 0;
        }
        SaveGameManager.SaveGame();
    }

    /// <summary>
    /// Adds number copies of a skin, found by the pair (skinID, bugrare). An existing entry's count
    /// grows; otherwise a new entry with count number is appended.
    /// </summary>
    public void AddSkin(int skinID, int bugrare, int number = 1)
    {
        BugSkinModel bugModel = SaveGameManager.SaveDataGame.FindSkin(skinID, bugrare);
        Debug.Log("Added Skin : " + skinID);
        if (bugModel != null)
        {
            bugModel.number += number;
        }
        else
        {
            bugModel = new BugSkinModel(skinID, bugrare, number);
            SaveGameManager.SaveDataGame.ListBug.Add(bugModel);

        }
        SaveGameManager.SaveGame();
    }

    /// <summary>
    /// Changes a skin's count, by -1 by default. The skin must already exist, because the result of
    /// FindSkin is used without a null check. The count never drops below 1: 1 plus -1 is put back
    /// to 1 and both PanelShiftBug selections are reset to 0.
    /// </summary>
    public void UpdateSkin(int skinID, int bugrare, int number = -1)
    {
        BugSkinModel bugModel = SaveGameManager.SaveDataGame.FindSkin(skinID, bugrare);

        bugModel.number += number;

        if (bugModel.number < 1)
        {
            bugModel.number = 1;
            PanelShiftBug.Instance.curruntLeftId = 0;
            PanelShiftBug.Instance.curruntRightId = 0;
            Debug.Log("Remove Skin : " + skinID);
        }
        SaveGameManager.SaveGame();
    }

    public void UpdateListFlower(List<FlowerModel> listF)
    {
        // The stored list becomes the caller's own list object, so later changes the caller makes
        // to listF are part of the save data.
        SaveGameManager.SaveDataGame.ListFlower = new List<FlowerModel>();
        SaveGameManager.SaveDataGame.ListFlower = listF;
        SaveGameManager.SaveGame();
    }

    /// <summary>
    /// Only adds to the total; it is written to disk by the next SaveGame call from elsewhere.
    /// </summary>
    public void UpdateTimePlay(float TimeAdd)
    {
        SaveGameManager.SaveDataGame.TimePlay += TimeAdd;
    }

    /// <summary>
    /// Hides a button by setting its CanvasGroup alpha to 0. The object stays active, and the
    /// button must have a CanvasGroup.
    /// </summary>
    private void DisAppearButton(Button buttonObj)
    {
        CanvasGroup c_group = buttonObj.GetComponent<CanvasGroup> ();
        c_group.alpha=0f;
    }

    private void AppearButton(Button buttonObj)
    {
        CanvasGroup c_group = buttonObj.GetComponent<CanvasGroup> ();
        c_group.alpha=1f;
    }

    /// <summary>
    /// Press feedback: shrinks the button to 0.8 scale over timetool and lights it if it is not the
    /// open tab. Until a tween finishes, or onClickButton's delayed reset runs, further presses are
    /// ignored.
    /// </summary>
    public void AniButtonDown(int btnNumber)
    {
		if (!_isBtnDownDone)
		{
			return;
		}
		_isBtnDownDone = false;
		
		if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
		{
			if (btnNumber == 0)
			{
				btnNumber = 2;
			}
		}

		// Index 10 is btnNoAds, the one entry without a twin, so only that button is scaled.
		if (btnNumber == 10)
		{
			LeanTween.scale(_listButton[btnNumber].gameObject, Vector3.one * 0.8f, timetool).setEaseOutExpo().setOnComplete(() =>
			{
				_isBtnDownDone = true;
			});
		}else
		{
			if (currentBtn == btnNumber)
			{
			}
			else
			{
				AppearButton(_listButton[btnNumber]);
			}

			LeanTween.scale(_listButton[btnNumber].gameObject, Vector3.one * 0.8f, timetool).setEaseOutExpo().setOnComplete(() =>
				{
					_isBtnDownDone = true;
				});
			// The twin at btnNumber + countButton is shrunk along with the button. Either tween's
			// completion re-arms the flag.
			LeanTween.scale(_listButton[btnNumber + countButton].gameObject, Vector3.one * 0.8f, timetool).setEaseOutExpo().setOnComplete(() =>
				{
					_isBtnDownDone = true;
				});
		}
    }

    /// <summary>
    /// Release feedback: returns the button to full scale and fades it out again unless it is the
    /// open tab. It uses the same index mapping as AniButtonDown.
    /// </summary>
    public void AniButtonUp(int btnNumber)
    {
		if (!_isBtnUpDone)
		{
			return;
		}
		
		_isBtnUpDone = false;

		if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
		{
			if (btnNumber == 0)
			{
				btnNumber = 2;
			}
		}

		if (btnNumber == 10)
		{
			LeanTween.scale(_listButton[btnNumber].gameObject, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
				{
					_isBtnUpDone = true;
				});
		}else
		{
			if (currentBtn == btnNumber)
			{
			}
			else
			{
				DisAppearButton(_listButton[btnNumber]);
			}

			LeanTween.scale(_listButton[btnNumber].gameObject, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
				{
					_isBtnUpDone = true;
				});
			LeanTween.scale(_listButton[btnNumber + countButton].gameObject, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
				{
					_isBtnUpDone = true;
				});
		}
    }

	/// <summary>
	/// Press feedback for the two currency avatars (0 and 1) and the event button (2), guarded by
	/// its own flag and played with a tap sound.
	/// </summary>
	public void AniButtonDown2(int btnNumber)
	{
		if (!_isBtnDownDone2 )
		{
			return;
		}
		
		_isBtnDownDone2 = false;
		
		MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap", 1);
		
		switch (btnNumber)
		{
			case 0:
			{
				LeanTween.scale(btnAvaBitCoin.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
				{
					_isBtnDownDone2 = true;
				});
				break;
			}
			case 1:
				LeanTween.scale(btnAvaSunCoin.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
				{
					_isBtnDownDone2 = true;
				});
				break;
			case 2:
				LeanTween.scale(btnEvent.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
				{
					_isBtnDownDone2 = true;
				});
                break;
		}
    }
	
	/// <summary>
	/// Release feedback for the same three buttons. For either currency avatar, the Shop tab is
	/// opened once the tween ends.
	/// </summary>
	public void AniButtonUp2(int btnNumber)
	{
		if (!_isBtnUpDone2 )
		{
			return;
		}
		
		_isBtnUpDone2 = false;
		
		switch (btnNumber)
		{
			case 0:
			{
				LeanTween.scale(btnAvaBitCoin.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
				{
					_isBtnUpDone2 = true;
					onClickButton(3);
				});
				break;
			}
			case 1:
				LeanTween.scale(btnAvaSunCoin.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
				{
					_isBtnUpDone2 = true;
					onClickButton(3);
				});
				break;
			case 2:
				LeanTween.scale(btnEvent.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
				{
					_isBtnUpDone2 = true;
				});
                break;
		}
	}

	/// <summary>
	/// Marks home as inactive at once, then slides both home panels to PostionTop.
	/// </summary>
	public void ButtonHomeMoveOut()
	{
		StartGameManager.Instance._isBtnHomeActive = false;
		LeanTween.moveLocalY(PanelTop, PostionTop, timeHome).setEaseOutExpo();
		LeanTween.moveLocalY(PanelBottom, PostionTop, timeHome).setEaseOutExpo();
	}
	
	/// <summary>
	/// Slides both home panels back: to 0 without the tree scene, or to PostionRoof with it. Home
	/// is marked active only when the bottom panel's tween completes.
	/// </summary>
	public void ButtonHomeMoveIn()
	{
		if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
		{
			LeanTween.moveLocalY(PanelTop, 0, timeHome).setEaseOutExpo();
			LeanTween.moveLocalY(PanelBottom, 0, timeHome).setEaseOutExpo().setOnComplete(() =>
			{
				StartGameManager.Instance._isBtnHomeActive = true;
			});
		}
		else
		{
			LeanTween.moveLocalY(PanelTop, PostionRoof, timeHome).setEaseOutExpo();
			LeanTween.moveLocalY(PanelBottom, PostionRoof, timeHome).setEaseOutExpo().setOnComplete(() =>
			{
				StartGameManager.Instance._isBtnHomeActive = true;
			});
		}
		
	}
	
	public void ButtonTreeMoveOut()
	{
    }
    
    /// <summary>
    /// Without the tree scene, places the tree panel at PostionBottom and slides it up to
    /// PostionRoof. With it, fades in the tree screen instead.
    /// </summary>
    public void ButtonTreeMoveInBottomUp()
	{
		if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
		{
			PanelTreeHabi.transform.SetLocalPositionY(PostionBottom);
			LeanTween.moveLocalY(PanelTreeHabi, PostionRoof, timeHome).setEaseOutExpo();
		}
		else
		{
			MainSCreenFakeInByOpac();
		}
	}
    
    /// <summary>
    /// Without the tree scene, places the tree panel at PostionRoof and slides it off above the
    /// screen to PostionTop + 500, which is 1500 with the defaults. With it, fades out the tree
    /// screen.
    /// </summary>
    public void ButtonTreeMoveOutBottomUp()
	{
		if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
		{
			PanelTreeHabi.transform.SetLocalPositionY(PostionRoof);
            LeanTween.moveLocalY(PanelTreeHabi, PostionTop + 500, timeHome).setEaseOutExpo();
		}
		else
		{
			MainSCreenFakeOutByOpac();
		}
	}
    
    /// <summary>
    /// Slides this tab bar to local X 500 over timeHome.
    /// </summary>
    public void PanelButtonUIOut()
    {
	    float posX = 500;
        LeanTween.moveLocalX(gameObject, posX, timeHome).setEaseOutExpo();

        if (GameDefineConstant.Instance.mainScenceWithTree != GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
		{
			ButtonTreeMoveOutBottomUp();
			PanelTree.Instance.PanelTreeMoveToTarget(1000);
			ButtonHomeMoveIn();
		}
    }
    
    /// <summary>
    /// Slides this tab bar back to 0.4 of the negative screen offset; an offsetPos.x of 250 gives
    /// -100.
    /// </summary>
    public void PanelButtonUIIn()
    {
	    float posX = -StartGameManager.Instance.offsetPos.x * 0.4f;
        LeanTween.moveLocalX(gameObject, posX, timeHome).setEaseOutExpo().setOnComplete(() =>
        {
        });
    }

    public void ButtonSkinMoveInBottomUp()
	{
	}

    public void ButtonSkinMoveInBotUp()
    {
    }
    public void ButtonSkinMoveInTopDown()
	{
    }
    public void ButtonSkinMoveOutTopDown()
    {
        PanelShopBee.Instance.Hide();
    }

    public void ButtonSkinMoveOutBottomUp()
    {
        PanelShopBee.Instance.Hide();
    }

    public void SettingMoveIn()
    {
        UISetting.Instance.Show();
    }
    public void SettingToHome()
    {
        PanelButtonUIIn();
        ButtonHomeMoveIn();
        UISetting.Instance.Hide();
    }

    public void ShopCoinMoveIn()
    {
        UIShopCoin.Instance.Show();
    }
    public void ShopCoinToHome()
    {
        PanelButtonUIIn();
        ButtonHomeMoveIn();
        UIShopCoin.Instance.Hide();
    }
    /// <summary>
    /// Waits one frame before reading the sign-in state. The backup button is shown when nobody is
    /// signed in or syncing is not set up, and hidden otherwise.
    /// </summary>
    public IEnumerator SetupAvatarBackupServer()
    {
        yield return null;
        if (FirebaseModuleManagerController.Instance.Authentication_GC.Auth.CurrentUser != null)
        {

            Debug.Log(string.Format("<>===### UserID: {0}", FirebaseModuleManagerController.Instance.Authentication_GC.Auth.CurrentUser.UserId));
        }

        if (FirebaseModuleManagerController.Instance.Authentication_GC.Auth.CurrentUser == null || !SaveGameManager.SaveDataGame.IsSetupSyncData)
        {
            ShowAvatarWithBackUpData();
        }
        else
        {
            ShowAvatarWithoutBackUpData();
        }
    }

    public void ShowAvatarWithBackUpData()
    {
        Debug.Log("<====#### ShowAvatarWithBackUpData");
        UISetting.Instance.btnFbBackup.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the backup button and closes the gap by moving the sound and notification buttons down
    /// 46 units and the contact and social buttons up 46. The moves are relative to the current
    /// positions, so every call moves them by another 46.
    /// </summary>
    public void ShowAvatarWithoutBackUpData()
    {
        Debug.Log("<====#### ShowAvatarWithoutBackUpData");

        UISetting.Instance.btnFbBackup.gameObject.SetActive(false);

        int offset = 46;
        UISetting.Instance.btnSound.transform.SetLocalPositionY(UISetting.Instance.btnSound.transform.localPosition.y - offset);
        UISetting.Instance.btnNoti.transform.SetLocalPositionY(UISetting.Instance.btnNoti.transform.localPosition.y - offset);
        UISetting.Instance.btnContact.transform.SetLocalPositionY(UISetting.Instance.btnContact.transform.localPosition.y + offset);
        UISetting.Instance.btnFb.transform.SetLocalPositionY(UISetting.Instance.btnFb.transform.localPosition.y + offset);
        UISetting.Instance.btnTw.transform.SetLocalPositionY(UISetting.Instance.btnTw.transform.localPosition.y + offset);
    }

    /// <summary>
    /// Marks the next ad popup to be skipped before the backup starts.
    /// </summary>
    public void OnBackupBtnTouch()
    {
		StartGameManager.Instance.skipShowAdsPopUp = true;
		SyncingDataController.Instance.BackupDataProgress();
    }

    /// <summary>
    /// Reloads the name and the active currency into the labels, then reapplies the backup-button
    /// layout with the same rule as SetupAvatarBackupServer.
    /// </summary>
    public void RefreshGUI()
    {
        txtName.text = SaveGameManager.SaveDataGame.Name;
        txtBitCoin.text = GetCurrentC().ToString("n0");

        if (FirebaseModuleManagerController.Instance.Authentication_GC.Auth.CurrentUser == null || !SaveGameManager.SaveDataGame.IsSetupSyncData)
        {
            ShowAvatarWithBackUpData();
        }
        else
        {
            ShowAvatarWithoutBackUpData();
        }
    }
    public void LoadAds()
    {
        AdsController.Instance.LoadAllAds();
    }
    /// <summary>
    /// Activates the tree screen first so its fade to opaque is visible, moves it to PostionRoof
    /// and marks home as inactive.
    /// </summary>
    public void MainSCreenFakeInByOpac()
    {
        PanelTree.Instance.gameObject.SetActive(true);
        LeanTween.alphaCanvas(PanelTree.Instance.gameObject.GetComponent<CanvasGroup>(), 1, 0.3f).setOnUpdate((float value) =>
        {
            if (value >= 1)
            {
            }
        });
        PanelTree.Instance.PanelTreeMoveToTarget(PostionRoof);
        StartGameManager.Instance._isBtnHomeActive = false;
    }

    /// <summary>
    /// Fades the tree screen to transparent and deactivates it once the alpha reaches 0. The tree
    /// panel snaps to PostionRoof and home is marked active immediately, without waiting for the
    /// fade.
    /// </summary>
    public void MainSCreenFakeOutByOpac()
    {
        LeanTween.alphaCanvas(PanelTree.Instance.gameObject.GetComponent<CanvasGroup>(), 0, 0.3f).setOnUpdate((float value) =>
        {
            if (value <= 0)
            {
                PanelTree.Instance.gameObject.SetActive(false);
            }
        });
        PanelTreeHabi.transform.SetLocalPositionY(PostionRoof);
        StartGameManager.Instance._isBtnHomeActive = true;

    }
}

/*
 * Drives the player-controlled bug each frame: it kills the bug when it leaves the square map,
 * moves it from the joystick vector, updates the score text and the jump button's cooldown
 * display, and ranks bugs by score to set rank, flags and icons. Jump is gated by a 1.2 second
 * cooldown that UpdateMainRun counts down, so UpdateMainRun must run every frame for the button to
 * recover. Several methods write and read semicolon-separated strings: each writer ends every
 * field with ';', and each reader skips the final empty token and groups the rest into fixed-size
 * records. A static Instance, set in Awake, lets JoystickControl and other code reach the main
 * character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Assets.scripts.Main;

public class MainCharacterController : Character
{
    public static MainCharacterController Instance;
    public bool IsActiveEffect = true;
    public ParticleSystem particleSystemMain;

    #region Title
    public Text txtMainScore;
    public Text txtMainName;
    public Text txtTimeJump;
    #endregion

    #region Main Move Data
    /// <summary>
    /// Seconds left before another jump is allowed; any positive value blocks Jump, and
    /// UpdateMainRun counts it down.
    /// </summary>
    private float _timeDelay = 0;
    private bool _isMagnet = false;

    public Image ImgButtonJump;
    #endregion

    #region Main In Game Score
    public List<int> botRefArea;
    public int MainRank;
    #endregion

    #region Array Bool


    /// <summary>
    /// Becomes true once the cooldown ends, so the button's pop animation plays only once per
    /// cooldown.
    /// </summary>
    private bool _isCanJump = false;

    #endregion

    #region Main Jump
    public Vector3 JumpPosition = Vector3.zero;
    #endregion

    #region Update Top 3
    public int MainFlag;
    #endregion

    public List<int> _listUserIdKilled;

    void Awake()
    {
        Instance = this;
    }

    public override void Jump()
    {
        // Refuses while cooling down or while the pause panel is open; on success the button is
        // dimmed and emptied so the countdown can refill it.
        if (_timeDelay > 0 || PanelPause.Instance._isActive) return;
        base.Jump();
        _timeDelay = 1.2f;
        Color color = ImgButtonJump.color;
        color.a = 0.4f;
        ImgButtonJump.color = color;
        ImgButtonJump.fillAmount = 0;
        _isCanJump = false;
    }

    public void ActiveEffect()
    {
        // Only value 0 shows or hides the particles; 1 and any other value leave them as they are.
        switch (PanelTree.Instance.is_Optimate_Effect)
        {
            case 0:
                if (IsActiveEffect)
                {
                    particleSystemMain.gameObject.SetActive(true);
                    particleSystemMain.Play(true);
                }
                else
                {
                    particleSystemMain.gameObject.SetActive(false);
                }
                break;

            case 1:

                break;
        }

    }

    public void DisActiveEffect()
    {
        particleSystemMain.gameObject.SetActive(false);
    }

    public override void Init(int bugType, int bugOnlineId = -1)
    {
        base.Init(bugType, bugOnlineId);
        // The main bug uses the default model's scale uniformly on all three axes.
        var scale = Vector3.one * PlayerController.Instance.bugDefaultModel.Scale;
        C_Transform.localScale = scale;
        txtMainName.text = BugName;

        // Fresh lists on every Init, so a new round starts with no area ids or kills.
        botRefArea = new List<int>();
        _listUserIdKilled = new List<int>();
        IsActiveEffect = DataMenuToPlay.Instance.IsActiveEffect;
        if (IsActiveEffect)
        {
            ActiveEffect();
        }
        else
        {
            DisActiveEffect();
        }
    }

    public void UpdateMainRun(Vector3 inputVector)
    {
        var mapSize = MapManager.Instance.MapSize;
        // The map is a square from -mapSize to +mapSize on x and y; leaving it kills the bug once,
        // because YouDie guards later frames.
        if (C_Transform.localPosition.x > mapSize || C_Transform.localPosition.y > mapSize ||
            C_Transform.localPosition.x < mapSize * -1 || C_Transform.localPosition.y < mapSize * -1)
        {
            if (!YouDie)
            {
                _isDieByWall = true;
                OnDie((int)ObdaRio.OnDie.WorldOut);

            }
        }
        var XY = inputVector;
        CheckIcon();
        MainFlag = BugFlagId;
        // Only the direction is kept; a zero vector stays zero after Normalize, so no input means
        // no movement.
        XY.Normalize();
        if (!PanelPause.Instance._isActive)
        {
            MainMove(XY);
        }
        // Arrows are refreshed even while the pause panel is open.
        MultiplayerGame.Instance.UpdateArrowMainPos(this.transform);
        if (BugRevenger != null)
        {
            MultiplayerGame.Instance.UpdateArrowKillerPos(BugRevenger.transform);
        }
        #region Update Score
        txtMainScore.text = ((int)bugScore).ToString();
        #endregion
        #region CountDown Jump
        // While time remains, the fill is 1 - delay and the alpha is 1 - delay/2; at 0.6 s left,
        // the fill is 0.4 and the alpha is 0.7.
        _timeDelay -= Time.deltaTime;
        if (_timeDelay < 0)
        {
            Color color = ImgButtonJump.color;
            color.a = 1.0f;
            ImgButtonJump.color = color;
            ImgButtonJump.fillAmount = color.a;
            if (!_isCanJump)
            {
                _isCanJump = true;
                // Scales the button to 1.2 and back over 0.1 s each, then sets its scale to
                // exactly 1.
                LeanTween.scale(ImgButtonJump.gameObject, Vector3.one * 1.2f, 0.1f).setOnComplete(() =>
                {
                    LeanTween.scale(ImgButtonJump.gameObject, Vector3.one, 0.1f).setOnComplete(() =>
                    {
                        ImgButtonJump.gameObject.transform.localScale = Vector3.one;
                    });
                });
            }
        }
        else
        {
            Color color = ImgButtonJump.color;
            color.a = 1f - _timeDelay / 2;
            ImgButtonJump.color = color;
            ImgButtonJump.fillAmount = 1f - _timeDelay;
        }
        #endregion

        UIManager.Instance.UpdatePanelTimeScore();
    }




    #region Update Main To Top
    public Vector3 GetPosition()
    {
        // Drops z so callers get a flat position.
        return new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
    }
    #endregion

    #region Update List BurBOTRef
    public string ListBotRefArea()
    {
        var res = string.Empty;
        var spChar = ";";
        // Each id is followed by ';', so ids 3 and 9 give "3;9;".
        for (int i = 0; i < botRefArea.Count; i++)
        {
            res += botRefArea[i] + spChar;
        }
        return res;
    }
    #endregion

    public List<Vector2> splitInfoBoom(string InfoBoom)
    {
        List<Vector2> _listInfoBoom = new List<Vector2>();
        Vector2 _infoBvector2 = new Vector2();

        char[] spliter = { ';' };
        var Info = InfoBoom.Split(spliter);
        var stepIndex = 0;
        // Stops before the final token, the empty text after a trailing ';'. Tokens are read as x,
        // y pairs, and an unpaired leftover x is dropped.
        for (var inDex = 0; inDex < Info.Length - 1; inDex++)
        {
            switch (stepIndex)
            {
                #region Case 0
                case 0:
                    // The writer formats with the invariant culture, so the text always uses '.'.
                    _infoBvector2.x = float.Parse(Info[inDex], CultureInfo.InvariantCulture);
                break;
                #endregion

                #region Case 1
                case 1:
                    _infoBvector2.y = float.Parse(Info[inDex], CultureInfo.InvariantCulture);
                break;
                #endregion
            }
            stepIndex++;
            if (stepIndex == 2)
            {
                stepIndex = 0;
                var p = new Vector2(_infoBvector2.x, _infoBvector2.y);
                _listInfoBoom.Add(p);
            }

        }
        return _listInfoBoom;
    }

    #region Update User Killed Main
    public string ListUserIdKilled()
    {
        var res = string.Empty;
        var spChar = ";";
        foreach (var item in _listUserIdKilled)
        {
            res += item.ToString() + spChar;
        }
        return res;
    }
    #endregion

    #region Update List User KillerTemp Main
    public List<int> splitListUserIdKilled(string InfoUserKilled)
    {
        List<int> _listId = new List<int>();
        char[] spliter = { ';' };
        var Info = InfoUserKilled.Split(spliter);
        // Same trailing-';' rule as ListUserIdKilled writes, so "4;11;" yields 4 and 11. An empty
        // string yields an empty list, and a non-numeric token makes int.Parse throw.
        for (var inDex = 0; inDex < Info.Length - 1; inDex++)
        {
            _listId.Add(int.Parse(Info[inDex]));
        }
        return _listId;
    }
    #endregion

    #region Update List Bot BurBOTRef
    public string ListInfoBOTRef()
    {
        var res = string.Empty;
        var spChar = ";";
        var X_Y_Exp = "0.00";
        foreach (var item in botRefArea)
        {
            // ListBotSplit[item] holds a start index and an exclusive end index into
            // PlayerManager's players, so each area id expands to a block of bots.
            var startIndex = PlayerManager.Instance.ListBotSplit[item][0];
            var endIndex = PlayerManager.Instance.ListBotSplit[item][1];
            for (int i = startIndex; i < endIndex; i++)
            {
                var _player = PlayerManager.Instance.GetPlayer(i);
                var poX = _player.transform.position.x;
                var poY = _player.transform.position.y;
                var bugExp = _player.BugExp;
                var bugYouDie = _player.YouDie;
                // Writes five fields per bot, with numbers to two decimals in the invariant
                // culture, for example "7;12.35;-4.00;55.10;False;".
                res += _player.BugUserID + spChar +
                       poX.ToString(X_Y_Exp, CultureInfo.InvariantCulture) + spChar +
                       poY.ToString(X_Y_Exp, CultureInfo.InvariantCulture) + spChar +
                       bugExp.ToString(X_Y_Exp, CultureInfo.InvariantCulture) + spChar +
                       bugYouDie + spChar;
            }
        }
        return res;
    }
    #endregion

    #region Split Info BOT BurBOTRef
    public List<GameSessionUser> splitInfoBOTRef(string InfoBOTRef)
    {
        List<GameSessionUser> _list = new List<GameSessionUser>();
        RefBOTModel _refBot = new RefBOTModel();

        char[] spliter = { ';' };
        var Info = InfoBOTRef.Split(spliter);
        var stepIndex = 0;

        // Reads fields in the order ListInfoBOTRef writes them and emits a user after every fifth
        // field. bool.Parse accepts the "True"/"False" that bool formatting produces. A partial
        // record at the end is dropped, and _refBot is reused across records.
        for (var inDex = 0; inDex < Info.Length - 1; inDex++)
        {
            switch (stepIndex)
            {
                #region Case 0
                case 0:
                    _refBot.UserID = int.Parse(Info[inDex]);
                    break;
                #endregion

                #region Case 1
                case 1:
                    _refBot.PoX = float.Parse(Info[inDex], CultureInfo.InvariantCulture);
                    break;
                #endregion

                #region Case 2
                case 2:
                    _refBot.PoY = float.Parse(Info[inDex], CultureInfo.InvariantCulture);
                    break;
                #endregion

                #region Case 3
                case 3:
                    _refBot.BugExp = float.Parse(Info[inDex], CultureInfo.InvariantCulture);
                    break;
                #endregion

                #region Case 4
                case 4:
                    _refBot.BugDie = bool.Parse(Info[inDex]);
                    break;
                #endregion
            }
            stepIndex++;
            if (stepIndex == 5)
            {
                stepIndex = 0;
                GameSessionUser user = new GameSessionUser();
                user.SetUserId(_refBot.UserID);
                user.SetPosition(new Vector3(_refBot.PoX, _refBot.PoY, 0));
                user.SetBugExp(_refBot.BugExp);
                user.SetYouDie(_refBot.BugDie);
                _list.Add(user);
            }

        }
        return _list;
    }
    #endregion

    #region Check Touch Jump
    public void CheckJumpTouch()
    {
        var touchArray = Input.touches;
        var touchLenth = touchArray.Length;
        for (int i = 0; i < touchLenth; i++)
        {
            var touch = touchArray[i];
            if (touch.phase == TouchPhase.Began)
            {
                // Any touch that begins right of x = 650 pixels jumps; the return limits this to
                // one jump per call.
                if (touch.position.x > 650)
                {
                    Jump();
                    return;
                }
            }
        }
    }
    #endregion

    #region Update Main Top
    public int UpdateMainTop()
    {
        // Returns a 1-based rank by descending score, or 0 if this bug is absent; the
        // second-highest score returns 2.
        var listOrder = PlayerController.Instance.listPosition.OrderByDescending(id => id.character.bugScore).ToList();

        for (int i = 0; i < listOrder.Count; i++)
        {
            if (bugPositonModel.bugID == listOrder[i].bugID)
            {
                return i + 1;
            }
        }
        return 0;
    }
    #endregion

    #region Random Flag For Bot
    public void RandomFlagForBot()
    {
        var listOrder = PlayerController.Instance.listPosition.OrderByDescending(id => id.character.bugScore).ToList();
        // Walks the first GetTotalBot entries in score order and gives each character whose
        // BugType is not 0 a flag from 1 up to spriteCount - 1, since integer Random.Range
        // excludes its maximum.
        for (int i = 0; i < PlayerController.Instance.GetTotalBot(); i++)
        {
            if (listOrder[i].character.BugType != 0)
            {
                var flagId = UnityEngine.Random.Range(1, ScoreManager.Instance.AtlasFlag.spriteCount);
                if (BugFlagId >= 0)
                {
                    // Range(1, 100) yields 1 to 99, so 49 in 99 draws copy the main bug's flag
                    // when BugFlagId is 0 or more.
                    var chance = UnityEngine.Random.Range(1, 100);
                    if (chance < 50)
                    {
                        flagId = BugFlagId;
                    }
                }
                listOrder[i].character.BugFlagId = flagId;
            }
        }
    }
    #endregion

    #region Invisible Bug
    public void InvisBug()
    {
        // The guard makes repeated calls no-ops; the flag flips at once, not when the half-second
        // fade ends.
        if (_isInvisBug) return;
        var bugRenderer = BugRenderer;
        var rendererBeardLeft = BugBeardLeft;
        var rendererBeardRight = BugBeardRight;
        var rendererShadow = ShadowRenderer;
        var textName = NameBugManager.Instance._listText[BugID];
        // Body, beards and name fade from alpha 1 to 0, while the shadow fades from 0.4, each over
        // 0.5 s.
        LeanTween.value(1f, 0f, 0.5f).setEaseLinear().setOnUpdate((float value) =>
        {
            var color = new Color(1f, 1f, 1f, value);
            bugRenderer.color = color;
            rendererBeardLeft.color = color;
            rendererBeardRight.color = color;
            textName.color = color;
        });
        LeanTween.value(0.4f, 0f, 0.5f).setEaseLinear().setOnUpdate((float value) =>
        {
            var color = new Color(1f, 1f, 1f, value);
            rendererShadow.color = color;
        });
        _isInvisBug = true;
    }

    public void InvisAppearBug()
    {
        if (!_isInvisBug) return;
        var bugRenderer = BugRenderer;
        var rendererBeardLeft = BugBeardLeft;
        var rendererBeardRight = BugBeardRight;
        var rendererShadow = ShadowRenderer;
        var textName = NameBugManager.Instance._listText[BugID];
        // Reappears at alpha 0.8, not 1, with the shadow back at 0.4.
        LeanTween.value(0f, 0.8f, 0.5f).setEaseLinear().setOnUpdate((float value) =>
        {
            var color = new Color(1f, 1f, 1f, value);
            bugRenderer.color = color;
            rendererBeardLeft.color = color;
            rendererBeardRight.color = color;
            textName.color = color;
        });
        LeanTween.value(0f, 0.4f, 0.5f).setEaseLinear().setOnUpdate((float value) =>
        {
            var color = new Color(1f, 1f, 1f, value);
            rendererShadow.color = color;
        });
        _isInvisBug = false;
    }
    #endregion

    #region Magnet Bug Main
    public void MagnetBug()
    {
        // No pulling while dead or mid-jump.
        if (YouDie || Jumped) return;
        _isMagnet = true;
        var listFood = FoodManager.Instance._listFood;
        float sizeAdd = 0;
        float speed = 0;
        if (BugExp < 40)
        {
            sizeAdd = 0.8f;
            speed = 0.25f;
        }
        else if (BugExp < 80)
        {
            sizeAdd = 1.0f;
            speed = 0.25f;
        }
        else
        {
            sizeAdd = 1.0f;
            speed = 0.4f;
        }

        foreach (var item in listFood)
        {
            // Only food in state 0 is considered.
            if (item.foodState == 0)
            {
                var distance = Vector3.Distance(this.transform.position, item.foodObj.transform.position);
                // Radius and food size are each divided by 100, and a fixed 30 margin is added to
                // the check; a combined range of 2.5 pulls food within 32.5 units.
                var range = GetR() / 100 + item.foodSize / 100;
                if (distance < range + 30)
                {
                    // range is passed to MoveToMain, and the completion callback does nothing.
                    StartCoroutine(GameObjectHelper.Instance.MoveToMain(item.gameObject, this.gameObject, range, (isDone) =>
                    {
                    }));
                }
            }
        }
        _isMagnet = false;
    }
    #endregion

    #region This Is Heart Code

    #region Update Main Flag
    public void CheckIcon()
    {
        // MainRank is 0-based here, unlike UpdateMainTop's 1-based result.
        var listOrder = PlayerController.Instance.listPosition.OrderByDescending(id => id.character.bugScore).ToList();
        for (int i = 0; i < listOrder.Count; i++)
        {
            BugPositonModel listPoi = listOrder[i];
            if (listPoi.character.BugID == BugID)
            {
                MainRank = i;
            }
            if (listPoi.character.YouDie)
            {
                continue;
            }
            // The icon pass runs only once a top-1 bug exists. Dead bugs and the top three are
            // skipped, the revenger gets TopNumber 5, and every other bug has its icon hidden and
            // TopNumber set to -1.
            if (PlayerController.Instance.BugTop1 != null)
            {
                if (PlayerController.Instance.BugTop1.BugID == listPoi.bugID ||
                    PlayerController.Instance.BugTop2.BugID == listPoi.bugID ||
                    PlayerController.Instance.BugTop3.BugID == listPoi.bugID)
                {
                    continue;
                }
                if (BugRevenger != null && BugRevenger.BugID == listPoi.bugID)
                {
                    listPoi.character.TopNumber = 5;
                }
                else
                {

                    NameBugManager.Instance.HideIcon(listPoi.character);
                    listPoi.character.TopNumber = -1;
                }
            }
        }
    }
    #endregion

    #endregion

    #region Get Main Score
    public int GetMainCharacterScore()
    {
        // Truncates toward zero, matching the score text.
        return ((int)(bugScore));
    }

    #endregion
}

/*
 * Drives one bug that is not the local main character, either as an AI bot or as a mirror of a
 * remote player whose state arrives in DataServer. For bots, UpdateRefBOT runs MoveAction each
 * frame, which tries the modes in a fixed order: protect, then kill, then run away, and eats when
 * none of them applies. Every mode steers the same way: MoveToSomeWhere builds a unit direction in
 * _forceMoveTaget, a Lerp moves _forceMove toward it, and MainMove gets the result. For online
 * players, UpdatePlayer reads DataServer each frame, handles death, and then either kills the main
 * character or smooths toward the server position. The modes share _state, _forceMove, vectorTo
 * and MainChar, so a value left by one mode carries into the next.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Globalization;
using MEC;
using Assets.scripts.Main;

public class PlayerCharacter : Character
{
    /// <summary>
    /// Server-side state for an online bug; UpdatePlayer and the online move methods read position,
    /// exp, death and killed ids from it, and they do nothing while it is null.
    /// </summary>
    public GameSessionUser DataServer;
    /// <summary>
    /// While true, MoveActionPlayer calls JumpPlayer every frame, and JumpPlayer's 1.5 s cooldown
    /// limits this to one jump per cooldown.
    /// </summary>
    public bool _isjumpedServer = false;
    /// <summary>
    /// Used two ways: online it is a cooldown that JumpPlayer sets and MoveActionPlayer counts
    /// down; in bot kill mode it is an accumulator that MoveOfKill compares with NumberJump.
    /// </summary>
    private float _timeDelayJump;
    private bool _isKillDone;
    Vector3 OldPositionJump = Vector3.zero;
    /// <summary>
    /// Set each frame by MoveActionPlayer from the camera-range test in MoveNomal; it decides
    /// whether death is delayed and whether the bug snaps to the server position.
    /// </summary>
    bool _isMainSeeYou = true;
    #region BugAI
    /// <summary>
    /// InitBot overwrites every tuning field below, so inspector values only hold until init. The
    /// distance fields are multiplied by GetR()/100, so the reach grows with the bug's size.
    /// </summary>
    [Header("**_Bug AI Settings_**")]
    [Header("Vùng tìm kiếm food Ani")]
    public float SearchArea = 4f;
    [Header("Vùng tìm kiếm food Thường")]
    public int NomalFoodArea = 8;
    [Header("Vùng tìm kiếm Bug")]
    public float BugArea = 4f;
    [Header("food / Bug Taget")]
    public float numberFoodBug = 8f;
    [Header("Chỉ nhảy chính xác")]
    public float Accuracy = 0.2f;
    [Header("Chỉ số nhảy né")]
    public int DodgePersent = 50;
    [Header("Vùng kích hoạt né")]
    public float DodgeArea = 2.5f;
    [Header("Vùng chạy")]
    public float AvoidArea = 6f;
    [Header("Thuốc tăng trưởng")]
    public float FoodMultiply = 1f;
    [Header("Exp Default")]
    public float ExpDefault = 10f;

    private float _timeDelayKill = 2f;
    private float offSetMain = 20f;
    private float MapSizeDie = 200f;
    /// <summary>
    /// Length of one kill-mode run; MoveOfKill redraws it from 0..3 s and counts it down.
    /// </summary>
    private float _timeDelayMove = 4.5f;
    private float _timeBlockKillTaget = 2f;

    /// <summary>
    /// Nearest other live bug with exp at or below this one within the scaled BugArea, refreshed on
    /// each MoveAction through areaCheckingBOT; null when there is none.
    /// </summary>
    BugPositonModel TagetKillBug;
    BugAI bugAIDesign;

    /// <summary>
    /// The *Done flags guard each check: they are cleared at the start and set again at the end.
    /// </summary>
    private bool _isKillModeActive = false, _isUpdateTagetDone = true;

    /// <summary>
    /// The move modes here use only Idel and Run: Idel picks a new direction and duration, and Run
    /// counts that duration down and then returns to Idel.
    /// </summary>
    enum State
    {
        Idel,
        Run,
        Jump,
        NoJump,
        Die
    }
    /// <summary>
    /// Shared by the protect, kill and run-away modes, so after a mode switch the new mode
    /// continues the old countdown until it reaches Idel.
    /// </summary>
    State _state;
    int presentKiller = 30;
    /// <summary>
    /// Holds the DodgePersent chosen in InitBot; MoveAction copies it back into DodgePersent
    /// whenever it falls through to eat mode.
    /// </summary>
    int presentProtectRoof;

    /// <summary>
    /// Seconds that _timeDelayJump must build up before MoveOfKill tries a jump; redrawn from 0..3
    /// at the start of each kill run.
    /// </summary>
    float NumberJump;
    private bool _isStop = false;
    private bool _isSeted = false;
    bool _isCheckFoodDone = true;


    /// <summary>
    /// 40x40 food grid that getBestList takes from SearchFoodManager; each cell is read for sumExp
    /// and a random food index.
    /// </summary>
    SearchFoodModel[,] MatrixSearchFood;
    List<MatrixModel> listSearchSight;
    /// <summary>
    /// Built in InitBot with angleNumber entries; GetNewRunWay uses each index as a direction slot
    /// and needs the list filled before it runs.
    /// </summary>
    private List<Vector3> _listCircle = new List<Vector3>();
    int angleNumber = 36;

    private bool _isFoodAni;
    float _timeBlockEatFood = 2f;
    BugPositonModel MainChar;
    bool _isMakeDecisionDone = true;
    bool _isCheckFoodAniDone = true;
    /// <summary>
    /// Countdown of the current flee run, drawn from 3..5 s when a run starts.
    /// </summary>
    float _timeRunAway;
    float _timeDelayJumpFoodAni = 0f;
    bool _isActiveModeKillByTime = true;
    bool _isCheckBigBugDone = true;
    bool _isCheckProtectDone = true;
    bool _isProtectModeActive = false;
    bool _isRunAwayModeActive = false;

    bool _isUpdateSearchSightDone = true;
    /// <summary>
    /// Cooldown for JumpBOT, counted down in MoveAction; it is set to 1.2 s after a jump and to 0.5
    /// s after a failed dodge roll.
    /// </summary>
    float _timeDelayAfterJump = 1.5f;
    bool _isKillMainDone = true;
    /// <summary>
    /// Interval timer, 0.2 s, for the stuck check in MoveActionPlayer.
    /// </summary>
    float timeCheckIdle = 0.2f;

    /// <summary>
    /// Per-frame entry point for a bot.
    /// </summary>
    public void UpdateRefBOT()
    {
        MoveAction();
    }

    /// <summary>
    /// A jump is refused while the cooldown runs; when the protect flag is set, a dodge roll must
    /// also pass first.
    /// </summary>
    public void JumpBOT()
    {
        if(_timeDelayAfterJump > 0)
        {
            return;
        }
        if (_isProtectModeActive)
        {
            // Example: DodgePersent 50 and a roll of 73 give no jump and a 0.5 s wait; a roll of
            // 50 or less jumps.
            int skillRandom = Random.Range(0, 100);
            if (skillRandom > DodgePersent)
            {
                _timeDelayAfterJump = 0.5f;
                return;
            }
        }
        base.Jump();
        _timeDelayAfterJump = 1.2f;
    }

    /// <summary>
    /// Raises DodgeArea so that protect mode reacts from much farther away, because the trigger
    /// distance is GetR()/100 * DodgeArea.
    /// </summary>
    public void UpLevelBOT()
    {
        DodgeArea = Random.Range(80f, 100f);
    }

    /// <summary>
    /// Fills the AI tuning values from one of two sources, sets up the direction circle, then runs
    /// base init and sets the starting exp.
    /// </summary>
    public void InitBot(int bugType, int bugOnlineId)
    {
        // Generic bots draw each value between the min and max models; Unity's int Random.Range
        // leaves out its max, so NomalFoodArea and DodgePersent never reach the max, while float
        // values can.
        if (bugType == (int)global::BugType.BugBot)
        {
            BugAIModel MaxPoint = PlayerManager.Instance.bugMaxModel;
            BugAIModel MinPoint = PlayerManager.Instance.bugMinModel;

            SearchArea = Random.Range(MinPoint.SearchArea, MaxPoint.SearchArea);
            NomalFoodArea = Random.Range(MinPoint.NomalFoodArea, MaxPoint.NomalFoodArea);
            BugArea = Random.Range(MinPoint.BugArea, MaxPoint.BugArea);
            numberFoodBug = Random.Range(MinPoint.numberFoodBug, MaxPoint.numberFoodBug);
            Accuracy = Random.Range(MinPoint.Accuracy, MaxPoint.Accuracy);
            DodgePersent = Random.Range(MinPoint.DodgePersent, MaxPoint.DodgePersent);
            DodgeArea = Random.Range(MinPoint.DodgeArea, MaxPoint.DodgeArea);
            AvoidArea = Random.Range(MinPoint.AvoidArea, MaxPoint.AvoidArea);
            FoodMultiply = Random.Range(MinPoint.FoodMultiply, MaxPoint.FoodMultiply);
            ExpDefault = Random.Range(MinPoint.ExpDefault, MaxPoint.ExpDefault);
        }
        else
        {
            // Other types read a design row at bugType - 1; the strings are parsed with the
            // invariant culture, so '.' is the decimal separator.
            bugAIDesign = PlayerManager.Instance.GetBugAIItemList().itemList[bugType - 1];
            SearchArea = float.Parse(bugAIDesign.SearchArea, CultureInfo.InvariantCulture);
            NomalFoodArea = DesignHelper.ExcelToInt(bugAIDesign.NomalFoodArea);
            BugArea = float.Parse(bugAIDesign.BugArea, CultureInfo.InvariantCulture);
            numberFoodBug = float.Parse(bugAIDesign.numberFoodBug, CultureInfo.InvariantCulture);
            Accuracy = float.Parse(bugAIDesign.Accuracy, CultureInfo.InvariantCulture);
            DodgePersent = DesignHelper.ExcelToInt(bugAIDesign.DodgePersent);
            DodgeArea = float.Parse(bugAIDesign.DodgeArea, CultureInfo.InvariantCulture);
            AvoidArea = float.Parse(bugAIDesign.AvoidArea, CultureInfo.InvariantCulture);
            FoodMultiply = float.Parse(bugAIDesign.FoodMultiply, CultureInfo.InvariantCulture);
            ExpDefault = float.Parse(bugAIDesign.ExpDefault, CultureInfo.InvariantCulture);
        }

        TagetKillBug = null;
        MainChar = null;
        _listCircle = GameObjectHelper.GetVectorCircle(angleNumber, 100f);

        _timeDelayKill = 2f;
        // Must come after DodgePersent is set, because MoveAction later restores DodgePersent from
        // this value.
        presentProtectRoof = DodgePersent;
        foodMultiply = FoodMultiply;

        // BugExp is assigned after base.Init, so it replaces whatever value Init leaves.
        base.Init(bugType, bugOnlineId);
        BugExp = ExpDefault;
        UplevelFirst();
    }

    #region BotOutMapFood
    /// <summary>
    /// Kills the bug with the WorldOut reason once its local x or y leaves the square from -MapSize
    /// to +MapSize; the YouDie check keeps it from dying twice.
    /// </summary>
    public void botOutMapFood()
    {
        float MapScale = MapManager.Instance.MapSize;
        if (C_Transform.localPosition.x > MapScale || C_Transform.localPosition.y > MapScale || C_Transform.localPosition.x < MapScale * -1 || C_Transform.localPosition.y < MapScale * -1)
        {
            if (!YouDie)
            {
                OnDie((int)ObdaRio.OnDie.WorldOut);
            }
        }
    }
    #endregion

    #region BOTAction
    /// <summary>
    /// The jump cooldown is reduced before the checks, so a JumpBOT call from checkProtectMode sees
    /// the current value. The out-of-map check runs whatever mode was chosen.
    /// </summary>
    public void MoveAction()
    {
        if (YouDie) return;
        _timeDelayAfterJump -= Time.deltaTime;


        checkProtectMode();
        if (_isProtectModeActive)
        {
            MovePK();
        }
        else
        {
            checkModeKillActive();
            if (_isKillModeActive)
            {
                MoveOfKill();
            }
            else
            {
                CheckBugBig();
                if (_isRunAwayModeActive)
                {
                    MoveRunAway();
                }
                else
                {
                    // Eat mode restores the dodge chance from init.
                    DodgePersent = presentProtectRoof;
                    MoveOfEat();
                }
            }
        }
       botOutMapFood();
    }
    #endregion

    #region ModeProtect
    /// <summary>
    /// Looks through the other live bugs for one with strictly higher exp that is jumping within
    /// DodgeArea scaled by this bug's radius. The first one found is stored in MainChar, and
    /// JumpBOT is called while the protect flag is set, so its dodge roll applies.
    /// </summary>
    public void checkProtectMode()
    {
        if (!_isCheckProtectDone) return;
        _isCheckProtectDone = false;
        List<BugPositonModel> listBugPosition = PlayerController.Instance.listPosition;
        for (int i = 0; i < listBugPosition.Count; i++)
        {
            BugPositonModel gobj = listBugPosition[i];
            if (gobj.bugID == this.bugPositonModel.bugID)
            {
                continue;
            }
            if (gobj.character.YouDie)
            {
                continue;
            }

            // Bugs with equal or lower exp are no threat and are passed over.
            if (this.BugExp > gobj.character.BugExp || this.BugExp == gobj.character.BugExp)
            {

            }
            else
            {
                if (!YouDie && !gobj.character.YouDie)
                {
                    Vector2 vectPrey = new Vector2(gobj.character.transform.position.x, gobj.character.transform.position.y);
                    Vector2 vectBot = new Vector2(this.transform.position.x, this.transform.position.y);
                    float distance = Vector2.Distance(vectPrey, vectBot);
                    // Example: GetR() 150 gives 1.5, so with DodgeArea 2.5 the threat must be
                    // closer than 3.75 units.
                    float changeLocalScaletoR = this.GetR() / 100f;
                    if (distance < (changeLocalScaletoR * DodgeArea))
                    {
                        if (gobj.character.Jumped)
                        {
                            _isProtectModeActive = true;
                            MainChar = gobj;
                            JumpBOT();
                            _isCheckProtectDone = true;
                            break;
                        }
                    }
                }
            }
        }
        _isProtectModeActive = false;
        _isCheckProtectDone = true;
    }

    /// <summary>
    /// Idel starts a flee run of 3..5 s in the direction from GetNewRunWay, which needs MainChar
    /// set. Run moves _forceMove 20% of the way toward vectorRunAway each frame until the time runs
    /// out.
    /// </summary>
    public void MovePK()
    {
        if (_state == State.Idel)
        {
            _timeRunAway = Random.Range(3f, 5f);
            int random = Random.Range(0, angleNumber);
            GetNewRunWay();
            _state = State.Run;
        }
        else
        {
            if (_state == State.Run)
            {
                _timeRunAway -= Time.deltaTime;
                if (_timeRunAway <= 0)
                {
                    _state = State.Idel;
                }
                float forceSmooth = 0.2f;                                                                                                       //Change vector movement
                Vector3 vector = Vector3.Lerp(_forceMove, vectorRunAway, forceSmooth);
                _forceMove.x = vector.x;
                _forceMove.y = vector.y;
                MainMove(_forceMove);

            }
        }

    }
    #endregion

    #region ModeKillBug
    /// <summary>
    /// Collects other live bugs whose exp is at or below this bug's and that lie within BugArea
    /// scaled by its own radius, and keeps the nearest as TagetKillBug, or null if there is none.
    /// </summary>
    public void areaCheckingBOT()
    {
        if (YouDie) return;
        if (!_isUpdateTagetDone)
        {
            return;
        }
        _isUpdateTagetDone = false;

        List<BugPositonModel> listBugPosition = PlayerController.Instance.listPosition;
        List<BugPositonModel> listBugPositionTaget = new List<BugPositonModel>();
        for (int i = 0; i < listBugPosition.Count; i++)
        {
            BugPositonModel gobj = listBugPosition[i];
            if (gobj.bugID == this.bugPositonModel.bugID)
            {
                continue;
            }
            if (gobj.character.YouDie)
            {
                continue;
            }
            if (this.BugExp > gobj.character.BugExp || this.BugExp == gobj.character.BugExp)
            {
                if (!YouDie && !gobj.character.YouDie)
                {
                    float distance = PlayerController.Instance.BugDistance(base.transform.position, gobj.character.transform.position);
                    float changeLocalScaletoR = this.GetR() / 100f;
                    if (distance < (changeLocalScaletoR * BugArea))
                    {
                        listBugPositionTaget.Add(gobj);
                    }
                }
            }
        }
        // A linear scan for the minimum; on equal distances the earlier entry is kept.
        if (listBugPositionTaget.Count > 0)
        {
            float ClosetDistance = PlayerController.Instance.BugDistance(base.transform.position, listBugPositionTaget[0].character.transform.position);
            int IndexResult = 0;
            if (listBugPositionTaget.Count == 1)
            {
            }
            else
            {
                for (int i = 1; i < listBugPositionTaget.Count; i++)
                {
                    BugPositonModel gobj = listBugPositionTaget[i];
                    float newDistance = PlayerController.Instance.BugDistance(base.transform.position, gobj.character.transform.position);
                    if (newDistance < ClosetDistance)
                    {
                        ClosetDistance = newDistance;
                        IndexResult = i;
                    }
                }
            }
            TagetKillBug = listBugPositionTaget[IndexResult];
        }
        else
        {
            TagetKillBug = null;
        }
        _isUpdateTagetDone = true;
    }


    /// <summary>
    /// After choosing the target, adds up the exp of animated food in state 0 within the scaled
    /// SearchArea. Example: foods worth 3 and 2 give 5, and with numberFoodBug 8 that is 40, so a
    /// target with exp 35 is left alone and food wins, while a target with 50 can still be hunted.
    /// </summary>
    public void checkModeKillActive()
    {
        areaCheckingBOT();
        if (TagetKillBug == null)
        {
            _isKillModeActive = false;
            return;
        }
        List<FoodModel> list = FoodManager.Instance._listFoodAni;
        List<FoodModel> listNew = new List<FoodModel>();

        float sumFoodAni = 0f;
        for (int i = list.Count - 1; i > -1; i--)
        {
            FoodModel food = list[i];
            if (food.foodState == 0)
            {
                float distance = Vector3.Distance(food.foodObj.transform.localPosition, this.transform.position);
                float changeLocalScaletoR = this.GetR() / 100f;
                if (distance < (changeLocalScaletoR * SearchArea))
                {
                    sumFoodAni += food.foodExp;
                }
            }
        }

        if ((sumFoodAni * numberFoodBug) > TagetKillBug.character.BugExp)
        {
            _isKillModeActive = false;
            return;
        }

        // Needs strictly greater exp, so a target of equal exp chosen by areaCheckingBOT never
        // turns kill mode on.
        if (this.BugExp > TagetKillBug.character.BugExp && !TagetKillBug.character.YouDie)
        {
            Vector2 vectPrey = new Vector2(TagetKillBug.character.transform.position.x, TagetKillBug.character.transform.position.y);
            Vector2 vectBot = new Vector2(this.transform.position.x, this.transform.position.y);
            float distance = Vector2.Distance(vectPrey, vectBot);
            float changeLocalScaletoR = this.GetR() / 100f;
            if (distance < (changeLocalScaletoR * BugArea))
            {
                _isKillModeActive = true;
            }
            else
            {
                _isKillModeActive = false;
            }
        }
        else
        {
            _isKillModeActive = false;
        }
    }

    /// <summary>
    /// Idel draws the jump threshold and run length and aims at the target; Run counts down and
    /// steers. A jump is then tried once enough time has built up and the target is within range.
    /// </summary>
    public void MoveOfKill()
    {
        if (YouDie) return;
        if (_state == State.Idel)
        {
            NumberJump = Random.Range(0, 3f);
            _timeDelayMove = Random.Range(0f, 3f);
            MoveToSomeWhere(C_Transform.position, TagetKillBug.character.C_Transform.position);
            _state = State.Run;
        }
        else
        {
            if (_state == State.Run)
            {
                _timeDelayMove -= Time.deltaTime;

                if (_timeDelayMove <= 0)
                {
                    _state = State.Idel;
                }

                // While airborne it re-aims at the target's current position each frame and closes
                // an Accuracy fraction of the gap, so 0.2 moves 20% per frame and 1 snaps at once.
                // On the ground a fixed 0.1 is used.
                if (Jumped)
                {
                    MoveToSomeWhere(C_Transform.position, TagetKillBug.character.C_Transform.position);
                    float smoothSpeed = Accuracy;
                    Vector3 vectorScaleA = Vector3.Lerp(_forceMove, _forceMoveTaget, Accuracy);
                    _forceMove.x = vectorScaleA.x;
                    _forceMove.y = vectorScaleA.y;
                }
                else
                {
                    float smoothSpeed = 0.1f;
                    Vector3 vectorA = Vector3.Lerp(_forceMove, _forceMoveTaget, smoothSpeed);

                    _forceMove.x = vectorA.x;
                    _forceMove.y = vectorA.y;
                }

                MainMove(_forceMove);
            }
        }
        // The accumulator is reset only when a jump is tried, even if JumpBOT then refuses because
        // of its own cooldown.
        _timeDelayJump += Time.deltaTime;
        if (_timeDelayJump > NumberJump)
        {
            Vector2 vectPrey = new Vector2(TagetKillBug.character.transform.position.x, TagetKillBug.character.transform.position.y);
            Vector2 vectBot = new Vector2(this.transform.position.x, this.transform.position.y);
            float distance = Vector2.Distance(vectPrey, vectBot);
            // The range uses both radii. Example: target GetR 100 and own GetR 200 give 1 + 2 = 3,
            // so with BugArea 4 the jump starts within 12 units.
            float changeLocalScaletoR = (TagetKillBug.character.GetR() / 100f) + (this.GetR() / 100f);
            if (distance < (changeLocalScaletoR * BugArea))
            {
                JumpBOT();
                _timeDelayJump = 0;
            }
        }
    }
    #endregion
    #region ModeProtect
    /// <summary>
    /// Turns the flight direction from MainChar into a slot in _listCircle with some random spread,
    /// and stores that circle entry in vectorRunAway. MainChar and the circle from InitBot must
    /// both be set.
    /// </summary>
    public void GetNewRunWay()
    {
        int angleMain = 0;
        // Direction from the threat's jump vector to this bug; the nearest slot to it is searched
        // below.
        Vector3 vectorA = this.transform.localPosition - MainChar.character.vectorMoveJump;
        vectorA.Normalize();

        // Linear search for the slot with the smallest angle to vectorA; on ties the lower index
        // is kept.
        float angle = Vector3.Angle(_listCircle[0], vectorA);
        for (int i = 1; i < angleNumber; i++)
        {
            float testAngle = Vector3.Angle(_listCircle[i], vectorA);
            if (testAngle < angle)
            {
                angle = testAngle;
                angleMain = i;
            }
        }

        // Picks a random slot near angleMain, wrapping at both ends so the index stays in 0..35.
        // Example: angleMain 2 draws 2..11; 2, 3 and 4 become 33, 34 and 35, and 5..11 become
        // 0..6.
        int angleRunMerge = angleMain;
        int deltaAngle = 5;
        if (angleMain < 5)
        {
            angleRunMerge = Random.Range(angleMain, angleMain + 10);
            if (angleRunMerge < 5)
            {
                angleRunMerge = 31 + angleRunMerge;
            }
            else
            {
                angleRunMerge = angleRunMerge - deltaAngle;
            }
        }
        else if (angleMain > 30)
        {
            angleRunMerge = Random.Range(angleMain - 31, 10 + (angleMain - 31));
            if (angleRunMerge < 10)
            {
                angleRunMerge = 26 + angleRunMerge;
            }
            else
            {
                angleRunMerge = angleRunMerge - 10;
            }
        }
        else
        {
            // Middle slots take angleMain-5 to angleMain+4, because Unity's int Random.Range
            // leaves out its max.
            angleRunMerge = Random.Range(angleMain - deltaAngle, angleMain + deltaAngle);
        }
        vectorRunAway = _listCircle[angleRunMerge];
    }

    /// <summary>
    /// Same run logic as MovePK, but MainChar here is the nearest bigger bug that CheckBugBig
    /// chose.
    /// </summary>
    public void MoveRunAway()
    {
        if (_state == State.Idel)
        {
            _timeRunAway = Random.Range(3f, 5f);
            int random = Random.Range(0, angleNumber);
            GetNewRunWay();
            _state = State.Run;
        }
        else
        {
            if (_state == State.Run)
            {
                _timeRunAway -= Time.deltaTime;
                if (_timeRunAway <= 0)
                {
                    _state = State.Idel;
                }
                float forceSmooth = 0.2f;
                Vector3 vector = Vector3.Lerp(_forceMove, vectorRunAway, forceSmooth);
                _forceMove.x = vector.x;
                _forceMove.y = vector.y;
                MainMove(_forceMove);
            }
        }
    }
    #endregion

    #region ModeEat
    /// <summary>
    /// vectorTo is the current goal; vectorToUnreal is an in-between steering point that is pulled
    /// toward vectorTo each frame, so turns come out smooth.
    /// </summary>
    private Vector3 vectorFrom, vectorTo, vectorToUnreal, vectorRunAway, vectorPK;
    /// <summary>
    /// The first call picks a goal. After that, nearby animated food takes over the goal if there
    /// is any; otherwise a new goal is picked on arrival or when the goal is too far. The steering
    /// point then moves toward the goal and the bug moves.
    /// </summary>
    public void MoveOfEat()
    {
        if (YouDie)
        {
            _isSeted = false;
            _isStop = false;
            return;
        }
        // getBestList clears _isStop again before it returns.
        if (_isStop)
        {
            return;
        }

        vectorFrom = new Vector3(C_Transform.position.x, C_Transform.position.y, 0);
        if (!_isSeted)
        {
            _isSeted = true;
            getBestList();
            MoveToSomeWhere(vectorFrom, vectorTo);
        }
        else
        {
            // When CheckFoodAni finds no animated food at all, it leaves its guard cleared, so the
            // next call returns false without scanning.
            _isFoodAni = CheckFoodAni();
            if (_isFoodAni)
            {
                _timeDelayJumpFoodAni -= Time.deltaTime;
                float smoothSpeed = 0.5f;
                // Moves the steering point halfway to the food goal each frame.
                Vector3 vector = Vector3.Lerp(vectorToUnreal, vectorTo, smoothSpeed);
                vectorToUnreal.x = vector.x;
                vectorToUnreal.y = vector.y;
            }
            else
            {
                vectorFrom = new Vector3(C_Transform.position.x, C_Transform.position.y, 0);

                float distance = Vector3.Distance(vectorFrom, vectorTo);
                // Picks a new goal within 1 unit of the goal or beyond 30 units.
                if (distance < 1f || distance > 30f)
                {
                    _isStop = true;
                    getBestList();
                    // Jitter grows with the coordinate itself: for vectorTo.x = 10 the point lands
                    // between 10 and 12.
                    vectorToUnreal.x = vectorTo.x + Random.Range(0, vectorTo.x * 0.2f);
                    vectorToUnreal.y = vectorTo.y + Random.Range(0, vectorTo.y * 0.2f);
                }
                // Example: distance 4 gives t = 0.25. Below 1 unit t goes above 1, and
                // Vector3.Lerp clamps it to 1.
                float smoothSpeed = 1f / distance;                                                                       //if move slowly, smoothSpeed low
                Vector3 vector = Vector3.Lerp(vectorToUnreal, vectorTo, smoothSpeed);
                vectorToUnreal.x = vector.x;
                vectorToUnreal.y = vector.y;
            }
            MoveToSomeWhere(vectorFrom, vectorToUnreal);
            UpdateVectorMove();                                                                                             //MainMove
            MainMove(_forceMove);
        }
    }



    /// <summary>
    /// Scans the cells around the bug for the highest sumExp, takes a random food from that cell
    /// and makes it vectorTo. With no cells or no food, PurpleAlocasia stays where it is and other
    /// types head for the main character.
    /// </summary>
    public void getBestList()
    {
        MatrixSearchFood = SearchFoodManager.Instance.MatrixSearchFood;

        setSearchSight();

        // Other types scan all 9 or 25 cells; for PurpleAlocasia the configured count limits how
        // many entries are scanned, in list order.
        if (BugType != (int)global::BugType.PurpleAlocasia)
        {
            NomalFoodArea = listSearchSight.Count;
        }
        if (NomalFoodArea < 1)
        {
            if (BugType == (int)global::BugType.PurpleAlocasia)
            {
                vectorTo = C_Transform.position;
            }
            else
            {
                vectorTo = new Vector3(MainCharacterController.Instance.C_Transform.position.x, MainCharacterController.Instance.C_Transform.position.y, 0);
            }
            MoveToSomeWhere(vectorFrom, vectorTo);
            _isStop = false;
            return;
        };
        int bestRow = 0;
        int bestColumn = 0;
        float bestExp = -1;
        for (int i = 0; i < NomalFoodArea; i++) //Do range
        {
            int r = listSearchSight[i].row;
            int c = listSearchSight[i].column;
            // Cells outside the 40x40 grid are skipped.
            if (r < 0 || c < 0 || r > 39 || c > 39)        //Matrix 40x40
            {
                continue;
            }
            // bestExp starts at -1, so the first cell in range with sumExp of 0 or more wins, and
            // later cells win only with strictly more.
            if (MatrixSearchFood[r, c].sumExp > bestExp) //Search max
            {
                bestRow = r;
                bestColumn = c;
                bestExp = MatrixSearchFood[bestRow, bestColumn].sumExp;
            }
        }
        // If no cell was in range bestRow and bestColumn stay at 0,0 and that corner cell is used.
        int indexFood = MatrixSearchFood[bestRow, bestColumn].RandomIdFoodInListSearch();
        // An index of -1 means the chosen cell holds no food.
        if (indexFood > -1)
        {
            Vector3 vectorEat = FoodManager.Instance._listFood[indexFood].transform.localPosition;
            if (!PlayerController.Instance.isOnlineModeActive)
            {
                vectorTo = vectorEat;
            }
            else
            {
                // Online the same random offset goes to both axes, so the goal moves along the
                // diagonal; GetR 150 gives up to ±1.5.
                float R_online = this.GetR() / 100f;
                float random_online = Random.Range(-R_online, R_online);
                vectorTo = new Vector3(vectorEat.x + random_online, vectorEat.y + random_online);
            }
        }
        else
        {
            if (BugType == (int)global::BugType.PurpleAlocasia)
            {
                vectorTo = C_Transform.position;
            }
            else
            {
                vectorTo = new Vector3(MainCharacterController.Instance.C_Transform.position.x, MainCharacterController.Instance.C_Transform.position.y, 0);
            }
            MoveToSomeWhere(vectorFrom, vectorTo);
        }
        _isStop = false;
    }
    #endregion
    #region get food Ani
    /// <summary>
    /// Picks the animated food in state 0 with the highest exp within twice the scaled SearchArea
    /// and makes it vectorTo. Returns true only when such food exists; on ties the earlier entry in
    /// the reversed scan wins.
    /// </summary>
    public bool CheckFoodAni()
    {
        if (!_isCheckFoodAniDone)
        {
            _isCheckFoodAniDone = true;
            return false;
        }
        _isCheckFoodAniDone = false;

        if (FoodManager.Instance._listFoodAni.Count < 1)
        {
            return false;
        }
        List<FoodModel> list = FoodManager.Instance._listFoodAni;
        List<FoodModel> listNew = new List<FoodModel>();
        for (int i = list.Count - 1; i > -1; i--)
        {
            FoodModel food = list[i];
            if (food.foodState == 0)
            {
                float distance = Vector3.Distance(food.foodObj.transform.localPosition, this.transform.position);
                float changeLocalScaletoR = this.GetR() / 100f;
                if (distance < (changeLocalScaletoR * (SearchArea * 2f)))
                {
                    listNew.Add(food);
                }
            }
        }
        if (listNew.Count < 1)
        {
            _isCheckFoodAniDone = true;
            return false;
        }
        float MaxFoodAniEXp = listNew[0].foodExp;
        int tempMax = 0;
        for (int i = 1; i < listNew.Count; i++)
        {
            FoodModel food = listNew[i];
            if (food.foodExp > MaxFoodAniEXp)
            {
                MaxFoodAniEXp = food.foodExp;
                tempMax = i;
            }
        }

        Vector3 vectorAni = listNew[tempMax].foodObj.transform.localPosition;
        if (!PlayerController.Instance.isOnlineModeActive)
        {
            vectorTo = vectorAni;
        }
        else
        {
            float R_online = this.GetR() / 100f;
            // R - R*u with u in 0..1 gives an offset from 0 to R, added to both axes.
            float random_online = R_online - (R_online * Random.Range(0, 1f));
            vectorTo = new Vector3(vectorAni.x + random_online, vectorAni.y + random_online);
        }
        _isStop = false;
        _isCheckFoodAniDone = true;
        return true;
    }
    #endregion

    #region Setup search sight eat mode
    /// <summary>
    /// Rebuilds listSearchSight from the bug's grid cell: the 3x3 block around it, plus the outer
    /// ring of a 5x5 block for large non-PurpleAlocasia bugs.
    /// </summary>
    public void setSearchSight()
    {
        float roofPlaceX = SearchFoodManager.Instance.roofPlaceX;
        float roofPlaceY = SearchFoodManager.Instance.roofPlaceY;
        float number = SearchFoodManager.Instance.number;
        // Grid cell of this bug: offset from the grid origin divided by cell size, cut toward
        // zero. point_x is used as the row and point_y as the column.
        int point_x = (int)((roofPlaceX - this.C_Transform.localPosition.x) / number);
        int point_y = (int)((roofPlaceY - this.C_Transform.localPosition.y) / number);

        // Example: roofPlaceX 100, local x 37 and number 10 give (100 - 37) / 10 = 6.3, cut to row
        // 6. The cells can fall outside 0..39; getBestList skips those.
        listSearchSight = new List<MatrixModel>();

        MatrixModel matrix0 = new MatrixModel(point_x - 1, point_y - 1);
        MatrixModel matrix1 = new MatrixModel(point_x - 1, point_y);
        MatrixModel matrix2 = new MatrixModel(point_x - 1, point_y + 1);
        MatrixModel matrix3 = new MatrixModel(point_x, point_y - 1);
        MatrixModel matrix4 = new MatrixModel(point_x, point_y + 1);
        MatrixModel matrix5 = new MatrixModel(point_x + 1, point_y - 1);
        MatrixModel matrix6 = new MatrixModel(point_x + 1, point_y);
        MatrixModel matrix7 = new MatrixModel(point_x + 1, point_y + 1);
        MatrixModel matrix8 = new MatrixModel(point_x, point_y);

        listSearchSight.Add(matrix0);
        listSearchSight.Add(matrix1);
        listSearchSight.Add(matrix2);
        listSearchSight.Add(matrix3);
        listSearchSight.Add(matrix4);
        listSearchSight.Add(matrix5);
        listSearchSight.Add(matrix6);
        listSearchSight.Add(matrix7);
        // The bug's own cell goes in last, at index 8.
        listSearchSight.Add(matrix8);

        // Bugs with a scale above 3 also get the 16 cells two steps away, 25 cells in all.
        if (GetScale() > 3f && BugType != (int)global::BugType.PurpleAlocasia)
        {
            MatrixModel matrix9 = new MatrixModel(point_x - 2, point_y - 2);
            MatrixModel matrix10 = new MatrixModel(point_x - 2, point_y - 1);
            MatrixModel matrix11 = new MatrixModel(point_x - 2, point_y);
            MatrixModel matrix12 = new MatrixModel(point_x - 2, point_y + 1);
            MatrixModel matrix13 = new MatrixModel(point_x - 2, point_y + 2);
            MatrixModel matrix14 = new MatrixModel(point_x - 1, point_y - 2);
            MatrixModel matrix15 = new MatrixModel(point_x - 1, point_y + 2);
            MatrixModel matrix16 = new MatrixModel(point_x, point_y - 2);
            MatrixModel matrix17 = new MatrixModel(point_x, point_y + 2);
            MatrixModel matrix18 = new MatrixModel(point_x + 1, point_y - 2);
            MatrixModel matrix19 = new MatrixModel(point_x + 1, point_y + 2);
            MatrixModel matrix20 = new MatrixModel(point_x + 2, point_y - 2);
            MatrixModel matrix21 = new MatrixModel(point_x + 2, point_y - 1);
            MatrixModel matrix22 = new MatrixModel(point_x + 2, point_y);
            MatrixModel matrix23 = new MatrixModel(point_x + 2, point_y + 1);
            MatrixModel matrix24 = new MatrixModel(point_x + 2, point_y + 2);

            listSearchSight.Add(matrix9);
            listSearchSight.Add(matrix10);
            listSearchSight.Add(matrix11);
            listSearchSight.Add(matrix12);
            listSearchSight.Add(matrix13);
            listSearchSight.Add(matrix14);
            listSearchSight.Add(matrix15);
            listSearchSight.Add(matrix16);
            listSearchSight.Add(matrix17);
            listSearchSight.Add(matrix18);
            listSearchSight.Add(matrix19);
            listSearchSight.Add(matrix20);
            listSearchSight.Add(matrix21);
            listSearchSight.Add(matrix22);
            listSearchSight.Add(matrix23);
            listSearchSight.Add(matrix24);
        }
    }
    #endregion

    #region ModeRun
    /// <summary>
    /// Rescans only when _timeBlockEatFood runs out, then waits a random 0.5..2 s before the next
    /// scan. It keeps the nearest live bug with strictly higher exp within the scaled AvoidArea as
    /// MainChar and turns flight on; between scans the flag follows whether MainChar is set.
    /// </summary>
    public void CheckBugBig()
    {
        if (YouDie) return;
        if (!_isCheckBigBugDone)
        {
            return;
        }
        _isCheckBigBugDone = false;
        // The timer only counts down on frames where MoveAction reaches this check, that is,
        // outside protect and kill modes.
        _timeBlockEatFood = _timeBlockEatFood - Time.deltaTime;
        if (_timeBlockEatFood < 0f)
        {
            _timeBlockEatFood = Random.Range(0.5f, 2f);
            List<BugPositonModel> listBugPosition = PlayerController.Instance.listPosition;
            List<BugPositonModel> listBugPositionTaget = new List<BugPositonModel>();
            foreach (BugPositonModel gobj in listBugPosition)
            {
                if (gobj.bugID == this.bugPositonModel.bugID || gobj.character.YouDie || this.BugExp > gobj.character.BugExp || this.BugExp == gobj.character.BugExp)
                {
                    continue;
                }
                if (this.BugExp < gobj.character.BugExp)
                {
                    if (!YouDie && !gobj.character.YouDie)
                    {
                        float distance = PlayerController.Instance.BugDistance(base.transform.position, gobj.character.transform.position);
                        float changeLocalScaletoR = this.GetR() / 100f;
                        if (distance < (changeLocalScaletoR * AvoidArea))
                        {
                            listBugPositionTaget.Add(gobj);
                        }
                    }
                }
            }
            if (listBugPositionTaget.Count < 1)
            {
                _isRunAwayModeActive = false;
                MainChar = null;
            }
            else
            {
                float ClosetDistance = PlayerController.Instance.BugDistance(base.transform.position, listBugPositionTaget[0].character.transform.position);
                int IndexResult = 0;
                if (listBugPositionTaget.Count == 1)
                {
                }
                else
                {
                    for (int i = 1; i < listBugPositionTaget.Count; i++)
                    {
                        BugPositonModel gobj = listBugPositionTaget[i];
                        float newDistance = PlayerController.Instance.BugDistance(base.transform.position, gobj.character.transform.position);
                        if (newDistance < ClosetDistance)
                        {
                            ClosetDistance = newDistance;
                            IndexResult = i;
                        }
                    }
                }
                MainChar = listBugPositionTaget[IndexResult];
                _isRunAwayModeActive = true;
            }
        }
        else
        {
            // MainChar can also have been set by checkProtectMode, so between scans that bug keeps
            // flight on.
            if (MainChar == null)
            {
                _isRunAwayModeActive = false;
            }
            else
            {
                _isRunAwayModeActive = true;
            }
        }

        _isCheckBigBugDone = true;
    }
    #endregion

    #endregion



    #region PLAYER ONLINE
    /// <summary>
    /// Sets name, skin and flag first and then runs base init with the online id; tuning values are
    /// left as they are.
    /// </summary>
    public void InitPlayer(int bugType, int bugOnlineId, string bugName, int bugSkintype, int bugSkinID, int bugFlagId)
    {
        this.BugName = bugName;

        TagetKillBug = null;
        this.BugSkinId = bugSkinID;
        this.BugSkinType = bugSkintype;
        this.BugFlagId = bugFlagId;
        base.Init(bugType, bugOnlineId);
    }

    /// <summary>
    /// Parses the server's killed-id string with splitListUserIdKilled and returns true when the
    /// main character's BugUserID is among the ids.
    /// </summary>
    bool CheckMainInListKilled(string UsersIdKilled)
    {
        List<int> newListID = new List<int>();
        newListID = MainCharacterController.Instance.splitListUserIdKilled(UsersIdKilled);

        foreach (var item in newListID)
        {
            Debug.Log($"<====#### checkId : {item}");
            Debug.Log($"<====#### MainCharacterController.Instance.BugUserID : {MainCharacterController.Instance.BugUserID}");

            if (item == MainCharacterController.Instance.BugUserID)
            {
                Debug.Log($"<====#### return true : ");
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true when the id is in the main character's own killed list.
    /// </summary>
    bool CheckIdInMainKilled(int userIdCheck)
    {
        foreach (var item in MainCharacterController.Instance._listUserIdKilled)
        {
            if(userIdCheck == item)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Per-frame entry point for an online bug; it does nothing once removed or while DataServer is
    /// null.
    /// </summary>
    public void UpdatePlayer()
    {
        if (_isRemoved)
        {
            return;
        }

        if (DataServer != null)
        {
            if (DataServer.GetYouDie())
            {

                // Ids above GetTotalBot() count as real players; a dead player is removed from the
                // main character's killed list.
                if (DataServer.GetUserId() > PlayerController.Instance.GetTotalBot())
                {
                   if(CheckIdInMainKilled(DataServer.GetUserId()))
                    MainCharacterController.Instance._listUserIdKilled.Remove(DataServer.GetUserId());
                }

                if (!YouDie)
                {
                    CheckMainSee();
                    if (_isMainSeeYou)
                    {
                        // YouDie is set at once, so later frames do not schedule the delayed OnDie
                        // again; an unseen bug dies at once with a different argument.
                        YouDie = true;
                        MEC.Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(1f, () =>
                        {
                            OnDie(0);
                        }));
                    }
                    else
                    {
                        OnDie(1);
                    }

                }
                return;
            }

            // A live real player whose killed list names the main character gets MoveKillMain; all
            // others move normally.
            if (DataServer.GetUserId() > PlayerController.Instance.GetTotalBot())
            {
                if(DataServer.GetListUserIdKilled() != string.Empty)
                {
                    if(CheckMainInListKilled(DataServer.GetListUserIdKilled()))
                    {
                        MoveKillMain();
                    }
                    else
                    {
                        MoveNomal();
                    }
                }
                else
                {
                    MoveNomal();
                }
                
            }
            else
            {
                MoveNomal();
            }
        }
    }




    /// <summary>
    /// Marks this bug as the main character's revenger, hiding the previous revenger's icon, kills
    /// the main character, moves onto its position and plays a jump along local z: up to JumpHight
    /// over TimeJumpUp, then down after that delay.
    /// </summary>
    private void MoveKillMain()
    {
        if (MainCharacterController.Instance.YouDie) return;
        Debug.Log($"<=====#### : MoveKillMain");
        if (MainCharacterController.Instance.BugRevenger == null)
        {
            NameBugManager.Instance.ActiveRevenger(this);
            MainCharacterController.Instance.BugRevenger = this;
        }
        else
        {
            NameBugManager.Instance.HideIcon(MainCharacterController.Instance.BugRevenger);
            NameBugManager.Instance.ActiveRevenger(this);
            MainCharacterController.Instance.BugRevenger = this;
        }
        MainCharacterController.Instance.OnDie(0);
        this.C_Transform.localPosition = MainCharacterController.Instance.transform.localPosition;

        float TimeJumpUp = PlayerController.Instance.bugDefaultModel.TimeJumpUp;
        float JumpHight = PlayerController.Instance.bugDefaultModel.JumpHight;
        float TimeJumpDown = PlayerController.Instance.bugDefaultModel.TimeJumpDown;


        ShadowPlay();
        LeanTween.moveLocalZ(C_GameObject, JumpHight, TimeJumpUp).setEaseOutSine();
        LeanTween.moveLocalZ(C_GameObject, 0f, TimeJumpDown).setDelay(TimeJumpUp).setEaseInSine();

        float TimeJump = TimeJumpUp + TimeJumpDown;
    }

    /// <summary>
    /// Copies exp from the server, sets ImBot from the user id, and decides visibility from
    /// distance to the main character.
    /// </summary>
    private void MoveNomal()
    {
        BugExp = DataServer.GetBugExp();


        if (BugUserID < PlayerController.Instance.GetTotalBot())
        {
            ImBot = true;
        }
        else
        {
            ImBot = false;
        }

        // The visibility radius is 10 plus the camera's local z. Example: camera z 5 gives 15, so
        // a bug 15 units away or closer counts as seen.
        offSetMain = 10f + CameraControl.Instance.transform.localPosition.z;
        float result = offSetMain - PlayerController.Instance.BugDistance(MainCharacterController.Instance.gameObject.transform.position, base.transform.position);
        if (result < 0)
        {
            MoveActionPlayer(false);
        }
        else
        {
            MoveActionPlayer(true);
        }
    }

    /// <summary>
    /// With its cooldown at 0 or below, jumps and sets a 1.5 s cooldown. The callback given 0.55f
    /// turns on _isSynJump and the one given 0.6f turns it off, which gives a short window in which
    /// MoveOfEatPlayer pulls the bug onto the server position.
    /// </summary>
    public void JumpPlayer()
    {
        if (_timeDelayJump > 0)
        {
            return;
        }
        base.Jump();
        MEC.Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.55f, () =>
        {
            _isSynJump = true;
        }));
        MEC.Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.6f, () =>
        {
            _isSynJump = false;
            _speedForOnlineJump = 0f;
        }));

        _timeDelayJump = 1.5f;
    }

    private bool _isSynJump = false;
    private float _speedForOnlineJump = 0f;
    public bool _isRemoved = false;
    public void MoveActionPlayer(bool isMainSeeYou)
    {
        if (YouDie || DataServer == null) return;

        _isMainSeeYou = isMainSeeYou;

        _timeDelayJump = _timeDelayJump - Time.deltaTime;
        timeCheckIdle = timeCheckIdle - Time.deltaTime;

        // Every 0.2 s an online bot whose server position is within 1 unit of its local position
        // gets a random server position in a ±150 box.
        if(ImBot && timeCheckIdle < 0)
        {
            timeCheckIdle = 0.2f;
            float distanceCheck = Vector3.Distance(DataServer.GetPosition(), C_Transform.localPosition);
            if (distanceCheck < 1f)
            {
                Vector3 vectorChange = new Vector3(Random.Range(-150f,150f), Random.Range(-150f, 150f),0);
                DataServer.SetPosition(vectorChange);
            }
        }
        MoveOfEatPlayer();
        if (_isjumpedServer)
        {
                JumpPlayer();
        }
    }
    /// <summary>
    /// _forceMove is the smoothed move vector passed to MainMove; _forceMoveTaget is the unit
    /// direction with y flipped from MoveToSomeWhere.
    /// </summary>
    private Vector3 _forceMove = Vector3.zero;
    private Vector3 _forceMoveTaget = Vector3.zero;

    /// <summary>
    /// Follows the server position: during the jump sync window it lerps straight onto it, when
    /// unseen or far behind it snaps to it, and otherwise it steers smoothly toward it the way eat
    /// mode does.
    /// </summary>
    public void MoveOfEatPlayer()
    {
        if (YouDie || DataServer == null)
        {
            _isSeted = false;
            _isStop = false;
            return;
        }

        if (_isSynJump)
        {
            // Moves halfway to the server x and y each frame and skips normal steering.
            var newForceMoveTaget = Vector2.Lerp(new Vector2(this.transform.position.x,this.transform.position.y), DataServer.GetPosition(), 0.5f);
            ExtensionHelper.SetLocalPositionX(this.transform, newForceMoveTaget.x);
            ExtensionHelper.SetLocalPositionY(this.transform, newForceMoveTaget.y);
            return;
        }

        if (_isStop)
        {
            return;
        }

        vectorFrom = new Vector3(C_Transform.position.x, C_Transform.position.y, 0);
        Vector3 positionServer = DataServer.GetPosition();
        if (!_isSeted)
        {
            _isSeted = true;
            getBestListPlayer(positionServer);
            MoveToSomeWhere(vectorFrom, vectorTo);
        }
        else
        {
            vectorFrom = new Vector3(C_Transform.position.x, C_Transform.position.y, 0);
            float runningDistance = Vector3.Distance(vectorFrom, vectorTo);
            float distanceMainToServer = Vector3.Distance(vectorFrom, positionServer);

            // The Lerp speed given to MainMove grows with the download delay.
            float minLerpSpeed = MultiplayerGame.Instance.mDownloadDelay * 5;                                //bug big move speed

            if (!_isMainSeeYou)
            {
                C_Transform.position = positionServer;
                NameBugManager.Instance.UpdateBugName(this);
                _forceMove = Vector3.zero;
                MainMove(_forceMove, minLerpSpeed);
                return;
            }

            // A real player more than 4 × scale from the server position snaps to it; scale 2
            // gives 8 units.
            if (distanceMainToServer > (GetScale() * 4f) && !ImBot)
            {
                C_Transform.position = positionServer;
                NameBugManager.Instance.UpdateBugName(this);
                _forceMove = Vector3.zero;
                MainMove(_forceMove, minLerpSpeed);
                return;
            }



            // Takes the server position as the goal again when it is almost reached or when the
            // bug has drifted more than 1 unit from the server.
            if (runningDistance < 0.15f || distanceMainToServer > 1f)                                       //Bug small move (lerp speed - 0.1,0.15) or distance with server
            {
                _isStop = true;
                getBestListPlayer(positionServer);
            }

            // Returns before 1 / runningDistance is computed, so there is no steering while the
            // bug sits on the goal.
            if (runningDistance < 0.1f)
            {
                return;
            }

            float smoothSpeed = 1f / runningDistance;                                                       //if move slowly, smoothSpeed low
            Vector3 vector = Vector3.Lerp(vectorToUnreal, vectorTo, smoothSpeed);
            vectorToUnreal.x = vector.x;
            vectorToUnreal.y = vector.y;

            MoveToSomeWhere(vectorFrom, vectorToUnreal);
            UpdateVectorMove();
            MainMove(_forceMove, minLerpSpeed);
        }
    }

    /// <summary>
    /// Always makes the server position the goal, but only re-aims _forceMoveTaget when the goal
    /// moved by at least 0.1, using the current vectorFrom.
    /// </summary>
    public void getBestListPlayer(Vector3 vectorToServer)
    {
        if (Vector3.Distance(vectorTo, vectorToServer) < 0.1f)
        {
            vectorTo = vectorToServer;
        }
        else
        {
            vectorTo = vectorToServer;
            MoveToSomeWhere(vectorFrom, vectorTo);
        }
        _isStop = false;
    }

    /// <summary>
    /// Direction in the XY plane, normalized and then negated on y. Example: from (0,0) to (3,4)
    /// gives (0.6, -0.8); when from equals to, Normalize leaves zero.
    /// </summary>
    public void MoveToSomeWhere(Vector3 from, Vector3 to)
    {
        _forceMoveTaget.x = to.x - from.x;
        _forceMoveTaget.y = to.y - from.y;
        _forceMoveTaget.z = 0;                                                                              //fix bug 2D handle 3D
        _forceMoveTaget.Normalize();                                                                        //top left and bottom right
        _forceMoveTaget.y = _forceMoveTaget.y * -1;                                                        //flip y
    }

    /// <summary>
    /// Moves _forceMove a fraction of the way toward the target and keeps z; at the default 0.1,
    /// going from 0 toward 1 gives 0.1, 0.19, 0.271.
    /// </summary>
    public void UpdateVectorMove(float smoothSpeed = 0.1f)
    {
        Vector3 vector = Vector3.Lerp(_forceMove, _forceMoveTaget, smoothSpeed);
        _forceMove.x = vector.x;
        _forceMove.y = vector.y;
    }
    #endregion
}

/*
 * Drives a computer-controlled bug each frame. MoveAction picks one behaviour in priority order:
 * dodge a larger bug that is jumping nearby, chase and jump at a smaller target, flee the nearest
 * larger bug, or graze food. It then calls OnDie if the bot has left the square map. Init loads
 * the tuning values either as random values between two BOTManager models or by parsing a
 * design-table row, and most distance tests scale these values by GetR()/100. Grazing reads
 * SearchFoodManager's grid cells around the bot, steers toward a food in the richest cell, and
 * lets UpdateSearchSight eat any food the bot touches there. The chase, flee and dodge movers
 * share the Idel/Run state and the smoothed _forceMove heading, so after a mode switch the new
 * mode resumes in whatever phase the previous one left.
 */
using System.Collections.Generic;
using UnityEngine;
using MEC;
using Firebase.Database;
using Firebase.Storage;
using Firebase.Auth;
using UnityEngine.UI;
using System.Globalization;
using Assets.scripts.Main;

/// <summary>
/// MoveAction needs Init to have run first, since GetNewRunWay indexes the circle directions that
/// Init builds into _listCircle, which starts empty.
/// </summary>
public class BOTKiller : Character
{
    /// <summary>
    /// The radii below are multipliers: the code compares distances against GetR()/100 times the
    /// value, so SearchArea 4 with GetR() 50 gives a 2-unit radius for the kill-mode food check,
    /// and CheckFoodAni doubles that to 4.
    /// </summary>
    [Header("**_Bug AI Settings_**")]
    [Header("Vùng tìm kiếm food Ani")]
    public float SearchArea = 4;
    /// <summary>
    /// For non-PurpleAlocasia bugs getBestList overwrites this with the number of entries in the
    /// sight list; for PurpleAlocasia it stays the configured count of list entries to scan.
    /// </summary>
    [Header("Vùng tìm kiếm food Thường")]
    public int NomalFoodArea = 8;
    /// <summary>
    /// Radius multiplier used both for picking a kill target and for keeping kill mode on;
    /// MoveOfKill also uses it for its jump range.
    /// </summary>
    [Header("Vùng tìm kiếm Bug")]
    public float BugArea = 4;
    /// <summary>
    /// Weight on nearby animated-food exp: kill mode stays off when that sum times this value
    /// exceeds the target's BugExp.
    /// </summary>
    [Header("food / Bug Taget")]
    public float numberFoodBug = 8;
    /// <summary>
    /// Lerp fraction for re-aiming at the target while Jumped is set in MoveOfKill; higher values
    /// turn faster.
    /// </summary>
    [Header("Chỉ nhảy chính xác")]
    public float Accuracy = 0.2f;
    /// <summary>
    /// Percent chance, against rolls of 0..99, that Jump goes ahead while protect mode is on; Init
    /// saves it to presentProtectRoof and MoveAction restores it from there on each eating frame.
    /// </summary>
    [Header("Chỉ số nhảy né")]
    public int DodgePersent = 50;
    /// <summary>
    /// Radius multiplier within which a larger bug that is jumping triggers a dodge jump.
    /// </summary>
    [Header("Vùng kích hoạt né")]
    public float DodgeArea = 2.5f;
    /// <summary>
    /// Radius multiplier within which a larger bug makes this bot flee.
    /// </summary>
    [Header("Vùng chạy")]
    public float AvoidArea = 6;
    private float _timeDelayKill = 2;
    private float MapSizeDie = 200;
    float _timeDelayMove = 4.5f;
    float _timeBlockKillTaget = 2;
    /// <summary>
    /// _forceMove is the smoothed heading handed to MainMove; each mover lerps it toward a goal and
    /// writes back only x and y.
    /// </summary>
    Vector3 _forceMove;
    /// <summary>
    /// Unit heading produced by MoveToSomeWhere, with y negated, that UpdateVectorMove and
    /// MoveOfKill ease _forceMove toward.
    /// </summary>
    Vector3 _forceMoveTaget;
    Vector3 vectorFrom;
    /// <summary>
    /// vectorTo is the chosen food goal; vectorToUnreal is an aim point eased toward it each frame,
    /// so the heading bends gradually when the goal changes.
    /// </summary>
    Vector3 vectorTo;
    Vector3 vectorToUnreal;
    /// <summary>
    /// Circle direction chosen by GetNewRunWay for flee and dodge runs.
    /// </summary>
    Vector3 vectorRunAway;
    Vector3 vectorPK;



    /// <summary>
    /// Re-entry guard for areaCheckingBOT: it is cleared while the scan runs and set again at its
    /// end.
    /// </summary>
    bool _isUpdateTagetDone = true;
    int presentKiller = 30;
    bool _isCheckFoodDone = true;

    /// <summary>
    /// Nearest bug of smaller or equal BugExp found by areaCheckingBOT; null when none is in range.
    /// </summary>
    BugPositonModel TagetKillBug;
    bool _isKillModeActive = false;


    //STATE AI
    enum State { Idel, Run, Jump, NoJump, Die }
    /// <summary>
    /// Shared by MovePK, MoveRunAway and MoveOfKill: in Idel a mover picks a new goal and duration,
    /// and in Run it steers until that duration runs out.
    /// </summary>
    State _state = State.Idel;

    /// <summary>
    /// Seconds that MoveOfKill waits, counted in _timeDelayJump, before it may try a jump; rerolled
    /// in the range 0–3 on each Idel pass.
    /// </summary>
    float NumberJump;

    /// <summary>
    /// Holds the DodgePersent value from Init so that MoveAction can restore it.
    /// </summary>
    int presentProtectRoof = 0;

    /// <summary>
    /// _isStop makes MoveOfEat return early, and getBestList and CheckFoodAni clear it; _isSeted
    /// marks that the first food goal has been chosen.
    /// </summary>
    bool _isStop = false;
    bool _isSeted = false;

    /// <summary>
    /// Grid read from SearchFoodManager before each sight update; listSearchSight holds the
    /// row/column pairs around the bot that setSearchSight builds.
    /// </summary>
    SearchFoodModel[,] MatrixSearchFood;
    List<MatrixModel> listSearchSight;
    /// <summary>
    /// Directions built in Init by GetVectorCircle; GetNewRunWay indexes them from 0 to
    /// angleNumber-1.
    /// </summary>
    List<Vector3> _listCircle = new List<Vector3>();
    int angleNumber = 36;

    bool _isFoodAni = false;
    float _timeBlockEatFood = 2;

    /// <summary>
    /// The larger bug to flee from, set by checkProtectMode or CheckBugBig; GetNewRunWay reads its
    /// vectorMoveJump, so it must be non-null when a flee or dodge run starts.
    /// </summary>
    BugPositonModel MainChar;
    /// <summary>
    /// Seconds left in the current flee or dodge run.
    /// </summary>
    float _timeRunAway;

    float _timeDelayJumpFoodAni = 0;
    bool _isMakeDecisionDone = true;
    bool _isCheckFoodAniDone = true;
    bool _isActiveModeKillByTime = true;
    bool _isCheckBigBugDone = true;
    bool _isProtectModeActive = false;
    bool _isCheckProtectDone = true;
    bool _isRunAwayModeActive = false;
    bool _isUpdateSearchSightDone = true;
    /// <summary>
    /// Jump cooldown in seconds, counted down in MoveAction; Jump does nothing while it is above
    /// zero.
    /// </summary>
    float _timeDelayAfterJump = 1.5f;
    float _timeDelayJump;


    BugAI bugAIDesign;

    public override void Init(int bugType, int bugOnlineId = -1)
    {
        // Passes -1 rather than bugOnlineId to the base, so the online id argument is not
        // forwarded.
        base.Init(bugType, -1);
        if (bugType == (int)global::BugType.BugBot)
        {
            // Bot bugs get each setting uniformly between the min and max models; the int
            // overloads of Random.Range exclude the max, so NomalFoodArea and DodgePersent stay
            // below the max model's value unless min equals max.
            var BugMax = BOTManager.Instance.bugMaxModel;
            var BugMin = BOTManager.Instance.bugMinModel;
            SearchArea = Random.Range(BugMin.SearchArea, BugMax.SearchArea);
            NomalFoodArea = Random.Range(BugMin.NomalFoodArea, BugMax.NomalFoodArea);
            BugArea = Random.Range(BugMin.BugArea, BugMax.BugArea);
            numberFoodBug = Random.Range(BugMin.numberFoodBug, BugMax.numberFoodBug);
            Accuracy = Random.Range(BugMin.Accuracy, BugMax.Accuracy);
            DodgePersent = Random.Range(BugMin.DodgePersent, BugMax.DodgePersent);
            DodgeArea = Random.Range(BugMin.DodgeArea, BugMax.DodgeArea);
            AvoidArea = Random.Range(BugMin.AvoidArea, BugMax.AvoidArea);
        }
        else
        {
            // Other types read row bugType - 1 of the design table, so type 1 maps to itemList[0];
            // floats are parsed with the invariant culture, so a dot is expected as the decimal
            // separator on any device locale.
            bugAIDesign = (BOTManager.Instance.BugAIDesign.itemList[bugType - 1]);
            SearchArea = float.Parse(bugAIDesign.SearchArea, CultureInfo.InvariantCulture);
            NomalFoodArea = DesignHelper.ExcelToInt(bugAIDesign.NomalFoodArea);
            BugArea = float.Parse(bugAIDesign.BugArea, CultureInfo.InvariantCulture);
            numberFoodBug = float.Parse(bugAIDesign.numberFoodBug, CultureInfo.InvariantCulture);
            Accuracy = float.Parse(bugAIDesign.Accuracy, CultureInfo.InvariantCulture);
            DodgePersent = DesignHelper.ExcelToInt(bugAIDesign.DodgePersent);
            DodgeArea = float.Parse(bugAIDesign.DodgeArea, CultureInfo.InvariantCulture);
            AvoidArea = float.Parse(bugAIDesign.AvoidArea, CultureInfo.InvariantCulture);
        }

        // Clears targets left from a previous life so that stale bugs are not chased or fled.
        TagetKillBug = null;
        MainChar = null;
        _listCircle = GameObjectHelper.GetVectorCircle(angleNumber, 100f);
        _timeDelayKill = 2;
        presentProtectRoof = DodgePersent;
    }

    public void UpLevelBOT()
    {
        // The float Random.Range includes both ends; with GetR() 50 this gives a dodge radius of
        // 40 to 50 units.
        DodgeArea = Random.Range(80f, 100f);
    }

    public override void Jump()
    {
        // Cooldown gate: MoveAction lowers _timeDelayAfterJump by Time.deltaTime every frame.
        if (_timeDelayAfterJump > 0)
        {
            return;
        }
        if (_isProtectModeActive)
        {
            // Roll of 0..99: with DodgePersent 50 the jump happens on 0..50 (51 rolls of 100) and
            // is skipped on 51..99, after which a shorter 0.5 s wait allows another try.
            var ra = Random.Range(0, 100);
            if (ra > DodgePersent)
            {
                _timeDelayAfterJump = 0.5f;
            }
            else
            {
                base.Jump();
                _timeDelayAfterJump = 1.2f;
            }
        }
        else
        {
            // Outside protect mode, every call made after the cooldown jumps and then waits 1.2 s.
            base.Jump();
            _timeDelayAfterJump = 1.2f;
        }
    }

    public void botOutMapFood()
    {
        float x = MapManager.Instance.MapSize;
        // Tests a square of half-width MapSize centred on the origin, in local x and y; with
        // MapSize 100 a bot at (101, 0) is outside.
        if (C_Transform.localPosition.x > x || C_Transform.localPosition.y > x || C_Transform.localPosition.x < x * -1 || C_Transform.localPosition.y < x * -1)
        {
            // The YouDie check makes OnDie fire only once, even though this test runs every frame.
            if (!YouDie)
                OnDie((int)ObdaRio.OnDie.WorldOut);
        }
    }

    public void MoveToSomeWhere(Vector3 from, Vector3 to)
    {
        // Builds a unit direction in the xy plane and then flips y: going from (0,0) to (3,4)
        // gives (0.6, -0.8). If from equals to, Normalize leaves a zero vector.
        _forceMoveTaget.x = to.x - from.x;
        _forceMoveTaget.y = to.y - from.y;
        _forceMoveTaget.z = 0;
        _forceMoveTaget.Normalize();
        _forceMoveTaget.y = _forceMoveTaget.y * -1f;
    }
    public void MoveAction(bool _isMainSeeYou)
    {
        if (YouDie)
            return;


        // Decremented before any check, so the cooldown keeps running even in frames that do not
        // jump.
        _timeDelayAfterJump -= Time.deltaTime; 
        // The order sets priority: dodging outranks chasing, chasing outranks fleeing, and eating
        // runs only when none of these applies.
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
                    // Resets DodgePersent to the value saved in Init on every eating frame.
                    DodgePersent = presentProtectRoof;
                    MoveOfEat();
                }
            }
        }
        // Runs after movement, so a step taken this frame that crosses the edge is caught at once.
        botOutMapFood();

    }


    public void checkProtectMode()
    {
        if (!_isCheckProtectDone)
            return;
        _isCheckProtectDone = false;


        const float roofMasBug = 100;
        List<BugPositonModel> listMainCharF = PlayerController.Instance.listPosition;
        for (int i = 0; i < listMainCharF.Count; i++)
        {
            BugPositonModel bug = listMainCharF[i];
            // Skips itself and dead bugs; the next test skips bugs with equal or lower BugExp, so
            // only strictly larger bugs remain.
            if (bug.bugID == bugPositonModel.bugID || bug.character.YouDie)
                continue;

            if (BugExp > bug.character.BugExp || BugExp == bug.character.BugExp)
            {
                continue;
            }

            if (BugExp < bug.character.BugExp)
            {
                if (!YouDie)
                {
                    if (!bug.character.YouDie)
                    {
                        Vector2 pos1 = new Vector2(bug.character.transform.position.x, bug.character.transform.position.y);
                        Vector2 pos2 = new Vector2(transform.position.x, transform.position.y);
                        float dis = Vector2.Distance(pos1, pos2);
                        // Uses this bot's own radius: with GetR() 50 and DodgeArea 2.5, a larger
                        // bug within 1.25 units passes the distance test.
                        float percent = GetR() / roofMasBug;
                        if (dis < percent * DodgeArea)
                        {
                            // Only a bug that is in the middle of a jump counts; protect mode is
                            // set before Jump() is called, so Jump applies the DodgePersent roll.
                            if (bug.character.Jumped)
                            {
                                _isProtectModeActive = true;
                                MainChar = bug;
                                Jump();
                                _isCheckProtectDone = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        _isProtectModeActive = false;
        _isCheckProtectDone = true;
    }

    public void MovePK()
    {
        // Idel starts a dodge run of 3–5 s along a new GetNewRunWay direction, using the MainChar
        // that checkProtectMode stored.
        if (_state == State.Idel)
        {
            _timeRunAway = Random.Range(3f, 5f);
            int i = Random.Range(0, angleNumber);
            GetNewRunWay();
            _state = State.Run;
        }
        else if (_state == State.Run)
        {
            _timeRunAway -= Time.deltaTime;
            if (_timeRunAway <= 0)
            {
                // Returning to Idel makes the next call pick a fresh direction and duration.
                _state = State.Idel;
            }

            // This local shadows the Accuracy field. It eases the heading 20% toward the escape
            // direction per frame: starting at (0,0) with a goal of (10,0), the heading becomes
            // (2,0) and then (3.6,0).
            float Accuracy = .2f;
            Vector3 pos2 = vectorRunAway;
            Vector3 pos3 = Vector3.Lerp(_forceMove, pos2, Accuracy); //Interpolate to intermedia
            _forceMove.x = pos3.x;
            _forceMove.y = pos3.y;

            MainMove(_forceMove, 0);
        }
    }


    public void areaCheckingBOT()
    {
        if (YouDie)
            return;

        if (!_isUpdateTagetDone)
            return;
        // Guard flag: the scan runs only if no earlier call is still marked as unfinished.
        _isUpdateTagetDone = false;


        const float roofMasBug = 100;
        List<BugPositonModel> listMainCharF = PlayerController.Instance.listPosition;


        List<BugPositonModel> bugInJump = new List<BugPositonModel>();
        for (int i = 0; i < listMainCharF.Count; i++)
        {
            BugPositonModel bug = listMainCharF[i];
            if (bug.bugID == bugPositonModel.bugID)
                continue;
            if (bug.character.YouDie)
                continue;

            // Unlike the flee and dodge scans, this keeps bugs with equal or lower BugExp;
            // checkModeKillActive later requires strictly lower, so a bug of equal BugExp can be
            // targeted but never switches kill mode on.
            if (BugExp > bug.character.BugExp || BugExp == bug.character.BugExp)
            {

                if (!YouDie)
                {
                    if (!bug.character.YouDie)
                    {
                        float distance = PlayerController.Instance.BugDistance(transform.position, bug.character.transform.position);
                        float percent = GetR() / roofMasBug;
                        // PlayerController.BugDistance measures the gap, and the radius uses only
                        // this bot's size: GetR()/100 × BugArea.
                        if (distance < percent * BugArea)
                        {
                            bugInJump.Add(bug);
                        }
                    }
                }
            }
        }
        if (bugInJump.Count > 0)
        {

            // Linear nearest search seeded with the first candidate; ties keep the earlier entry.
            float distanceMin = PlayerController.Instance.BugDistance(transform.position, bugInJump[0].character.transform.position);
            int indexMin = 0;

            if (bugInJump.Count != 1)
            {
                for (int i = 1; i < bugInJump.Count; i++)
                {
                    BugPositonModel bug = bugInJump[i];
                    float distanceTemp = PlayerController.Instance.BugDistance(transform.position, bug.character.transform.position);
                    if (distanceTemp < distanceMin)
                    {
                        distanceMin = distanceTemp;
                        indexMin = i;
                    }
                }
            }
            TagetKillBug = bugInJump[indexMin];
        }
        else
        {
            // Cleared when nothing is in range, so checkModeKillActive turns kill mode off.
            TagetKillBug = null;
        }
        _isUpdateTagetDone = true;
    }
    public void checkModeKillActive()
    {
        // Refreshes TagetKillBug first; every later test reads that target.
        areaCheckingBOT();
        if (TagetKillBug == null)
        {
            _isKillModeActive = false;
            return;
        }
        var _listFoodAni = FoodManager.Instance._listFoodAni;
        var listfoodModels = new List<FoodModel>();
        float nearbyFoodExp = 0;

        const float roofMasSearch = 100;

        // Sums the exp of animated food still in state 0 that lies within GetR()/100 × SearchArea
        // of this bot.
        for (int i = _listFoodAni.Count - 1; i > -1; i--)
        {
            FoodModel fdModel = _listFoodAni[i];
            if (fdModel.foodState != 0)
            {
                continue;
            }
            float distance = Vector3.Distance(fdModel.foodObj.transform.localPosition, transform.position);
            float percent = GetR() / roofMasSearch;
            if (distance < percent * SearchArea)
            {
                nearbyFoodExp += fdModel.foodExp;
            }
        }

        // Food wins over the kill when it is worth more: with 5 exp nearby and numberFoodBug 8,
        // the product 40 exceeds a target with 30 BugExp, so kill mode stays off; a target with 50
        // BugExp passes.
        if (nearbyFoodExp * numberFoodBug > TagetKillBug.character.BugExp)
        {
            _isKillModeActive = false;
            return;
        }



        const float roofMasBug = 100;
        // The target must be strictly smaller and still alive.
        if (!(BugExp > TagetKillBug.character.BugExp))
        {
            _isKillModeActive = false;
            return;
        }
        if (TagetKillBug.character.YouDie)
        {
            _isKillModeActive = false;
            return;
        }
        Vector2 pos1 = new Vector2(TagetKillBug.character.transform.position.x, TagetKillBug.character.transform.position.y);
        Vector2 pos2 = new Vector2(transform.position.x, transform.position.y);
        float dis = Vector2.Distance(pos1, pos2);
        float percentBug = GetR() / roofMasBug;
        // Final range test, in x and y only, against GetR()/100 × BugArea.
        if (dis < percentBug * BugArea)
        {
            _isKillModeActive = true;
            return;
        }
        _isKillModeActive = false;
    }

    public void MoveOfKill()
    {
        if (YouDie)
            return;

        // Idel rolls a jump wait and a run time, both 0–3 s, and aims at where the target is now.
        // TagetKillBug is non-null here because MoveAction calls this only after
        // checkModeKillActive has set kill mode.
        if (_state == State.Idel)
        {
            NumberJump = Random.Range(0, 3f); ;
            _timeDelayMove = Random.Range(0, 3f);
            MoveToSomeWhere(transform.position, TagetKillBug.character.transform.position);
            _state = State.Run;
        }
        else if (_state == State.Run)
        {

            _timeDelayMove -= Time.deltaTime;
            if (_timeDelayMove <= 0)
            {
                _state = State.Idel;
            }
            // While Jumped is set, the heading re-aims at the target every frame at the Accuracy
            // rate; otherwise it keeps easing 10% toward the heading set at Idel.
            if (Jumped)
            {
                MoveToSomeWhere(transform.position, TagetKillBug.character.transform.position);
                float AccuracyTemp = Accuracy;
                Vector3 pos2 = _forceMoveTaget;
                Vector3 pos3 = Vector3.Lerp(_forceMove, pos2, AccuracyTemp); //Interpolate to intermedia
                _forceMove.x = pos3.x;
                _forceMove.y = pos3.y;
            }
            else
            {
                float Accuracy = .1f;
                Vector3 pos2 = _forceMoveTaget;
                Vector3 pos3 = Vector3.Lerp(_forceMove, pos2, Accuracy); //Interpolate to intermedia
                _forceMove.x = pos3.x;
                _forceMove.y = pos3.y;
            }

            MainMove(_forceMove, 0);
        }

      

        // The jump timer runs in every state and is reset only by a jump attempt made in range, so
        // once it passes NumberJump the bot tries every frame the target is close; Jump's own
        // cooldown limits the rate.
        _timeDelayJump += Time.deltaTime;
        if (_timeDelayJump > NumberJump)
        {


            const float roofMasBug = 100;
            Vector2 pos1 = new Vector2(TagetKillBug.character.transform.position.x, TagetKillBug.character.transform.position.y);
            Vector2 pos2 = new Vector2(transform.position.x, transform.position.y);
            float dis = Vector2.Distance(pos1, pos2);
            // The range adds both radii: a target GetR() of 50 and an own GetR() of 30 give 0.8,
            // and times BugArea 4 that is 3.2 units.
            float percent = TagetKillBug.character.GetR() / roofMasBug + GetR() / roofMasBug;

            if (dis < percent * BugArea)
            {
                Jump();
                _timeDelayJump = 0;
            }
        }
    }


    /// <summary>
    /// Chooses a circle direction near the direction from the pursuer's jump vector to this bot,
    /// then a random index close to it as the escape heading. The wrap math keeps the index within
    /// 0..35 for the 36-entry circle.
    /// </summary>
    public void GetNewRunWay()
    {
        // pos0 points from the pursuer's jump vector to this bot; the loop picks the circle
        // direction with the smallest angle to it, and the first such direction wins ties.
        int index = 0;
        Vector3 pos0 = transform.localPosition - MainChar.character.vectorMoveJump;
        pos0.Normalize();

        float min = Vector3.Angle(_listCircle[0], pos0);
        for (int pos = 1; pos < angleNumber; pos++)
        {
            float dis = Vector3.Angle(_listCircle[pos], pos0);
            if (dis < min)
            {
                min = dis;
                index = pos;
            }
        }

        int runIndex = index;
        int spread = 5;
        // The int Random.Range excludes the top. For index 2 the roll is 2..11: rolls below 5 add
        // 31 (2 → 33, 4 → 35) and the others subtract 5 (5 → 0, 11 → 6), giving 33..35 and 0..6.
        if (index < spread)
        {
            runIndex = Random.Range(index, index + 10);
            if (runIndex < spread)
                runIndex = 31 + runIndex;
            else
                runIndex -= spread;
        }
        else
        {
            if (index >= 36 - spread)
            {
                // For index 33 the roll is 2..11: rolls below 10 add 26 (2 → 28, 9 → 35), while 10
                // and 11 become 0 and 1, giving 28..35 and 0..1.
                runIndex = Random.Range(index - (31), 10 + (index - (31)));
                if (runIndex < 10)
                    runIndex = 26 + runIndex;
                else
                    runIndex -= 10;
            }
            else
            {
                // Middle indexes pick from index-5 to index+4; for example, index 10 gives 5..14.
                runIndex = Random.Range(index - spread, index + spread);
            }
        }
        vectorRunAway = _listCircle[runIndex];
    }

    public void MoveRunAway()
    {
        // Same Idel/Run cycle as MovePK, but MainChar comes from CheckBugBig; entering while
        // _state is already Run, as another mover may leave it, continues with the stored
        // vectorRunAway and _timeRunAway.
        if (_state == State.Idel)
        {
            _timeRunAway = Random.Range(3f, 5f);
            int i = Random.Range(0, angleNumber);
            GetNewRunWay();
            _state = State.Run;
        }
        else if (_state == State.Run)
        {
            _timeRunAway -= Time.deltaTime;
            if (_timeRunAway <= 0)
            {
                _state = State.Idel;
            }

            // Same 20% easing toward vectorRunAway as in MovePK.
            float Accuracy = .2f;
            Vector3 pos2 = vectorRunAway;
            Vector3 pos3 = Vector3.Lerp(_forceMove, pos2, Accuracy); //Interpolate to intermedia
            _forceMove.x = pos3.x;
            _forceMove.y = pos3.y;

            MainMove(_forceMove, 0);
        }
    }

    public void MoveOfEat()
    {
        // Death resets the flags, so the next life starts by choosing a fresh goal.
        if (YouDie)
        {
            _isSeted = false;
            _isStop = false;
            return;
        }
        if (_isStop)
            return;
        vectorFrom = new Vector3(transform.position.x, transform.position.y, 0);
        // The first call only picks a goal and heading; steering starts on the next call.
        if (!_isSeted)
        {
            _isSeted = true;
            getBestList();
            MoveToSomeWhere(vectorFrom, vectorTo);
        }
        else
        {
            // Animated food nearby overrides the grid goal: CheckFoodAni writes vectorTo, and the
            // aim point moves halfway to it each frame.
            _isFoodAni = CheckFoodAni();
            if (_isFoodAni)
            {
                _timeDelayJumpFoodAni -= Time.deltaTime;
                float Accuracy = .5f;
                Vector3 pos2 = vectorTo;
                Vector3 pos3 = Vector3.Lerp(vectorToUnreal, pos2, Accuracy); //Interpolate to intermedia
                vectorToUnreal.x = pos3.x;
                vectorToUnreal.y = pos3.y;
            }
            else
            {
                vectorFrom = new Vector3(transform.position.x, transform.position.y, 0);
                float distanceTemp = Vector3.Distance(vectorFrom, vectorTo);
                // Under 1 unit means the goal is reached and over 30 means it is far away; either
                // way a new grid goal is picked, and the aim point is placed at it plus up to 20%
                // of each coordinate in that coordinate's direction, so a goal of (10, -5) gives x
                // in 10..12 and y in -6..-5.
                if (distanceTemp < 1 || distanceTemp > 30)
                {
                    // getBestList clears _isStop again before it returns.
                    _isStop = true;
                    getBestList();
                    vectorToUnreal.x = vectorTo.x + Random.Range(0, vectorTo.x * .2f);
                    vectorToUnreal.y = vectorTo.y + Random.Range(0, vectorTo.y * .2f);
                }

                // Eases the aim faster when near: at distance 4 it moves a quarter of the way, and
                // at distances of 1 or less the fraction is 1 or more, which Vector3.Lerp clamps
                // so the aim lands on vectorTo. The distance used is the one measured before any
                // retarget.
                float Accuracy = 1 / distanceTemp;
                Vector3 pos2 = vectorTo;
                Vector3 pos3 = Vector3.Lerp(vectorToUnreal, pos2, Accuracy); //Interpolate to intermedia
                vectorToUnreal.x = pos3.x;
                vectorToUnreal.y = pos3.y;
            }

            // Takes the heading from the bot to the aim point, then eases it 10% into _forceMove
            // before moving.
            MoveToSomeWhere(vectorFrom, vectorToUnreal);
            UpdateVectorMove();
            MainMove(_forceMove, 0);
        }
    }
    public void UpdateVectorMove()
    {
        // With _forceMove at (0,0) and a target of (1,0), the result is (0.1,0); z is never
        // written here.
        float Accuracy = .1f;
        Vector3 pos2 = _forceMoveTaget;
        Vector3 pos3 = Vector3.Lerp(_forceMove, pos2, Accuracy);
        _forceMove.x = pos3.x;
        _forceMove.y = pos3.y;
    }

    public void getBestList()
    {
        // Rebuilds the sight cells from the current position before choosing.
        MatrixSearchFood = SearchFoodManager.Instance.MatrixSearchFood;
        setSearchSight();
        if (BugType != (int)global::BugType.PurpleAlocasia)
        {
            // Non-PurpleAlocasia bots scan every sight entry: 9 normally, or 25 when GetScale() is
            // above 3.
            NomalFoodArea = listSearchSight.Count;
        }
        // With nothing to scan, PurpleAlocasia stays where it is and other types head for
        // MainCharacterController's position.
        if (NomalFoodArea < 1)
        {
            if (BugType == (int)global::BugType.PurpleAlocasia)
            {
                vectorTo = transform.position;
            }
            else
            {
                vectorTo = new Vector3(MainCharacterController.Instance.transform.position.x, MainCharacterController.Instance.transform.position.y, 0);
            }
            MoveToSomeWhere(vectorFrom, vectorTo);
            _isStop = false;
            return;
        }
        int row = 0;
        int column = 0;
        // Starts below any non-negative sumExp, so the first in-range cell wins, and later cells
        // need strictly more, so ties keep the earlier cell. If every entry lies outside 0..39,
        // row and column stay 0 and cell [0,0] is used.
        float rawSightMaxvalue = -1;
        for (int pos1 = 0; pos1 < NomalFoodArea; pos1++)
        {

            int cellRow = listSearchSight[pos1].row;
            int cellColumn = listSearchSight[pos1].column;

            if (cellRow < 0 || cellColumn < 0 || cellRow > 39 || cellColumn > 39)
            {
                continue;
            }
            if (MatrixSearchFood[cellRow, cellColumn].sumExp > rawSightMaxvalue)
            {
                row = cellRow;
                column = cellColumn;
                rawSightMaxvalue = MatrixSearchFood[row, column].sumExp;
            }
        }

        const float roof = 100;
        // Any result below 0 means the cell yields no food and takes the same fallback as an empty
        // scan.
        int foodIndex = MatrixSearchFood[row, column].RandomIdFoodInListSearch();


        if (foodIndex > -1)
        {
            var foodTarget = FoodManager.Instance._listFood[foodIndex].transform.localPosition;
            // Offline, the goal is the food itself. Online, one random offset within ±GetR()/100
            // is added to both x and y, so GetR() 50 gives up to 0.5 units along the diagonal, and
            // z becomes 0.
            if (!PlayerController.Instance.isOnlineModeActive)
            {
                vectorTo = foodTarget;
            }
            else
            {
                float sizeTemp = GetR() / roof;
                float randomFoodPos = Random.Range(-sizeTemp, sizeTemp);
                vectorTo = new Vector3(foodTarget.x + randomFoodPos, foodTarget.y + randomFoodPos);
            }
        }
        else
        {

            if (BugType == (int)global::BugType.PurpleAlocasia)
            {
                vectorTo = transform.position;
            }
            else
            {
                vectorTo = new Vector3(MainCharacterController.Instance.transform.position.x, MainCharacterController.Instance.transform.position.y, 0);
            }
            MoveToSomeWhere(vectorFrom, vectorTo);
        }

        // Clears _isStop on every path that reaches here, so MoveOfEat resumes.
        _isStop = false;
    }

    public void UpdateSearchSight()
    {
        // Guard flag: the update runs only if no earlier call is still marked as unfinished.
        if (!_isUpdateSearchSightDone)
            return;
        _isUpdateSearchSightDone = false;
        MatrixSearchFood = SearchFoodManager.Instance.MatrixSearchFood;
        setSearchSight();
        // The loop bound is NomalFoodArea, which getBestList set to the sight-list length for
        // non-PurpleAlocasia bots; cells outside the grid are skipped.
        for (int pos1 = 0; pos1 < NomalFoodArea; pos1++)
        {

            int a = listSearchSight[pos1].row;
            int b = listSearchSight[pos1].column;

            if (a < 0 || b < 0 || a > 39 || b > 39)
            {
                continue;
            }
            BugCheckHitFood(MatrixSearchFood[a, b]);
        }
        _isUpdateSearchSightDone = true;
    }

    public void BugCheckHitFood(SearchFoodModel searchFoodModel)
    {
        for (int i = 0; i < searchFoodModel.listFoodSearchID.Count; i++)
        {
            var food = FoodManager.Instance._listFood[searchFoodModel.listFoodSearchID[i]];
            // Skips food that has already been taken; eaten food gets state 1 below.
            if (food.foodState != 0)
                continue;
            float distance = Vector3.Distance(food.transform.localPosition, transform.position);
            const float roofMasFood = 100;

            // The touch radius is the sum of both radii over 100, plus 5%: GetR() 50 and foodSize
            // 20 give 0.7, so the bot eats within 0.735 units.
            float rfood = GetR() / 100f + food.foodSize / roofMasFood;
            if (distance < rfood + (rfood * .05f))
            {
                Vector3 posColFood = transform.position;
                // Food flies to where the bot is now over 1.5 s, and 4 s after that
                // AutoRandomPlace places it again; meanwhile it shrinks and turns transparent
                // after 0.2 s.
                LeanTween.move(food.foodObj, posColFood, 1.5f).setEaseOutExpo().setOnComplete(() =>
                {
                    Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(4, () =>
                    {
                        food.AutoRandomPlace();
                    }));

                });
                Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(food.foodObj, -.1f, .8f, () =>
                {
                }));

                Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(.2f, () =>
                {
                    SpriteRenderer temp = food.foodRenderer;
                    Color temColor = temp.color;
                    temColor.a = 0;
                    temp.color = temColor;
                }));

                // The state is set at once, before the animations finish, so later scans in this
                // or later frames skip this food.
                food.foodState = 1;
                food.ExpNomalListDown();
                // Grows the bot by the food's exp.
                Uplevel(food.foodExp);
            }

            // Separately from eating, food more than 180 units from MainCharacterController is
            // moved by AutoRandomPlace.
            distance = Vector3.Distance(food.foodObj.transform.localPosition, MainCharacterController.Instance.transform.position);
            if (distance > 180f)
            {
                food.AutoRandomPlace();
            }
        }

    }

    public bool CheckFoodAni()
    {
        // Only the empty-list return below leaves this flag false, so after such a call the next
        // one just resets it and reports false without scanning.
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
        var _listFoodAni = FoodManager.Instance._listFoodAni;
        var listfoodModels = new List<FoodModel>();



        const float roofMas = 100;

        for (int i = _listFoodAni.Count - 1; i > -1; i--)
        {
            FoodModel fdModel = _listFoodAni[i];
            if (fdModel.foodState != 0)
            {
                continue;
            }
            float distance = Vector3.Distance(fdModel.foodObj.transform.localPosition, transform.position);
            float percent = GetR() / roofMas;

            // Searches twice the kill-check radius: GetR() 50 and SearchArea 4 give 4 units.
            if (distance < percent * (SearchArea * 2))
            {
                listfoodModels.Add(fdModel);
            }
        }
        if (listfoodModels.Count < 1)
        {
            _isCheckFoodAniDone = true;
            return false;
        }

        // Keeps the largest foodExp in distanceMin; ties keep the earlier entry, which is the
        // higher index in _listFoodAni because the scan ran backwards.
        float distanceMin = listfoodModels[0].foodExp;
        int indexMin = 0;
        for (int i = 1; i < listfoodModels.Count; i++)
        {
            FoodModel fdModel = listfoodModels[i];
            if (fdModel.foodExp > distanceMin)
            {
                distanceMin = fdModel.foodExp;
                indexMin = i;
            }
        }
        Vector3 foodPos = listfoodModels[indexMin].foodObj.transform.localPosition;
        if (!PlayerController.Instance.isOnlineModeActive)
        {
            vectorTo = foodPos;
        }
        else
        {
            // Online, the offset radius - radius × r, with r in 0..1, lies in 0..radius and is
            // added to both x and y.
            float radius = GetR() / roofMas;
            float randomFoodPos = radius - (radius * Random.Range(0f, 1f));
            vectorTo = new Vector3(foodPos.x + randomFoodPos, foodPos.y + randomFoodPos);
        }
        _isStop = false;
        _isCheckFoodAniDone = true;
        return true;
    }


    public void setSearchSight()
    {
        float roofPlaceX = SearchFoodManager.Instance.roofPlaceX;
        float roofPlaceY = SearchFoodManager.Instance.roofPlaceY;
        float number = SearchFoodManager.Instance.number;

        // Grid coordinates count cells back from the roofPlace corner: roofPlaceX 200, x 50 and
        // number 10 give p0 = 15. The int cast truncates toward zero, so a position up to one cell
        // past roofPlaceX also maps to 0.
        var p0 = (int)((roofPlaceX - (transform.localPosition.x)) / number);
        var p1 = (int)((roofPlaceY - transform.localPosition.y) / number);

        listSearchSight = new List<MatrixModel>();
        MatrixModel col1 = new MatrixModel(p0 - 1, p1 - 1);
        MatrixModel col2 = new MatrixModel(p0 - 1, p1);
        MatrixModel col3 = new MatrixModel(p0 - 1, p1 + 1);
        MatrixModel col4 = new MatrixModel(p0, p1 - 1);
        MatrixModel col5 = new MatrixModel(p0, p1 + 1);
        MatrixModel col6 = new MatrixModel(p0 + 1, p1 - 1);
        MatrixModel col7 = new MatrixModel(p0 + 1, p1);
        MatrixModel col8 = new MatrixModel(p0 + 1, p1 + 1);

        MatrixModel row1 = new MatrixModel(p0, p1);
        // The eight neighbours come first and the centre last, so with getBestList's strict
        // comparison a neighbour beats the centre on equal sumExp.
        listSearchSight.Add(col1);
        listSearchSight.Add(col2);
        listSearchSight.Add(col3);
        listSearchSight.Add(col4);
        listSearchSight.Add(col5);
        listSearchSight.Add(col6);
        listSearchSight.Add(col7);
        listSearchSight.Add(col8);
        listSearchSight.Add(row1);



        // Bots with GetScale() above 3, except PurpleAlocasia, add 16 more entries, each two cells
        // away on at least one axis.
        if (GetScale() > 3 && BugType != (int)global::BugType.PurpleAlocasia)
        {
            MatrixModel col22 = new MatrixModel(p0 - 2, p1 - 2);
            MatrixModel col23 = new MatrixModel(p0 - 2, p1 - 1);
            MatrixModel col24 = new MatrixModel(p0 - 2, p1);
            MatrixModel col25 = new MatrixModel(p0 - 2, p1 + 1);
            MatrixModel col26 = new MatrixModel(p0 - 2, p1 + 2);
            MatrixModel col27 = new MatrixModel(p0 - 1, p1 - 2);
            MatrixModel col28 = new MatrixModel(p0 - 1, p1 + 2);

            MatrixModel col29 = new MatrixModel(p0 - 2, p1 - 2);
            MatrixModel col210 = new MatrixModel(p0 - 2, p1 + 2);
            MatrixModel col211 = new MatrixModel(p0 + 1, p1 - 2);
            MatrixModel col212 = new MatrixModel(p0 + 1, p1 + 2);

            MatrixModel col213 = new MatrixModel(p0 + 2, p1 - 2);
            MatrixModel col214 = new MatrixModel(p0 + 2, p1 - 1);
            MatrixModel col215 = new MatrixModel(p0 + 2, p1);
            MatrixModel col216 = new MatrixModel(p0 + 2, p1 + 1);
            MatrixModel col217 = new MatrixModel(p0 + 2, p1 + 2);

            listSearchSight.Add(col22);
            listSearchSight.Add(col23);
            listSearchSight.Add(col24);
            listSearchSight.Add(col25);
            listSearchSight.Add(col26);
            listSearchSight.Add(col27);
            listSearchSight.Add(col28);

            listSearchSight.Add(col29);
            listSearchSight.Add(col210);
            listSearchSight.Add(col211);
            listSearchSight.Add(col212);
            listSearchSight.Add(col213);
            listSearchSight.Add(col214);
            listSearchSight.Add(col215);
            listSearchSight.Add(col216);
            listSearchSight.Add(col217);
        }
    }

    public void CheckBugBig()
    {
        if (YouDie)
            return;

        if (!_isCheckBigBugDone)
            return;

        _isCheckBigBugDone = false;
        // Counts down only on frames when this is called; when the timer drops below 0, a full
        // scan runs and the next wait is rolled at 0.5–2 s.
        _timeBlockEatFood = _timeBlockEatFood - Time.deltaTime;
        if (_timeBlockEatFood < 0)
        {
            _timeBlockEatFood = Random.Range(0.5f, 2);

            const float roofMasBug = 100;

            List<BugPositonModel> listMainCharF = PlayerController.Instance.listPosition;
            List<BugPositonModel> bugInJump = new List<BugPositonModel>();
            for (int i = 0; i < listMainCharF.Count; i++)
            {
                BugPositonModel bug = listMainCharF[i];
                if (bug.bugID == bugPositonModel.bugID || bug.character.YouDie)
                    continue;

                // Only strictly larger, living bugs within GetR()/100 × AvoidArea become
                // candidates.
                if (BugExp > bug.character.BugExp || BugExp == bug.character.BugExp)
                {
                    continue;
                }

                if (BugExp < bug.character.BugExp)
                {
                    if (!YouDie)
                    {
                        if (!bug.character.YouDie)
                        {
                            float distance = PlayerController.Instance.BugDistance(transform.position, bug.character.transform.position);
                            float percent = GetR() / roofMasBug;
                            if (distance < percent * AvoidArea)
                            {
                                bugInJump.Add(bug);
                            }
                        }
                    }
                }
            }
            if (bugInJump.Count < 1)
            {
                _isRunAwayModeActive = false;
                MainChar = null;
            }
            else
            {

                float distanceMin = PlayerController.Instance.BugDistance(transform.position, bugInJump[0].character.transform.position);
                int indexMin = 0;

                if (bugInJump.Count != 1)
                {
                    for (int i = 1; i < bugInJump.Count; i++)
                    {
                        BugPositonModel bug = bugInJump[i];
                        float distanceTemp = PlayerController.Instance.BugDistance(transform.position, bug.character.transform.position);
                        if (distanceTemp < distanceMin)
                        {
                            distanceMin = distanceTemp;
                            indexMin = i;
                        }
                    }
                }
                // The nearest candidate becomes the bug to flee from; the next flee run aims away
                // from it.
                MainChar = bugInJump[indexMin];
                _isRunAwayModeActive = true;
            }
        }
        else
        {
            // Between scans, flee mode follows MainChar, which checkProtectMode may also have set.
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
}

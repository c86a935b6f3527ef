/*
 * Drives a computer-controlled bug for the multiplayer mode. Each frame MoveAction runs a priority
 * chain: it first checks for a larger jumping bug close enough to dodge with a jump, then hunts a
 * smaller nearby bug, then flees a larger nearby bug, and otherwise grazes on food. Every branch
 * writes a desired heading into _forceMoveTaget or vectorRunAway, blends it into _forceMove with
 * Vector3.Lerp and passes the result to the inherited MainMove. The chase and flee branches share
 * one Idel/Run state machine in _state: Idel picks a timer and a heading, and Run follows that
 * heading until the timer ends. Enemies come from PlayerController.Instance.listPosition and are
 * compared by BugExp and by distances scaled with GetR()/100; food comes from the
 * SearchFoodManager grid and the FoodManager lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.scripts.Main;

/**
 * #Đây là bot áp dụng cho chế độ multi
 * #Cách thức hoạt động: vẫn theo style ban đầu, ăn food, tìm bug lớn hơn để giết, đôi khi trốn bug lớn hơn.
 * #nội dung mới: ai cũng muốn săn bug mổi trường lên nên việc tranh chấp food là khó tránh 1 bug lớn sẽ săn 1 bug nhỏ
 * #việc xảy ra tranh chấp chỉ có thể xảy ra nếu người chơi né bug sai khi bug lớn giết bug nhỏ
 */
public class BOTOnline : Character
{
    /// <summary>
    /// Smoothed movement vector actually passed to MainMove; only its x and y are ever rewritten,
    /// so z keeps whatever it last held.
    /// </summary>
    private Vector3 _forceMove;
    /// <summary>
    /// Unit heading with y negated, written by MoveToSomeWhere; the movement methods blend
    /// _forceMove toward it.
    /// </summary>
    private Vector3 _forceMoveTaget;
    private Vector3 vectorFrom;
    private Vector3 vectorTo;
    /// <summary>
    /// Jittered copy of vectorTo that MoveOfEat steers toward, so the bot curves onto its food
    /// target instead of heading straight at it.
    /// </summary>
    private Vector3 vectorToUnreal;
    /// <summary>
    /// Entry of _listCircle chosen by GetNewRunWay as the flee heading.
    /// </summary>
    private Vector3 vectorRunAway;
    private Vector3 vectorPK;
    /// <summary>
    /// Nearest bug with equal or lower BugExp inside BugArea, or null; set by areaCheckingBOT.
    /// </summary>
    private BugPositonModel TagetKillBug;
    private bool _isKillModeActive = false;
    private State _state;
    /// <summary>
    /// Seconds that must pass on _timeDelayJump before MoveOfKill may try a jump; rerolled to 0..3
    /// on each Idel pass.
    /// </summary>
    private float NumberJump;
    /// <summary>
    /// Baseline dodge chance copied from DodgePersent in Init; restored whenever the bot is eating,
    /// because Jump lowers DodgePersent after each dodge.
    /// </summary>
    private int presentProtectRoof;
    /// <summary>
    /// Set while getBestList picks a new food target; MoveOfEat returns early until getBestList
    /// clears it.
    /// </summary>
    private bool _isStop;
    /// <summary>
    /// False until MoveOfEat has made its first target choice, and reset on death so the next life
    /// starts with a fresh one.
    /// </summary>
    private bool _isSeted;
    private SearchFoodModel[,] MatrixSearchFood;
    private List<MatrixModel> listSearchSight;
    private bool _isFoodAni;
    /// <summary>
    /// The larger bug being dodged or fled from. checkProtectMode and CheckBugBig both set it, and
    /// GetNewRunWay reads its vectorMoveJump.
    /// </summary>
    private BugPositonModel MainChar;
    /// <summary>
    /// Remaining seconds of the current flee leg; when it reaches zero the state returns to Idel
    /// and a new heading is drawn.
    /// </summary>
    private float _timeRunAway;
    private float _timeDelayJumpFoodAni = 0f;
    private bool _isProtectModeActive = false;
    private bool _isRunAwayModeActive = false;
    private BugAI bugAIDesign;

    /// <summary>
    /// These Inspector values are overwritten with random ranges in Init, so each bot gets its own
    /// temperament at runtime.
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

    /// <summary>
    /// Seconds accumulated since the last hunting jump; compared against NumberJump.
    /// </summary>
    private float _timeDelayJump = 0f;
    private float _timeDelayKill = 2f;
    /// <summary>
    /// A bot whose local x or y goes beyond plus or minus this value dies with the WorldOut reason
    /// in MoveAction.
    /// </summary>
    private float MapSizeDie = 200f;
    private float _timeDelayMove = 4.5f;
    private float _timeBlockKillTaget = 2f;
    /// <summary>
    /// Each _is...Done flag is cleared on entry to its check and set again on exit, so a call made
    /// while that check is still running returns without doing anything.
    /// </summary>
    private bool _isUpdateTagetDone = true;
    private int presentKiller = 30;
    private bool _isCheckFoodDone = true;
    /// <summary>
    /// Direction table filled in Init from GetVectorCircle with angleNumber entries; GetNewRunWay
    /// picks flee headings from it.
    /// </summary>
    List<Vector3> _listCircle = new List<Vector3>();
    private int angleNumber = 36;
    /// <summary>
    /// Countdown in seconds between rescans in CheckBugBig; reset to a random 0.5..2 after each
    /// scan.
    /// </summary>
    private float _timeBlockEatFood = 2f;
    private bool _isMakeDecisionDone = true;
    private bool _isCheckFoodAniDone = true;
    private bool _isActiveModeKillByTime = true;
    private bool _isCheckBigBugDone = true;
    private bool _isCheckProtectDone = true;
    /// <summary>
    /// Cooldown after a jump or a skipped dodge. MoveAction decrements it every frame, and Jump
    /// does nothing while it is above zero.
    /// </summary>
    private float _timeDelayAfterJump = 1.5f;

    /// <summary>
    /// Only Idel and Run are used by this class. Idel means a new heading and timer are due; Run
    /// means the current ones are being followed.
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
    /// Sets up the base character, then draws this bot's random search radii, aim accuracy and
    /// dodge chance. DodgeArea uses the float overload because one bound is 2.5f, so it falls
    /// anywhere in 1..2.5. presentProtectRoof records the starting dodge chance so it can be
    /// restored later.
    /// </summary>
    public override void Init(int bugType, int bugOnlineId = -1)
    {
        base.Init(bugType, bugOnlineId);
        SearchArea = UnityEngine.Random.Range(4f, 8f);
        NomalFoodArea = 8;
        BugArea = UnityEngine.Random.Range(6f, 8f);
        numberFoodBug = UnityEngine.Random.Range(10f, 20f);
        Accuracy = UnityEngine.Random.Range(0.1f, 0.3f);
        DodgePersent = UnityEngine.Random.Range(50, 100);
        DodgeArea = UnityEngine.Random.Range(1, 2.5f);
        AvoidArea = UnityEngine.Random.Range(2f, 8f);
        TagetKillBug = null;
        MainChar = null;
        _listCircle = GameObjectHelper.GetVectorCircle(angleNumber, 100);
        _timeDelayKill = 2f;
        presentProtectRoof = DodgePersent;
    }

    /// <summary>
    /// Wraps the base jump with a cooldown and, while dodging, a probability roll. presentJump is
    /// 0..99, so with DodgePersent 50 the bot jumps when the roll is 0..50 (51 of 100 outcomes).
    /// After a successful dodge DodgePersent drops by a random amount in 0..DodgePersent-1; for
    /// example, 80 becomes something in 1..80. Repeated dodges therefore get less likely until
    /// MoveAction restores the baseline while eating. A missed roll still sets a short 0.5 s
    /// cooldown.
    /// </summary>
    public override void Jump()
    {
        if (_timeDelayAfterJump > 0)
        {
            return;
        }

        if (_isProtectModeActive)
        {
            int presentJump = UnityEngine.Random.Range(0, 100);
            if (presentJump > DodgePersent)
            {
                _timeDelayAfterJump = 0.5f;
                return;
            }
            base.Jump();
            this.DodgePersent = DodgePersent - UnityEngine.Random.Range(0, DodgePersent);
            _timeDelayAfterJump = 1.2f;
        }
        else
        {
            base.Jump();
            _timeDelayAfterJump = 1.2f;
        }
    }

    /// <summary>
    /// Once the bot drifts past plus or minus 120 on local x or y, it aims toward a random point in
    /// the central plus or minus 50 square to turn back.
    /// </summary>
    public void botOutMapFood()
    {
        float sizeMap = 120;
        if (transform.localPosition.x > sizeMap || transform.localPosition.y > sizeMap || transform.localPosition.x < sizeMap * -1 || transform.localPosition.y < sizeMap * -1)
        {
            // vòng lại map chơi
            this.MoveToSomeWhere(transform.position, new Vector3(UnityEngine.Random.Range(-50f, 50f), UnityEngine.Random.Range(-50f, 50f), 0f));
        }
    }

    /// <summary>
    /// Stores the normalized direction from one point to the other with y negated. For example,
    /// from (0,0) to (3,4) gives (0.6,0.8), which is stored as (0.6,-0.8). Moving from the current
    /// point to the same point normalizes a zero vector and leaves the heading at zero.
    /// </summary>
    public void MoveToSomeWhere(Vector3 from, Vector3 to)
    {
        _forceMoveTaget.x = to.x - from.x;
        _forceMoveTaget.y = to.y - from.y;
        _forceMoveTaget.z = 0;
        _forceMoveTaget.Normalize();
        _forceMoveTaget.y = _forceMoveTaget.y * -1f;
    }

    /// <summary>
    /// Per-frame entry point. Each earlier priority suppresses the later ones, and only the final
    /// eating branch resets DodgePersent to its baseline. The _isMainSeeYou argument is not read
    /// here.
    /// </summary>
    public void MoveAction(bool _isMainSeeYou)
    {
        if (YouDie)
        {
            return;
        }

        if (transform.localPosition.x > MapSizeDie || transform.localPosition.y > MapSizeDie || transform.localPosition.x < MapSizeDie * -1 || transform.localPosition.y < MapSizeDie * -1)
        {
            this.OnDie((int)ObdaRio.OnDie.WorldOut);
        }

        // The jump cooldown ticks every frame, whichever behaviour branch is taken.
        _timeDelayAfterJump -= Time.deltaTime;
        //ưu tiên số 0
        this.checkProtectMode();
        if (_isProtectModeActive)
        {
            this.MovePK();
        }
        else
        {
            //ưu tiên số 1
            this.checkModeKillActive();
            if (_isKillModeActive)
            {
                this.MoveOfKill();
            }
            else
            {
                //ưu tiên số 2
                this.CheckBugBig();
                if (_isRunAwayModeActive)
                {
                    this.MoveRunAway();
                }
                else
                {
                    this.DodgePersent = presentProtectRoof;
                    this.MoveOfEat();
                }
            }
        }

        this.botOutMapFood();
    }

    /// <summary>
    /// Scans every other living bug with strictly higher BugExp. The first one found that is
    /// mid-jump and closer than GetR()/100 * DodgeArea becomes MainChar and triggers a dodge jump.
    /// For example, GetR() 200 and DodgeArea 2 give a 4-unit trigger. The protect flag is raised
    /// just before that Jump call, so Jump applies the dodge roll, and it is cleared again after
    /// the loop.
    /// </summary>
    public void checkProtectMode()
    {
        if (!_isCheckProtectDone)
        {
            return;
        }

        _isCheckProtectDone = false;
        List<BugPositonModel> ApprovedEnemy = PlayerController.Instance.listPosition;
        foreach (BugPositonModel bugDetail in ApprovedEnemy)
        {
            if (bugDetail == null || bugDetail.bugID == bugPositonModel.bugID || bugDetail.character.YouDie)
            {
                continue;
            }

            if (this.BugExp > bugDetail.character.BugExp || this.BugExp == bugDetail.character.BugExp)
            {
                continue;
            }

            if (this.BugExp < bugDetail.character.BugExp && !this.YouDie && !bugDetail.character.YouDie)
            {
                Vector2 bugPosition = new Vector2(bugDetail.character.transform.position.x, bugDetail.character.transform.position.y);
                Vector2 mainPosition = new Vector2(transform.position.x, transform.position.y);

                float distance = Vector2.Distance(bugPosition, mainPosition);

                // GetR()/100 scales every search radius with the bot's own size, so larger bots
                // see farther.
                float ratio = this.GetR() / 100;

                if (distance < ratio * this.DodgeArea && bugDetail.character.Jumped)
                {
                    this._isProtectModeActive = true;
                    this.MainChar = bugDetail;
                    this.Jump();
                    break;
                }
            }
        }

        this._isProtectModeActive = false;
        _isCheckProtectDone = true;
    }

    /// <summary>
    /// Flee movement for the dodge case, identical to MoveRunAway. On Idel it picks a 3..5 s leg
    /// and a heading from GetNewRunWay, which needs a non-null MainChar. On Run it blends
    /// _forceMove 20% toward that heading each frame.
    /// </summary>
    public void MovePK()
    {
        if (_state == State.Idel)
        {
            this._timeRunAway = UnityEngine.Random.Range(3f, 5f);
            int index = UnityEngine.Random.Range(0, angleNumber);
            this.GetNewRunWay();
            _state = State.Run;
        }
        else if (_state == State.Run)
        {
            this._timeRunAway -= Time.deltaTime;
            if (this._timeRunAway <= 0)
            {
                this._state = State.Idel;
            }
            float timeChange = 0.2f;
            Vector3 taget = this.vectorRunAway;
            Vector3 newForceModeX = Vector3.Lerp(this._forceMove, taget, timeChange);
            this._forceMove.x = newForceModeX.x;
            this._forceMove.y = newForceModeX.y;
            this.MainMove(_forceMove, 0);
        }
    }

    /**
	  * #đây là hàm tìm kiếm những bug lớn hơn và gần nhất với bot
	  */
    public void areaCheckingBOT()
    {
        // Collects living bugs other than itself whose BugExp is equal to or below its own and
        // that are closer than GetR()/100 * BugArea, then keeps the nearest in TagetKillBug. The
        // nearest is found by a linear scan and ties keep the earlier entry. When the bot's
        // BugType is 100, no candidates are collected and the target becomes null.
        if (YouDie)
        {
            return;
        }

        if (!_isUpdateTagetDone)
        {
            return;
        }

        _isUpdateTagetDone = false;
        List<BugPositonModel> ApprovedEnemy = PlayerController.Instance.listPosition;
        List<BugPositonModel> ApprovedEnemynew = new List<BugPositonModel>();
        for (int i = 0; i < ApprovedEnemy.Count; i++)
        {
            BugPositonModel bugDetail = ApprovedEnemy[i];
            if (bugDetail.bugID == bugPositonModel.bugID || bugDetail.character.YouDie)
            {
                continue;
            }

            if (this.BugExp > bugDetail.character.BugExp || this.BugExp == bugDetail.character.BugExp)
            {
                if (!this.YouDie && !bugDetail.character.YouDie)
                {
                    if (BugType != 100)
                    {
                        //sau khi checked bug cùng cấp
                        float distance = PlayerController.Instance.BugDistance(transform.position, bugDetail.character.transform.position);

                        float ratio = this.GetR() / 100;

                        if (distance < ratio * this.BugArea)
                        {
                            ApprovedEnemynew.Add(bugDetail);
                        }
                    }
                }
            }
        }

        if (ApprovedEnemynew.Count > 0)
        {
            //sort bug nào ở gần mình nhất xử trước
            float distance = PlayerController.Instance.BugDistance(transform.position, ApprovedEnemynew[0].character.transform.position);

            int pos = 0;

            if (ApprovedEnemynew.Count == 1)
            {

            }
            else
            {
                for (int i = 1; i < ApprovedEnemynew.Count; i++)
                {
                    BugPositonModel bugDetail = ApprovedEnemynew[i];
                    float distanceNew = PlayerController.Instance.BugDistance(transform.position, bugDetail.character.transform.position);

                    if (distanceNew < distance)
                    {
                        distance = distanceNew;
                        pos = i;
                    }
                }
            }

            this.TagetKillBug = ApprovedEnemynew[pos];
        }
        else
        {
            this.TagetKillBug = null;
        }

        _isUpdateTagetDone = true;
    }

    /**
	  * #đây là hàm dùng để kiểm tra có nên kill hay không 
	  * #xét food xung quanh và thể lực đang có
	  */
    public void checkModeKillActive()
    {
        // A target is taken into account only if food is not worth more. sumExp is the exp of
        // available (foodState 0) special food within GetR()/100 * SearchArea. For example, sumExp
        // 5 with numberFoodBug 15 gives 75, which beats a target with 60 exp, so the bot keeps
        // eating. Equal-exp targets found by areaCheckingBOT are rejected below by the strict
        // greater-than test.
        this.areaCheckingBOT();
        if (this.TagetKillBug == null)
        {
            _isKillModeActive = false;
            return;
        }

        List<FoodModel> listFoodAni = FoodManager.Instance._listFoodAni;
        List<FoodModel> listFoodAniNew = new List<FoodModel>();

        float sumExp = 0;
        for (int i = listFoodAni.Count - 1; i > -1; i--)
        {
            FoodModel food = listFoodAni[i];
            if (food.foodState == 0)
            {
                float distance = Vector3.Distance(food.foodObj.transform.localPosition, transform.position);
                float r = this.GetR() / 100;

                if (distance < r * this.SearchArea)
                {
                    sumExp += food.foodExp;
                }
            }
        }

        if (sumExp * numberFoodBug > this.TagetKillBug.character.BugExp)
        {
            _isKillModeActive = false;
            return;
        }

        if (this.BugExp > this.TagetKillBug.character.BugExp && !this.TagetKillBug.character.YouDie)
        {
            Vector2 bugPosition = new Vector2(this.TagetKillBug.character.transform.position.x, this.TagetKillBug.character.transform.position.y);
            Vector2 mainPosition = new Vector2(transform.position.x, transform.position.y);

            float distance = Vector2.Distance(bugPosition, mainPosition);

            float ratio = this.GetR() / 100;

            if (distance < ratio * this.BugArea)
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


    /**
	  * #đây là hàm dùng để di chuyển theo hướng của bug có cấp thấp hơn
	  */
    public void MoveOfKill()
    {
        // Chases TagetKillBug, which must be non-null; checkModeKillActive confirms it in the same
        // frame before MoveAction calls this.
        if (YouDie)
        {
            return;
        }

        if (_state == State.Idel)
        {
            // Each Idel pass rerolls both the jump delay and the run duration in 0..3 s, so a
            // hunting bot re-aims at its target at least that often.
            this.NumberJump = UnityEngine.Random.Range(0f, 3f);
            this._timeDelayMove = UnityEngine.Random.Range(0f, 3f);

            this.MoveToSomeWhere(transform.position, TagetKillBug.character.transform.position);
            _state = State.Run;
        }
        else if (_state == State.Run)
        {
            this._timeDelayMove -= Time.deltaTime;
            if (this._timeDelayMove <= 0)
            {
                this._state = State.Idel;
            }

            // While airborne, the bot re-aims at the target's current position every frame and
            // blends by Accuracy (0.1..0.3), which steers the jump toward a moving target. On the
            // ground it only drifts 10% per frame toward the heading chosen at Idel.
            if (this.Jumped)
            {
                this.MoveToSomeWhere(transform.position, TagetKillBug.character.transform.position);

                float timeChange = Accuracy;
                Vector3 taget = this._forceMoveTaget;
                Vector3 newForceModeX = Vector3.Lerp(this._forceMove, taget, timeChange);
                this._forceMove.x = newForceModeX.x;
                this._forceMove.y = newForceModeX.y;
            }
            else
            {
                float timeChange = 0.1f;
                Vector3 taget = this._forceMoveTaget;
                Vector3 newForceModeX = Vector3.Lerp(this._forceMove, taget, timeChange);
                this._forceMove.x = newForceModeX.x;
                this._forceMove.y = newForceModeX.y;
            }
            this.MainMove(_forceMove, 0);
        }

        _timeDelayJump += Time.deltaTime;

        if (_timeDelayJump > this.NumberJump)
        {
            Vector2 T2 = new Vector2(TagetKillBug.character.transform.position.x, TagetKillBug.character.transform.position.y);
            Vector2 T1 = new Vector2(transform.position.x, transform.position.y);

            float distance = Vector2.Distance(T1, T2);

            // The jump range uses both radii: for example, GetR values of 150 and 100 give 2.5,
            // and with BugArea 7 the bot jumps once the target is within 17.5 units. The timer
            // resets only when a jump is attempted, so after the delay this check runs every
            // frame.
            float ratio = TagetKillBug.character.GetR() / 100 + this.GetR() / 100;

            if (distance < ratio * BugArea)
            {
                Jump();
                _timeDelayJump = 0;
            }
        }
    }

    /**
	  * #/đây là hàm dùng để xác định vùng chạy trốn của bot , bot sẽ cho di chuyển cùng láy hướng
	  * #bot đang bỏ chạy và sai khale quay lại và chạy cùng hướng là hoàn toàn có thể, khi main di chuyển sang hương khác bot bâu liền
	  */
    public void GetNewRunWay()
    {
        // Takes the bot's local position minus the threat's vectorMoveJump as the raw escape
        // direction and finds the closest-angled entry of _listCircle, with ties keeping the lower
        // index. It then picks a random index within pos-5..pos+4, wrapped around 36. The three
        // branches are that wrap written out by hand for indices near 0, near 35, and in between.
        // For example, pos 2 draws 2..11, so 3 becomes 34 and 8 becomes 3; pos 33 draws 2..11, so
        // 2 becomes 28 and 11 becomes 1.
        int pos = 0;
        Vector3 newrun = this.transform.localPosition - this.MainChar.character.vectorMoveJump;
        newrun.Normalize();
        float angle = Vector3.Angle(_listCircle[pos], newrun);
        for (int i = 1; i < angleNumber; i++)
        {
            float newAngle = Vector3.Angle(_listCircle[i], newrun);
            if (newAngle < angle)
            {
                angle = newAngle;
                pos = i;
            }
        }

        int newpos = pos;
        int deltapos = 5;

        if (pos < deltapos)
        {
            newpos = UnityEngine.Random.Range(pos, pos + 10);
            if (newpos < deltapos)
            {
                newpos = (36 - deltapos) + newpos;
            }
            else
            {
                newpos = newpos - deltapos;
            }
        }
        else if (pos > 30)
        {
            newpos = UnityEngine.Random.Range(pos - 31, 10 + (pos - 31));

            if (newpos < 10)
            {
                newpos = 26 + newpos;
            }
            else
            {
                newpos = newpos - 10;
            }
        }
        else
        {
            newpos = UnityEngine.Random.Range(pos - deltapos, pos + deltapos);
        }

        // The hard-coded 36 in the wrap arithmetic matches angleNumber; changing one without the
        // other can produce indices outside the circle table.
        this.vectorRunAway = _listCircle[newpos];
    }

    /// <summary>
    /// Flee movement used when CheckBugBig has set MainChar. It shares _state with the chase and
    /// dodge branches, so switching branches mid-run carries over the remaining timer.
    /// </summary>
    public void MoveRunAway()
    {
        if (_state == State.Idel)
        {
            this._timeRunAway = UnityEngine.Random.Range(3f, 5f);
            int index = UnityEngine.Random.Range(0, angleNumber);
            this.GetNewRunWay();
            _state = State.Run;
        }
        else if (_state == State.Run)
        {
            this._timeRunAway -= Time.deltaTime;
            if (this._timeRunAway <= 0)
            {
                this._state = State.Idel;
            }

            float timeChange = 0.2f;
            Vector3 taget = this.vectorRunAway;
            Vector3 newForceModeX = Vector3.Lerp(this._forceMove, taget, timeChange);
            this._forceMove.x = newForceModeX.x;
            this._forceMove.y = newForceModeX.y;

            this.MainMove(_forceMove, 0);
        }
    }

    /**
      * #đây là hàm dùng cho việc di chuyển để ăn food nếu trong miền ok
      */
    public void MoveOfEat()
    {
        // Grazing behaviour. The first call picks a target through getBestList. Later calls either
        // chase special food found by CheckFoodAni or follow vectorTo, re-picking once the bot
        // arrives or strays too far. The final heading always goes through vectorToUnreal and the
        // 10% smoothing in UpdateVectorMove.
        if (YouDie)
        {
            this._isSeted = false;
            this._isStop = false;
            return;
        }

        if (this._isStop)
        {
            return;
        }

        vectorFrom = new Vector3(transform.position.x, transform.position.y, 0f);

        if (!this._isSeted)
        {
            this._isSeted = true;
            this.getBestList();
            this.MoveToSomeWhere(vectorFrom, vectorTo);
        }
        else
        {
            // CheckFoodAni overwrites vectorTo when it returns true, so special food pre-empts the
            // current ordinary target.
            this._isFoodAni = this.CheckFoodAni();

            if (_isFoodAni)
            {
                // vectorToUnreal closes half the remaining gap to the special food each frame.
                _timeDelayJumpFoodAni -= Time.deltaTime;
                float timeChange = 0.5f;
                Vector3 taget = vectorTo;
                Vector3 newForceModeX = Vector3.Lerp(vectorToUnreal, taget, timeChange);
                vectorToUnreal.x = newForceModeX.x;
                vectorToUnreal.y = newForceModeX.y;
            }
            else
            {
                vectorFrom = new Vector3(transform.position.x, transform.position.y, 0f);

                float distance = Vector3.Distance(vectorFrom, vectorTo);

                // Under 1 unit counts as arrival and over 30 as lost, and both trigger a new
                // target. The new vectorToUnreal is pushed past it by up to 20% of each
                // coordinate, so a target at (40,-10) gets x in 40..48 and y in -12..-10.
                if (distance < 1 || distance > 30)
                {
                    this._isStop = true;
                    this.getBestList();
                    vectorToUnreal.x = vectorTo.x + UnityEngine.Random.Range(0, vectorTo.x * 0.2f);
                    vectorToUnreal.y = vectorTo.y + UnityEngine.Random.Range(0, vectorTo.y * 0.2f);
                }

                // Lerp speed grows as the target nears: at 10 units the point moves 10% of the
                // way, and below 1 unit t exceeds 1, which Vector3.Lerp clamps to 1. This distance
                // was measured before getBestList may have replaced vectorTo.
                float timeChange = 1 / distance;
                Vector3 taget = vectorTo;
                Vector3 newForceModeX = Vector3.Lerp(vectorToUnreal, taget, timeChange);
                vectorToUnreal.x = newForceModeX.x;
                vectorToUnreal.y = newForceModeX.y;
            }

            this.MoveToSomeWhere(vectorFrom, vectorToUnreal);
            this.UpdateVectorMove();

            this.MainMove(_forceMove, 0);
        }
    }

    /// <summary>
    /// Blends _forceMove 10% toward _forceMoveTaget, so a full turn takes several frames; z is left
    /// untouched.
    /// </summary>
    public void UpdateVectorMove()
    {
        float timeChange = 0.1f;
        Vector3 taget = _forceMoveTaget;
        Vector3 newForceModeX = Vector3.Lerp(_forceMove, taget, timeChange);
        this._forceMove.x = newForceModeX.x;
        this._forceMove.y = newForceModeX.y;
    }

    /// <summary>
    /// Chooses a food target from the grid cells around the bot. The richest cell by sumExp is
    /// picked, then one random food in it, and vectorTo is set to that food's position, blurred by
    /// the bot's radius when online mode is active. Beyond plus or minus 190 the bot dies instead,
    /// and _isStop is not cleared on that path.
    /// </summary>
    public void getBestList()
    {
        //nếu bị ra ngoại vi của source food thì sẽ chết 
        //cái này fix nếu không bug food spamm thoát food
        float sizeMapSearch = 190;
        if (transform.localPosition.x > sizeMapSearch || transform.localPosition.y > sizeMapSearch || transform.localPosition.x < sizeMapSearch * -1 || transform.localPosition.y < sizeMapSearch * -1)
        {
            this.OnDie((int)ObdaRio.OnDie.WorldOut);
        }
        else
        {
            this.MatrixSearchFood = SearchFoodManager.Instance.MatrixSearchFood;
            this.setSearchSight();
            // Non-PurpleAlocasia bots scan every listed cell (9 or 25). PurpleAlocasia keeps
            // NomalFoodArea from Init, which is 8, so it scans only the eight neighbours and not
            // its own cell, which setSearchSight adds ninth.
            if (BugType != (int)global::BugType.PurpleAlocasia)
            {
                this.NomalFoodArea = listSearchSight.Count;
            }

            // With nothing to scan, PurpleAlocasia stays where it is and other types head for a
            // random point in the central square.
            if (NomalFoodArea < 1)
            {
                if (BugType == (int)global::BugType.PurpleAlocasia)
                {
                    vectorTo = transform.position;
                }
                else
                {
                    vectorTo = new Vector3(UnityEngine.Random.Range(-50f, 50f), UnityEngine.Random.Range(-50f, 50f), 0f);
                }
                this.MoveToSomeWhere(vectorFrom, vectorTo);
                this._isStop = false;
                return;
            }

            int i = 0, j = 0;
            // Max starts at -1, so the first in-range cell with sumExp of 0 or more wins, and ties
            // keep the earlier cell. If every cell is outside the 0..39 grid, i and j stay 0 and
            // cell [0,0] is used.
            float Max = -1;

            for (int index = 0; index < NomalFoodArea; index++)
            {
                int row = this.listSearchSight[index].row;
                int column = this.listSearchSight[index].column;

                if (row < 0 || column < 0 || row > 39 || column > 39)
                {
                    continue;
                }

                if (MatrixSearchFood[row, column].sumExp > Max)
                {
                    i = row;
                    j = column;
                    Max = MatrixSearchFood[i, j].sumExp;
                }
            }

            // A negative result means the chosen cell yielded no food; non-negative values index
            // FoodManager.Instance._listFood.
            int posNode = MatrixSearchFood[i, j].RandomIdFoodInListSearch();
            if (posNode > -1)
            {
                Vector3 posTaget = FoodManager.Instance._listFood[posNode].transform.localPosition;
                if (!PlayerController.Instance.isOnlineModeActive)
                {
                    vectorTo = posTaget;
                }
                else
                {
                    // In online mode the same random offset in -r..r is added to both x and y, so
                    // the target shifts along a diagonal; z is 0.
                    float r = this.GetR() / 100;
                    float rConvert = UnityEngine.Random.Range(-r, r);
                    vectorTo = new Vector3(posTaget.x + rConvert, posTaget.y + rConvert);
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
                    //để đại để đi đâu đó
                    vectorTo = new Vector3(UnityEngine.Random.Range(-50f, 50f), UnityEngine.Random.Range(-50f, 50f), 0f);
                }

                this.MoveToSomeWhere(vectorFrom, vectorTo);
            }

            this._isStop = false;
        }

    }

    /*
	 * #đây là hàm thực hiện việc kiểm tra có nên di chuyển hướng tới Food ani
	 * #sẽ được gọi ra nếu có food Ani trong vùng tầm nhìn và có sự cân bằng về số lượng food thường, 1 food Ani tương ứng 10 food thường.
	 */

    public bool CheckFoodAni()
    {
        // Finds the highest-exp available special food within twice the normal SearchArea radius
        // and sets vectorTo to it. It returns true when a target was set and false otherwise.
        if (!_isCheckFoodAniDone)
        {
            // This skip path is reached only after an earlier call returned at the empty-list
            // check below, which leaves the flag false. That next call returns false without
            // scanning and re-arms the check.
            _isCheckFoodAniDone = true;
            return false;
        }

        _isCheckFoodAniDone = false;
        if (FoodManager.Instance._listFoodAni.Count < 1)
        {
            return false;
        }

        List<FoodModel> listFoodAni = FoodManager.Instance._listFoodAni;
        List<FoodModel> listFoodAniNew = new List<FoodModel>();

        for (int i = listFoodAni.Count - 1; i > -1; i--)
        {
            FoodModel model = listFoodAni[i];
            if (model.foodState == 0)
            {
                float distance = Vector3.Distance(model.foodObj.transform.localPosition, transform.position);
                float ratio = this.GetR() / 100;

                if (distance < ratio * (this.SearchArea * 2))
                {
                    listFoodAniNew.Add(model);
                }
            }
        }

        if (listFoodAniNew.Count < 1)
        {
            _isCheckFoodAniDone = true;
            return false;
        }

        float exp = listFoodAniNew[0].foodExp;
        int pos = 0;
        for (int i = 1; i < listFoodAniNew.Count; i++)
        {
            FoodModel model = listFoodAniNew[i];
            if (model.foodExp > exp)
            {
                exp = model.foodExp;
                pos = i;
            }
        }

        Vector3 posTaget = listFoodAniNew[pos].foodObj.transform.localPosition;
        if (!PlayerController.Instance.isOnlineModeActive)
        {
            vectorTo = posTaget;
        }
        else
        {
            // The online offset is r minus a random fraction of r, so it falls in 0..r and is
            // added equally to x and y. For example, r 2 with a draw of 0.25 gives 1.5.
            float r = this.GetR() / 100;
            float percent = r * UnityEngine.Random.Range(0, 1f);
            float rConvert = r - percent;
            vectorTo = new Vector3(posTaget.x + rConvert, posTaget.y + rConvert);
        }

        this._isStop = false;
        _isCheckFoodAniDone = true;
        return true;
    }

    /// <summary>
    /// Converts the bot's local position into grid indices by measuring back from roofPlaceX and
    /// roofPlaceY in steps of number, truncating toward zero. For example, roof 200, step 10 and x
    /// 35 give 16. It lists the 3x3 block around that cell with the centre ninth. Indices outside
    /// the grid are left for getBestList to skip.
    /// </summary>
    public void setSearchSight()
    {
        float roofx = SearchFoodManager.Instance.roofPlaceX;
        float roofy = SearchFoodManager.Instance.roofPlaceY;
        float number = SearchFoodManager.Instance.number;

        int x = (int)((roofx - transform.localPosition.x) / number);
        int y = (int)((roofy - transform.localPosition.y) / number);

        listSearchSight = new List<MatrixModel>();

        MatrixModel model1 = new MatrixModel(x - 1, y - 1);
        MatrixModel model2 = new MatrixModel(x - 1, y);
        MatrixModel model3 = new MatrixModel(x - 1, y + 1);
        MatrixModel model4 = new MatrixModel(x, y - 1);
        MatrixModel model5 = new MatrixModel(x, y + 1);
        MatrixModel model6 = new MatrixModel(x + 1, y - 1);
        MatrixModel model7 = new MatrixModel(x + 1, y);
        MatrixModel model8 = new MatrixModel(x + 1, y + 1);
        MatrixModel model9 = new MatrixModel(x, y);

        listSearchSight.Add(model1);
        listSearchSight.Add(model2);
        listSearchSight.Add(model3);
        listSearchSight.Add(model4);
        listSearchSight.Add(model5);
        listSearchSight.Add(model6);
        listSearchSight.Add(model7);
        listSearchSight.Add(model8);
        listSearchSight.Add(model9);

        // Bots with scale above 3, other than PurpleAlocasia, add sixteen more entries, all two
        // cells away on at least one axis, bringing the list to 25.
        if (this.GetScale() > 3 && BugType != (int)global::BugType.PurpleAlocasia)
        {
            MatrixModel model01 = new MatrixModel(x - 2, y - 2);
            MatrixModel model02 = new MatrixModel(x - 2, y - 1);
            MatrixModel model03 = new MatrixModel(x - 2, y);
            MatrixModel model04 = new MatrixModel(x - 2, y + 1);
            MatrixModel model05 = new MatrixModel(x - 2, y + 2);

            MatrixModel model06 = new MatrixModel(x - 1, y - 2);
            MatrixModel model07 = new MatrixModel(x - 1, y + 2);

            MatrixModel model08 = new MatrixModel(x - 2, y - 2);
            MatrixModel model09 = new MatrixModel(x - 2, y + 2);

            MatrixModel model10 = new MatrixModel(x + 1, y - 2);
            MatrixModel model11 = new MatrixModel(x + 1, y + 2);

            MatrixModel model12 = new MatrixModel(x + 2, y - 2);
            MatrixModel model13 = new MatrixModel(x + 2, y - 1);
            MatrixModel model14 = new MatrixModel(x + 2, y);
            MatrixModel model15 = new MatrixModel(x + 2, y + 1);
            MatrixModel model16 = new MatrixModel(x + 2, y + 2);

            listSearchSight.Add(model01);
            listSearchSight.Add(model02);
            listSearchSight.Add(model03);
            listSearchSight.Add(model04);
            listSearchSight.Add(model05);
            listSearchSight.Add(model06);
            listSearchSight.Add(model07);
            listSearchSight.Add(model08);
            listSearchSight.Add(model09);
            listSearchSight.Add(model10);
            listSearchSight.Add(model11);
            listSearchSight.Add(model12);
            listSearchSight.Add(model13);
            listSearchSight.Add(model14);
            listSearchSight.Add(model15);
            listSearchSight.Add(model16);
        }
    }

    /// <summary>
    /// Throttled scan for threats. Every 0.5..2 s it looks for living bugs with strictly higher
    /// BugExp within GetR()/100 * AvoidArea and makes the nearest one MainChar, turning flee mode
    /// on. If there are none it clears MainChar and turns flee mode off.
    /// </summary>
    public void CheckBugBig()
    {
        if (YouDie)
        {
            return;
        }

        if (!_isCheckBigBugDone)
        {
            return;
        }

        _isCheckBigBugDone = false;
        // The countdown decreases by one frame's delta per call, so the scan interval is measured
        // in seconds of calls to this method.
        _timeBlockEatFood = _timeBlockEatFood - Time.deltaTime;

        if (_timeBlockEatFood < 0)
        {
            _timeBlockEatFood = UnityEngine.Random.Range(0.5f, 2f);
            List<BugPositonModel> ApprovedEnemy = PlayerController.Instance.listPosition;
            List<BugPositonModel> ApprovedEnemynew = new List<BugPositonModel>();
            foreach (BugPositonModel bugDetail in ApprovedEnemy)
            {
                if (bugDetail.bugID == bugPositonModel.bugID || bugDetail.character.YouDie)
                {
                    continue;
                }

                if (this.BugExp > bugDetail.character.BugExp || this.BugExp == bugDetail.character.BugExp)
                {
                    continue;
                }

                if (this.BugExp < bugDetail.character.BugExp && !this.YouDie && !bugDetail.character.YouDie)
                {
                    float distance = PlayerController.Instance.BugDistance(transform.position, bugDetail.character.transform.position);
                    float ratio = this.GetR() / 100;

                    if (distance < ratio * this.AvoidArea)
                    {
                        ApprovedEnemynew.Add(bugDetail);
                    }
                }
            }

            if (ApprovedEnemynew.Count < 1)
            {
                _isRunAwayModeActive = false;
                this.MainChar = null;
            }
            else
            {
                float distance = PlayerController.Instance.BugDistance(transform.position, ApprovedEnemynew[0].character.transform.position);

                int pos = 0;

                if (ApprovedEnemynew.Count == 1)
                {

                }
                else
                {
                    for (int i = 1; i < ApprovedEnemynew.Count; i++)
                    {
                        BugPositonModel bugDetail = ApprovedEnemynew[i];
                        float distanceNew = PlayerController.Instance.BugDistance(transform.position, bugDetail.character.transform.position);

                        if (distanceNew < distance)
                        {
                            distance = distanceNew;
                            pos = i;
                        }
                    }
                }

                this.MainChar = ApprovedEnemynew[pos];
                _isRunAwayModeActive = true;
            }
        }
        else
        {
            // Between scans, flee mode follows whether MainChar is set. Since checkProtectMode
            // also sets MainChar, a dodge keeps the bot fleeing until the next scan clears it.
            if (this.MainChar == null)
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

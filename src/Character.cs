/*
 * Runs one bug in an arena game, used for both the player's hero (BugType 0) and the bots,
 * covering setup, steering, jumping, collisions, death and respawn. Init or ReInitMain registers
 * the bug in PlayerController.listPosition, rolls its experience and skin, and sets InitDone;
 * until then MainMove and OnCollisionEnter2D ignore it. MainMove runs per frame with a direction:
 * it applies the speed buff, moves and turns the bug, decays experience and eases the scale toward
 * GetScale. A jump lifts the bug in Z; on landing, CheckHitBug compares experience so the bigger
 * bug kills the smaller, and CheckHitBoomJump kills on bombs. Death hides the bug, and
 * BugDisAppear schedules OnLive four seconds later for bots, which revives them with half their
 * old experience.
 */
using Facebook.Unity;
using MEC;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Character : MonoBehaviour
{
    public Character()
    {

    }

    /// <summary>
    /// Both tween ids start at -1.
    /// </summary>
    public int OldTweenId = -1;
    public int OldTweenIdCamera = -1;
    /// <summary>
    /// This bug's entry in PlayerController.listPosition, created in Init and ReInitMain; other
    /// bugs find this Character through it.
    /// </summary>
    public BugPositonModel bugPositonModel;
    /// <summary>
    /// Particle system taken from this bug's entry in ParticalManager._listParticle. It plays as
    /// the speed trail and while airborne, and setBugSkin loads the skin sprite into it.
    /// </summary>
    private ParticleSystem _shadowParticle;

    public int BugParticalId;
    public int BugID;
    public int BugLevel;
    public float BugExp;
    /// <summary>
    /// True from the start of a jump until the landing callback or JumpBounce clears it; grounded
    /// collision and push checks skip airborne bugs.
    /// </summary>
    public bool Jumped;
    /// <summary>
    /// Set last in Init and ReInitMain and cleared first in ReInitMain, so MainMove and collisions
    /// skip a bug while it is being rebuilt.
    /// </summary>
    public bool InitDone;
    public bool jumpControl = true;
    public List<int> ListFoodId;
    /// <summary>
    /// Set by OnDie, OnDieJump and DisActiveBOT, cleared by OnLive and ActiveBOT; nearly every
    /// action returns early while it is set.
    /// </summary>
    public bool YouDie;

    public GameObject BugShadow;

    public float jumpSpeedMultiply;
    public float speed;

    public int dieFood;
    public int BugType;
    public float jumpSpeed;

    public float bugScore = 10;
    public int BugUserID;
    public string BugName;
    public int BugNameID;
    /// <summary>
    /// Starts true.
    /// </summary>
    public bool _isActiIconDone = true;

    public int BugFlagId;
    public Vector3 vectorMove;
    /// <summary>
    /// Direction captured while the bug is grounded. In block-jump mode a jumping bug keeps flying
    /// this way, and CheckHitBoomRun pushes the bomb along it.
    /// </summary>
    public Vector3 vectorMoveJump;

    /// <summary>
    /// While set by JumpBounce, MainMove stops refreshing vectorMoveJump, so the bounce keeps its
    /// takeoff direction.
    /// </summary>
    private bool setVectorJump;

    /// <summary>
    /// Scratch vectors reused by many methods to avoid allocations; each use overwrites them, so no
    /// value survives between calls.
    /// </summary>
    private Vector2 vectorOpti2 = Vector2.zero;
    private Vector3 vectorOpti3 = Vector3.zero;

    /// <summary>
    /// Direction recorded during the first TimeStartBuff seconds of steady movement. The buff is
    /// kept only while the current direction stays within 60 degrees of it.
    /// </summary>
    private Vector3 vetorOld;
    private bool checkBuffSpeed;
    /// <summary>
    /// Seconds of continuous non-zero input. It drives the speed buff and is reset by zero input, a
    /// sharp turn or a push-out.
    /// </summary>
    private float timeBuffSpeed;
    private bool checkShadownOn;

    public SpriteRenderer BugRenderer;
    public SpriteRenderer ShadowRenderer;

    public Text txtKillCount;
    public int bugKillCount;

    private Rigidbody2D bugRigidbody2D;

    /// <summary>
    /// Opaque and fully transparent white.
    /// </summary>
    private Color color1 = new Color(1, 1, 1, 1);
    private Color color0 = new Color(1, 1, 1, 0);

    public SpriteRenderer BugBeardLeft;
    public SpriteRenderer BugBeardRight;

    public bool _isInvisBug;
    /// <summary>
    /// Divisor for the hero's experience decay in MainMove; bots overwrite it with 50.
    /// </summary>
    private float numberDown;
    public int TopNumber = -1;
    public bool ImBot = true;
    /// <summary>
    /// The bug that last killed the hero or was killed by it. It is stored on the hero and marked
    /// through NameBugManager.ActiveRevenger, and CheckHitBugRunTime keeps its TopNumber at 5.
    /// </summary>
    public Character BugRevenger;
    /// <summary>
    /// Multiplies positive experience gains in Uplevel for every bug except the hero.
    /// </summary>
    public float foodMultiply = 1;

    public int BugSkinId;
    public int BugSkinType;
    /// <summary>
    /// Re-entry guards for CheckHitBugRunTime and CheckHitBoomRun; each is false only while its
    /// check runs and is set back to true on every exit path.
    /// </summary>
    private bool _isCheckHitBugRunTimeDone = true;
    private bool _isCheckHitBoomDone = true;

    public bool _isDieByBoom;
    public bool _isDieByChomped;
    public bool _isDieByStomped;
    public bool _isDieByWall;

    public bool _isSeeYou;
    private float oldExp;
    /// <summary>
    /// Counts down after a landing. When it crosses zero, MainMove puts the bug's sorting order
    /// back to 0; the value -10 marks that done.
    /// </summary>
    private float timeResetOrder;

    /// <summary>
    /// Pending respawn call started by BugDisAppear. It is killed in ReInitMain, OnDie and
    /// OnDieJump so a stale revive cannot fire.
    /// </summary>
    public CoroutineHandle coroOnlive;

    /// <summary>
    /// Lazily cached Transform, GameObject and Renderer of this object, filled on first access and
    /// reused afterward.
    /// </summary>
    private Transform _cachedTF;
    public Transform C_Transform
    {
        get
        {
            if (_cachedTF == null)
            {
                _cachedTF = gameObject.transform;
            }
            return _cachedTF;
        }
    }

    private GameObject _cachedGO;
    public GameObject C_GameObject
    {
        get
        {
            if (_cachedGO == null)
            {
                _cachedGO = gameObject;
            }
            return _cachedGO;
        }
    }

    private Renderer _cachedRenderer;
    public Renderer C_Render
    {
        get
        {
            if (_cachedRenderer == null)
            {
                _cachedRenderer = GetComponent<Renderer>();
            }
            return _cachedRenderer;
        }
    }


    /// <summary>
    /// Handles physics contacts. The other collider's name is read as a number: 100 is a wall, and
    /// any smaller number indexes listPosition, because Init names each bug by its BugID.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D coll) // wall check
    {
        if (YouDie || !InitDone)
        {
            return;
        }

        // Names that are not integers are ignored.
        var result = int.TryParse(coll.transform.name, out int idBug);
        if (result)
        {
            if (idBug == 100)
            {
                if (!YouDie)
                {
                    if (BugType == 0)
                    {
                        _isDieByWall = true;

                    }
                    // Type 1 death skips FoodManager.FoodDieAction, so a bug killed by a wall
                    // drops no food.
                    OnDie(1);
                }
            }
            else if (idBug < PlayerController.Instance.listPosition.Count)
            {
                var positonModel = PlayerController.Instance.listPosition[idBug];
                // Only the bug whose experience is lower or equal is pushed away, and only while
                // both are grounded. In a contact between equals each side's handler pushes its
                // own bug.
                if (this.BugExp < positonModel.character.BugExp || this.BugExp == positonModel.character.BugExp)
                {
                    if (!positonModel.character.Jumped && !this.Jumped)
                    {
                        PushOutBug(positonModel.character);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prepares a freshly spawned bug. bugOnlineId is kept as BugUserID; in online mode, ids below
    /// GetTotalBot() take skin and flag data from the bot name table.
    /// </summary>
    public virtual void Init(int bugType, int bugOnlineId = -1)
    {
        ImBot = true;
        BugUserID = bugOnlineId;
        BugRevenger = null;
        numberDown = PlayerController.Instance.numberDown;
        // Registers a new id and position model before anything reads BugID, since names,
        // particles and the transform name all depend on it.
        bugPositonModel = new BugPositonModel(PlayerController.Instance.getBugID(), this);
        PlayerController.Instance.listPosition.Add(bugPositonModel);

        YouDie = false;
        // Child 0 must be the shadow sprite.
        BugShadow = transform.GetChild(0).gameObject;
        jumpSpeedMultiply = PlayerController.Instance.bugDefaultModel.JumpSpeedMultiply;
        jumpSpeed = PlayerController.Instance.bugDefaultModel.JumpSpeed;
        speed = PlayerController.Instance.bugDefaultModel.Speed;
        dieFood = PlayerController.Instance.bugDefaultModel.DieFood;
        BugType = bugType;
        BugRenderer = C_GameObject.GetComponent<SpriteRenderer>();
        ShadowRenderer = BugShadow.gameObject.GetComponent<SpriteRenderer>();
        BugID = bugPositonModel.bugID;
        NameBugManager.Instance.SetBugName(this);
        bugRigidbody2D = C_GameObject.GetComponent<Rigidbody2D>();
        ParticalManager.Instance.SetBugParticle(this);

        // Must run before setBugSkin, which writes the skin sprite into this particle system.
        _shadowParticle = ParticalManager.Instance._listParticle[BugParticalId].transform.GetChild(0).transform.GetChild(0).GetComponent<ParticleSystem>();

        if (!PlayerController.Instance.isOnlineModeActive)
            BugFlagId = -1;
        if (bugType == 0 || bugType == 100)//bug hero //wall
        {
            // A quaternion with z = 1 and w = 0 is a 180-degree turn about Z.
            this.transform.rotation = new Quaternion(0, 0, 1, 0);
            // The hero, and any bug in online or fake-online mode, starts at expMain; only offline
            // bots get a random start.
            BugExp = PlayerController.Instance.expMain;
        }
        else
        {
            if (PlayerController.Instance.isOnlineModeActive && !PlayerController.Instance._isFakeOnline) //bug online
            {
                BugExp = PlayerController.Instance.expMain;
            }
            else if (PlayerController.Instance._isFakeOnline) //bug bot fake in online mode
            {
                BugExp = PlayerController.Instance.expMain;
            }
            else//bug normal
            {
                // Normal bots start with a random exp, clamped to at least 10 by GetScale.
                BugExp = UnityEngine.Random.Range(BOTManager.Instance.MinRandomExp, BOTManager.Instance.MaxRandomExp);
            }
        }

        // Bots roll a skin rarity from 0 to 3, since the integer Random.Range excludes its
        // maximum. Ids then start at 1, which skips index 0 of each item list.
        ListFoodId = new List<int>();
        bugScore = BugExp;
        if (BugType != 0 && BugType != 100)
        {
            BugSkinType = UnityEngine.Random.Range(0, 4);
            switch (BugSkinType)
            {
                case 0:
                    BugSkinId = UnityEngine.Random.Range(1, SkinManager.Instance.GetBug_CommonItemList().itemList.Count);
                    break;
                case 1:
                    BugSkinId = UnityEngine.Random.Range(1, SkinManager.Instance.GetBug_UncommonItemList().itemList.Count);
                    break;
                case 2:
                    BugSkinId = UnityEngine.Random.Range(1, SkinManager.Instance.GetBug_RareItemList().itemList.Count);
                    break;
                case 3:
                    BugSkinId = UnityEngine.Random.Range(1, SkinManager.Instance.GetBug_EpicItemList().itemList.Count);
                    break;
                case 4:
                    BugSkinId = UnityEngine.Random.Range(2, SkinManager.Instance.GetBug_LegendaryItemList().itemList.Count);
                    break;
            }
        }
        //check BUG ONLINE FAKE
        if (PlayerController.Instance.isOnlineModeActive && BugUserID < PlayerController.Instance.GetTotalBot())
        {
            if (!PlayerController.Instance._isFakeOnline)
            {
                var listBugSkin = NameBugManager.Instance.GetBotNameInfo();
                if (this.BugUserID < listBugSkin.Count)
                {
                    this.BugSkinType = int.Parse(listBugSkin[this.BugUserID].x.ToString());
                    this.BugSkinId = int.Parse(listBugSkin[this.BugUserID].y.ToString());
                    this.BugFlagId = int.Parse(listBugSkin[this.BugUserID].w.ToString());
                }
            }
        }

        this.transform.rotation = new Quaternion(0, 0, 1, 0);
        setBugSkin();
        // Applies the starting scale, jump speed and a random spawn position, and sizes the name
        // label; the camera is set too when this is the hero.
        UplevelFirst();
        // Naming the object by BugID is what lets OnCollisionEnter2D on other bugs look this one
        // up.
        C_Transform.name = this.BugID.ToString();
        InitDone = true;
    }
    /// <summary>
    /// Reuses an existing bug object for a new round. It re-registers the bug under a new id,
    /// resets it to expMain and rebuilds the skin; BugType and the skin choice are kept.
    /// </summary>
    public virtual void ReInitMain(int bugOnlineId = -1)
    {
        InitDone = false;
        // Skin types 3 and 4 own an animated child at index 3. It is destroyed here because
        // setBugSkin will instantiate a new one.
        if (BugSkinType == 3 || BugSkinType == 4)//tentacle
        {
            this.C_Transform.GetChild(3).gameObject.SetActive(true);
            Destroy(this.C_Transform.GetChild(3).gameObject);
        }
        // Cancels any pending respawn from an earlier death.
        Timing.KillCoroutines(coroOnlive);

        this.transform.rotation = new Quaternion(0, 0, 1, 0);
        BugUserID = bugOnlineId;
        BugRevenger = null;
        numberDown = PlayerController.Instance.numberDown;
        bugPositonModel = new BugPositonModel(PlayerController.Instance.getBugID(), this);
        PlayerController.Instance.listPosition.Add(bugPositonModel);

        YouDie = false;
        BugShadow = transform.GetChild(0).gameObject;
        jumpSpeedMultiply = PlayerController.Instance.bugDefaultModel.JumpSpeedMultiply;
        jumpSpeed = PlayerController.Instance.bugDefaultModel.JumpSpeed;
        speed = PlayerController.Instance.bugDefaultModel.Speed;
        dieFood = PlayerController.Instance.bugDefaultModel.DieFood;
        BugID = bugPositonModel.bugID;
        NameBugManager.Instance.SetBugName(this);
        ParticalManager.Instance.SetBugParticle(this);

        _shadowParticle = ParticalManager.Instance._listParticle[BugParticalId].transform.GetChild(0).transform.GetChild(0).GetComponent<ParticleSystem>();

        BugExp = PlayerController.Instance.expMain;

        ListFoodId = new List<int>();
        bugScore = BugExp;
        UplevelFirst();
        this.transform.name = BugID.ToString();
        var sprShadown = ShadowRenderer;
        var colorBugShadown = sprShadown.color;
        // 0.4 is the resting shadow alpha used throughout this class; jumping, buffs and death set
        // it to 0.
        colorBugShadown.a = 0.4f;
        sprShadown.color = colorBugShadown;
        GameObjectHelper.AppearSprite(BugBeardLeft);
        GameObjectHelper.AppearSprite(BugBeardRight);
        setBugSkin();
        InitDone = true;
    }

    /// <summary>
    /// Applies the skin to both the sprite and the shadow particle. The hero always takes the skin
    /// chosen in the menu from DataMenuToPlay.
    /// </summary>
    public void setBugSkin()
    {
        if (BugType == 0)
        {
            BugSkinId = DataMenuToPlay.Instance.BugSkinId;
            BugSkinType = DataMenuToPlay.Instance.BugSkinType;
        }

        var getSprite = SkinManager.Instance.getBugSprite(BugSkinId, BugSkinType);
        if (getSprite)
        {
            // Keeps the texture sheet holding exactly one sprite: the old one is removed before
            // the new one is added.
            if (_shadowParticle.textureSheetAnimation.spriteCount > 0)
            {
                _shadowParticle.textureSheetAnimation.RemoveSprite(0);
            }
            _shadowParticle.textureSheetAnimation.AddSprite(getSprite);
        }

        // Types 3 and 4 use an instantiated animated object parented to the bug at zero offset and
        // unit scale. The plain SpriteRenderer is then made transparent rather than disabled.
        if (BugSkinType == 3 || BugSkinType == 4)
        {
            var getSkinAni = SkinManager.Instance.getSkinAni(BugSkinId, BugSkinType);
            var skinObjAni = GameObject.Instantiate(getSkinAni, Vector3.zero, this.transform.rotation);
            skinObjAni.transform.SetParent(C_Transform);
            skinObjAni.transform.localPosition = Vector3.zero;
            skinObjAni.transform.localScale = Vector3.one;

            if (BugSkinType == 4)
            {
                if (BugSkinId == 1 || BugSkinId == 4)
                {
                    // A quaternion with x = -1 and w = 0 turns the animation 180 degrees about the
                    // X axis, and is used only for type 4 ids 1 and 4.
                    skinObjAni.transform.rotation = new Quaternion(-1, 0, 0, 0);
                }
            }

            var sprBug = BugRenderer;
            Color colorBug = sprBug.color;
            colorBug.a = 0f;
            sprBug.color = colorBug;
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = getSprite;
            var sprBug = BugRenderer;
            Color colorBug = sprBug.color;
            colorBug.a = 1f;
            sprBug.color = colorBug;
        }
    }

    /// <summary>
    /// Starts a jump only from the ground; a second call while airborne does nothing. The jump
    /// sound plays only if the bug is near the hero.
    /// </summary>
    public virtual void Jump()
    {
        if (YouDie)
        {
            return;
        }

        if (Jumped == false)
        {
            Jumped = true;
            JumpAction();
            CheckMainSee();
            if (_isSeeYou)
            {
                MusicGameController.Instance.PlaySoundOneShort("sfx_jump", 1f);
            }
        }
    }

    /// <summary>
    /// Sets _isSeeYou, which gates sound effects. A bug counts as seen when its flat distance to
    /// the hero is under 20 plus the camera's local Z; for example, with the camera at Z = -15 the
    /// bug must be within 5 units.
    /// </summary>
    public void CheckMainSee()
    {
        var camPosMain = 20 + CameraControl.Instance.transform.localPosition.z;
        float distance = BugDistance(C_Transform.position, MainCharacterController.Instance.C_Transform.position);
        var smallVal = camPosMain - distance;
        if (smallVal > 0)
        {
            _isSeeYou = true;
        }
        else
        {
            _isSeeYou = false;
        }
    }

    /// <summary>
    /// Per-frame movement with a direction from the player or the bot logic. Zero force means
    /// standing still, which clears the speed buff. _onlineAddSpeed is added to the final speed in
    /// multiplayer.
    /// </summary>
    protected void MainMove(Vector3 force, float _onlineAddSpeed = 0f)
    {
        if (!InitDone || this.YouDie)
        {
            return;
        }

        if (force == Vector3.zero)
        {
            timeBuffSpeed = 0;
            speed = PlayerController.Instance.bugDefaultModel.Speed;
            checkBuffSpeed = false;
            checkShadownOn = false;
            ShadowStop();
        }
        else
        {
            timeBuffSpeed += Time.deltaTime;
            var buffSpeed = PlayerController.Instance.bugDefaultModel.BuffSpeed;
            var timeStart = PlayerController.Instance.bugDefaultModel.TimeStartBuff;
            var timeEnd = PlayerController.Instance.bugDefaultModel.TimeEndBuff;
            // During the first TimeStartBuff seconds the current direction is stored as the
            // reference direction.
            if (timeBuffSpeed < timeStart) //time check speedup
            {
                vetorOld = force;
            }

            // Between TimeStartBuff and TimeEndBuff, while the turn from the reference stays under
            // 60 degrees, speed grows each frame by BuffSpeed times the elapsed buff time, so it
            // compounds. The trail particle turns on and the shadow sprite is hidden.
            if (timeBuffSpeed > timeStart && timeBuffSpeed < timeEnd && Vector3.Angle(vetorOld, force) < 60)
            {
                if (!_isInvisBug && !checkShadownOn)
                {
                    checkShadownOn = true;
                    ShadowPlay();
                    var sprSd = ShadowRenderer;
                    Color colorSd = sprSd.color;
                    colorSd.a = 0;
                    ShadowRenderer.color = colorSd;
                }

                speed += buffSpeed * timeBuffSpeed;
                checkBuffSpeed = true;
            }
            else
            {
                // The buff is kept after TimeEndBuff. It ends only on a turn of more than 60
                // degrees, zero input or a push-out, which restore the default speed and the 0.4
                // shadow.
                if (checkBuffSpeed && (Vector3.Angle(vetorOld, force)) > 60)
                {
                    speed = PlayerController.Instance.bugDefaultModel.Speed;
                    checkBuffSpeed = false;
                    timeBuffSpeed = 0;
                    checkShadownOn = false;
                    ShadowStop();
                    if (!_isInvisBug)
                    {
                        var sprSd = ShadowRenderer;
                        Color colorSd = sprSd.color;
                        colorSd.a = 0.4f;
                        ShadowRenderer.color = colorSd;
                    }
                }
            }
        }

        var runSpeed = speed;
        if (Jumped == true)
        {
            //mode block jump
            if (PlayerController.Instance._isBlockJump)
            {
                jumpSpeed = 11f;
            }
            // In the air, speed is jumpSpeed plus any buff gained on the ground, times
            // jumpSpeedMultiply. Example: default 5, buffed speed 7, jumpSpeed 9 and multiplier
            // 1.2 give (9 + 2) * 1.2 = 13.2.
            var runSpeedPlus = speed - PlayerController.Instance.bugDefaultModel.Speed;
            runSpeed = jumpSpeed + runSpeedPlus;
            runSpeed = runSpeed * jumpSpeedMultiply;
        }

        // The takeoff direction is refreshed only while grounded and outside JumpBounce.
        if (!Jumped && !setVectorJump)
        {
            vectorMoveJump = force;
        }
        vectorMove = force;

        //job fix order problem
        if (Jumped)
        {
            if (PlayerController.Instance._isBlockJump)
            {
                force = vectorMoveJump;
            }

            // While airborne the timer is held at 0.5, so the raised sorting order from JumpAction
            // lasts until 0.5 s after landing.
            timeResetOrder = 0.5f;
        }
        else
        {
            if (timeResetOrder > 0)
            {
                timeResetOrder -= Time.deltaTime;

                // The window between 0 and -1 catches the first frame past zero; setting -10 makes
                // the reset happen once per landing.
                if (timeResetOrder < 0 && timeResetOrder > -1)
                {
                    timeResetOrder = -10f;

                    if (BugSkinType == 3)
                    {
                        this.C_Transform.GetChild(3).GetComponent<MeshRenderer>().sortingOrder = 0;
                    }
                    else if (BugSkinType == 4)
                    {
                        this.C_Transform.GetChild(3).transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sortingOrder = 0;
                    }
                    else
                    {
                        C_Render.sortingOrder = 0;
                    }
                }
            }
        }

        // The input's Y is inverted before moving, so input Y and world Y point opposite ways. The
        // step is force * runSpeed * deltaTime on X and Y only; Z stays free for jump height.
        vectorOpti2.x = (force).x;
        vectorOpti2.y = (force).y * -1;
        var vectorF = vectorOpti2;
        runSpeed += _onlineAddSpeed; //multiplayer
        vectorF *= runSpeed;
        vectorOpti2.x = C_Transform.position.x;
        vectorOpti2.y = C_Transform.position.y;
        var vector = vectorOpti2;
        vector += vectorF * Time.deltaTime;
        C_Transform.SetPositionX(vector.x);
        C_Transform.SetPositionY(vector.y);

        // Turns toward the negated input using Atan2(x, y) in degrees around Z, easing by 8 *
        // deltaTime per frame rather than snapping.
        if (force != Vector3.zero)
        {
            Vector2 _vectorRef2 = Vector2.zero;
            vectorOpti2.x = (force).x * -1;
            vectorOpti2.y = (force).y * -1;
            var vectorLook = vectorOpti2;
            Vector2 towardTarget = vectorLook - _vectorRef2;
            float rotAmount = Mathf.Atan2(towardTarget.x, towardTarget.y) * 180 / Mathf.PI;
            var quaternion = Quaternion.AngleAxis(rotAmount, Vector3.forward);
            transform.rotation = Quaternion.Slerp(transform.rotation, quaternion, 8.0f * Time.deltaTime);
        }

        // Above 40 experience a bug loses BugExp * deltaTime / numberDown per frame, and bots
        // always use 50. Example: 100 exp over 1 s with divisor 50 loses about 2 exp.
        if (BugExp > 40)
        {
            if (BugType == 0)
            {
                BugExp -= BugExp * (Time.deltaTime / numberDown);
            }
            else
            {
                numberDown = 50;
                BugExp -= BugExp * (Time.deltaTime / numberDown);
            }
        }

        // Nudges the scale toward GetScale by a smoothed ±0.1 step each frame instead of setting
        // it, so growth and shrinkage look gradual.
        if (C_Transform.localScale.x < GetScale())
        {
            UplevelNoTween(0.1f);
        }

        if (C_Transform.localScale.x > GetScale())
        {
            UplevelNoTween(-0.1f);
        }
        // Mass follows experience, so bigger bugs shove smaller ones harder in physics contacts.
        bugRigidbody2D.mass = BugExp * 10;
        NameBugManager.Instance.UpdateBugName(this);

        if (ParticalManager.Instance._listParticle != null)
        {
            // The particle entry at index BugID is moved to follow this bug's position, rotation
            // and scale when that index exists.
            if (this.BugID < ParticalManager.Instance._listParticle.Count)
            {
                ParticalManager.Instance._listParticle[this.BugID].transform.position = this.C_Transform.position;
                ParticalManager.Instance._listParticle[this.BugID].transform.rotation = this.C_Transform.rotation;
                ParticalManager.Instance._listParticle[this.BugID].transform.localScale = this.C_Transform.localScale;
            }
        }
    }

    /// <summary>
    /// Starts a jump: raised sorting order, physics off, shadow sprite hidden and trail on, then
    /// two LeanTween moves on local Z, up to JumpHight over TimeJumpUp and down to 0 over
    /// TimeJumpDown after that delay.
    /// </summary>
    public void JumpAction()
    {
        if (YouDie)
        {
            return;
        }
        if (BugSkinType == 3)
        {
            this.C_Transform.GetChild(3).GetComponent<MeshRenderer>().sortingOrder = 10;
        }
        else
        {
            C_Render.sortingOrder = 10;
        }

        int numberprocess = this.bugKillCount;
        this.bugRigidbody2D.simulated = false;
        float time = PlayerController.Instance.bugDefaultModel.TimeJumpUp;
        float height = PlayerController.Instance.bugDefaultModel.JumpHight;
        float time_down = PlayerController.Instance.bugDefaultModel.TimeJumpDown;

        this.ShadowPlay();
        var sprShadown = ShadowRenderer;
        var colorBugShadown = sprShadown.color;
        colorBugShadown.a = 0f;
        sprShadown.color = colorBugShadown;

        LeanTween.moveLocalZ(this.C_GameObject, height, time).setEaseOutSine();
        // The landing callback does all the landing work. It fixes Z at 0, clears Jumped, restores
        // the shadow, then checks stomps, bombs and food. Physics comes back only if the bug
        // survived those checks.
        LeanTween.moveLocalZ(this.C_GameObject, 0f, time_down)
            .setDelay(time)
            .setEaseInSine()
            .setOnComplete(() =>
            {
                C_Transform.SetLocalPositionZ(0);
                if (BugType == 0)
                {
                    MainCharacterController.Instance.JumpPosition = C_Transform.position;
                }
                Jumped = false;
                setVectorJump = false;

                ShadowStop();
                // colorBugShadown is the copy taken at jump start, so landing restores those color
                // channels with alpha 0.4.
                colorBugShadown.a = 0.4f;
                sprShadown.color = colorBugShadown;

                CheckHitBug();
                CheckHitBoomJump();
                if (_isSeeYou)
                {
                    MusicGameController.Instance.PlaySoundOneShort("sfx_stomping_fail", 1f);
                }
                FoodManager.Instance.FoodJumpAction(this);
                if (BugType == 0) //hero only
                {
                    StartCoroutine(CameraControl.Instance.ShakeCamera());
                }

                if (!YouDie)
                {
                    this.bugRigidbody2D.simulated = true;
                }
                else
                {
                    this.bugRigidbody2D.simulated = false;
                }
            });
    }

    /// <summary>
    /// The trail particle is sized from the current scale, 2.5 times GetScale.
    /// </summary>
    public void ShadowPlay()
    {
        _shadowParticle.startSize = GetScale() * 2.5f;
        _shadowParticle.Play();
    }
    public void ShadowStop()
    {
        _shadowParticle.Stop();
    }

    /// <summary>
    /// Coroutine for a short forced hop with a ballistic curve, z = V0 * Angle * t - G0 * t² / 2,
    /// with t running 8 times faster than real time. With these constants it peaks at Z = 2 when t
    /// = 1.414 and lands when t = 2.83, about 0.35 real seconds.
    /// </summary>
    public IEnumerator JumpBounce()
    {
        setVectorJump = true;
        float V0 = 4; //z velocity
        float G0 = 2; //z gravity
        int Update = 8; //animation update speed
        float Angle = Mathf.Sqrt(2) / 2; //z axis angle in degree / 90
        float t = 0;
        this.Jumped = true;
        while (true)
        {
            t += Time.deltaTime * Update;

            float caculationZ = V0 * Angle * t - 0.5f * G0 * t * t;
            transform.SetLocalPositionZ(caculationZ);

            // Landing is the first frame with negative Z. It runs the same hit checks as a normal
            // landing plus a grounded push check, then ends the coroutine.
            if (transform.localPosition.z < 0f)
            {
                transform.SetLocalPositionZ(0);
                this.Jumped = false;
                setVectorJump = false;
                CheckHitBugRunTime();
                CheckHitBug();
                CheckHitBoomJump();
                this.ShadowStop();
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Landing resolution against every other live bug. A lighter bug that lands overlapping a
    /// heavier one dies toward it through OnDieJump. A bug of equal or greater experience kills
    /// every grounded bug it overlaps through OnDie(0).
    /// </summary>
    public void CheckHitBug()
    {
        if (YouDie)
        {
            return;
        }

        List<BugPositonModel> listPosition = PlayerController.Instance.listPosition;
        foreach (var item in listPosition)
        {
            if (item.bugID == this.bugPositonModel.bugID || item.character == this)
            {
                continue;
            }
            // Dead bugs are skipped, so a corpse still in listPosition cannot kill or be killed.
            if (item.character.YouDie || this.C_Transform == null && item == null)
            {
                continue;
            }

            if (this.BugExp < item.character.BugExp)
            {
                float distance = BugDistance(this.C_Transform.position, item.character.C_Transform.position);
                // Bugs overlap when their flat distance is below the sum of their radii, each GetR
                // / 100. At 10 exp each radius is 1.28, so two 10-exp bugs touch within 2.56
                // units.
                float bugR = (this.GetR() / 100.0f + item.character.GetR() / 100.0f);
                if (distance < bugR)
                {
                    if (item.character.YouDie)
                    {
                        return;
                    }
                    // When the hero dies, the killer becomes its revenger; any previous revenger's
                    // icon is hidden first.
                    if (BugType == 0)
                    {
                        if (BugRevenger == null)
                        {
                            NameBugManager.Instance.ActiveRevenger(item.character);
                            BugRevenger = item.character;
                        }
                        else
                        {
                            NameBugManager.Instance.HideIcon(BugRevenger);
                            NameBugManager.Instance.ActiveRevenger(item.character);
                            BugRevenger = item.character;
                        }
                    }
                    PlayerController.Instance.AddTextKill(item.character.BugName, this.BugName);
                    if (item.character.BugType == 0)
                    {
                        item.character.bugKillCount++;
                        item.character.txtKillCount.text = item.character.bugKillCount.ToString();
                        UIManager.Instance.ShowWowText(item.character.BugName, 1);
                    }
                    // The lander dies at the first heavier bug it overlaps, and the method
                    // returns, so no other bug is checked.
                    this.OnDieJump(item.character);
                    return;
                }
            }
            else
            {
                // Airborne bugs cannot be stomped.
                if (item.character.Jumped)
                {
                    continue;
                }
                float distance = BugDistance(this.C_Transform.position, item.character.C_Transform.position);
                float bugR = (this.GetR() / 100.0f + item.character.GetR() / 100.0f);
                if (distance < bugR)
                {
                    if (item.character.BugType == 0)
                    {
                        if (item.character.BugRevenger == null)
                        {
                            NameBugManager.Instance.ActiveRevenger(this);
                            item.character.BugRevenger = this;
                        }
                        else
                        {
                            NameBugManager.Instance.HideIcon(item.character.BugRevenger);
                            NameBugManager.Instance.ActiveRevenger(this);
                            item.character.BugRevenger = this;
                        }
                    }
                    PlayerController.Instance.AddTextKill(this.BugName, item.character.BugName);
                    if (_isSeeYou)
                    {
                        MusicGameController.Instance.PlaySoundOneShort("sfx_stomping_kill", 1f);
                    }
                    if (BugType == 0)
                    {
                        this.bugKillCount++;
                        txtKillCount.text = this.bugKillCount.ToString();
                        UIManager.Instance.ShowWowText(item.character.BugName, 0);
                        Handheld.Vibrate();

                        #region ConfigKillingBotClearList
                        // In online mode, killing a non-bot bug of type 100 records its user id
                        // and restarts the timer that clears that list.
                        if (PlayerController.Instance.isOnlineModeActive)
                        {
                            if (item.character.BugType == 100)
                            {
                                if (!item.character.ImBot)
                                {
                                    MainCharacterController.Instance._listUserIdKilled.Add(item.character.BugUserID);
                                    MultiplayerGame.Instance.TimeClearListKilled = MultiplayerGame.Instance.TimeClearListKilledDefault;
                                }
                            }
                        }
                        #endregion

                    }

                    // The loop keeps going, so one landing can kill several smaller bugs.
                    item.character.OnDie(0);
                }

            }
        }
    }

    /// <summary>
    /// Lowers the shadow alpha by 0.1 ten times at 0.01 s intervals.
    /// </summary>
    public IEnumerator ShadowColorUp()
    {
        float AddColor = 0.1f;
        var sprite = BugShadow.GetComponent<SpriteRenderer>();
        for (var i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.01f);
            var color = sprite.color;
            color.a -= AddColor;
            sprite.color = color;
        }
    }

    /// <summary>
    /// Raises the shadow alpha by 0.1 ten times at 0.03 s intervals.
    /// </summary>
    public IEnumerator ShadowColorDown()
    {
        float AddColor = 0.1f;
        var sprite = BugShadow.GetComponent<SpriteRenderer>();
        for (var i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.03f);
            var color = sprite.color;
            color.a += AddColor;
            sprite.color = color;
        }
    }

    /// <summary>
    /// Plain death, used for stomps, bombs and walls. It saves the experience for respawn, zeroes
    /// the score, hides the icon, stops physics and plays the death particle. typeDie 0 also drops
    /// food. BugDisAppear then hides the bug and schedules the revive.
    /// </summary>
    public virtual void OnDie(int typeDie = 0)
    {
        Timing.KillCoroutines(coroOnlive);
        YouDie = true;
        oldExp = BugExp;
        // This flag is set on every OnDie call; bombs and walls set their own flags before calling
        // in.
        _isDieByStomped = true;

        if (BugType == 0)
        {
            UIDie.Instance.BlockDieActive();
            Handheld.Vibrate();
        }

        if (_isDieByBoom)
        {
            if (_isSeeYou)
            {
                MusicGameController.Instance.PlaySoundOneShort("sfx_stomping_kill", 1f);
            }
        }

        ParticalManager.Instance.ParticleDieActive(transform.localPosition, transform.localScale);

        bugScore = 0;
        NameBugManager.Instance.HideIcon(this);
        TopNumber = -1;
        this.bugRigidbody2D.simulated = false;
        if (typeDie == 0)
        {
            FoodManager.Instance.FoodDieAction(this);
        }

        PlayPartical();

        BugDisAppear();
    }

    /// <summary>
    /// Death after landing on a heavier bug. The victim slides onto the killer over 1 s while
    /// spinning and shrinking, and the killer gains all of this bug's experience.
    /// </summary>
    public virtual void OnDieJump(Character bugBig)
    {
        Timing.KillCoroutines(coroOnlive);
        YouDie = true;
        oldExp = BugExp;
        _isDieByChomped = true;

        if (BugType == 0)
        {
            UIDie.Instance.BlockDieActive();
            Handheld.Vibrate();
        }

        if (_isSeeYou)
        {
            MusicGameController.Instance.PlaySoundOneShort("sfx_jump_die", 1f);
        }

        bugScore = 0;
        this.bugRigidbody2D.simulated = false;
        //dieback
        if (this.BugSkinType == 3)
        {
            this.C_Transform.GetChild(3).GetComponent<MeshRenderer>().sortingOrder = 10;
        }
        else if (this.BugSkinType == 4)
        {
            this.C_Transform.GetChild(3).transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sortingOrder = 10;
        }
        else
        {
            this.C_Render.sortingOrder = 10;
        }
        //go die back
        LeanTween.move(this.gameObject, bugBig.transform, 1f).setEaseOutExpo();
        StartCoroutine(this.DieAction());
        // When the main shrink ends, sorting order goes back to 0. This callback hides the bug
        // only for non-type-4 skins and type 4 id 3; other type 4 ids hide when their last
        // tentacle part finishes shrinking below.
        Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(C_GameObject, -0.1f, 0.8f, () =>
        {
            if (this.BugSkinType == 3)
            {
                this.C_Transform.GetChild(3).GetComponent<MeshRenderer>().sortingOrder = 0;
            }
            else if (this.BugSkinType == 4)
            {
                this.C_Transform.GetChild(3).transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sortingOrder = 0;
            }
            else
            {
                this.C_Render.sortingOrder = 0;
            }
            if (this.BugSkinType != 4 || this.BugSkinId == 3)
            {
                BugDisAppear();
            }
        }));

        //for atentacle use second
        if (BugSkinType == 4)
        {
            var scale = base.transform.localScale.x;
            switch (BugSkinId)
            {
                case 1:
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(1).gameObject, -0.1f, 0.8f));
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(2).gameObject, -0.1f, 0.8f));
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(3).gameObject, -0.1f, 0.8f, () =>
                     {
                         BugDisAppear();
                     }));
                    break;
                case 2:
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(1).gameObject, -0.1f, 0.8f));
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(1).gameObject.transform.GetChild(0).gameObject, -0.1f, 0.8f, () =>
                    {
                        BugDisAppear();
                    }));
                    break;
                case 3:
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(1).gameObject, -0.1f, 0.8f));
                    break;
                case 4:
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(1).gameObject, -0.1f, 0.8f));
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(2).gameObject, -0.1f, 0.8f, () =>
                    {
                        BugDisAppear();
                    }));
                    break;
                case 5:
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(1).gameObject, -0.1f, 0.8f));
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(2).gameObject, -0.1f, 0.8f));
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(3).gameObject, -0.1f, 0.8f));
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(4).gameObject, -0.1f, 0.8f));
                    Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(this.C_Transform.GetChild(3).transform.GetChild(4).gameObject, -0.1f, 0.8f, () =>
                    {
                        BugDisAppear();
                    }));
                    break;
            }
        }

        // At 0.4 s the body, shadow, beards and name label are hidden, before the shrink finishes.
        Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.4f, () =>
        {
            var sprBug = BugRenderer;
            Color colorBug = sprBug.color;
            colorBug.a = 0f;
            sprBug.color = colorBug;
            var sprBugShadow = ShadowRenderer;
            Color colorBugShadow = sprBugShadow.color;
            colorBugShadow.a = 0f;
            sprBugShadow.color = colorBugShadow;

            GameObjectHelper.DisAppearSprite(BugBeardLeft);
            GameObjectHelper.DisAppearSprite(BugBeardRight);

            NameBugManager.Instance.BugNameDisAppear(this.BugNameID);
        }));
        // Uplevel applies foodMultiply to a bot killer but not to the hero.
        bugBig.Uplevel(BugExp);
    }

    /// <summary>
    /// Revives the bug at its death position's object. Experience becomes half of the value at
    /// death, but never below expMain. Example: died with 300 exp and expMain 10, so it returns
    /// with 150. Visuals, physics, speeds and the food list are reset, and UplevelFirst moves it to
    /// a random spot.
    /// </summary>
    public void OnLive()
    {
        oldExp = oldExp / 2;
        if (oldExp < PlayerController.Instance.expMain)
        {
            oldExp = PlayerController.Instance.expMain;
        }

        if (BugType == 0)
        {
            UIDie.Instance.BlockDieEnd();
        }

        // Animated skins were hidden by turning off child 3 and scaling the root to zero, so both
        // are restored; plain skins only need the sprite alpha back.
        if (BugSkinType == 3 || BugSkinType == 4)
        {
            this.C_Transform.GetChild(3).gameObject.SetActive(true);
            C_Transform.localScale = Vector3.one;
        }
        else
        {
            var sprBug = BugRenderer;
            Color colorBug = sprBug.color;
            colorBug.a = 1f;
            sprBug.color = colorBug;
        }
        if (BugSkinType == 3)
        {
            this.C_Transform.GetChild(3).GetComponent<MeshRenderer>().sortingOrder = 0;
        }
        else if (BugSkinType == 4)
        {
            this.C_Transform.GetChild(3).transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sortingOrder = 0;
        }
        else
        {
            this.C_Render.sortingOrder = 0;
        }
        var sprBugShadow = ShadowRenderer;
        Color colorBugShadow = sprBugShadow.color;
        colorBugShadow.a = 0.4f;
        sprBugShadow.color = colorBugShadow;

        GameObjectHelper.AppearSprite(BugBeardLeft);
        GameObjectHelper.AppearSprite(BugBeardRight);
        NameBugManager.Instance.BugNameAppear(this.BugNameID);
        _isDieByBoom = false;
        bugRigidbody2D.simulated = true;
        YouDie = false;
        Jumped = false;
        jumpSpeedMultiply = PlayerController.Instance.bugDefaultModel.JumpSpeedMultiply;
        jumpSpeed = PlayerController.Instance.bugDefaultModel.JumpSpeed;
        speed = PlayerController.Instance.bugDefaultModel.Speed;
        dieFood = PlayerController.Instance.bugDefaultModel.DieFood;
        ListFoodId = new List<int>();

        // The hero also loses its kill count on revive and gets one extra experience point through
        // Uplevel.
        if (BugType == 0)
        {
            BugExp = oldExp;
            bugScore = oldExp;
            bugKillCount = 0;
            txtKillCount.text = bugKillCount.ToString();
        }
        else
        {
            BugExp = oldExp;
            bugScore = BugExp;
        }

        UplevelFirst();

        if (BugType == 0)
        {
            Uplevel(1);
        }
    }

    public void PlayPartical()
    {
        ShadowStop();
    }

    /// <summary>
    /// Hides the bug's body, shadow, beards and name, then arms coroOnlive. After 4 s bots call
    /// OnLive; for the hero the delayed call does nothing, so the hero is not revived here.
    /// </summary>
    public void BugDisAppear()
    {

        if (BugSkinType == 3 || BugSkinType == 4)
        {
            this.transform.GetChild(3).gameObject.SetActive(false);
            this.transform.localScale = Vector3.zero;
        }
        var sprBug = GetComponent<SpriteRenderer>();
        Color colorBug = sprBug.color;
        colorBug.a = 0f;
        sprBug.color = colorBug;
        var sprBugShadow = ShadowRenderer;
        Color colorBugShadow = sprBugShadow.color;
        colorBugShadow.a = 0f;
        sprBugShadow.color = colorBugShadow;

        GameObjectHelper.DisAppearSprite(BugBeardLeft);
        GameObjectHelper.DisAppearSprite(BugBeardRight);
        NameBugManager.Instance.BugNameDisAppear(this.BugNameID);

        coroOnlive = Timing.CallDelayed(4f, () =>
        {
            if (BugType == 0)
            {
            }
            else
            {
                OnLive();
            }
        });
    }

    /// <summary>
    /// Converts experience to a uniform scale: scale = sqrt((65536 + 7056 * (exp - 10)) / 65536).
    /// At 10 exp the scale is 1; at 20 exp it is sqrt(136096 / 65536), about 1.44. As a side
    /// effect, experience below 10 is raised to 10.
    /// </summary>
    public float GetScale()
    {
        if (BugExp < 10)
        {
            BugExp = 10;
        }
        var exp = BugExp - 10;
        var getArea = 256 * 256 + 7056 * exp;
        var calScale = Mathf.Sqrt(getArea / 256 / 256);
        return calScale;
    }
    /// <summary>
    /// Like GetScale but divides the area by dieFood plus the truncated scale minus 1, and then by
    /// 7056 instead of 65536.
    /// </summary>
    public float GetScaleDieFood()
    {
        var exp = BugExp - 10;
        var getArea = 256 * 256 + 7056 * exp;
        var area = getArea / (dieFood + ((int)GetScale() - 1));
        var calScale = Mathf.Sqrt(area / 7056);
        return calScale;
    }

    /// <summary>
    /// Radius in pixel-like units, 128 times the scale; collision code divides it by 100 to get
    /// world units.
    /// </summary>
    public float GetR()
    {
        return 128 * GetScale();
    }
    /// <summary>
    /// Adds experience and recomputes jumpSpeed as the default times 1 + (scale - 1) / 5. At scale
    /// 1.44 that is about 1.09 times the default. The visible scale is left to MainMove.
    /// </summary>
    public void Uplevel(float bugExpAdd)
    {
        if (BugType != 0)
        {
            if (bugExpAdd > 0)
            {
                bugExpAdd = bugExpAdd * foodMultiply;
            }
        }
        BugExp += bugExpAdd;

        //update speed jump move
        var defaultSpeed = PlayerController.Instance.bugDefaultModel.JumpSpeed;
        jumpSpeed = defaultSpeed + defaultSpeed * (GetScale() - 1) / 5;
    }
    /// <summary>
    /// Sets size at once instead of easing: scale from GetScale, base speed, and jumpSpeed that
    /// grows by foodValueModel.Speed per experience point above 10. It also picks a random spawn
    /// position, resizes animated skin parts and, for the hero, resets the camera Z.
    /// </summary>
    public void UplevelFirst()
    {
        var getScale = GetScale();
        speed = PlayerController.Instance.bugDefaultModel.Speed;
        jumpSpeed = PlayerController.Instance.bugDefaultModel.JumpSpeed + FoodManager.Instance.foodValueModel.Speed * (BugExp - 10);

        var vec3 = new Vector3(getScale, getScale, 1);
        C_Transform.localScale = vec3;
        RandomPlace();
        checkSkinType();

        if (BugType == 0)
        {
            var CameraDefaultSize = PlayerController.Instance.bugDefaultModel.Camera;
            CameraControl.Instance.transform.SetLocalPositionZ(CameraDefaultSize);
        }

        TextMesh txmBugName = NameBugManager.Instance._listText[BugNameID];
        // Name label size is 8 times 1 + (scale - 1) / 10, so a bug at scale 2 gets 8.8.
        float BugNameDefaultSize = 8;
        BugNameDefaultSize += BugNameDefaultSize * (getScale - 1) / 10;
        txmBugName.transform.localScale = Vector3.one * BugNameDefaultSize;
        txmBugName.gameObject.transform.localPosition = C_Transform.localPosition;
    }

    /// <summary>
    /// One smoothed step of resizing. scaleNumber moves the target above or below the current
    /// scale, and Lerp with 15 * deltaTime moves part of the way there. The name label, the shown
    /// score and, for the hero, the camera Z ease toward their level-based targets at the same
    /// rate.
    /// </summary>
    public void UplevelNoTween(float scaleNumber)
    {
        //set size 
        var getScale = GetScale();
        var scale = new Vector2(scaleNumber, scaleNumber);
        float smoothFactor = 15 * Time.deltaTime; //movespeed
        vectorOpti2.x = C_Transform.localScale.x + scale.x;
        vectorOpti2.y = C_Transform.localScale.y + scale.y;
        var vec = vectorOpti2;
        var vectorS = Vector2.Lerp(transform.localScale, vec, smoothFactor);
        C_Transform.SetLocalScaleX(vectorS.x);
        C_Transform.SetLocalScaleY(vectorS.y);

        TextMesh txmBugName = NameBugManager.Instance._listText[BugNameID];
        float BugNameDefaultSize = 8;
        BugNameDefaultSize += BugNameDefaultSize * (getScale - 1) / 10; //level set size
        Vector3 vector3 = Vector3.one * BugNameDefaultSize;
        Vector3 smoothedTarget = Vector3.Lerp(txmBugName.gameObject.transform.localScale, vector3, smoothFactor);
        txmBugName.gameObject.transform.localScale = smoothedTarget;

        bugScore = Mathf.Lerp(bugScore, BugExp, smoothFactor);
        checkSkinType();
        //update camera
        if (BugType == 0)
        {
            var CameraDefaultSize = PlayerController.Instance.bugDefaultModel.Camera;
            // The hero's camera Z target is the default times 1 + (scale - 1) / 5; only Z is
            // written, so X and Y stay under other control.
            CameraDefaultSize += CameraDefaultSize * (getScale - 1) / 5; //level set size
            Vector3 camera = new Vector3(this.C_Transform.localPosition.x, this.C_Transform.localPosition.y, CameraDefaultSize);
            Vector3 smoothCamera = Vector3.Lerp(CameraControl.Instance.gameObject.transform.localPosition, camera, smoothFactor);
            //update size
            CameraControl.Instance.gameObject.transform.SetLocalPositionZ(smoothCamera.z);
        }
    }

    //charge skin just update type 4
    public void checkSkinType()
    {
        //for tentacle only
        if (BugSkinType == 4)
        {
            // Copies the root's X scale onto the separate tentacle parts of type 4 skins, because
            // those parts are scaled on their own; the child indexes differ per skin id.
            var scale = C_Transform.localScale.x;
            vectorOpti3 = Vector3.one * scale;
            switch (BugSkinId)
            {
                case 1:
                    this.C_Transform.GetChild(3).transform.GetChild(1).gameObject.transform.localScale = vectorOpti3;
                    this.C_Transform.GetChild(3).transform.GetChild(2).gameObject.transform.localScale = vectorOpti3;
                    this.C_Transform.GetChild(3).transform.GetChild(3).gameObject.transform.localScale = vectorOpti3;
                    break;
                case 2:
                    this.C_Transform.GetChild(3).transform.GetChild(1).gameObject.transform.localScale = vectorOpti3;
                    this.C_Transform.GetChild(3).transform.GetChild(1).gameObject.transform.GetChild(0).localScale = vectorOpti3;
                    break;
                case 3:
                    this.C_Transform.GetChild(3).transform.GetChild(1).gameObject.transform.localScale = vectorOpti3;
                    break;
                case 4:
                    this.C_Transform.GetChild(3).transform.GetChild(1).gameObject.transform.localScale = vectorOpti3;
                    this.C_Transform.GetChild(3).transform.GetChild(2).gameObject.transform.localScale = vectorOpti3;
                    break;
                case 5:
                    this.C_Transform.GetChild(3).transform.GetChild(1).gameObject.transform.localScale = vectorOpti3;
                    this.C_Transform.GetChild(3).transform.GetChild(2).gameObject.transform.localScale = vectorOpti3;
                    this.C_Transform.GetChild(3).transform.GetChild(3).gameObject.transform.localScale = vectorOpti3;
                    this.C_Transform.GetChild(3).transform.GetChild(4).gameObject.transform.localScale = vectorOpti3;
                    break;
            }
        }
    }

    /// <summary>
    /// Integer Random.Range excludes its maximum, so bots land on whole coordinates from -60 to 59
    /// and the hero from -40 to 39, always at Z 0.
    /// </summary>
    public void RandomPlace()
    {
        var r1 = UnityEngine.Random.Range(-60, 60); //default
        var r2 = UnityEngine.Random.Range(-60, 60); //default
        if (BugType == 0)
        {
            r1 = UnityEngine.Random.Range(-40, 40); //auto boost
            r2 = UnityEngine.Random.Range(-40, 40); //auto boost
        }
        vectorOpti3.x = r1;
        vectorOpti3.y = r2;
        vectorOpti3.z = 0;
        this.C_Transform.position = vectorOpti3;
    }

    /// <summary>
    /// Landing check against bombs. A bomb kills when the flat distance is under 95% of the summed
    /// radii, so contact must be slightly deeper than a touch. Only the first such bomb counts.
    /// </summary>
    public void CheckHitBoomJump()
    {
        if (YouDie)
        {
            return;
        }
        List<BoomModel> listBomb = BoomManager.Instance._listBoom;
        foreach (var item in listBomb)
        {
            float distance = BugDistance(this.transform.position, item.boomObj.transform.position);
            float bugR = (this.GetR() / 100.0f + item.boomSize / 100.0f);
            if (distance < (bugR - bugR * 0.05f)) //s3 more easy with boom hit
            {
                _isDieByBoom = true;
                OnDie();
                break;
            }
        }
    }

    /// <summary>
    /// Grounded bug-to-bug push check, guarded against re-entry. For the hero it also refreshes
    /// rank markers on bugs outside the top three.
    /// </summary>
    public void CheckHitBugRunTime()
    {
        if (!_isCheckHitBugRunTimeDone)
        {
            return;
        }

        _isCheckHitBugRunTimeDone = false;
        var listPosition = PlayerController.Instance.listPosition;
        if (YouDie)
        {
            _isCheckHitBugRunTimeDone = true;
            return;
        }

        foreach (var item in listPosition)
        {
            if (BugType == 0 && PlayerController.Instance.BugTop1 != null)
            {
                // Only BugTop1 is null-checked; the top three keep their markers, the revenger
                // gets TopNumber 5, and every other bug has its icon hidden and TopNumber reset to
                // -1.
                if (PlayerController.Instance.BugTop1.BugID == item.bugID || PlayerController.Instance.BugTop2.BugID == item.bugID || PlayerController.Instance.BugTop3.BugID == item.bugID)
                {

                }
                else
                {
                    if (this.BugRevenger != null && this.BugRevenger.BugID == item.bugID)
                    {
                        item.character.TopNumber = 5;
                    }
                    else
                    {
                        NameBugManager.Instance.HideIcon(item.character);
                        item.character.TopNumber = -1;
                    }
                }
            }

            // Skips itself, dead bugs and lighter bugs, so only an equal or heavier grounded bug
            // can push this one.
            if (item.bugID == this.bugPositonModel.bugID || item.character.YouDie || this.BugExp > item.character.BugExp)
            {
                continue;
            }

            if (this.BugExp < item.character.BugExp || this.BugExp == item.character.BugExp)
            {
                if (!item.character.Jumped && !this.Jumped)
                {
                    float distance = PlayerController.Instance.BugDistance(this.transform.position, item.character.transform.position);
                    float bugR = (this.GetR() / 100.0f + item.character.GetR() / 100.0f);
                    if (distance < bugR && !YouDie && !item.character.YouDie)
                    {
                        // This bug is pushed away from the first such bug found, and the search
                        // stops.
                        PushOutBug(item.character);
                        _isCheckHitBugRunTimeDone = true;
                        break; //find it easy
                    }
                }
            }
        }
        _isCheckHitBugRunTimeDone = true;
    }
    /// <summary>
    /// Grounded bomb check with a margin of 105% of the summed radii, so bombs bounce bugs slightly
    /// before contact. Jumping bugs pass over. The bug is pushed out, and the bomb is moved along
    /// this bug's takeoff direction.
    /// </summary>
    public void CheckHitBoomRun()
    {
        if (!_isCheckHitBoomDone)
        {
            return;
        }

        _isCheckHitBoomDone = false;
        if (YouDie)
        {
            _isCheckHitBoomDone = true;
            return;
        }

        List<BoomModel> listBomb = BoomManager.Instance._listBoom;
        foreach (var item in listBomb)
        {
            float distance = PlayerController.Instance.BugDistance(this.transform.position, item.boomObj.transform.position);
            float bugR = (this.GetR() / 100.0f + item.boomSize / 100.0f);
            if (distance < (bugR + bugR * 0.05f)) //s3 easy to hit out
            {
                if (this.Jumped)
                {
                    continue;
                }
                PushOut();
                BoomManager.Instance.PushOut(vectorMoveJump, item.boomId);
                _isCheckHitBoomDone = true;
                break; //find low
            }
        }
        _isCheckHitBoomDone = true;
    }

    //when bug hit boom
    public void PushOut()
    {
        if (this.YouDie)
        {
            return;
        }

        CheckMainSee();
        if (_isSeeYou)
        {
            MusicGameController.Instance.PlaySoundOneShort("sfx_bouncing", 1f);
        }

        timeBuffSpeed = 0;
        speed = PlayerController.Instance.bugDefaultModel.Speed;
        checkBuffSpeed = false;
        ShadowStop();
        checkShadownOn = false;
        if (BugType == 0)
        {
            vectorOpti2.x = vectorMove.x * -1;
            vectorOpti2.y = vectorMove.y;
            vectorMove = vectorOpti2;
        }
        else
        {
            vectorOpti2.x = UnityEngine.Random.Range(-1f, 1f);
            vectorOpti2.y = UnityEngine.Random.Range(-1f, 1f);
            vectorMove = vectorOpti2;
        }

        // StartCoroutine runs the body up to its first WaitForSeconds, so the first instance has
        // moved nothing when it is stopped; the second instance carries the push.
        Coroutine coroutine = null;
        coroutine = StartCoroutine(this.CoroPushOutBoom(vectorMove));
        this.StopCoroutine(coroutine);
        StartCoroutine(this.CoroPushOutBoom(vectorMove)); //call again
    }

    //when bug hit bug
    public void PushOutBug(Character hitBugMove)
    {
        if (this.YouDie)
        {
            return;
        }

        CheckMainSee();
        if (_isSeeYou)
        {
            MusicGameController.Instance.PlaySoundOneShort("sfx_bouncing", 1f);
        }

        timeBuffSpeed = 0;
        speed = PlayerController.Instance.bugDefaultModel.Speed;
        checkBuffSpeed = false;
        ShadowStop();
        checkShadownOn = false;
        vectorMove = vectorMoveJump; //n fix
        Vector3 direction = Vector3.zero;
        direction = hitBugMove.transform.position - this.C_Transform.position;
        direction.Normalize();
        vectorMove = direction;

        vectorOpti2.x = vectorMove.x * -1;
        vectorOpti2.y = vectorMove.y * -1;
        vectorMove = vectorOpti2;

        Coroutine coroutine = null;
        coroutine = StartCoroutine(this.RotationPush(vectorMove));
        this.StopCoroutine(coroutine);
        StartCoroutine(this.RotationPush(vectorMove)); //call again
    }

    #region push out
    /// <summary>
    /// Pushes the bug 25 times at 0.01 s intervals. The lerp factor starts at 1.5 and is multiplied
    /// by 0.92 each step; Vector2.Lerp clamps it to 1, so the first 4 steps move a full vectorMove
    /// each. Later steps shrink to about 0.19 of it at the end.
    /// </summary>
    public IEnumerator RotationPush(Vector2 vectorMove)
    {
        int count = 0;
        float speedOut = 1.5f;
        int LoopCount = 25;
        for (int i = 0; i < LoopCount; i++)
        {
            yield return new WaitForSeconds(0.01f);
            count++;
            speedOut = speedOut - speedOut / (LoopCount * 0.5f);

            vectorOpti2.x = this.C_Transform.position.x + vectorMove.x;
            vectorOpti2.y = this.C_Transform.position.y + vectorMove.y;
            Vector2 desiredPosition = vectorOpti2;
            Vector2 smoothedPositon = Vector2.Lerp(this.C_Transform.position, desiredPosition, speedOut);
            //update position
            this.C_Transform.SetPositionX(smoothedPositon.x);
            this.C_Transform.SetPositionY(smoothedPositon.y);
        }
    }

    /// <summary>
    /// Same as RotationPush but with 20 steps, a factor of 1.2 and a decay of 0.9 per step, so only
    /// the first step moves a full unit and the rest fade.
    /// </summary>
    public IEnumerator CoroPushOutBoom(Vector2 vectorMove)
    {
        int count = 0;
        float speedOut = 1.2f;
        int LoopCount = 20;
        for (int i = 0; i < LoopCount; i++)
        {
            yield return new WaitForSeconds(0.01f);
            count++;
            speedOut = speedOut - speedOut / (LoopCount * 0.5f);

            vectorOpti2.x = this.C_Transform.position.x + vectorMove.x;
            vectorOpti2.y = this.C_Transform.position.y + vectorMove.y;
            Vector2 desiredPosition = vectorOpti2;
            Vector2 smoothedPositon = Vector2.Lerp(this.C_Transform.position, desiredPosition, speedOut);
            //update position
            this.C_Transform.SetPositionX(smoothedPositon.x);
            this.C_Transform.SetPositionY(smoothedPositon.y);
        }
    }
    #endregion

    #region DieMove
    /// <summary>
    /// Starts four spins 0.2 s apart; each one lasts about 0.3 s, so they overlap.
    /// </summary>
    public IEnumerator DieAction()
    {
        float timeTool = 0.2f;
        for (int i = 0; i < 4; i++)
        {
            StartCoroutine(CircelPush(timeTool));
            yield return new WaitForSeconds(timeTool);
        }
    }

    /// <summary>
    /// One full turn about Z: LeanTween sweeps an angle 360 degrees over timeTool, and the loop
    /// applies it each frame. Slerp with factor 1 sets the rotation directly, and the loop ends 0.1
    /// s after the tween.
    /// </summary>
    public IEnumerator CircelPush(float timeTool = 0.2f)
    {
        float timeDone = 0;
        float roofAngle = this.transform.localRotation.eulerAngles.z;
        float moveAngle = roofAngle;
        LeanTween.value(roofAngle, roofAngle + 360f, timeTool)
            .setEaseLinear()
            .setOnUpdate((float value) =>
            {
                moveAngle = value;
            });
        while (true)
        {
            timeDone += Time.deltaTime;
            if (timeDone > timeTool + 0.1f)
            {
                break;
            }

            float angle = moveAngle;
            var rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, 1f);
            yield return null;
        }
    }
    #endregion

    /// <summary>
    /// Distance on the X/Y plane only, so jump height on Z never changes hit or visibility checks.
    /// </summary>
    public float BugDistance(Vector3 positionA, Vector3 positionB)
    {
        Vector2 vectorA = new Vector2(positionA.x, positionA.y);
        Vector2 vectorB = new Vector2(positionB.x, positionB.y);
        return Vector2.Distance(vectorA, vectorB);
    }

    #region Online Active Bot
    /// <summary>
    /// Turns an online bot slot on or off, along with its name label. Activation resets the score
    /// to 10; deactivation marks the bug dead so every action skips it.
    /// </summary>
    public void ActiveBOT()
    {
        YouDie = false;
        bugScore = 10;
        gameObject.SetActive(true);
        NameBugManager.Instance._listText[BugNameID].gameObject.SetActive(true);
    }

    public void DisActiveBOT()
    {
        YouDie = true;
        bugScore = 0;
        gameObject.SetActive(false);
        NameBugManager.Instance._listText[BugNameID].gameObject.SetActive(false);
    }
    #endregion


    public void OldCode()
    {
    }
}

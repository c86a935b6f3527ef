/*
 * Runs a tree screen with four flower slots. Each slot holds a bud whose rarity (0–4) selects one
 * of five child visuals; a bud counts down a per-rarity duration and can then be opened to reveal
 * a bug skin. Init builds the per-slot lists, finds the four flower bones and restores every slot
 * from SaveGameManager.SaveDataGame.ListFlower through ResetFlower and InitFlower; Update then
 * ticks the countdowns and pins each flower to its animated bone. clickFlower does one of three
 * things: it selects a waiting bud, plants a new one (CheckBubDesign, then AddFlower), or zooms in
 * for opening, after which PanelDoneDown and PanelDoneUp drive OpenFlowerEffect and TreeZoomOut.
 * flowerIndex, the slot lists and is_Optimate_Effect are shared by nearly every method, so
 * flowerIndex must name the intended slot before any of them runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using MEC;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PanelTree : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so whichever instance wakes last is the one reached through this static
    /// field; the code assumes a single live panel.
    /// </summary>
    public static PanelTree Instance;
    public Text txtBugCount;
    public Transform PanelFlyFlower;
    public GameObject PanelButtonFlower;
    public ParticleSystem partiFree_coin_effect;
    public ParticleSystem particleFxDotTop;
    public GameObject UiBreedBeetleExplosion;
    /// <summary>
    /// The four-member groups here and below (particleAddFlower…3, particleCanOpenFlower…3,
    /// particleShowOpenFlower…3, txtCountTime…3, imgCountTime…3, TapHaveTime…3, listTextRare…3) are
    /// per slot. The unsuffixed member belongs to slot 0 and suffixes 1–3 belong to slots 1–3, as
    /// every switch on a slot index maps them.
    /// </summary>
    public ParticleSystem particleAddFlower;
    public ParticleSystem particleAddFlower1;
    public ParticleSystem particleAddFlower2;
    public ParticleSystem particleAddFlower3;
    public ParticleSystem particleCanOpenFlower;
    public ParticleSystem particleCanOpenFlower1;
    public ParticleSystem particleCanOpenFlower2;
    public ParticleSystem particleCanOpenFlower3;
    public ParticleSystem particleShowOpenFlower;
    public ParticleSystem particleShowOpenFlower1;
    public ParticleSystem particleShowOpenFlower2;
    public ParticleSystem particleShowOpenFlower3;
    public GameObject SunCoinObject;
    public GameObject SunCoinIcon;
    public GameObject PanelGralass;
    public GameObject PanelTreeHabi;
    public GameObject TreeAni;
    public GameObject FlowerAni;
    public GameObject TreePanel;
    public GameObject BugGlowAni;
    public GameObject PanelDone;
    public GameObject PanelFlower1;
    public GameObject PanelFlower2;
    public GameObject PanelFlower3;
    public GameObject PanelFlower4;
    public GameObject PanelFlowerOpen;
    public GameObject PanelMiddel;
    public Image TreeBG;
    public Text txtTap;
    public ParticleSystem ParticleTree;
    public ParticleSystem ParticleGrass;
    public ParticleSystem ParticleDom;
    /// <summary>
    /// Collected into _listFlower in this order by Init, so the list position is the slot id that
    /// also indexes _listFlowerModel, _listBones, _listPanelFlower and _listFlowerZoom.
    /// </summary>
    public GameObject Flower1;
    public GameObject Flower2;
    public GameObject Flower3;
    public GameObject Flower4;
    public Image imgLight;
    public Text txtLightBugName;
    public Text txtLightBugGroud;
    public Text txtCountTime;
    public Text txtCountTime1;
    public Text txtCountTime2;
    public Text txtCountTime3;
    /// <summary>
    /// Progress bars: UpdateTime drives their X scale from 0 (just planted) toward 1 (ready), and
    /// AddFlower resets them to 0.
    /// </summary>
    public Image imgCountTime;
    public Image imgCountTime1;
    public Image imgCountTime2;
    public Image imgCountTime3;

    [Header("TapHaveTime")] public Transform TapHaveTime;
    public Transform TapHaveTime1;
    public Transform TapHaveTime2;
    public Transform TapHaveTime3;

    public Transform PanelFlyCoin;

    /// <summary>
    /// Init rebuilds each of these lists from five children under the slot's TapHaveTime panel, one
    /// object per rarity 0–4, and DisActiveTextRare leaves only the matching one active.
    /// </summary>
    public List<GameObject> listTextRare;
    public List<GameObject> listTextRare1;
    public List<GameObject> listTextRare2;
    public List<GameObject> listTextRare3;
    public Image imageBug;
    public GameObject imgGiftTemplate;
    public ParticleSystem particleOpenFlower;
    public SkeletonGraphic skeletonGraphicTree;
    public SpineAni spineAniTree;
    /// <summary>
    /// Holds indices into the tree skeleton's bone array for the four flower bones. FindBones adds
    /// them in skeleton order, so slot i follows the i-th matching bone, whatever its name.
    /// </summary>
    public List<int> _listBones;
    public List<GameObject> _listFlower;
    public List<FlowerModel> _listFlowerModel;
    /// <summary>
    /// Per-slot local position that TreeZoomIn moves TreeAni to, so the chosen flower ends up near
    /// the centre; UpdateF1 and UpdateF1Open can overwrite the entry for flowerIndex.
    /// </summary>
    public List<Vector3> _listFlowerZoom;
    /// <summary>
    /// RGB colour per rarity 0–4 stored as Vector3. OpenFlowerEffect builds the rarity label colour
    /// from it with alpha 0, and PanelLightEffect later fades that alpha in.
    /// </summary>
    public List<Vector3> _listNameGiftColor;
    /// <summary>
    /// Slots with no growing bud, including the slot being opened, which clickFlower adds before
    /// the reveal finishes; AddFlower removes a slot again when it plants.
    /// </summary>
    private List<int> _listOpened;
    /// <summary>
    /// Recomputed by UpdateListNoOpen as every slot index not in _listOpened; listFlowerGlow
    /// recolours only these slots.
    /// </summary>
    private List<int> _listNoOpen;
    /// <summary>
    /// Slots whose bud is still counting down; clickFlower checks this list first, and SeeToCanOpen
    /// and ChageFlowerToCanOpen remove a slot once it becomes openable.
    /// </summary>
    private List<int> _listWaitOpen;
    private List<GameObject> _listPanelFlower;
    /// <summary>
    /// PanelTreeMoveDown slides the panel to this local Y and PanelTreeMoveUp to its negation,
    /// +1000.
    /// </summary>
    private float RoofPositon = -1000f;
    /// <summary>
    /// Gates the per-frame work in Update; ResetFlower clears it while it rebuilds the slot lists
    /// so UpdateTime never sees half-built state.
    /// </summary>
    private bool _isInitDone;
    private string AniHoaNo = "anim_nuhoa_no2_noeffect";
    private string AniHoaNoEffect = "anim_nuhoa_no2_effect";
    /// <summary>
    /// Set by StopTree and cleared by PlayTree. While it is set, Update stops pinning flowers to
    /// bones; during zoom-in UpdateFlowerZoomIn does that work instead.
    /// </summary>
    public bool _isStopUpdateFlower;
    /// <summary>
    /// True from TreeZoomIn's delayed callback until OpenFlowerEffect or ResetPanelOpen. While it
    /// is set, AniButtonDown and AniButtonUp only record the pressed slot.
    /// </summary>
    private bool _isCanPlayOpen;
    /// <summary>
    /// True for the first 0.7 s of zoom-in (timeOpen - 0.5), during which both button handlers
    /// return at once.
    /// </summary>
    private bool _isStop;
    public bool _isOpenDone;
    /// <summary>
    /// The selected slot. clickFlower, AniButtonDown and AniButtonUp set it, and AddFlower,
    /// OpenFlowerEffect, TreeZoomIn/Out, FlyCoin and ResetPanelOpen all act on whatever it holds
    /// when they run.
    /// </summary>
    public int flowerIndex = 2;
    /// <summary>
    /// Rarity of the bud being opened, copied from the slot model in clickFlower. AddFlower's
    /// parameter of the same name hides this field there.
    /// </summary>
    private int bugRare = 4;
    private string flower1 = "flower_1";
    private string flower2 = "flower_2";
    private string flower3 = "flower_3";
    private string flower4 = "flower_4";
    /// <summary>
    /// When set from outside, Update slows the tree to timeScale 0.01 once Flower1's world x passes
    /// -10, then clears the flag so this happens once.
    /// </summary>
    public bool _isNonAni;
    /// <summary>
    /// These two flags block a second press or release while the previous scale tween is still
    /// running; each is set back to true in that tween's completion or in a delayed call.
    /// </summary>
    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;
    /// <summary>
    /// Duration of the press and release scale tweens. timeOpen is the zoom duration; several steps
    /// wait timeOpen - 0.5 = 0.7 s.
    /// </summary>
    private float timetool = 0.5f;
    private float timeOpen = 1.2f;
    /// <summary>
    /// Re-entry guard around UpdateFlower inside Update.
    /// </summary>
    private bool _isUpdateDone = true;
    public bool _isActive;
    /// <summary>
    /// Blocks clickFlower while an open sequence or a coin hold is running. ResetPanelOpen restores
    /// it, and so does AniButtonUp after 0.1 s.
    /// </summary>
    private bool _isCanClick = true;
    private Breed_TimeItemList breed_TimeItemList;
    private Coroutine CoroFlyCoin;
    /// <summary>
    /// Coin speed-up escalation. Each FlyCoin cuts coinValue seconds for coinCount coins, then adds
    /// addValue to coinValue and 1 to coinCount. Example: the first fly cuts 60 s for 1 coin, the
    /// second 120 s for 2 coins, the third 180 s for 3. AniButtonUp and FlyCoinCoro restore
    /// coinValue to coinDefaultValue.
    /// </summary>
    private float coinDefaultValue = 60f;
    private float coinValue = 60f;
    private float addValue = 60f;
    private int btnNumberClick;
    /// <summary>
    /// Coins land at a random point within ±50 units of the flower in x and y.
    /// </summary>
    private float MaginPosi = 50f;
    private int coinCount = 1;
    private bool _canUpdown = true;

    /// <summary>
    /// Design tables that CheckBubDesign indexes by SaveDataGame.CountOpenedBud to get the rarity
    /// range of the next bud.
    /// </summary>
    private FirstDayItemList firstDayItemList;
    private AllDayItemList allDayItemList;

    /// <summary>
    /// Refreshed from the save data in Init and again after AddFlower removes an entry; AddFlower
    /// searches it by rarity.
    /// </summary>
    public List<BugSkinModel> ListBugNotHave;
    /// <summary>
    /// True between TreeZoomIn and TreeZoomOut.
    /// </summary>
    public bool IsZoomInActive = false;

    [Header("PanelEpic")] public GameObject Epic_01;
    public GameObject Epic_02;
    public GameObject Epic_03;
    public GameObject Epic_04;
    public GameObject Epic_05;
    public GameObject Epic_06;
    public GameObject Epic_07;
    public GameObject Epic_08;
    public GameObject Epic_09;
    public GameObject Epic_10;

    [Header("PanelLegend")] public GameObject Legend_1;
    public GameObject Legend_2;
    public GameObject Legend_3;
    public GameObject Legend_4;
    public GameObject Legend_5;

    /// <summary>
    /// Built in Init from Epic_01…10 and Legend_1…5. OpenFlowerEffect uses skin id minus one as the
    /// index and reparents the chosen object under the gift template's child 3.
    /// </summary>
    private List<GameObject> _ListEpic;
    private List<GameObject> _ListLegend;

    /// <summary>
    /// 0 plays the particle effects and 1 disables them; Init reads it from
    /// FirebaseRemoteController. ResetFlower runs inside Init before the read, so that first pass
    /// sees the initial value 0.
    /// </summary>
    public int is_Optimate_Effect = 0;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Must run before Update does any work, since it sets _isInitDone. _listFlower is filled
    /// before FindBones and UpdateFlower, and every list ResetFlower and InitFlower touch is built
    /// before ResetFlower runs.
    /// </summary>
    public void Init()
    {
        skeletonGraphicTree = TreeAni.GetComponent<SkeletonGraphic>();
        spineAniTree = TreeAni.GetComponent<SpineAni>();
        _listBones = new List<int>();
        _listFlower = new List<GameObject>();
        _listFlowerZoom = new List<Vector3>();
        ListBugNotHave = SaveGameManager.SaveDataGame.ListBugNotHave;
        breed_TimeItemList = new Breed_TimeItemList();
        _listFlower.Add(Flower1);
        _listFlower.Add(Flower2);
        _listFlower.Add(Flower3);
        _listFlower.Add(Flower4);
        FindBones();
        UpdateFlower();
        // Zoom targets for slots 0–3; the breed-disabled layout swaps in a second set.
        var flower1Vector3 = new Vector3(12f, -550f, 0f);
        var flower2Vector3 = new Vector3(140f, -286f, 0f);
        var flower3Vector3 = new Vector3(-125f, -390f, 0f);
        var flower4Vector3 = new Vector3(-57f, -107f, 0f);
        if (GameDefineConstant.Instance.bugBreed == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
        {
            flower1Vector3 = new Vector3(80f, -550f, 0f);
            flower2Vector3 = new Vector3(150.5f, -308.1f, 0f);
            flower3Vector3 = new Vector3(-125.2f, -400f, 0f);
            flower4Vector3 = new Vector3(-53.3f, -104.3f, 0f);
        }

        _listFlowerZoom.Add(flower1Vector3);
        _listFlowerZoom.Add(flower2Vector3);
        _listFlowerZoom.Add(flower3Vector3);
        _listFlowerZoom.Add(flower4Vector3);
        _listNameGiftColor = new List<Vector3>();
        // Rarity label colours in the order common, uncommon, rare, epic, legendary, so
        // _listNameGiftColor[rarity] gives the colour.
        var common = new Vector3(0.74f, 0.74f, 0.74f);
        var uncommon = new Vector3(1f, 1f, 1f);
        var rare = new Vector3(0f, 1f, 1f);
        var epic = new Vector3(1f, 0.86f, 0f);
        var legend = new Vector3(0.9f, 0f, 1f);
        _listNameGiftColor.Add(common);
        _listNameGiftColor.Add(uncommon);
        _listNameGiftColor.Add(rare);
        _listNameGiftColor.Add(epic);
        _listNameGiftColor.Add(legend);
        _listPanelFlower = new List<GameObject>();
        _listPanelFlower.Add(PanelFlower1);
        _listPanelFlower.Add(PanelFlower2);
        _listPanelFlower.Add(PanelFlower3);
        _listPanelFlower.Add(PanelFlower4);

        _ListEpic = new List<GameObject>();
        _ListEpic.Add(Epic_01);
        _ListEpic.Add(Epic_02);
        _ListEpic.Add(Epic_03);
        _ListEpic.Add(Epic_04);
        _ListEpic.Add(Epic_05);
        _ListEpic.Add(Epic_06);
        _ListEpic.Add(Epic_07);
        _ListEpic.Add(Epic_08);
        _ListEpic.Add(Epic_09);
        _ListEpic.Add(Epic_10);

        _ListLegend = new List<GameObject>();
        _ListLegend.Add(Legend_1);
        _ListLegend.Add(Legend_2);
        _ListLegend.Add(Legend_3);
        _ListLegend.Add(Legend_4);
        _ListLegend.Add(Legend_5);
        firstDayItemList = new FirstDayItemList();
        allDayItemList = new AllDayItemList();
        ResetFlower();
        // Starts the panel fully transparent; SetOpac fades it in later.
        gameObject.GetComponent<CanvasGroup>().alpha = 0f;
        listTextRare = new List<GameObject>();
        listTextRare1 = new List<GameObject>();
        listTextRare2 = new List<GameObject>();
        listTextRare3 = new List<GameObject>();
        // Each list comes from the path TapHaveTime → child 2 → child 3 → children 0–4, so those
        // panels need at least five children at that depth.
        var panelChildIndex = 2;
        var rareChildIndex = 3;
        for (int i = 0; i < 5; i++)
        {
            listTextRare.Add(TapHaveTime.GetChild(panelChildIndex).GetChild(rareChildIndex).transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < 5; i++)
        {
            listTextRare1.Add(TapHaveTime1.GetChild(panelChildIndex).GetChild(rareChildIndex).transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < 5; i++)
        {
            listTextRare2.Add(TapHaveTime2.GetChild(panelChildIndex).GetChild(rareChildIndex).transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < 5; i++)
        {
            listTextRare3.Add(TapHaveTime3.GetChild(panelChildIndex).GetChild(rareChildIndex).transform.GetChild(i).gameObject);
        }

        is_Optimate_Effect = FirebaseRemoteController.Instance.Get_Optimate_Effect();
        // Value 1 switches off the scene effect and every particle object here up front. The
        // per-call switches elsewhere then skip Simulate and Stop for value 1.
        switch (is_Optimate_Effect)
        {
            case 0:
                break;
            case 1:
                StartGameManager.Instance.effectMainScence.SetActive(false);
                ParticleGrass.gameObject.SetActive(false);
                particleAddFlower.gameObject.SetActive(false);
                particleAddFlower1.gameObject.SetActive(false);
                particleAddFlower2.gameObject.SetActive(false);
                particleAddFlower3.gameObject.SetActive(false);
                particleCanOpenFlower.gameObject.SetActive(false);
                particleCanOpenFlower1.gameObject.SetActive(false);
                particleCanOpenFlower2.gameObject.SetActive(false);
                particleCanOpenFlower3.gameObject.SetActive(false);
                particleShowOpenFlower.gameObject.SetActive(false);
                particleShowOpenFlower1.gameObject.SetActive(false);
                particleShowOpenFlower2.gameObject.SetActive(false);
                particleShowOpenFlower3.gameObject.SetActive(false);
                particleOpenFlower.gameObject.SetActive(false);
                particleFxDotTop.gameObject.SetActive(false);
                UiBreedBeetleExplosion.gameObject.SetActive(false);
                partiFree_coin_effect.gameObject.SetActive(false);
                break;
        }

        _isInitDone = true;
    }

    /// <summary>
    /// Rebuilds slot state from the save: it clears the three slot lists, takes the saved flower
    /// models and replays each through InitFlower. The loop indexes slots 0–3 directly, so the
    /// saved list needs four entries with Id matching position.
    /// </summary>
    public void ResetFlower()
    {
        _isInitDone = false;
        _isActive = true;
        switch (is_Optimate_Effect)
        {
            case 0:
                // Simulate(0, true) restarts the ambient particles from time zero.
                ParticleTree.Simulate(0f, true);
                ParticleGrass.Simulate(0f, true);
                ParticleDom.Simulate(0f, true);
                break;
            case 1:
                break;
        }

        _listOpened = new List<int>();
        _listNoOpen = new List<int>();
        _listWaitOpen = new List<int>();
        _listFlowerModel = new List<FlowerModel>();
        _listFlowerModel = SaveGameManager.SaveDataGame.ListFlower;
        // A copy is walked: InitFlower (through UpdateTime) writes the slots back into this same list.
        foreach (var i in _listFlowerModel.ToArray())
        {
            InitFlower(i.Id, i.FRare, i.FStay, i.FTime, i.FTimeCount);
        }

        _isInitDone = true;
        UpdateTxtBugCount();
    }

    /// <summary>
    /// Restores one slot's visuals and list membership from saved values. FStay 0 only records the
    /// slot in _listOpened; FStay 1 goes to _listWaitOpen with the countdown panel; FStay 2 shows
    /// the ready-to-open prompt.
    /// </summary>
    public void InitFlower(int Findex, int FRare, int FStay, DateTime FTime, float FTimeCount)
    {
        // Negative once the saved end time has passed. Example: FTime 90.7 s from now gives
        // FTimeCount 90, which is stored truncated to int.
        var secondsLeft = (FTime - DateTime.Now).TotalSeconds;
        if (FStay == 0)
        {
            _listOpened.Add(Findex);
            return;
        }

        if (FStay == 1)
        {
            // A bud that finished (or is within 5 s of finishing) while the game was closed is
            // treated as openable at once instead of counting the last seconds down.
            if (secondsLeft < 5)
            {
                FStay = 2;
                _listFlowerModel[Findex].FStay = 2;
            }
        }

        _listFlowerModel[Findex].FTimeCount = (int) secondsLeft;
        PanelButton.Instance.UpdateListFlower(_listFlowerModel);

        // Children 1–5 are the five rarity visuals, so child FRare+1 is the only one left active.
        _listFlower[Findex].gameObject.transform.GetChild(1).gameObject.SetActive(false);
        _listFlower[Findex].gameObject.transform.GetChild(2).gameObject.SetActive(false);
        _listFlower[Findex].gameObject.transform.GetChild(3).gameObject.SetActive(false);
        _listFlower[Findex].gameObject.transform.GetChild(4).gameObject.SetActive(false);
        _listFlower[Findex].gameObject.transform.GetChild(5).gameObject.SetActive(false);
        _listFlower[Findex].gameObject.transform.GetChild(FRare + 1).gameObject.SetActive(true);
        var childCtrl = _listFlower[Findex].gameObject.transform.GetChild(FRare + 1).gameObject.transform.GetChild(1)
            .gameObject.GetComponent<SpineAni>();
        childCtrl.PlayAnimationLoop("anim_nuhoa");
        switch (FStay)
        {
            case 0:
                switch (is_Optimate_Effect)
                {
                    case 0:
                        switch (Findex)
                        {
                            case 0:
                                particleCanOpenFlower.Stop();
                                break;
                            case 1:
                                particleCanOpenFlower1.Stop();
                                break;
                            case 2:
                                particleCanOpenFlower2.Stop();
                                break;
                            case 3:
                                particleCanOpenFlower3.Stop();
                                break;
                        }

                        break;
                    case 1:
                        break;
                }

                break;
            case 1:
                // Child 6 is the slot's TapHaveTime panel, which ResetTapPanel returns to sibling
                // index 6. Here its child 2 is shown with the rarity label, and the tap prompt
                // (child 0) is hidden.
                _listFlower[Findex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(0).gameObject
                    .SetActive(false);
                _listFlower[Findex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(1).gameObject
                    .SetActive(false);
                _listFlower[Findex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(2).gameObject
                    .SetActive(true);
                (_listFlower[Findex].gameObject.transform.GetChild(FRare + 1).gameObject.transform.GetChild(1)
                    .gameObject.GetComponent<SpineAni>()).PlayAnimationLoop("anim_nuhoa");
                ActiveTextRare(FRare, Findex);
                _listWaitOpen.Add(Findex);
                break;
            case 2:
                // Ready state: the tap prompt (child 0) is shown at full opacity and looping, and
                // the countdown panel (child 2) is hidden.
                _listFlower[Findex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(0).gameObject
                    .SetActive(true);
                _listFlower[Findex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(0).gameObject
                    .transform.GetChild(0).GetComponent<SkeletonGraphic>().color = new Color(1f, 1f, 1f, 1f);
                _listFlower[Findex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(0).gameObject
                    .transform.GetChild(0).GetComponent<SpineAni>().PlayAnimationLoop("animation");
                _listFlower[Findex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(1).gameObject
                    .SetActive(false);
                _listFlower[Findex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(2).gameObject
                    .SetActive(false);
                (_listFlower[Findex].gameObject.transform.GetChild(FRare + 1).gameObject.transform.GetChild(1)
                    .gameObject.GetComponent<SpineAni>()).PlayAnimationLoop("anim_nuhoa2");
                switch (is_Optimate_Effect)
                {
                    case 0:
                        switch (Findex)
                        {
                            case 0:
                                particleCanOpenFlower.Simulate(0f, true);
                                break;
                            case 1:
                                particleCanOpenFlower1.Simulate(0f, true);
                                break;
                            case 2:
                                particleCanOpenFlower2.Simulate(0f, true);
                                break;
                            case 3:
                                particleCanOpenFlower3.Simulate(0f, true);
                                break;
                        }

                        break;
                    case 1:
                        switch (Findex)
                        {
                            case 0:
                                particleCanOpenFlower.gameObject.SetActive(false);
                                break;
                            case 1:
                                particleCanOpenFlower1.gameObject.SetActive(false);
                                break;
                            case 2:
                                particleCanOpenFlower2.gameObject.SetActive(false);
                                break;
                            case 3:
                                particleCanOpenFlower3.gameObject.SetActive(false);
                                break;
                        }

                        break;
                }

                break;
        }

        // A factor of 1 makes the Lerp in UpdateTime jump straight to the target, so a restored
        // bar shows its true fill at once instead of easing in the way Update's 0.5 factor does.
        UpdateTime(1f);
    }

    /// <summary>
    /// Advances every ripening bud (FStay 1) by one frame. There are four blocks, one per fixed
    /// slot, so _listFlowerModel must hold at least four entries. FTimeCount counts down by
    /// deltaTime; the saved end time FTime stays fixed.
    /// </summary>
    private void UpdateTime(float scaleSpeed)
    {
        #region 1

        // FTimeCount only goes down while positive. The bar fill is 1 - remaining/design; example:
        // design 300 s with 120 s left gives 0.6. With factor 0.5 and a current scale of 0.4, the
        // bar becomes 0.5. Values under 0.04 snap to 0.
        if (_listFlowerModel[0].FStay == 1)
        {
            var indexFlower = 0;
            if (_listFlowerModel[0].FTimeCount > 0f)
            {
                _listFlowerModel[indexFlower].FTimeCount -= Time.deltaTime;
                SaveGameManager.SaveDataGame.ListFlower[indexFlower] = _listFlowerModel[indexFlower];
                TimeCountFlower(indexFlower, _listFlowerModel[indexFlower].FTimeCount);
                var pecen = 1f - _listFlowerModel[indexFlower].FTimeCount
                    / GetTimeDesign(_listFlowerModel[indexFlower].FRare);
                var value = Mathf.Lerp(imgCountTime.transform.localScale.x, pecen, scaleSpeed);
                if (value < 0.04f)
                {
                    imgCountTime.transform.SetLocalScaleX(0f);
                }
                else
                {
                    imgCountTime.transform.SetLocalScaleX(value);
                }
            }

            // On expiry the count is pinned to exactly 0, so neither branch fires on later frames
            // and the 0.5 s fill tween and SeeToCanOpen are queued only once. FStay stays 1 until
            // SeeToCanOpen sets it to 2.
            if (_listFlowerModel[indexFlower].FTimeCount < 0f)
            {
                _listFlowerModel[indexFlower].FTimeCount = 0f;
                _listFlowerModel[indexFlower].FTime = DateTime.Now;
                SaveGameManager.SaveDataGame.ListFlower[indexFlower] = _listFlowerModel[indexFlower];
                LeanTween.scaleX(imgCountTime.gameObject, 1f, 0.5f).setOnComplete(() => { SeeToCanOpen(indexFlower); });
            }
        }

        #endregion

        #region 2

        if (_listFlowerModel[1].FStay == 1)
        {
            var indexFlower = 1;
            if (_listFlowerModel[1].FTimeCount > 0f)
            {
                _listFlowerModel[indexFlower].FTimeCount -= Time.deltaTime;
                SaveGameManager.SaveDataGame.ListFlower[indexFlower] = _listFlowerModel[indexFlower];
                TimeCountFlower(indexFlower, _listFlowerModel[indexFlower].FTimeCount);
                var pecen = 1f - _listFlowerModel[indexFlower].FTimeCount
                    / GetTimeDesign(_listFlowerModel[indexFlower].FRare);
                var value = Mathf.Lerp(imgCountTime1.transform.localScale.x, pecen, scaleSpeed);
                if (value < 0.04f)
                {
                    imgCountTime1.transform.SetLocalScaleX(0f);
                }
                else
                {
                    imgCountTime1.transform.SetLocalScaleX(value);
                }
            }

            if (_listFlowerModel[indexFlower].FTimeCount < 0f)
            {
                _listFlowerModel[indexFlower].FTimeCount = 0f;
                _listFlowerModel[indexFlower].FTime = DateTime.Now;
                SaveGameManager.SaveDataGame.ListFlower[indexFlower] = _listFlowerModel[indexFlower];
                LeanTween.scaleX(imgCountTime1.gameObject, 1f, 0.5f).setOnComplete(() => { SeeToCanOpen(indexFlower); });
            }
        }

        #endregion

        #region 3

        if (_listFlowerModel[2].FStay == 1)
        {
            var indexFlower = 2;
            if (_listFlowerModel[2].FTimeCount > 0f)
            {
                _listFlowerModel[indexFlower].FTimeCount -= Time.deltaTime;
                SaveGameManager.SaveDataGame.ListFlower[indexFlower] = _listFlowerModel[indexFlower];
                TimeCountFlower(indexFlower, _listFlowerModel[indexFlower].FTimeCount);
                var pecen = 1f - _listFlowerModel[indexFlower].FTimeCount
                    / GetTimeDesign(_listFlowerModel[indexFlower].FRare);
                var value = Mathf.Lerp(imgCountTime2.transform.localScale.x, pecen, scaleSpeed);
                if (value < 0.04f)
                {
                    imgCountTime2.transform.SetLocalScaleX(0f);
                }
                else
                {
                    imgCountTime2.transform.SetLocalScaleX(value);
                }
            }

            if (_listFlowerModel[indexFlower].FTimeCount < 0f)
            {
                _listFlowerModel[indexFlower].FTimeCount = 0f;
                _listFlowerModel[indexFlower].FTime = DateTime.Now;
                SaveGameManager.SaveDataGame.ListFlower[indexFlower] = _listFlowerModel[indexFlower];
                LeanTween.scaleX(imgCountTime2.gameObject, 1f, 0.5f).setOnComplete(() => { SeeToCanOpen(indexFlower); });
            }
        }

        #endregion

        #region 4

        if (_listFlowerModel[3].FStay == 1)
        {
            var indexFlower = 3;
            if (_listFlowerModel[3].FTimeCount > 0f)
            {
                _listFlowerModel[indexFlower].FTimeCount -= Time.deltaTime;
                SaveGameManager.SaveDataGame.ListFlower[indexFlower] = _listFlowerModel[indexFlower];
                TimeCountFlower(indexFlower, _listFlowerModel[indexFlower].FTimeCount);
                var pecen = 1f - _listFlowerModel[indexFlower].FTimeCount
                    / GetTimeDesign(_listFlowerModel[indexFlower].FRare);
                var value = Mathf.Lerp(imgCountTime3.transform.localScale.x, pecen, scaleSpeed);
                if (value < 0.04f)
                {
                    imgCountTime3.transform.SetLocalScaleX(0f);
                }
                else
                {
                    imgCountTime3.transform.SetLocalScaleX(value);
                }
            }

            if (_listFlowerModel[indexFlower].FTimeCount < 0f)
            {
                _listFlowerModel[indexFlower].FTimeCount = 0f;
                _listFlowerModel[indexFlower].FTime = DateTime.Now;
                SaveGameManager.SaveDataGame.ListFlower[indexFlower] = _listFlowerModel[indexFlower];
                LeanTween.scaleX(imgCountTime3.gameObject, 1f, 0.5f).setOnComplete(() => { SeeToCanOpen(indexFlower); });
            }
        }

        #endregion
    }

    /// <summary>
    /// Ticks every countdown each frame with a smoothing factor of 0.5, then pins the flowers to
    /// the tree bones unless StopTree has paused that.
    /// </summary>
    private void Update()
    {
        if (_isInitDone)
        {
            UpdateTime(0.5f);
        }

        if (_isInitDone && !_isStopUpdateFlower)
        {
            if (!_isUpdateDone)
                return;
            _isUpdateDone = false;
            UpdateFlower();
            _isUpdateDone = true;
        }

        if (_isNonAni)
        {
            if (Flower1.transform.position.x > -10f)
            {
                skeletonGraphicTree.timeScale = 0.01f;
                _isNonAni = false;
            }
        }
    }

    /// <summary>
    /// Picks the rarity of a newly planted bud. The row is chosen by CountOpenedBud: first-day rows
    /// first, then all-day rows; once the counter reaches the two lengths combined it wraps back to
    /// the first-day length, so only the all-day rows repeat. Example with 5 and 10 rows: count 3
    /// reads firstDay[3], count 7 reads allDay[2], count 15 resets to 5 and reads allDay[0].
    /// </summary>
    private void CheckBubDesign()
    {
        // 1.flower beetle for first launch day
        // get value list design from excel
        var countOpenBub = SaveGameManager.SaveDataGame.CountOpenedBud;
        var min = 0;
        var max = 0;
        if (countOpenBub < firstDayItemList.itemList.Count)
        {
            min = DesignHelper.ExcelToInt(firstDayItemList.itemList[countOpenBub].random_1);
            max = DesignHelper.ExcelToInt(firstDayItemList.itemList[countOpenBub].random_2);
        }
        else
        {
            if ((countOpenBub == firstDayItemList.itemList.Count + allDayItemList.itemList.Count)
            ||  (countOpenBub > firstDayItemList.itemList.Count + allDayItemList.itemList.Count))
            {
                countOpenBub = firstDayItemList.itemList.Count;
                SaveGameManager.SaveDataGame.CountOpenedBud = countOpenBub;
            }

            var newCountOpenBub = countOpenBub - firstDayItemList.itemList.Count;
            if (newCountOpenBub < allDayItemList.itemList.Count)
            {
                min = DesignHelper.ExcelToInt(allDayItemList.itemList[newCountOpenBub].random_1);
                max = DesignHelper.ExcelToInt(allDayItemList.itemList[newCountOpenBub].random_2);
            }
        }

        //add min max to random open mec flower beetle
        var bugRareById = Random.Range(min, max + 1);
        // Starts a new 24-hour window and grants one good bud for it; the window is counted from
        // when this check runs.
        if ((System.DateTime.Now - SaveGameManager.SaveDataGame.DateAddBud).TotalHours > 24)
        {
            SaveGameManager.SaveDataGame.DateAddBud = System.DateTime.Now;
            SaveGameManager.SaveDataGame._IsCanAddGoodBud = true;
        }

        // A roll above 2 stands only while the window's grant is unused, and using it clears the
        // grant; otherwise it is re-rolled uniformly into 0–2. The result then goes to AddFlower,
        // which also advances CountOpenedBud.
        if (bugRareById > 2)
        {
            if (!SaveGameManager.SaveDataGame._IsCanAddGoodBud)
            {
                bugRareById = Random.Range(0, 3);
            }

            if (SaveGameManager.SaveDataGame._IsCanAddGoodBud)
                SaveGameManager.SaveDataGame._IsCanAddGoodBud = false;
        }

        AddFlower(bugRareById);
    }

    public void clickFlower(int tagetNumber)
    {
        Debug.Log("PanelShiftMoveIn : " + _isOpenDone + string.Empty + tagetNumber);
        // Tapping a bud that is still ripening selects it and never opens it. With the breed feature
        // on (bugBreed 0) it offers the coin speed-up; with it off, holding the bud speeds it up.
        for (var i = 0; i < _listWaitOpen.Count; i++)
        {
            if (_listWaitOpen[i] == tagetNumber)
            {
                flowerIndex = tagetNumber;
                if (GameDefineConstant.Instance.bugBreed == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
                {
                    PanelSpeedUp.Instance.MoveIn(_listFlowerModel[tagetNumber].FRare, _listFlowerModel[tagetNumber].FTimeCount);
                }

                return;
            }
        }

        // An empty slot (in _listOpened) is planted: with breed enabled through PanelShiftBug,
        // with it off directly through CheckBubDesign. Either way the tap returns here.
        for (var i = 0; i < _listOpened.Count; i++)
        {
            if (_listOpened[i] == tagetNumber) // open
            {
                if (_isCanClick)
                {
                    flowerIndex = tagetNumber;
                    Debug.Log("flowerIndex : " + flowerIndex);
                    if (GameDefineConstant.Instance.bugBreed == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
                    {
                        PanelShiftBug.Instance.PanelShiftMoveIn();
                    }
                    else
                    {
                        CheckBubDesign();
                    }

                    MusicGameController.Instance.PlaySoundOneShort("sfx_breed_button");
                }

                return;
            }
        }

        // The remaining case is a ready bud. _listOpened gets the slot now, so the slot counts as
        // empty after the reveal; _isCanClick stays false until ResetPanelOpen.
        if (!_isCanClick) return;
        _isCanClick = false;
        PanelDone.GetComponent<Image>().raycastTarget = true;
        PanelButtonFlower.SetActive(false);
        _listOpened.Add(tagetNumber);
        flowerIndex = tagetNumber;
        switch (flowerIndex)
        {
            case 0:
                // Moving the flower under PanelFlowerOpen lets it be zoomed independently of the
                // tree. ResetPanelOpen moves it back under _listPanelFlower[flowerIndex]. Only
                // slots 0–3 are reparented.
                _listFlower[flowerIndex].gameObject.transform.SetParent(PanelFlowerOpen.transform);
                break;
            case 1:
                _listFlower[flowerIndex].gameObject.transform.SetParent(PanelFlowerOpen.transform);
                break;
            case 2:
                _listFlower[flowerIndex].gameObject.transform.SetParent(PanelFlowerOpen.transform);
                break;
            case 3:
                _listFlower[flowerIndex].gameObject.transform.SetParent(PanelFlowerOpen.transform);
                break;
        }

        switch (is_Optimate_Effect)
        {
            case 0:
                switch (flowerIndex)
                {
                    case 0:
                        particleCanOpenFlower.Stop();
                        break;
                    case 1:
                        particleCanOpenFlower1.Stop();
                        break;
                    case 2:
                        particleCanOpenFlower2.Stop();
                        break;
                    case 3:
                        particleCanOpenFlower3.Stop();
                        break;
                }

                break;
            case 1:
                break;
        }

        PanelFlowerOpen.transform.GetChild(0).gameObject.GetComponent<Image>().raycastTarget = true;
        // Child 7 is enlarged tenfold while the bud is zoomed; the release tween in
        // OpenFlowerEffect and TreeZoomOut set it back to one.
        _listFlower[flowerIndex].gameObject.transform.GetChild(7).transform.localScale = Vector3.one * 10f;
        bugRare = _listFlowerModel[flowerIndex].FRare;
        // Blocks the button handlers until TreeZoomIn's delayed callback clears this flag 0.7 s
        // later.
        _isStop = true;
        TreeZoomIn();

        var canvasGroup = TreeBG.GetComponent<CanvasGroup>();
        canvasGroup.blocksRaycasts = true;
        // Fades the dark background in over timeOpen (1.2 s) and makes it catch raycasts, so taps
        // behind the zoomed flower are blocked.
        LeanTween.value(0f, 1f, timeOpen).setEase(LeanTweenType.easeOutExpo)
            .setOnUpdate(value => { canvasGroup.alpha = value; });

        LeanTween.scale(_listFlower[flowerIndex].gameObject, Vector3.one * 1.2f, timeOpen - 0.5f)
            .setEase(LeanTweenType.easeOutExpo);

        var panelText = _listFlower[flowerIndex].transform.GetChild(6).gameObject;
        var canvasGroupTapText = panelText.GetComponent<CanvasGroup>();
        // Fades both the tap prompt skeleton and the panel's CanvasGroup to 0. TreeZoomOut sets
        // the CanvasGroup back to 1 and switches the panel to its child 1.
        LeanTween.value(1f, 0f, timeOpen).setEase(LeanTweenType.easeOutExpo).setOnUpdate(value =>
        {
            var color = panelText.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<SkeletonGraphic>()
                .color;
            color.a = value;
            panelText.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<SkeletonGraphic>().color =
                color;
            canvasGroupTapText.alpha = value;
        });
    }

    /// <summary>
    /// Overwrites the selected slot's zoom target with Flower1's current world position shifted
    /// down 580, whatever slot flowerIndex names.
    /// </summary>
    public void UpdateF1()
    {
        var positionXAdd = Flower1.transform.position.x;
        if (Flower1.transform.position.x < -15f)
        {
            positionXAdd = 25f;
        }
        else if (Flower1.transform.position.x > -15 && Flower1.transform.position.x < -8f)
        {
            positionXAdd = 60f;
        }

        _listFlowerZoom[flowerIndex] =
            new Vector3(Flower1.transform.position.x, Flower1.transform.position.y - 580, 0f);
    }

    /// <summary>
    /// Sets the selected slot's zoom target from Flower1's world x, clamped: below 140 gives 60,
    /// above 215 gives 0, in between x - 140. Example: x 180 gives 40. Y is always -550.
    /// </summary>
    public void UpdateF1Open()
    {
        var positionXAdd = Flower1.transform.position.x;
        var minX = 140f;
        var maxX = 215f;
        if (Flower1.transform.position.x < minX)
        {
            _listFlowerZoom[flowerIndex] = new Vector3(60f, -550f, 0f);
        }
        else
        {
            if (Flower1.transform.position.x > maxX)
            {
                _listFlowerZoom[flowerIndex] = new Vector3(0f, -550f, 0f);
            }
            else
            {
                _listFlowerZoom[flowerIndex] = new Vector3(Flower1.transform.position.x - minX, -550f, 0f);
            }
        }
    }

    /// <summary>
    /// Keeps the other three flowers on their bones while TreeAni moves during zoom-in, because
    /// StopTree has stopped Update's pinning. It runs 100 steps of timeOpen/100 (0.012 s each),
    /// about 1.2 s in all. The selected flower is skipped because it is being tweened on its own.
    /// </summary>
    private IEnumerator UpdateFlowerZoomIn(float timeOpen)
    {
        var delayTime = timeOpen / 100f;
        var waitForSeconds = new WaitForSeconds(delayTime);
        for (var i = 0; i < 100; i++)
        {
            yield return waitForSeconds;
            for (var j = 0; j < _listBones.Count; j++)
            {
                if (j != flowerIndex)
                {
                    var index = _listBones[j];
                    var bone = skeletonGraphicTree.Skeleton.Bones.Items[index];
                    switch (j)
                    {
                        case 0:
                            _listFlower[j].transform.SetLocalPositionX(TreeAni.transform.localPosition.x
                                + bone.worldX * 100);
                            _listFlower[j].transform.SetLocalPositionY(TreeAni.transform.localPosition.y
                                + bone.worldY * 100);
                            break;
                        case 1:
                            _listFlower[j].transform.SetLocalPositionX(TreeAni.transform.localPosition.x - 40
                                + bone.worldX * 100);
                            _listFlower[j].transform.SetLocalPositionY(TreeAni.transform.localPosition.y - 20
                                + bone.worldY * 100);
                            break;
                        case 2:
                            _listFlower[j].transform.SetLocalPositionX(TreeAni.transform.localPosition.x + 20
                                + bone.worldX * 100);
                            _listFlower[j].transform.SetLocalPositionY(TreeAni.transform.localPosition.y + 160
                                + bone.worldY * 100);
                            break;
                        case 3:
                            _listFlower[j].transform.SetLocalPositionX(TreeAni.transform.localPosition.x
                                + bone.worldX * 100);
                            _listFlower[j].transform.SetLocalPositionY(TreeAni.transform.localPosition.y
                                + bone.worldY * 100);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The tree is nearly frozen rather than paused (timeScale 0.01). The chosen flower moves to
    /// the origin of PanelFlowerOpen while TreeAni slides to the slot's zoom target and TreePanel
    /// grows to 1.5×. After 0.7 s the tap text fades in and the open input is enabled.
    /// </summary>
    public void TreeZoomIn()
    {
        IsZoomInActive = true;
        skeletonGraphicTree.timeScale = 0.01f;
        StopTree();
        StartCoroutine(UpdateFlowerZoomIn(timeOpen));
        LeanTween.moveLocal(_listFlower[flowerIndex].gameObject, Vector3.zero,
            timeOpen).setEase(LeanTweenType.easeOutExpo).setOnComplete(() => { });
        LeanTween.moveLocal(TreeAni, _listFlowerZoom[flowerIndex],
            timeOpen).setEase(LeanTweenType.easeOutExpo).setOnComplete(() => { });
        if (GameDefineConstant.Instance.bugBreed == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
        {
            // With breed off, the bottom bar, top bar and button panel slide off to local x 1000;
            // TreeZoomOut brings them back.
            LeanTween.moveLocalX(PanelButton.Instance.PanelBottom, 1000,
                timeOpen).setEase(LeanTweenType.easeOutExpo);
            LeanTween.moveLocalX(PanelButton.Instance.PanelTop, 1000, timeOpen)
                .setEase(LeanTweenType.easeOutExpo);
            LeanTween.moveLocalX(PanelButton.Instance.gameObject, 1000, timeOpen)
                .setEase(LeanTweenType.easeOutExpo);
        }

        LeanTween.scale(TreePanel, Vector3.one * 1.5f, timeOpen)
            .setEase(LeanTweenType.easeOutExpo);
        Timing.CallDelayed(timeOpen - 0.5f, () =>
        {
            StartCoroutine(ChangeColorText());
            _isCanPlayOpen = true;
            _isBtnDownDone = true;
            _isBtnUpDone = true;
            _isStop = false;
        });
    }

    /// <summary>
    /// Does nothing until OpenFlowerEffect has set _isOpenDone, 2 s into the reveal. It clears the
    /// flag at once, so repeat taps are ignored. It reverses the zoom: the tree resumes, TreeAni
    /// returns to (-438, -315), TreePanel returns to scale 1 and the background fades out over 1.5
    /// s.
    /// </summary>
    public void TreeZoomOut()
    {
        if (!_isOpenDone) return;
        _isOpenDone = false;
        IsZoomInActive = false;
        UpdateTxtBugCount();
        PlayTree();
        switch (is_Optimate_Effect)
        {
            case 0:
                switch (flowerIndex)
                {
                    case 0:
                        particleCanOpenFlower.Stop();
                        break;
                    case 1:
                        particleCanOpenFlower1.Stop();
                        break;
                    case 2:
                        particleCanOpenFlower2.Stop();
                        break;
                    case 3:
                        particleCanOpenFlower3.Stop();
                        break;
                }

                break;
            case 1:
                break;
        }

        PanelFlowerOpen.transform.GetChild(0).gameObject.GetComponent<Image>().raycastTarget = false;
        _listFlower[flowerIndex].gameObject.transform.GetChild(7).transform.localScale = Vector3.one;
        var panelText = _listFlower[flowerIndex].transform.GetChild(6).gameObject;
        panelText.GetComponent<CanvasGroup>().alpha = 1;
        panelText.transform.GetChild(0).gameObject.SetActive(false);
        panelText.transform.GetChild(1).gameObject.SetActive(true);
        var canvasGroup = TreeBG.GetComponent<CanvasGroup>();
        LeanTween.value(1f, 0f, 1.5f).setEase(LeanTweenType.easeOutExpo).setOnUpdate(value =>
        {
            canvasGroup.alpha = value;
        }).setOnComplete(() => { });
        // For epic and legendary, the SkeletonGraphic under gift child 3 fades over 0.3 s and that
        // object is then destroyed.
        if (bugRare > 2)
        {
            var skeEpic = imgGiftTemplate.transform.GetChild(3).transform.GetChild(0).gameObject
                .GetComponent<SkeletonGraphic>();
            var colorEpic = skeEpic.color;
            LeanTween.value(1f, 0f, 0.3f).setEase(LeanTweenType.easeOutExpo).setOnUpdate(value =>
            {
                colorEpic.a = value;
                skeEpic.color = colorEpic;
            }).setOnComplete(() => { Destroy(imgGiftTemplate.transform.GetChild(3).transform.GetChild(0).gameObject); });
        }

        var canvasGroupBug = imgGiftTemplate.GetComponent<CanvasGroup>();
        LeanTween.value(1f, 0f, 0.5f).setEase(LeanTweenType.easeOutExpo).setOnUpdate(value =>
        {
            canvasGroupBug.alpha = value;
        }).setOnComplete(() => { });
        if (GameDefineConstant.Instance.bugBreed == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
        {
            LeanTween.moveLocalX(PanelButton.Instance.PanelBottom, 0f,
                timeOpen).setEase(LeanTweenType.easeOutExpo);
            LeanTween.moveLocalX(PanelButton.Instance.PanelTop, 0f, timeOpen)
                .setEase(LeanTweenType.easeOutExpo);
            LeanTween.moveLocalX(PanelButton.Instance.gameObject, 0f - StartGameManager.Instance.offsetPos.x * 0.4f,
                timeOpen).setEase(LeanTweenType.easeOutExpo);
        }

        LeanTween.moveLocal(TreeAni, new Vector3(-438, -315, 0f),
            1.5f).setEase(LeanTweenType.easeOutExpo);
        LeanTween.scale(TreePanel, Vector3.one, 1.5f)
            .setEase(LeanTweenType.easeOutExpo).setOnComplete(() => { });
        PanelDone.GetComponent<Image>().raycastTarget = false;
        canvasGroup.blocksRaycasts = false;
        // After 1 s the slot is handed back: the flower is reparented, flags are reset, the
        // PanelDone counter returns to 0, and the notification prompt appears if OpenFlowerEffect
        // asked for it.
        Timing.CallDelayed(1f, () =>
        {
            ResetPanelOpen();
            PanelButton.Instance._isCanClick = true;
            panelDoneCountTouch = 0;
            PanelButtonFlower.SetActive(true);
            if (StartGameManager.Instance.needShowNotifyRequest)
            {
                StartGameManager.Instance.needShowNotifyRequest = false;
                StartGameManager.Instance.PopUpNotifyAutho();
            }
        });
    }

    /// <summary>
    /// Press sequence on PanelDone. At 0, a press shrinks the flower and moves to 1; at 1, a
    /// release runs OpenFlowerEffect and moves to 2; at 2, a press tries TreeZoomOut. The counter
    /// stays 2 until the reveal sets _isOpenDone, and TreeZoomOut's delayed reset puts it back to
    /// 0.
    /// </summary>
    private int panelDoneCountTouch;

    public void PanelDoneDown()
    {
        // The check for 2 comes before the check for 0. TreeZoomOut does not reset the counter
        // immediately, so the shrink branch cannot also run on the same press.
        if (panelDoneCountTouch == 2)
        {
            TreeZoomOut();
        }

        if (panelDoneCountTouch == 0)
        {
            panelDoneCountTouch = 1;
            LeanTween.scale(_listFlower[flowerIndex].gameObject, Vector3.one * 0.6f, timetool)
                .setEase(LeanTweenType.easeOutExpo).setOnComplete(() =>
                {
                    _listFlower[flowerIndex].gameObject.transform.GetChild(7).gameObject.transform.localScale =
                        Vector3.one * 10f;
                });
        }
    }

    public void PanelDoneUp()
    {
        if (panelDoneCountTouch == 1)
        {
            OpenFlowerEffect();
            panelDoneCountTouch = 2;
        }
    }

    /// <summary>
    /// Reveals the bug stored in the slot. It looks up the skin name by SkinId - 1 (ids start at 1)
    /// in the rarity's SkinManager list, records the skin, and plays the opening. Timeline: at 0.4
    /// s particles start and bud children 0 and 2 hide; at 0.5 s a sound plays; at 0.7 s the sprite
    /// and name are set and the slot model is replaced with an empty FlowerModel; at 2 s the light
    /// effect starts and _isOpenDone is set.
    /// </summary>
    private void OpenFlowerEffect()
    {
        _isCanPlayOpen = false;
        _isBtnDownDone = false;
        _isBtnUpDone = false;
        LeanTween.scale(_listFlower[flowerIndex].gameObject, Vector3.one * 0.8f, timetool)
            .setEase(LeanTweenType.easeOutExpo).setOnComplete(() =>
            {
                _listFlower[flowerIndex].gameObject.transform.GetChild(7).gameObject.transform.localScale =
                    Vector3.one;
            });
        var indexSkin = 0;
        var skinName = string.Empty;
        indexSkin = _listFlowerModel[flowerIndex].SkinId;
        Debug.Log("Test hang : " + indexSkin + "/Rare : " + _listFlowerModel[flowerIndex].FRare);
        var isEP_LE = false;
        var colorEpic = imgGiftTemplate.transform.GetChild(3).gameObject.GetComponent<Image>().color;
        // Epic and legendary show their own reparented object, so the gift's child 3 image is made
        // transparent for them and opaque for the other rarities.
        if (bugRare > 2)
        {
            colorEpic.a = 0f;
            imgGiftTemplate.transform.GetChild(3).gameObject.GetComponent<Image>().color = colorEpic;
        }
        else
        {
            colorEpic.a = 1f;
            imgGiftTemplate.transform.GetChild(3).gameObject.GetComponent<Image>().color = colorEpic;
        }

        switch (bugRare)
        {
            case 0:
                skinName = SkinManager.Instance.GetBug_CommonItemList().itemList[indexSkin - 1].Name;
                txtLightBugGroud.text = "Common";
                var textColorCommon = _listNameGiftColor[0];
                // Label colours are set with alpha 0 so PanelLightEffect can fade them in 0.4 s
                // after the light starts.
                var colorCommon = new Color(textColorCommon.x, textColorCommon.y, textColorCommon.z, 0f);
                txtLightBugGroud.color = colorCommon;
                break;
            case 1:
                skinName = SkinManager.Instance.GetBug_UncommonItemList().itemList[indexSkin - 1].Name;
                txtLightBugGroud.text = "Uncommon";
                var textColorUncommon = _listNameGiftColor[1];
                var colorUncommon = new Color(textColorUncommon.x, textColorUncommon.y, textColorUncommon.z, 0f);
                txtLightBugGroud.color = colorUncommon;
                break;
            case 2:
                skinName = SkinManager.Instance.GetBug_RareItemList().itemList[indexSkin - 1].Name;
                txtLightBugGroud.text = "Rare";
                var textColorRare = _listNameGiftColor[2];
                var colorRare = new Color(textColorRare.x, textColorRare.y, textColorRare.z, 0f);
                txtLightBugGroud.color = colorRare;
                break;
            case 3:
                skinName = SkinManager.Instance.GetBug_EpicItemList().itemList[indexSkin - 1].Name;
                txtLightBugGroud.text = "Epic";
                var textColorEpic = _listNameGiftColor[3];
                var colorEpic1 = new Color(textColorEpic.x, textColorEpic.y, textColorEpic.z, 0f);
                txtLightBugGroud.color = colorEpic1;
                _ListEpic[indexSkin - 1].SetActive(true);
                isEP_LE = true;
                var transEpic = _ListEpic[indexSkin - 1].transform;
                transEpic.SetParent(imgGiftTemplate.transform.GetChild(3).transform, false);
                transEpic.localScale = Vector3.one * 0.55f;
                transEpic.SetLocalPositionX(0f);
                // Per-skin position tweaks for the epic object after it is centred; skin ids not
                // listed keep (0, 0).
                switch (indexSkin)
                {
                    case 1:
                        transEpic.SetLocalPositionY(4.1f);
                        break;
                    case 2:
                        transEpic.SetLocalPositionX(0.9f);
                        transEpic.SetLocalPositionY(4f);
                        break;
                    case 3:
                        transEpic.SetLocalPositionY(1.5f);
                        break;
                    case 6:
                        transEpic.SetLocalPositionY(-4.5f);
                        break;
                    case 7:
                        transEpic.SetLocalPositionY(-4.5f);
                        break;
                    case 8:
                        transEpic.SetLocalPositionX(0.5f);
                        transEpic.SetLocalPositionY(-3.7f);
                        break;
                    case 9:
                        transEpic.SetLocalPositionX(-2.4f);
                        transEpic.SetLocalPositionY(-8f);
                        break;
                    case 10:
                        transEpic.SetLocalPositionY(-4.2f);
                        break;
                }

                break;
            case 4:
                skinName = SkinManager.Instance.GetBug_LegendaryItemList().itemList[indexSkin - 1].Name;
                txtLightBugGroud.text = "Legendary";
                var textColorLegend = _listNameGiftColor[4];
                var colorLegend1 = new Color(textColorLegend.x, textColorLegend.y, textColorLegend.z, 0f);
                txtLightBugGroud.color = colorLegend1;
                _ListLegend[indexSkin - 1].SetActive(true);
                isEP_LE = true;
                var transLegend = _ListLegend[indexSkin - 1].transform;
                transLegend.SetParent(imgGiftTemplate.transform.GetChild(3).transform, false);
                transLegend.localScale = Vector3.one * 0.55f;
                transLegend.SetLocalPositionX(0f);
                switch (indexSkin)
                {
                    case 1:
                        transLegend.SetLocalPositionY(3);
                        break;
                    case 4:
                        transLegend.SetLocalPositionX(1f);
                        transLegend.SetLocalPositionY(-0.5f);
                        break;
                    case 5:
                        transLegend.SetLocalPositionX(0.6f);
                        transLegend.SetLocalPositionY(-4.3f);
                        break;
                }

                break;
        }

        // Epic or legendary asks for the rate prompt. Otherwise only rarity 2 reaches the
        // notification request, which TreeZoomOut shows.
        if (isEP_LE)
        {
            StartGameManager.Instance.needShowRate = true;
        }
        else
        {
            if (bugRare >= 2)
            {
                StartGameManager.Instance.needShowNotifyRequest = true;
            }
        }

        PanelShopBee.Instance.MoveToTaGetBug(bugRare, indexSkin);
        PanelButton.Instance.AddSkin(indexSkin, bugRare);
        PanelButton.Instance._isCanClick = false;
        // A count of 1 after AddSkin means this is the first copy of the skin, so the new badge
        // (child 6) and the discovered entry are shown.
        if (SaveGameManager.SaveDataGame.FindSkin(indexSkin, bugRare).number == 1)
        {
            imgGiftTemplate.transform.GetChild(6).gameObject.SetActive(true);
            UIDiscovered.Instance.AddNewSkin(indexSkin, bugRare);
            PanelButton.Instance.newSkinType = bugRare;
            PanelButton.Instance.newSkinId = indexSkin;
            PanelButton.Instance.ActiveNewIcon();
        }
        else
        {
            imgGiftTemplate.transform.GetChild(6).gameObject.SetActive(false);
        }

        var skeleton =
            _listFlower[flowerIndex].transform.GetChild(bugRare + 1).gameObject.transform.GetChild(1).gameObject
                .GetComponent<SpineAni>();
        skeleton.PlayAnimation(AniHoaNo);
        skeleton.DisAppearAnim(1, 2.5f);
        var skeEffect = BugGlowAni.gameObject.GetComponent<SpineAni>();
        skeEffect.PlayAnimation(AniHoaNoEffect, 0.2f);
        skeEffect.DisAppearAnim(0.2f);
        StartCoroutine(skeleton.DelayMethod(() =>
        {
            switch (is_Optimate_Effect)
            {
                case 0:
                    particleOpenFlower.Simulate(0f, true);
                    break;
                case 1:
                    break;
            }

            _listFlower[flowerIndex].transform.GetChild(bugRare + 1).gameObject.transform.GetChild(0).gameObject
                .SetActive(false);
            _listFlower[flowerIndex].transform.GetChild(bugRare + 1).gameObject.transform.GetChild(2).gameObject
                .SetActive(false);
        }, 0.4f));
        StartCoroutine(skeleton.DelayMethod(() => { PanelLightEffect(0f); }, 2f));
        StartCoroutine(skeleton.DelayMethod(() => { _isOpenDone = true; }, 2f));
        StartCoroutine(skeleton.DelayMethod(() => { MusicGameController.Instance.PlaySoundOneShort("sfx_breed_ok"); },
            0.5f));
        StartCoroutine(skeleton.DelayMethod(() =>
        {
            imageBug.sprite = SkinManager.Instance.getBugSprite(indexSkin, bugRare);
            imgGiftTemplate.GetComponent<CanvasGroup>().alpha = 1f;
            txtLightBugName.text = skinName;
            // Replacing the model empties the slot; UpdateListFlower passes the updated list to
            // PanelButton.
            _listFlowerModel[flowerIndex] = new FlowerModel(flowerIndex);
            PanelButton.Instance.UpdateListFlower(_listFlowerModel);
        }, 0.7f));
    }

    /// <summary>
    /// StopTree nearly freezes the tree (0.01) and stops bone pinning; PlayTree resumes at 0.8 and
    /// restores pinning.
    /// </summary>
    public void StopTree()
    {
        _isStopUpdateFlower = true;
        skeletonGraphicTree.timeScale = 0.01f;
    }

    public void PlayTree()
    {
        _isStopUpdateFlower = false;
        skeletonGraphicTree.timeScale = 0.8f;
    }

    #region Fly coin

    /// <summary>
    /// Fires coins every 0.1 s while the bud is held, for up to 1000 ticks. When sumCoin exceeds
    /// MaxCoin, the escalation resets to 60 s for 1 coin and MaxCoin is recomputed from the
    /// remaining time, with no coin that tick. Once less than 60 s remain, one last coin flies and
    /// the loop ends.
    /// </summary>
    private IEnumerator FlyCoinCoro()
    {
        var waitForSeconds = new WaitForSeconds(0.1f);
        var countCoinFly = 0;
        for (var i = 0; i < 1000; i++)
        {
            if (sumCoin > MaxCoin)
            {
                MaxCoin = (int) (_listFlowerModel[flowerIndex].FTimeCount / addValue);
                coinValue = coinDefaultValue;
                coinCount = 1;
                sumCoin = 0;
            }
            else
            {
                if (_touchEnter)
                {
                    countCoinFly++;
                }

                if (_touchEnter)
                {
                    // Example: with 50 s left, the last FlyCoin pushes FTimeCount below zero, and
                    // the next UpdateTime pins it at 0 and turns the bud ready.
                    if (_listFlowerModel[btnNumberClick].FTimeCount < coinDefaultValue)
                    {
                        coinValue = coinDefaultValue;
                        coinCount = 1;
                        _touchEnter = false;
                        FlyCoin();
                        break;
                    }

                    FlyCoin();
                }
            }

            yield return waitForSeconds;
        }
    }

    private float PosiX;
    private float PosiY;
    private int sumCoin;
    private int MaxCoin;
    private bool _touchEnter;

    /// <summary>
    /// Spends coins to shorten the selected bud. If the balance is below coinCount, the hold ends
    /// and the no-coins UI opens instead.
    /// </summary>
    private void FlyCoin()
    {
        if (PanelButton.Instance.GetCurrentC() < coinCount)
        {
            _touchEnter = false;
            UINoCoins.Instance.MoveInUI(coinCount, false);
            return;
        }

        // A clone of SunCoinObject appears within ±10 of the template and flies over 0.6 s to a
        // random point near the flower, where it is destroyed.
        var gameObjectSun = Instantiate(SunCoinObject);
        var transformSun = gameObjectSun.transform;
        transformSun.SetParent(PanelFlyFlower);
        transformSun.localScale = Vector3.one;
        transformSun.localPosition = SunCoinObject.transform.localPosition;
        transformSun.SetLocalPositionX(Random.Range(SunCoinObject.transform.localPosition.x - 10f,
            SunCoinObject.transform.localPosition.x + 10f));
        transformSun.SetLocalPositionY(Random.Range(SunCoinObject.transform.localPosition.y - 10f,
            SunCoinObject.transform.localPosition.y + 10f));
        var pos = _listFlower[flowerIndex].transform.position;
        PosiX = Random.Range(pos.x - MaginPosi, pos.x + MaginPosi);
        PosiY = Random.Range(pos.y - MaginPosi, pos.y + MaginPosi);
        pos.x = PosiX;
        pos.y = PosiY;
        // Both the running count and the saved end time drop by the same seconds so they stay
        // consistent; the result is written back to the save list.
        _listFlowerModel[flowerIndex].FTimeCount -= coinValue;
        _listFlowerModel[flowerIndex].FTime -= TimeSpan.FromSeconds(coinValue);
        SaveGameManager.SaveDataGame.ListFlower[flowerIndex] = _listFlowerModel[flowerIndex];
        TimeCountFlower(flowerIndex, _listFlowerModel[flowerIndex].FTimeCount);
        if (_listFlowerModel[flowerIndex].FTimeCount < 0f) _touchEnter = false;
        PanelButton.Instance.AddcurrentC(-coinCount);
        coinValue = coinValue + addValue;
        coinCount++;
        // sumCoin grows by the next price, not the one just paid. Example: after three flies
        // coinCount is 4 and sumCoin is 2 + 3 + 4 = 9.
        sumCoin = sumCoin + coinCount;
        if (_touchEnter)
        {
            UpDownFLower(_listFlower[flowerIndex].gameObject);
        }

        LeanTween.move(gameObjectSun, pos, 0.6f).setEase(LeanTweenType.easeInBack)
            .setOnComplete(() => { Destroy(gameObjectSun); });
    }

    /// <summary>
    /// A quick pulse to 0.7 and back to 0.8 over 0.1 s; _canUpdown drops calls made while a pulse
    /// is running.
    /// </summary>
    private void UpDownFLower(GameObject objScale)
    {
        if (!_canUpdown) return;
        _canUpdown = false;
        LeanTween.scale(objScale, Vector3.one * 0.7f, 0.05f);
        LeanTween.scale(objScale, Vector3.one * 0.8f, 0.05f).setDelay(0.05f).setOnComplete(() =>
        {
            _canUpdown = true;
        });
    }

    /// <summary>
    /// Pressing a slot. It does nothing during the zoom transition, and while zoomed in it only
    /// records the slot. Otherwise the tree freezes, and the press either starts a coin hold or
    /// shrinks the flower.
    /// </summary>
    public void AniButtonDown(int btnNumber)
    {
        if (_isStop) return;
        if (_isCanPlayOpen)
        {
            flowerIndex = btnNumber;
            return;
        }

        if (!_isBtnDownDone) return;
        _isBtnDownDone = false;
        flowerIndex = btnNumber;
        StopTree();
        // Coin hold applies only with breed off and a bud still counting down. Its TapHaveTime
        // panel moves under PanelFlowerOpen to stay on top until ResetTapPanel returns it. The
        // press guard reopens after timetool (0.5 s).
        if (GameDefineConstant.Instance.bugBreed == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE &&
            _listFlowerModel[btnNumber].FStay == 1)
        {
            btnNumberClick = btnNumber;
            _touchEnter = true;
            MaxCoin = (int) (_listFlowerModel[btnNumber].FTimeCount / addValue);
            Debug.Log("MaxCoin : " + MaxCoin);
            CoroFlyCoin = StartCoroutine(FlyCoinCoro());
            _isCanClick = false;
            switch (btnNumberClick)
            {
                case 0:
                    TapHaveTime.SetParent(PanelFlowerOpen.transform);
                    break;
                case 1:
                    TapHaveTime1.SetParent(PanelFlowerOpen.transform);

                    break;
                case 2:
                    TapHaveTime2.SetParent(PanelFlowerOpen.transform);
                    break;
                case 3:
                    TapHaveTime3.SetParent(PanelFlowerOpen.transform);
                    break;
            }

            Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(timetool, () =>
            {
                _isBtnDownDone = true;
            }));
        }

        // Any other slot state just shrinks the flower to 0.6; the guard reopens when that tween
        // ends.
        if (_listFlowerModel[btnNumber].FStay != 1)
        {
            LeanTween.scale(_listFlower[btnNumber].gameObject, Vector3.one * 0.6f, timetool).setEase(LeanTweenType.easeOutExpo).setOnComplete(() =>
                    {
                        _isBtnDownDone = true;
                    });
        }
    }

    /// <summary>
    /// Releasing a slot. It resets the coin escalation, ends any hold and resumes the tree.
    /// ResetTapPanel runs on every breed-off release, even if no hold started.
    /// </summary>
    public void AniButtonUp(int btnNumber)
    {
        if (_isStop) return;
        coinValue = coinDefaultValue;
        coinCount = 1;
        MaxCoin = 0;
        sumCoin = 0;
        if (_isCanPlayOpen)
        {
            flowerIndex = btnNumber;
            return;
        }

        if (!_isBtnUpDone) return;
        _isBtnUpDone = false;
        if (GameDefineConstant.Instance.bugBreed == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
        {
            btnNumberClick = btnNumber;
            _touchEnter = false ;
            Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.1f, () =>
                {
                    _isCanClick = true;
                }));

            if (CoroFlyCoin != null) StopCoroutine(CoroFlyCoin);
            ResetTapPanel();
        }

        PlayTree();
        LeanTween.scale(_listFlower[btnNumber].gameObject, Vector3.one * 0.8f, timetool).setEase(LeanTweenType.easeOutExpo).setOnComplete(() =>
            {
                _isBtnUpDone = true;
            });
    }

    /// <summary>
    /// Puts the TapHaveTime panel of slot btnNumberClick back under its flower at scale 1 and
    /// position 0. Sibling index 6 is the child index InitFlower, AddFlower and the open code read
    /// as the slot's panel. Outside 0–3 only TapHaveTime is reset, without reparenting.
    /// </summary>
    private void ResetTapPanel()
    {
        Transform tranTap = TapHaveTime;
        switch (btnNumberClick)
        {
            case 0:
                TapHaveTime.SetParent(_listFlower[0].transform);
                tranTap = TapHaveTime;
                break;
            case 1:
                TapHaveTime1.SetParent(_listFlower[1].transform);
                tranTap = TapHaveTime1;
                break;
            case 2:
                TapHaveTime2.SetParent(_listFlower[2].transform);
                tranTap = TapHaveTime2;
                break;
            case 3:
                TapHaveTime3.SetParent(_listFlower[3].transform);
                tranTap = TapHaveTime3;
                break;
        }

        tranTap.localScale = Vector3.one;
        tranTap.localPosition = Vector3.zero;
        tranTap.GetComponent<RectTransform>().SetSiblingIndex(6);
    }

    /// <summary>
    /// Fades the habitat panel out over 0.5 s and stops it taking input at once. The tree and the
    /// unopened buds fade over 0.3 s; _listNoOpen is refreshed first so the right buds fade.
    /// </summary>
    public void PanelTreeHabiOut()
    {
        var time = 0.5f;
        var canvasGroupTreeHabi = PanelTreeHabi.GetComponent<CanvasGroup>();
        canvasGroupTreeHabi.blocksRaycasts = false;
        LeanTween.value(1f, 0f, time).setEase(LeanTweenType.linear).setOnUpdate(value =>
        {
            canvasGroupTreeHabi.alpha = value;
        }).setOnComplete(() => { canvasGroupTreeHabi.alpha = 0; });
        skeletonGraphicTree = TreeAni.GetComponent<SkeletonGraphic>();
        UpdateListNoOpen();
        var color = skeletonGraphicTree.color;
        LeanTween.value(1f, 0, time - 0.2f).setEase(LeanTweenType.linear).setOnUpdate(value =>
        {
            color.a = value;
            skeletonGraphicTree.color = color;
            listFlowerGlow(color);
        }).setOnComplete(() =>
        {
        });
    }

    /// <summary>
    /// The reverse of PanelTreeHabiOut: the panel takes input at once and fades in, and the tree
    /// and unopened buds fade back in over 0.3 s.
    /// </summary>
    public void PanelTreeHabiIn()
    {
        var time = 0.5f;
        var canvasGroupTreeHabi = PanelTreeHabi.GetComponent<CanvasGroup>();
        canvasGroupTreeHabi.blocksRaycasts = true;
        LeanTween.value(0f, 1f, time).setEase(LeanTweenType.linear).setOnUpdate(value =>
        {
            canvasGroupTreeHabi.alpha = value;
        }).setOnComplete(() => { canvasGroupTreeHabi.alpha = 1; });
        skeletonGraphicTree = TreeAni.GetComponent<SkeletonGraphic>();
        UpdateListNoOpen();
        var color = skeletonGraphicTree.color;
        LeanTween.value(0f, 1f, time - 0.2f).setEase(LeanTweenType.linear).setOnUpdate(value =>
        {
            color.a = value;
            skeletonGraphicTree.color = color;
            listFlowerGlow(color);
        }).setOnComplete(() => { });
    }

    /// <summary>
    /// Rebuilds _listNoOpen as the slots missing from _listOpened. Example: opened {0, 2} gives {1,
    /// 3}.
    /// </summary>
    private void UpdateListNoOpen()
    {
        _listNoOpen = new List<int>();
        for (var i = 0; i < _listFlower.Count; i++)
        {
            var inList = false;
            for (var j = 0; j < _listOpened.Count; j++)
            {
                if (i == _listOpened[j])
                {
                    inList = true;
                    break;
                }
            }

            if (!inList) _listNoOpen.Add(i);
        }
    }

    /// <summary>
    /// Applies one colour to the active rarity visual (child FRare+1, then its child 1) of each
    /// slot not in _listOpened.
    /// </summary>
    public void listFlowerGlow(Color color)
    {
        foreach (var index in _listNoOpen)
        {
            _listFlower[index].transform.GetChild(_listFlowerModel[index].FRare + 1).gameObject.transform.GetChild(1)
                .gameObject.GetComponent<SkeletonGraphic>().color = color;
        }
    }

    /// <summary>
    /// Bone world coordinates are multiplied by 100 and added to TreeAni's local position, plus a
    /// fixed offset per slot. Example for slot 2: TreeAni (-438, -315) and bone (2.5, 4.0) give x =
    /// -438 + 20 + 250 = -168 and y = -315 + 160 + 400 = 245.
    /// </summary>
    private void UpdateFlower()
    {
        for (var i = 0; i < _listBones.Count; i++)
        {
            var index = _listBones[i];
            var bone = skeletonGraphicTree.Skeleton.Bones.Items[index];
            switch (i)
            {
                case 0:
                    _listFlower[i].transform.SetLocalPositionX(TreeAni.transform.localPosition.x
                        + bone.worldX * 100);
                    _listFlower[i].transform.SetLocalPositionY(TreeAni.transform.localPosition.y
                        + bone.worldY * 100);
                    break;
                case 1:
                    _listFlower[i].transform.SetLocalPositionX(TreeAni.transform.localPosition.x - 40
                        + bone.worldX * 100);
                    _listFlower[i].transform.SetLocalPositionY(TreeAni.transform.localPosition.y - 20
                        + bone.worldY * 100);
                    break;
                case 2:
                    _listFlower[i].transform.SetLocalPositionX(TreeAni.transform.localPosition.x + 20
                        + bone.worldX * 100);
                    _listFlower[i].transform.SetLocalPositionY(TreeAni.transform.localPosition.y + 160
                        + bone.worldY * 100);
                    break;
                case 3:
                    _listFlower[i].transform.SetLocalPositionX(TreeAni.transform.localPosition.x
                        + bone.worldX * 100);
                    _listFlower[i].transform.SetLocalPositionY(TreeAni.transform.localPosition.y
                        + bone.worldY * 100);
                    break;
            }
        }
    }

    /// <summary>
    /// Searches the skeleton data for the four bone names and keeps their indices in skeleton
    /// order. If some name is missing, _listBones is shorter and the unmatched slots are never
    /// positioned.
    /// </summary>
    private void FindBones()
    {
        for (var i = 0; i < skeletonGraphicTree.SkeletonData.Bones.Items.Length; i++)
        {
            if (skeletonGraphicTree.SkeletonData.Bones.Items[i].Name.Equals(flower1)
                || skeletonGraphicTree.SkeletonData.Bones.Items[i].Name.Equals(flower2)
                || skeletonGraphicTree.SkeletonData.Bones.Items[i].Name.Equals(flower3)
                || skeletonGraphicTree.SkeletonData.Bones.Items[i].Name.Equals(flower4))
            {
                _listBones.Add(i);
            }
        }
    }

    /// <summary>
    /// Fades txtTap in over 0.2 s on the first step; the remaining 99 half-second waits do nothing
    /// further.
    /// </summary>
    private IEnumerator ChangeColorText()
    {
        var color = txtTap.color;
        for (var i = 0; i < 100; i++)
        {
            if (i == 0)
            {
                LeanTween.value(0f, 1f, 0.2f).setEase(LeanTweenType.linear).setOnUpdate(value =>
                {
                    color.a = value;
                    txtTap.color = color;
                }).setOnComplete(() =>
                {
                    color.a = 1f;
                    txtTap.color = color;
                });
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Staggered reveal: the light stretches to full height and fades from 0.8 to 1, the bug name
    /// fades in 0.2 s later and the rarity label 0.4 s later. Once the stretch ends, LightScaleXY
    /// starts.
    /// </summary>
    private void PanelLightEffect(float delayTime)
    {
        LeanTween.scaleY(imgLight.gameObject, 1f, 0.5f).setEase(LeanTweenType.linear).setDelay(delayTime)
            .setOnComplete(() => { StartCoroutine(LightScaleXY()); });
        LeanTween.value(0.8f, 1f, 0.5f).setEase(LeanTweenType.easeOutCirc).setDelay(delayTime).setOnUpdate(value =>
        {
            var color = imgLight.color;
            color.a = value;
            imgLight.color = color;
        });
        LeanTween.value(0f, 1f, 0.5f).setEase(LeanTweenType.easeOutCirc).setDelay(delayTime + 0.2f).setOnUpdate(value =>
        {
            var color = txtLightBugName.color;
            color.a = value;
            txtLightBugName.color = color;
        });
        LeanTween.value(0f, 1f, 0.5f).setEase(LeanTweenType.easeOutCirc).setDelay(delayTime + 0.4f).setOnUpdate(value =>
        {
            var color = txtLightBugGroud.color;
            color.a = value;
            txtLightBugGroud.color = color;
        });
    }

    /// <summary>
    /// Alternates the light between scale 1.5 and 1 every 2 s, for up to 1000 half-cycles.
    /// </summary>
    private IEnumerator LightScaleXY()
    {
        var timeScale = 2f;
        var scaleSize = 1.5f;
        for (var i = 0; i < 1000; i++)
        {
            if (i % 2 == 0)
            {
                LeanTween.scaleX(imgLight.gameObject, scaleSize, timeScale).setEase(LeanTweenType.linear);
                LeanTween.scaleY(imgLight.gameObject, scaleSize, timeScale).setEase(LeanTweenType.linear);
            }
            else
            {
                LeanTween.scaleX(imgLight.gameObject, 1f, timeScale).setEase(LeanTweenType.linear);
                LeanTween.scaleY(imgLight.gameObject, 1f, timeScale).setEase(LeanTweenType.linear);
            }

            yield return new WaitForSeconds(timeScale);
        }
    }

    /// <summary>
    /// Returns the selected flower to its panel in _listPanelFlower and resets the open flags. It
    /// hides the tap, name and label text and flattens the light to Y scale 0, ready for the next
    /// PanelLightEffect.
    /// </summary>
    private void ResetPanelOpen()
    {
        _isCanClick = true;
        _listFlower[flowerIndex].transform.SetParent(_listPanelFlower[flowerIndex].transform);
        _isCanPlayOpen = false;
        _isBtnDownDone = true;
        _isBtnUpDone = true;
        _isStop = false;
        var color = txtTap.color;
        color.a = 0;
        txtTap.color = color;
        txtLightBugName.color = color;
        txtLightBugGroud.color = color;
        imgLight.transform.localScale = new Vector3(1f, 0f, 1f);
    }

    public void ResetPanelTree()
    {
    }

    /// <summary>
    /// All three moves tween the panel's local Y over PanelButton's timeHome with ease-out.
    /// </summary>
    public void PanelTreeMoveToTarget(float target)
    {
        LeanTween.moveLocalY(gameObject, target, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutExpo).setOnComplete(() => { ResetPanelTree(); });
    }

    public void PanelTreeMoveDown()
    {
        LeanTween.moveLocalY(gameObject, RoofPositon, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutExpo).setOnComplete(() => { ResetPanelTree(); });
    }

    public void PanelTreeMoveUp()
    {
        LeanTween.moveLocalY(gameObject, 0 - RoofPositon, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutExpo).setOnComplete(() => { ResetPanelTree(); });
    }

    /// <summary>
    /// Returns the bud duration in seconds for a rarity from row 0 of the breed time table, or 60
    /// for a rarity outside 0–4. AddFlower uses it for the countdown and UpdateTime for the bar's
    /// denominator.
    /// </summary>
    public int GetTimeDesign(int rareF)
    {
        var count = 60;
        switch (rareF)
        {
            case 0:
                count = DesignHelper.ExcelToInt(breed_TimeItemList.itemList[0].common);
                break;
            case 1:
                count = DesignHelper.ExcelToInt(breed_TimeItemList.itemList[0].uncommon);
                break;
            case 2:
                count = DesignHelper.ExcelToInt(breed_TimeItemList.itemList[0].rare);
                break;
            case 3:
                count = DesignHelper.ExcelToInt(breed_TimeItemList.itemList[0].epic);
                break;
            case 4:
                count = DesignHelper.ExcelToInt(breed_TimeItemList.itemList[0].legendary);
                break;
        }

        return count;
    }

    public void TimeCountFlower(int indexFlower, float flowerTime)
    {
        // The Hours component excludes whole days, so 90061 s shows as "1h: 1m: 1s". Negative
        // input gives negative components, which are clamped to 0.
        var timeSpan = TimeSpan.FromSeconds(flowerTime);
        var hours = timeSpan.Hours;
        var minutes = timeSpan.Minutes;
        var seconds = timeSpan.Seconds;
        if (seconds < 0)
        {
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

        switch (indexFlower)
        {
            case 0:
                txtCountTime.text = $"{hours}h: {minutes}m: {seconds}s";
                break;
            case 1:
                txtCountTime1.text = $"{hours}h: {minutes}m: {seconds}s";
                break;
            case 2:
                txtCountTime2.text = $"{hours}h: {minutes}m: {seconds}s";
                break;
            case 3:
                txtCountTime3.text = $"{hours}h: {minutes}m: {seconds}s";
                break;
        }
    }

    void ActiveTextRare(int bugRareCheck, int flowerIndexCheck)
    {
        switch (flowerIndexCheck)
        {
            case 0:
                DisActiveTextRare(listTextRare, bugRareCheck);
                break;
            case 1:
                DisActiveTextRare(listTextRare1, bugRareCheck);
                break;
            case 2:
                DisActiveTextRare(listTextRare2, bugRareCheck);
                break;
            case 3:
                DisActiveTextRare(listTextRare3, bugRareCheck);
                break;
        }
    }

    /// <summary>
    /// Activates only the entry whose index equals activeRare; a rarity outside the list's range
    /// leaves every entry off.
    /// </summary>
    void DisActiveTextRare(List<GameObject> listTextRareCheck, int activeRare)
    {
        for (int i = 0; i < listTextRareCheck.Count; i++)
        {
            if (activeRare == i)
            {
                listTextRareCheck[i].SetActive(true);
            }
            else
            {
                listTextRareCheck[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Plants a bud in slot flowerIndex. If no unowned bug has the requested rarity, it tries
    /// rarities 0, 1, 2, 3, 4 in turn, then owned common bugs. Example: requesting 3 with no
    /// unowned epics but unowned commons gives rarity 0. The chosen skin is removed from the
    /// unowned list.
    /// </summary>
    public void AddFlower(int bugRare)
    {
        SaveGameManager.SaveDataGame.CountOpenedBud++;
        var bugByRare = ListBugNotHave.FindAll(x => (x.bugRare == bugRare));
        if (bugByRare.Count < 1)
        {
            bugRare = 0;
            bugByRare = ListBugNotHave.FindAll(x => (x.bugRare == 0));
            if (bugByRare.Count < 1)
            {
                bugRare = 1;
                bugByRare = ListBugNotHave.FindAll(x => (x.bugRare == 1));
                if (bugByRare.Count < 1)
                {
                    bugRare = 2;
                    bugByRare = ListBugNotHave.FindAll(x => (x.bugRare == 2));
                    if (bugByRare.Count < 1)
                    {
                        bugRare = 3;
                        bugByRare = ListBugNotHave.FindAll(x => (x.bugRare == 3));
                        if (bugByRare.Count < 1)
                        {
                            bugRare = 4;
                            bugByRare = ListBugNotHave.FindAll(x => (x.bugRare == 4));

                            if (bugByRare.Count < 1)
                            {
                                bugRare = 0;
                                bugByRare = SaveGameManager.SaveDataGame.ListBug.FindAll(x => (x.bugRare == 0));
                            }
                        }
                    }
                }
            }
        }

        // The skin is picked before the emptiness check. When the unowned list is empty, a common
        // is picked again from owned bugs, so the slot always gets some skin as long as ListBug
        // has commons.
        var bugSkin = Random.Range(0, bugByRare.Count);
        if (SaveGameManager.SaveDataGame.ListBugNotHave.Count > 0)
        {
            int index = SaveGameManager.SaveDataGame.FindSkinIndex(bugByRare[bugSkin].skinId, bugRare);
            if (index > -1)
            {
                SaveGameManager.SaveDataGame.ListBugNotHave.RemoveAt(index);
                ListBugNotHave = SaveGameManager.SaveDataGame.ListBugNotHave;
            }
        }
        else
        {
            bugRare = 0;
            bugByRare = SaveGameManager.SaveDataGame.ListBug.FindAll(x => (x.bugRare == 0));
            bugSkin = Random.Range(0, bugByRare.Count);
        }

        _listFlowerModel[flowerIndex].SkinId = bugByRare[bugSkin].skinId;
        _listFlower[flowerIndex].gameObject.transform.GetChild(bugRare + 1).gameObject.SetActive(true);
        _listFlower[flowerIndex].gameObject.transform.GetChild(bugRare + 1).gameObject.transform.GetChild(1)
            .gameObject.GetComponent<SkeletonGraphic>().color = new Color(1f, 1f, 1f, 1f);
        _listFlower[flowerIndex].gameObject.transform.GetChild(bugRare + 1).gameObject.transform.GetChild(1)
            .gameObject.GetComponent<SpineAni>().PlayAnimation("anim_nuhoa");
        _listFlower[flowerIndex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(0).gameObject
            .SetActive(false);
        _listFlower[flowerIndex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(1).gameObject
            .SetActive(false);
        _listFlower[flowerIndex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(2).gameObject
            .SetActive(true);
        // Moves the slot from empty to waiting, so clickFlower treats it as counting down from now
        // on.
        _listOpened.Remove(flowerIndex);
        _listWaitOpen.Add(flowerIndex);
        _listFlowerModel[flowerIndex].FRare = bugRare;
        UpdateListNoOpen();
        _listFlower[flowerIndex].gameObject.transform.GetChild(_listFlowerModel[flowerIndex].FRare + 1).gameObject
            .transform.GetChild(1).gameObject.GetComponent<SpineAni>().PlayAnimationLoop("anim_nuhoa");
        _listFlower[flowerIndex].gameObject.transform.GetChild(_listFlowerModel[flowerIndex].FRare + 1).gameObject
            .transform.GetChild(0).gameObject.SetActive(true);
        _listFlower[flowerIndex].gameObject.transform.GetChild(_listFlowerModel[flowerIndex].FRare + 1).gameObject
            .transform.GetChild(2).gameObject.SetActive(true);

        switch (is_Optimate_Effect)
        {
            case 0:
                _listFlower[flowerIndex].gameObject.transform.GetChild(_listFlowerModel[flowerIndex].FRare + 1)
                    .gameObject
                    .transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Simulate(0f, true);
                _listFlower[flowerIndex].gameObject.transform.GetChild(_listFlowerModel[flowerIndex].FRare + 1)
                    .gameObject
                    .transform.GetChild(2).gameObject.GetComponent<ParticleSystem>().Simulate(0f, true);
                break;
            case 1:
                _listFlower[flowerIndex].gameObject.transform.GetChild(_listFlowerModel[flowerIndex].FRare + 1)
                    .gameObject.transform
                    .GetChild(0).gameObject.GetComponent<ParticleSystem>().gameObject.SetActive(false);
                _listFlower[flowerIndex].gameObject.transform.GetChild(_listFlowerModel[flowerIndex].FRare + 1)
                    .gameObject.transform
                    .GetChild(2).gameObject.GetComponent<ParticleSystem>().gameObject.SetActive(false);
                break;
        }

        Debug.Log("Slip Skin : " + _listFlowerModel[flowerIndex].SkinId);
        // Count and end time use the same design duration. Example: a rare bud with 300 s gets
        // FTimeCount 300 and an end time 300 s from now.
        _listFlowerModel[flowerIndex].FTimeCount = GetTimeDesign(_listFlowerModel[flowerIndex].FRare);
        _listFlowerModel[flowerIndex].FStay = 1;
        Debug.Log("GetTimeDesign(_listFlowerModel[flowerIndex].FRare) : " +
                  GetTimeDesign(_listFlowerModel[flowerIndex].FRare));
        _listFlowerModel[flowerIndex].SetTime(DateTime.Now +
                                              TimeSpan.FromSeconds(GetTimeDesign(_listFlowerModel[flowerIndex]
                                                  .FRare)));
        LeanTween.scale(_listFlower[flowerIndex].gameObject.transform.GetChild(bugRare + 1).gameObject, Vector3.one * 1f,
            0.4f);
        LeanTween.scale(_listFlower[flowerIndex].gameObject.transform.GetChild(bugRare + 1).gameObject, Vector3.one,
            0.2f).setDelay(0.4f);
        PanelButton.Instance.UpdateListFlower(_listFlowerModel);
        ActiveTextRare(bugRare, flowerIndex);
        // Restarts the slot's progress bar at 0 and, with effects on, plays the planting burst.
        switch (flowerIndex)
        {
            case 0:
                switch (is_Optimate_Effect)
                {
                    case 0:
                        particleAddFlower.Simulate(0f, true);
                        break;
                    case 1:
                        break;
                }

                imgCountTime.transform.SetLocalScaleX(0f);
                break;
            case 1:
                switch (is_Optimate_Effect)
                {
                    case 0:
                        particleAddFlower1.Simulate(0f, true);
                        break;
                    case 1:
                        break;
                }

                imgCountTime1.transform.SetLocalScaleX(0f);
                break;
            case 2:
                switch (is_Optimate_Effect)
                {
                    case 0:
                        particleAddFlower2.Simulate(0f, true);
                        break;
                    case 1:
                        break;
                }

                imgCountTime2.transform.SetLocalScaleX(0f);
                break;
            case 3:
                switch (is_Optimate_Effect)
                {
                    case 0:
                        particleAddFlower3.Simulate(0f, true);
                        break;
                    case 1:
                        break;
                }

                imgCountTime3.transform.SetLocalScaleX(0f);
                break;
        }

        Debug.Log("_listFlowerModel : " + _listFlowerModel[flowerIndex].Id + "--" + _listFlowerModel[flowerIndex].SkinId
                  + "--" + _listFlowerModel[flowerIndex].FRare + "--"
                  + _listFlowerModel[flowerIndex].FTime + "--" + _listFlowerModel[flowerIndex].FTimeCount);
    }

    /// <summary>
    /// Marks the selected slot ready: it leaves _listWaitOpen, FStay becomes 2 and the ready
    /// visuals and tap prompt are shown. Unlike SeeToCanOpen it plays no particles or sound.
    /// </summary>
    public void ChageFlowerToCanOpen()
    {
        _listWaitOpen.Remove(flowerIndex);
        _listFlowerModel[flowerIndex].FStay = 2;
        Debug.Log("ChageFlowerToCanOpen : " + flowerIndex);
        _listFlower[flowerIndex].gameObject.transform.GetChild(_listFlowerModel[flowerIndex].FRare + 1).gameObject
                    .transform.GetChild(1).gameObject.GetComponent<SpineAni>().PlayAnimationLoop("anim_nuhoa2");
        _listFlower[flowerIndex].gameObject.transform.GetChild(_listFlowerModel[flowerIndex].FRare + 1).gameObject
            .transform.GetChild(0).gameObject.SetActive(true);
        _listFlower[flowerIndex].gameObject.transform.GetChild(_listFlowerModel[flowerIndex].FRare + 1).gameObject
            .transform.GetChild(2).gameObject.SetActive(true);
        _listFlower[flowerIndex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(0).gameObject
            .SetActive(true);
        _listFlower[flowerIndex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(0).gameObject
            .transform.GetChild(0).GetComponent<SkeletonGraphic>().color = new Color(1f, 1f, 1f, 1f);
        _listFlower[flowerIndex].gameObject.transform.GetChild(6).gameObject.transform.GetChild(2).gameObject
            .SetActive(false);
        PanelButton.Instance.UpdateListFlower(_listFlowerModel);
    }

    /// <summary>
    /// Called from UpdateTime's fill-tween completion with the expired slot. ResetTapPanel acts on
    /// btnNumberClick, the last held slot, which returns any lifted tap panel. The end time is set
    /// to now and FStay becomes 2 only after the visuals switch.
    /// </summary>
    public void SeeToCanOpen(int flowerIndexSee)
    {
        ResetTapPanel();
        _listFlowerModel[flowerIndexSee].FTime = DateTime.Now;
        switch (is_Optimate_Effect)
        {
            case 0:
                switch (flowerIndexSee)
                {
                    case 0:
                        particleCanOpenFlower.Stop();
                        particleCanOpenFlower.Simulate(0f, true);
                        particleShowOpenFlower.Simulate(0f, true);
                        break;
                    case 1:
                        particleCanOpenFlower1.Stop();
                        particleCanOpenFlower1.Simulate(0f, true);
                        particleShowOpenFlower1.Simulate(0f, true);
                        break;
                    case 2:
                        particleCanOpenFlower2.Stop();
                        particleCanOpenFlower2.Simulate(0f, true);
                        particleShowOpenFlower2.Simulate(0f, true);
                        break;
                    case 3:
                        particleCanOpenFlower3.Stop();
                        particleCanOpenFlower3.Simulate(0f, true);
                        particleShowOpenFlower3.Simulate(0f, true);
                        break;
                }

                break;
            case 1:
                break;
        }

        MusicGameController.Instance.PlaySoundOneShort("sfx_breed_button");
        _listWaitOpen.Remove(flowerIndexSee);
        _listFlower[flowerIndexSee].gameObject.transform.GetChild(_listFlowerModel[flowerIndexSee].FRare + 1)
            .gameObject.transform.GetChild(0).gameObject.SetActive(true);
        _listFlower[flowerIndexSee].gameObject.transform.GetChild(_listFlowerModel[flowerIndexSee].FRare + 1)
            .gameObject.transform.GetChild(2).gameObject.SetActive(true);
        _listFlower[flowerIndexSee].gameObject.transform.GetChild(6).gameObject.transform.GetChild(0).gameObject
            .SetActive(true);
        _listFlower[flowerIndexSee].gameObject.transform.GetChild(6).gameObject.transform.GetChild(2).gameObject
            .SetActive(false);
        _listFlower[flowerIndexSee].gameObject.transform.GetChild(6).gameObject.transform.GetChild(0).gameObject
            .transform.GetChild(0).gameObject.GetComponent<SkeletonGraphic>().color = new Color(1f, 1f, 1f, 1f);
        _listFlower[flowerIndexSee].gameObject.transform.GetChild(6).gameObject.transform.GetChild(0).gameObject
            .transform.GetChild(0).gameObject.GetComponent<SpineAni>().PlayAnimationLoop("animation");
        _listFlower[flowerIndexSee].gameObject.transform.GetChild(_listFlowerModel[flowerIndexSee].FRare + 1).gameObject
                    .transform.GetChild(1).gameObject.GetComponent<SpineAni>().PlayAnimationLoop("anim_nuhoa2");
        _listFlower[flowerIndexSee].gameObject.transform.GetChild(_listFlowerModel[flowerIndexSee].FRare + 1).gameObject
            .transform.GetChild(1).gameObject.GetComponent<SkeletonGraphic>().color = new Color(1f, 1f, 1f, 1f);
        _listFlowerModel[flowerIndexSee].FStay = 2;
    }

    /// <summary>
    /// Tweens the panel's CanvasGroup over 0.3 s; the object is deactivated when alpha reaches 0
    /// and activated when it reaches 1.
    /// </summary>
    public void SetOpac(float opac)
    {
        LeanTween.alphaCanvas(gameObject.GetComponent<CanvasGroup>(), opac, 0.3f).setOnUpdate(value =>
        {
            if (value <= 0)
            {
                gameObject.SetActive(false);
            }
            else if (value >= 1)
            {
                gameObject.SetActive(true);
            }
        });
    }

    /// <summary>
    /// Shows owned bugs over the shop's skin model count minus four.
    /// </summary>
    public void UpdateTxtBugCount()
    {
        txtBugCount.text = string.Format("{0}/{1}", SaveGameManager.SaveDataGame.ListBug.Count,
            PanelShopBee.Instance._listBugSkinModel.Count - 4);
    }
    #endregion
}

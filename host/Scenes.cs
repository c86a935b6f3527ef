// The game's scenes: what each one holds, as the scripts read it. The engine fills every serialized field left null
// (scripts by type, other objects by placeholders, lists empty), so this only builds what would otherwise be missing:
// the scripts themselves, children reached by GetChild, components asked of the scene's own objects, prefabs/templates
// that get instantiated, and the few scene values the code can't run without.
using System;
using System.Runtime.CompilerServices;
using CnControls;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["GamePlay"] = GamePlay;
        Engine.Scenes["TestScene"] = TestScene;
        Engine.Scenes["MainGame"] = MainMenu; // only TestController loads it ("go game"): the game, from its first scene
        Engine.BuildScenes.AddRange(new[] { "MainMenu", "GamePlay", "TestScene", "MainGame" });
    }

    // ---- helpers ----
    static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent, typeof(T)).GetComponent<T>();

    // The object at a path of child indices under root ("6/0/0"), creating the missing children on the way.
    static GameObject At(GameObject root, string path, params Type[] components)
    {
        var t = root.transform;
        foreach (var part in path.Split('/'))
        {
            int i = int.Parse(part);
            while (t.childCount <= i) Obj(t.name + "/" + t.childCount, t);
            t = t.GetChild(i);
        }
        foreach (var c in components) if (t.gameObject.GetComponent(c) == null) t.gameObject.AddComponent(c);
        return t.gameObject;
    }

    // An object (with component T) whose children 0..n-1 carry the given components.
    static T WithKids<T>(string name, Transform parent, int n, params Type[] components) where T : Component
    {
        var c = Add<T>(name, parent);
        for (int i = 0; i < n; i++) At(c.gameObject, i.ToString(), components);
        return c;
    }

    static readonly Type Img = typeof(Image), Txt = typeof(Text);

    // Persistent managers (DontDestroyOnLoad in Awake): each on its own root; their duplicates destroy themselves.
    static void Persistent()
    {
        Add<NorreraGameManager>("NorreraGameManager");
        Add<GameDefineConstant>("GameDefineConstant").blockDebug = GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE;
        Add<GameObjectHelper>("GameObjectHelper");
        Add<QualitySettingManager>("QualitySettingManager");
        Add<QualityManager>("QualityManager");
        Add<SaveGameManager>("SaveGameManager");
        Add<DataMenuToPlay>("DataMenuToPlay");
        Add<MusicClipDefines>("MusicClipDefines");
        Add<MusicGameController>("MusicGameController");
        Add<LoadingWaiting>("LoadingWaiting");
        Add<UIException>("UIException");
        // The quit dialog's element: its hide-finished event clears the dialog (DisActiveUI), as the scene wires it.
        var exit = Add<UIExitGame>("UIExitGame");
        exit.ThisUIElement = Add<DoozyUI.UIElement>("ThisUIElement", exit.transform);
        exit.ThisUIElement.OnOutAnimationsFinish.AddListener(exit.DisActiveUI);
        Add<AdsManager>("AdsManager");
        Add<AdsController>("AdsController");
        Add<FirebaseRemoteController>("FirebaseRemoteController");
        FirebaseModules();
        // Skin animations for epic (10) and legendary (5) bugs: a bug instantiates child id-1 and reads its MeshRenderers.
        // Hidden children of the manager rather than prefabs: the engine unloads prefab roots with the scene.
        var skins = Add<SkinManager>("SkinManager");
        skins.EpicTemplate = Obj("EpicTemplate", skins.transform);
        skins.LegendTemplate = Obj("LegendTemplate", skins.transform);
        skins.EpicTemplate.SetActive(false);
        skins.LegendTemplate.SetActive(false);
        for (int i = 0; i < 10; i++) At(skins.EpicTemplate, i.ToString(), typeof(MeshRenderer));
        for (int i = 0; i < 5; i++)
        {
            At(skins.LegendTemplate, i + "/0", typeof(MeshRenderer));
            At(skins.LegendTemplate, i + "/1/0");
            At(skins.LegendTemplate, i + "/4");
        }
    }

    // Firebase module manager with its controllers as children, so they persist with it.
    static void FirebaseModules()
    {
        var fm = Add<FirebaseModuleManagerController>("FirebaseModuleManager");
        fm.Authentication_GC = Add<AuthenticationController>("Authentication", fm.transform);
        fm.Analytic_GC = Add<AnalyticGoogleController>("Analytics", fm.transform);
        fm.Storage_GC = Add<FirebaseStorageController>("Storage", fm.transform);
    }

    static void MainMenu()
    {
        Persistent();
        var canvas = Obj("Canvas", null, typeof(Canvas));
        var c = canvas.transform;

        // Store, Facebook and cloud-save controllers that the menu calls.
        Add<UnityIAPController>("UnityIAPController");
        Add<FacebookManagerController>("FacebookManagerController");
        Add<SyncingDataController>("SyncingDataController");
        var choose = Add<PanelChooseDataManagerController>("PanelChooseData", c);
        choose.gameObject.AddComponent<CanvasGroup>();
        // The save choice: the confirm button tints its image; the selection frame moves with its parent.
        choose.ConfirmBtn = Add<Button>("ConfirmBtn", choose.transform);
        choose.ConfirmBtn.image = choose.ConfirmBtn.gameObject.AddComponent<Image>();
        choose.SelectedImg = Add<Image>("SelectedImg", Obj("Selection", choose.transform).transform);

        // StartGameManager: the free-gift button (0 base image, 1 ad button), mode buttons (child 0 image), the coin prefab.
        var sgm = Add<StartGameManager>("StartGameManager", c);
        sgm.btnFreeGift = Obj("btnFreeGift", c);
        At(sgm.btnFreeGift, "0", typeof(CanvasGroup));
        At(sgm.btnFreeGift, "1", typeof(Button)).GetComponent<Button>().interactable = false; // hidden until a gift is due
        sgm.btnOffLine = At(Obj("btnOffLine", c), "0", Img).transform.parent.gameObject;
        sgm.btnOnLine = At(Obj("btnOnLine", c), "0", Img).transform.parent.gameObject;
        sgm.btnAds = At(Obj("btnAds", c), "0", Img).transform.parent.gameObject;
        sgm.btnPlay = At(Obj("btnPlay", c), "0", Img).transform.parent.gameObject;
        sgm.btnNo = At(Obj("btnNo", c), "0", Img).transform.parent.gameObject;
        sgm.btnYes = At(Obj("btnYes", c), "0", Img).transform.parent.gameObject;
        sgm.inputName = Add<InputField>("inputName", c);
        sgm.inputName.textComponent = sgm.txtName = Add<Text>("txtName", sgm.inputName.transform); // the name field's label
        sgm.coinInChestObject = Engine.Prefab(Obj("CoinInChest"));
        At(sgm.coinInChestObject, "0", typeof(SpineAni), typeof(SkeletonGraphic));

        Add<PanelButton>("PanelButton", c).txtName = sgm.txtName; // RefreshGUI shows the save's name in the name field's label
        // The in-game panel also in the menu: StartGameManager (DoneOnlineEffect, BGBack) and UIShopCoin call it there.
        Obj("PanelInGame", c, typeof(PanelInGame), typeof(CanvasGroup));

        // PanelTree: four flower slots (1..5 rarity: 0/2 particles, 1 spine; 6 tap texts; 7 zoom), four timers, gift card.
        var tree = Obj("PanelTree", c, typeof(PanelTree), typeof(CanvasGroup)).GetComponent<PanelTree>();
        var flowers = new GameObject[4];
        for (int f = 0; f < 4; f++)
        {
            var fl = flowers[f] = Obj("Flower" + (f + 1), tree.transform);
            for (int r = 1; r <= 5; r++)
            {
                At(fl, r + "/0", typeof(ParticleSystem));
                At(fl, r + "/1", typeof(SpineAni), typeof(SkeletonGraphic));
                At(fl, r + "/2", typeof(ParticleSystem));
            }
            At(fl, "6/0/0", typeof(SpineAni), typeof(SkeletonGraphic));
            At(fl, "6/2", typeof(CanvasGroup));
            At(fl, "6", typeof(CanvasGroup));
            At(fl, "7");
        }
        (tree.Flower1, tree.Flower2, tree.Flower3, tree.Flower4) = (flowers[0], flowers[1], flowers[2], flowers[3]);
        var taps = new Transform[4];
        for (int f = 0; f < 4; f++)
        {
            // A slot's tap panel is its child 6 (ResetTapPanel puts it back there); 2/3/0..4 are its rarity labels.
            taps[f] = flowers[f].transform.GetChild(6);
            At(taps[f].gameObject, "2/3/4");
        }
        (tree.TapHaveTime, tree.TapHaveTime1, tree.TapHaveTime2, tree.TapHaveTime3) = (taps[0], taps[1], taps[2], taps[3]);
        tree.PanelFlowerOpen = At(Obj("PanelFlowerOpen", tree.transform), "0", Img).transform.parent.gameObject;
        tree.imgGiftTemplate = Obj("imgGiftTemplate", tree.transform, typeof(CanvasGroup));
        At(tree.imgGiftTemplate, "3/0", typeof(SkeletonGraphic));
        At(tree.imgGiftTemplate, "3", Img);
        At(tree.imgGiftTemplate, "6");

        // PanelShopBee: five rarity buttons (child 0 image), its own children 7/0 and 8, the skin card prefab.
        var shop = Add<PanelShopBee>("PanelShopBee", c);
        At(shop.gameObject, "7/0");
        At(shop.gameObject, "8");
        shop.btnBub = WithKids<Button>("btnBub", shop.transform, 1, Img);
        shop.btnBub1 = WithKids<Button>("btnBub1", shop.transform, 1, Img);
        shop.btnBub2 = WithKids<Button>("btnBub2", shop.transform, 1, Img);
        shop.btnBub3 = WithKids<Button>("btnBub3", shop.transform, 1, Img);
        shop.btnBub4 = WithKids<Button>("btnBub4", shop.transform, 1, Img);
        shop.PanelTemplate = Engine.Prefab(Obj("SkinCard", null, typeof(CanvasGroup)));
        At(shop.PanelTemplate, "0/0", Img);
        At(shop.PanelTemplate, "0", Img);
        At(shop.PanelTemplate, "1", Img);
        At(shop.PanelTemplate, "2", Txt);

        // Breeding: PanelShiftBug (flower 1..5, background, bug cards), PanelShiftFlower (five flower animations), PanelSpeedUp.
        var shift = Obj("PanelShiftBug", c, typeof(PanelShiftBug), typeof(CanvasGroup)).GetComponent<PanelShiftBug>();
        shift.Flower = At(Obj("Flower", shift.transform), "5").transform.parent.gameObject;
        shift.imgBG = Obj("imgBG", shift.transform, Img, typeof(CanvasGroup)).GetComponent<Image>();
        At(shift.imgBG.gameObject, "0", typeof(CanvasGroup));
        shift.BugShiftTemplate = Engine.Prefab(Obj("BugShiftTemplate", null, typeof(ShiftBugModel), typeof(Button)));
        foreach (var i in new[] { 0, 1, 2, 3, 5 }) At(shift.BugShiftTemplate, i.ToString(), Img);
        At(shift.BugShiftTemplate, "4", Txt);
        shift.TempEmpty = Engine.Prefab(Obj("TempEmpty"));
        // The price label holds a number before the first pair is checked (PanelShiftMoveIn parses it).
        (shift.txtPrice = Add<Text>("txtPrice", shift.transform)).text = "0";
        var shiftFlower = Add<PanelShiftFlower>("PanelShiftFlower", c);
        shiftFlower.FlowerAni = Obj("FlowerAni", shiftFlower.transform, typeof(CanvasGroup));
        for (int i = 0; i < 5; i++) At(shiftFlower.FlowerAni, i + "/2", typeof(SkeletonGraphic));
        var speedUp = Obj("PanelSpeedUp", c, typeof(PanelSpeedUp), typeof(CanvasGroup)).GetComponent<PanelSpeedUp>();
        speedUp.flowerBuy = At(Obj("flowerBuy", speedUp.transform), "4").transform.parent.gameObject;

        // Settings: its own child 2 (back button), buttons with 0 icon and 1 label.
        var setting = Add<UISetting>("UISetting", c);
        At(setting.gameObject, "2");
        setting.btnSound = WithKids<Button>("btnSound", setting.transform, 2, Txt);
        setting.btnNoti = WithKids<Button>("btnNoti", setting.transform, 2, Txt);
        setting.btnContact = WithKids<Button>("btnContact", setting.transform, 2, Txt);
        setting.btnFb = WithKids<Button>("btnFb", setting.transform, 2, Txt);
        setting.btnTw = WithKids<Button>("btnTw", setting.transform, 2, Txt);
        setting.btnBack = WithKids<Button>("btnBack", setting.transform, 2, Txt);
        setting.btnRestore = WithKids<Button>("btnRestore", setting.transform, 2, Txt);
        setting.btnFbBackup = WithKids<Button>("btnFbBackup", setting.transform, 2, Txt);
        setting.btnTutorial = WithKids<Button>("btnTutorial", setting.transform, 2, Txt);
        setting.btnNoAds = WithKids<Button>("btnNoAds", setting.transform, 2, Txt);

        // Coin shop: its own children 0 and 2/2, four coin and four sun packs (button and card: 1 price, 2 name).
        var coins = Add<UIShopCoin>("UIShopCoin", c);
        At(coins.gameObject, "2/2");
        Button Pack(string n) => WithKids<Button>(n, coins.transform, 3, Txt);
        GameObject Card(string n) => WithKids<Transform>(n, coins.transform, 3, Txt).gameObject;
        (coins.btnBuyCoin, coins.btnBuyCoin1, coins.btnBuyCoin2, coins.btnBuyCoin3) = (Pack("btnBuyCoin"), Pack("btnBuyCoin1"), Pack("btnBuyCoin2"), Pack("btnBuyCoin3"));
        (coins.btnBuySun, coins.btnBuySun1, coins.btnBuySun2, coins.btnBuySun3) = (Pack("btnBuySun"), Pack("btnBuySun1"), Pack("btnBuySun2"), Pack("btnBuySun3"));
        (coins.ItemSingCoin, coins.ItemSingCoin1, coins.ItemSingCoin2, coins.ItemSingCoin3) = (Card("ItemSingCoin"), Card("ItemSingCoin1"), Card("ItemSingCoin2"), Card("ItemSingCoin3"));
        (coins.ItemSun, coins.ItemSun1, coins.ItemSun2, coins.ItemSun3) = (Card("ItemSun"), Card("ItemSun1"), Card("ItemSun2"), Card("ItemSun3"));
        (coins.btnRemoveAds, coins.btnBack, coins.btnSunCoin, coins.btnBitCoin, coins.btnRestore) =
            (Pack("btnRemoveAds"), Pack("btnBack"), Pack("btnSunCoin"), Pack("btnBitCoin"), Pack("btnRestore"));

        // Popups: rating (10 stars), tutorials (next: 0/1 images, back: 0 image), Halloween event (3 lanes of 4), the rest plain.
        var rating = Add<UIRating>("UIRating", c);
        rating.PanelStar = WithKids<Transform>("PanelStar", rating.transform, 10).gameObject;
        var tut = Add<UITutorial>("UITutorial", c);
        (tut.btnNext, tut.btnBack) = (WithKids<Button>("btnNext", tut.transform, 2, Img), WithKids<Button>("btnBack", tut.transform, 1, Img));
        tut.tutorialMaxStep = 6; // six slides (item..item5), as UITutorialSetting sets in code
        var tutSet = Add<UITutorialSetting>("UITutorialSetting", c);
        (tutSet.btnNext, tutSet.btnBack) = (WithKids<Button>("btnNext", tutSet.transform, 2, Img), WithKids<Button>("btnBack", tutSet.transform, 1, Img));
        var halloween = Add<UIHalloween>("UIHalloween", c);
        (halloween.PanelLane, halloween.PanelLane1, halloween.PanelLane2) = (WithKids<Transform>("PanelLane", halloween.transform, 4).gameObject,
            WithKids<Transform>("PanelLane1", halloween.transform, 4).gameObject, WithKids<Transform>("PanelLane2", halloween.transform, 4).gameObject);
        Obj("UIEvent", c, typeof(UIEvent), Img);
        Add<UILoading>("UILoading", c);
        Add<UINoCoins>("UINoCoins", c);
        // The restore popup's element, wired as the quit dialog's.
        var restore = Add<UIRestore>("UIRestore", c);
        restore.ThisElement = Add<DoozyUI.UIElement>("ThisElement", restore.transform);
        restore.ThisElement.OnOutAnimationsFinish.AddListener(restore.DisActiveUI);
        var discovered = Add<UIDiscovered>("UIDiscovered", c);
        discovered.PanelDiscovered = Obj("PanelDiscovered", discovered.transform, typeof(CanvasGroup));
    }

    // A bug: sprite, body and solid collider (radius GetR()/100 at scale 1); children 0 shadow, 1 and 2 beards. A tentacle skin is added as child 3,
    // so every other object field is set here (a blank one would be put under the bug and take that index).
    static T Bug<T>(string name, Text killCount) where T : Character
    {
        var go = Obj(name, null, typeof(T), typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D));
        var bug = go.GetComponent<T>();
        go.GetComponent<CircleCollider2D>().radius = 1.28f;
        bug.BugRenderer = go.GetComponent<SpriteRenderer>();
        bug.BugShadow = At(go, "0", typeof(SpriteRenderer));
        bug.ShadowRenderer = bug.BugShadow.GetComponent<SpriteRenderer>();
        bug.BugBeardLeft = At(go, "1", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        bug.BugBeardRight = At(go, "2", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        bug.txtKillCount = killCount;
        return bug;
    }

    static void GamePlay()
    {
        // Match logic.
        Add<PlayerController>("PlayerController").numShowTopPlayer = 5; // the top-five board's slots (ScoreManager)
        // A GameRoom's constructor reads BoomManager/PlayerController.Instance, unset while the scene loads: the
        // blank room the scene would hold is made without it (both fields are replaced when a room is found).
        Add<MultiplayerGame>("MultiplayerGame").mCurrentRoom = (GameRoom)RuntimeHelpers.GetUninitializedObject(typeof(GameRoom));
        Add<FirebaseManager>("FirebaseManager").roomActive = (GameRoom)RuntimeHelpers.GetUninitializedObject(typeof(GameRoom));
        // Unity doesn't serialize a 2-D array; the engine's blank for it would be 1-D, so the scene sets an empty one.
        Add<SearchFoodManager>("SearchFoodManager").MatrixSearchFood = new SearchFoodModel[0, 0];
        Add<ShadowManager>("ShadowManager");
        Add<BOTManager>("BOTManager");
        Add<MapManager>("MapManager");

        // Camera (persistent from the first match on).
        Obj("Main Camera", null, typeof(Camera), typeof(CameraControl));

        // Walls: objects named "100" (Character.OnCollisionEnter2D), just outside MapManager.MapSize.
        var walls = Obj("Walls");
        const float size = 160, w = 10;
        foreach (var (x, y, sx, sy) in new[] { (size + w / 2, 0f, w, 2 * size + 2 * w), (-size - w / 2, 0f, w, 2 * size + 2 * w),
                                               (0f, size + w / 2, 2 * size + 2 * w, w), (0f, -size - w / 2, 2 * size + 2 * w, w) })
        {
            var wall = Obj("100", walls.transform, typeof(BoxCollider2D));
            wall.transform.localPosition = new Vector3(x, y, 0);
            wall.GetComponent<BoxCollider2D>().size = new Vector2(sx, sy);
        }

        // HUD.
        var hud = Obj("Canvas", null, typeof(Canvas)).transform;
        Obj("PanelInGame", hud, typeof(PanelInGame), typeof(CanvasGroup));
        Add<UIManager>("UIManager", hud);
        Add<PanelTimeScore>("PanelTimeScore", hud);
        // The flag atlas holds a flag for each country id that rooms deal out (0 to 194, DtoGameRoom).
        Add<ScoreManager>("ScoreManager", hud).AtlasFlag = new UnityEngine.U2D.SpriteAtlas { name = "AtlasFlag", spriteCount = 195 };
        Add<TextKillManager>("TextKillManager", hud);
        Add<UIDie>("UIDie", hud);
        Obj("PanelPause", hud, typeof(PanelPause), typeof(CanvasGroup));
        Add<PanelWowText>("PanelWowText", hud);
        var joystick = Add<JoystickControl>("JoystickControl", hud);
        joystick._simpleJoystick = Add<SimpleJoystick>("SimpleJoystick", joystick.transform);
        joystick._joystickTranform = (RectTransform)joystick._simpleJoystick.transform;

        // The player's own bug (in the scene, not instantiated); its labels and jump button are on the HUD.
        var main = Bug<MainCharacterController>("MainCharacter", Add<Text>("txtKillCount", hud));
        main.particleSystemMain = Add<ParticleSystem>("MainEffect", main.transform.GetChild(0));
        main.txtMainScore = Add<Text>("txtMainScore", hud);
        main.txtMainName = Add<Text>("txtMainName", hud);
        main.txtTimeJump = Add<Text>("txtTimeJump", hud);
        main.ImgButtonJump = Add<Image>("btnJump", hud);

        // Rival bugs: a hidden template that PlayerManager switches on, clones and switches off.
        var players = Add<PlayerManager>("PlayerManager");
        var model = Bug<PlayerCharacter>("PlayerModel", Add<Text>("txtKillCount", null));
        model.gameObject.SetActive(false);
        players.PlayerModel = model.gameObject;
        (players.MinRandomPlace, players.MaxRandomPlace) = (-size + 10, size - 10);

        // Food: ten templates tagged "foodTemp" (FoodManager.Init finds them), the dropped-food prefab.
        var food = Add<FoodManager>("FoodManager");
        var foodTemplates = Obj("FoodTemplates");
        for (int i = 0; i < 10; i++) FoodPiece("Food" + i, foodTemplates.transform).tag = "foodTemp";
        food.FoodAni = Engine.Prefab(FoodPiece("FoodAni", null));

        // Booms: the prefab (solid collider, BoomModel.OnCollisionEnter2D), how many and where.
        var booms = Add<BoomManager>("BoomManager");
        booms.tempBoom = Engine.Prefab(Obj("Boom", null, typeof(BoomModel), typeof(SpriteRenderer), typeof(CircleCollider2D)));
        (booms._totalBoom, booms.MinRandomPlace, booms.MaxRandomPlace) = (10, -size + 10, size - 10);

        // Name labels: a TextMesh prefab with its icon as child 0.
        var names = Add<NameBugManager>("NameBugManager");
        names.txtTemp = Engine.Prefab(Obj("txtName", null, typeof(TextMesh), typeof(MeshRenderer))).GetComponent<TextMesh>();
        At(names.txtTemp.gameObject, "0", typeof(SpriteRenderer));

        // Bug particles: a prefab whose 0/0 holds the shadow trail ParticleSystem.
        var particles = Add<ParticalManager>("ParticalManager");
        particles.ParticleTemplate = Engine.Prefab(Obj("BugParticle"));
        At(particles.ParticleTemplate, "0/0", typeof(ParticleSystem));
    }

    static GameObject FoodPiece(string name, Transform parent)
    {
        var go = Obj(name, parent, typeof(FoodModel), typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Animator));
        go.GetComponent<CircleCollider2D>().isTrigger = true;
        return go;
    }

    // Test scene: the persistent managers (NorreraGameManager loads the save), TestController with the controllers it calls.
    static void TestScene()
    {
        Persistent();
        Add<TestController>("TestController").tapdaqAds = Add<TapdaqAdsController>("TapdaqAdsController");
        Add<FacebookManagerController>("FacebookManagerController");
    }
}

// The host's part of a Unity project: the two scenes ("Loading" and "Game") built in code from
// the game's classes with plain values and blank sprites, as the editor's scene files would hold
// them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Location = SaveLoadData.Location;
using Period = GameController.GamePeriod;
using MissionType = MissionsController.MissionType;

/// <summary>
/// Builds the two scenes in code and registers them by build index. As each scene is built it also
/// fills the table of prefabs that the spawn command uses.
/// </summary>
public static class Scenes
{
    /// <summary>Prefabs by name, for the host's spawn command.</summary>
    public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// The counts of enum names size every array that needs one entry per location or per balloon.
    /// </summary>
    static readonly int locations = Enum.GetNames(typeof(Location)).Length;
    static readonly int balloons = Enum.GetNames(typeof(SaveLoadData.Balloon)).Length;

    public static void Register()
    {
        // Clearing first means only prefabs from the builds after this call are listed.
        prefabs.Clear();
        // Index 0 is the scene Program loads first.
        SceneManager.Register(0, "Loading", Loading);
        SceneManager.Register(1, "Game", Game);
    }

    // ---- building blocks ----

    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        // Passing false keeps the local position, rotation and scale as they were set, now
        // relative to the new parent.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject UI(string name, Transform parent, params Type[] types)
    {
        // RectTransform comes first in the type list, so UI objects get it along with whatever
        // other components are asked for.
        return Obj(name, parent, new[] { typeof(RectTransform) }.Concat(types).ToArray());
    }

    /// <summary>
    /// Returns the same object, so calls chain, as in At(Off(UI(...)), 0, -42).
    /// </summary>
    static GameObject At(GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Get<Text>(UI(name, parent, typeof(Text)));
        t.text = text;
        return t;
    }

    static Button Click(string name, Transform parent, UnityAction onClick)
    {
        Button b = Get<Button>(UI(name, parent, typeof(Image), typeof(Button)));
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// Each event is a (time, function) pair, so (0.3f, "Deactivator") calls Deactivator at 0.3 s
    /// into the clip.
    /// </summary>
    static AnimationClip Clip(string name, float length, bool loop = false, params (float time, string function)[] events)
    {
        return new AnimationClip(name, length, loop, events.Select(e => new AnimationEvent(e.time, e.function)).ToArray());
    }

    static Animator Animate(GameObject go, params AnimationClip[] clips)
    {
        Animator a = go.AddComponent<Animator>();
        a.runtimeAnimatorController = new RuntimeAnimatorController(clips);
        return a;
    }

    /// <summary>A panel that shows, and hides itself at the end of its MenuHide clip.</summary>
    static Animator Panel(GameObject go)
    {
        go.AddComponent<DeactivatorMenu>();
        // DeactivatorMenu is added first, and MenuHide fires Deactivator at its last moment, 0.3
        // s. Playing MenuHide therefore also ends by calling Deactivator.
        return Animate(go, Clip("MenuShow", 0.3f), Clip("MenuHide", 0.3f, false, (0.3f, "Deactivator")));
    }

    static Sprite[] Sprites(string name, int count)
    {
        // Sprites("Location", 3) gives sprites named Location0, Location1 and Location2.
        return Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();
    }

    static GameObject Sprite(GameObject go, float width, float height)
    {
        // An existing SpriteRenderer is reused; Player, for example, already gets one from its
        // type list.
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>() ?? go.AddComponent<SpriteRenderer>();
        sr.size = new Vector2(width, height);
        sr.sprite = new Sprite(go.name);
        return go;
    }

    static T Collider<T>(GameObject go, float width, float height, bool trigger) where T : Collider2D
    {
        T c = go.AddComponent<T>();
        c.size = new Vector2(width, height);
        c.isTrigger = trigger;
        return c;
    }

    static GameObject Prefab(GameObject root)
    {
        // The table is keyed by object name, so a later prefab with the same name replaces an
        // earlier one. Every balloon's object is named "Player", so only the last balloon's Player
        // remains under that key. The root itself is returned, not the result of Engine.Prefab.
        prefabs[root.name] = Engine.Prefab(root);
        return root;
    }

    static MenuContainer Container(GameObject go, params Period[] deactivateIn)
    {
        // Reuses a MenuContainer the object already carries, such as the EndMenuContainer added in
        // EndMenu, so the cast there can succeed.
        MenuContainer menu = go.GetComponent<MenuContainer>() ?? go.AddComponent<MenuContainer>();
        // The show curve runs from -2000 at time 0 to 0 at 0.5, and the hide curve is its mirror.
        menu.showAnimation = new AnimationCurve(new Keyframe(0, -2000), new Keyframe(0.5f, 0));
        menu.hideAnimation = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, -2000));
        menu.deactivateIn = deactivateIn;
        return menu;
    }

    // ---- scene 0: Loading ----

    static void Loading()
    {
        UI("Canvas", null);
        LoadGameScene loader = Get<LoadGameScene>(Obj("LoadGameScene", null, typeof(LoadGameScene)));
        loader.lowResolution = 720;
        loader.hightResolution = 1080;
        // 1 is the index the Game scene is registered under in Register.
        loader.scene = 1;
        loader.timeToStop = 5;
        Obj("GameSparks", null, typeof(GameSparksUnity));

        // One object carries all five service components, so each Get below reads from this same
        // object.
        GameObject services = Obj("Services", null, typeof(SaveLoadData), typeof(Sync), typeof(LeaderboardData), typeof(InAppPurchases), typeof(AudioSource));
        Sync sync = Get<Sync>(services);
        sync.ChooseSavePanel = ChooseSavePanel();
        sync.LoadingPanel = Off(UI("LoadingPanel", services.transform));
        LeaderboardData leaderboards = Get<LeaderboardData>(services);
        leaderboards.waitForNextUpdating = 30;
        leaderboards.defaultPhoto = new Texture2D(50, 50);
        leaderboards.recordColor = new Color(1, 1, 1, 0.5f);
        leaderboards.myRecordColor = new Color(1, 0.8f, 0.2f, 0.8f);
        InAppPurchases store = Get<InAppPurchases>(services);
        // The purchase sound uses the AudioSource that sits on the same Services object.
        store.buyingCoinsAudio = Get<AudioSource>(services);
        store.buyingCoinsParticleSystem = Burst("CoinsBurst");
        store.buyingFreeAdsParticleSystem = Burst("AdsFreeBurst");
        // The effects canvas is a child of Services, so it is built with the Loading scene.
        store.mainCanvas = UI("EffectsCanvas", services.transform).transform;
    }

    static GameObject Burst(string name)
    {
        GameObject go = Obj(name, null, typeof(ParticleSystem), typeof(DestroyAfterAnimation));
        // The Destroy event fires at the clip's end, 1 s.
        Animate(go, Clip("Burst", 1, false, (1, "Destroy")));
        return Prefab(go);
    }

    /// <summary>
    /// Built with no parent and registered as a prefab, then handed to Sync as its panel.
    /// </summary>
    static GameObject ChooseSavePanel()
    {
        GameObject panel = UI("ChooseSavePanel", null, typeof(ChooseSaveController));
        Panel(panel);
        ChooseSaveController choose = Get<ChooseSaveController>(panel);
        choose.cloudDistance = Label("CloudDistance", panel.transform);
        choose.cloudCoins = Label("CloudCoins", panel.transform);
        choose.cloudLocations = Label("CloudLocations", panel.transform);
        choose.deviceDistance = Label("DeviceDistance", panel.transform);
        choose.deviceCoins = Label("DeviceCoins", panel.transform);
        choose.deviceLocations = Label("DeviceLocations", panel.transform);
        // The two choices call ChooseDevice and ChooseCloud on the panel's own
        // ChooseSaveController.
        Click("DeviceButton", panel.transform, choose.ChooseDevice);
        Click("CloudButton", panel.transform, choose.ChooseCloud);
        return Prefab(panel);
    }

    // ---- scene 1: Game ----

    static void Game()
    {
        // GameController, MissionsController and AdsController share this object; Missions and
        // EndMenu fetch the latter two from it.
        GameObject controller = Obj("GameController", null, typeof(GameController), typeof(MissionsController), typeof(AdsController));
        GameController gm = Get<GameController>(controller);
        GameObject camera = Obj("Main Camera", null, typeof(Camera), typeof(CameraMover), typeof(AudioListener));
        camera.tag = "MainCamera";
        CameraMover mover = Get<CameraMover>(camera);
        mover.coeficient = 1;
        mover.fixedWidth = 5;

        Transform canvas = UI("Canvas", null).transform;
        gm.layerMovementSpeed = 1;
        gm.increscentSpeed = 0.0005f;
        gm.multiplier = 0.5f;
        gm.startPlayerPosition = new Vector3(-3, -44, 0);
        GameObject boom = Boom();
        // Builds one Player per balloon enum value, in enum order, and all of them share the one
        // Boom prefab.
        gm.players = Enumerable.Range(0, balloons).Select(i => Player(i, boom)).ToArray();

        // The round's HUD, shown while playing.
        GameObject hud = UI("HUD", canvas, typeof(MenuShow));
        MenuShow hudShow = Get<MenuShow>(hud);
        // The chained assignment sets both flags to true.
        hudShow.startGameActive = hudShow.resumeActive = true;
        gm.scoreText = Label("ScoreText", hud.transform, "0");
        gm.coinsText = Label("CoinsText", hud.transform, "0");
        foreach (Text t in new[] { gm.scoreText, gm.coinsText })
        {
            ZoomingAnimation zoom = t.gameObject.AddComponent<ZoomingAnimation>();
            zoom.speedInc = 0.05f;
            zoom.speedDec = 0.02f;
            zoom.maxSize = 1.3f;
        }
        // The pause button keeps its reference on the GameController as well as its listener.
        gm.pauseButton = Click("PauseButton", hud.transform, gm.CallPauseEvent);
        GameObject fuel = UI("FuelBar", hud.transform, typeof(Slider));
        // Commands' state view finds the fuel bar by this tag.
        fuel.tag = "Slider";
        TimerBar("CoinsTimerBar", hud.transform, typeof(TimerBar));
        TimerBar("MagnetTimerBar", hud.transform, typeof(TimerBar));
        // TimerBar returns the component of the requested type, found through
        // GetComponent<TimerBar>; this cast relies on that.
        ActivateShieldButton shieldBar = (ActivateShieldButton)TimerBar("ShieldTimerBar", hud.transform, typeof(ActivateShieldButton));
        shieldBar.button = Off(UI("ShieldButton", shieldBar.transform, typeof(Image)));
        // Every child built under the HUD so far, including the labels, pause button, fuel bar and
        // timer bars, starts inactive. The HUD object itself stays active.
        foreach (Transform child in hud.transform) child.gameObject.SetActive(false);
        // Outside the HUD: it must be listening when the round starts.
        FriendLines(canvas);

        GameObject countdown = Off(UI("Countdown", canvas, typeof(Text), typeof(PauseWaitController)));
        // Decrease fires at 1, 2 and 3 s, and AnimationEnd at 4 s.
        Animate(countdown, Clip("Countdown", 4, false, (1, "Decrease"), (2, "Decrease"), (3, "Decrease"), (4, "AnimationEnd")));
        gm.helpPanel = Off(UI("HelpPanel", canvas, typeof(Image)));
        Label("HelpText", gm.helpPanel.transform, "Right half or Up: lift. Left half or Down: dive.");
        Click("CloseHelpButton", gm.helpPanel.transform, () => gm.helpPanel.SetActive(false));
        gm.HelpArrow = Off(UI("HelpArrow", canvas, typeof(Image), typeof(HelpArrow)));
        // The help arrow and the shield bar share one object.
        shieldBar.helpArrow = gm.HelpArrow;

        GameObject facebook = Obj("Facebook", canvas, typeof(FacebookButtonController));
        // Login and invite both call into the one FacebookButtonController on the Facebook object.
        gm.facebookLoginButton = Click("FacebookLoginButton", canvas, Get<FacebookButtonController>(facebook).LoginToFacebook).gameObject;
        Click("InviteButton", canvas, Get<FacebookButtonController>(facebook).InviteFriends);
        UI("FPS", canvas, typeof(Text), typeof(FPS));

        MissionContainer missions = Missions(controller, canvas);
        GameObject mainMenu = MainMenu(gm, canvas);
        GameObject pauseMenu = UI("PauseMenu", canvas);
        // The pause menu's container lists Play and MainMenu as its deactivateIn periods.
        Container(pauseMenu, Period.Play, Period.MainMenu);
        // Resume only shows the countdown; the pause menu calls nothing else.
        Click("ResumeButton", pauseMenu.transform, () => countdown.SetActive(true));
        Click("MainMenuButton", pauseMenu.transform, gm.CallMainMenuEvent);
        // Turned off only after its container and buttons are set up.
        Off(pauseMenu);
        GameObject endMenu = EndMenu(gm, controller, canvas, missions);
        // Must come after MainMenu, because Panels places its shop and leaderboard buttons under
        // canvas.Find("MainMenu").
        Panels(canvas);

        MenusController menus = Get<MenusController>(Obj("Menus", null, typeof(MenusController)));
        // Each menu object is paired with its own MenuContainer and the one period it is activated
        // in.
        menus.menus = new[]
        {
            new MenusController.Menu { menu = mainMenu, menuScript = Get<MenuContainer>(mainMenu), activateIn = new[] { Period.MainMenu } },
            new MenusController.Menu { menu = pauseMenu, menuScript = Get<MenuContainer>(pauseMenu), activateIn = new[] { Period.Pause } },
            new MenusController.Menu { menu = endMenu, menuScript = Get<MenuContainer>(endMenu), activateIn = new[] { Period.GameOver } },
        };

        RateController rate = Get<RateController>(Obj("RateController", null, typeof(RateController)));
        rate.canvas = canvas;
        rate.showAfterDistance = 60;
        // The rate menu is a registered prefab with no parent.
        rate.rateMenu = RateMenu();

        World();
    }

    static TimerBar TimerBar(string name, Transform parent, Type type)
    {
        // Every timer bar sits at x -20 within its parent.
        GameObject go = At(UI(name, parent, type), -20, 0);
        // The type passed in has to be TimerBar or derive from it, or this lookup returns null.
        TimerBar bar = go.GetComponent<TimerBar>();
        bar.bar = Get<Image>(UI("Bar", go.transform, typeof(Image)));
        Animate(go, Clip("Idle", 1), Clip("ShowTimerBar", 0.3f), Clip("HideTimerBar", 0.3f));
        return bar;
    }

    static void FriendLines(Transform parent)
    {
        GameObject lines = UI("FriendLines", parent, typeof(FriendLineRecordsController), typeof(RemoveChildOnDeactivated));
        FriendLineRecordsController friends = Get<FriendLineRecordsController>(lines);
        friends.lineRecordPrefab = LineRecord("LineRecord");
        // The two line prefabs are built the same way and differ only in name.
        friends.myLineRecordPrefab = LineRecord("MyLineRecord");
        friends.instantScoreDifference = 20;
        friends.lineDistanceCollide = 60;
    }

    static GameObject LineRecord(string name)
    {
        // Built with no parent at x 400 and registered as a prefab.
        GameObject line = At(UI(name, null, typeof(LineRecordController)), 400, 0);
        LineRecordController record = Get<LineRecordController>(line);
        record.holder = UI("Holder", line.transform);
        record.photoImage = Get<RawImage>(UI("Photo", record.holder.transform, typeof(RawImage)));
        record.scoreText = Label("Score", record.holder.transform);
        record.photoOffset = 30;
        return Prefab(line);
    }

    static MissionContainer Missions(GameObject controller, Transform canvas)
    {
        GameObject box = UI("MissionContainer", canvas, typeof(MissionContainer), typeof(AudioSource));
        ((RectTransform)box.transform).anchoredPosition = new Vector2(0, 200);
        Animate(box, Clip("Empty", 1), Clip("Reward", 1), Clip("CompleatedAll", 1));
        MissionContainer container = Get<MissionContainer>(box);
        container.showPosition = 0;
        container.hidePosition = 200;
        container.showSpeed = container.hideSpeed = 400;
        container.waitBeforeHide = 3;
        container.coinsRewardText = Label("RewardCoins", box.transform);
        container.rewardGroup = Get<CanvasGroup>(UI("RewardGroup", box.transform, typeof(CanvasGroup)));
        container.finishGroup = Get<CanvasGroup>(UI("FinishGroup", box.transform, typeof(CanvasGroup)));
        Transform rows = UI("Rows", box.transform).transform;
        // Three rows, one for each of the three missions in every set below.
        for (int i = 0; i < 3; i++)
        {
            GameObject row = UI("Mission" + (i + 1), rows, typeof(MissionView));
            Animate(row, Clip("Idle", 1));
            MissionView view = Get<MissionView>(row);
            view.missionText = Label("Description", row.transform);
            view.progressPanel = UI("Progress", row.transform);
            view.progressFill = Get<Image>(UI("Fill", view.progressPanel.transform, typeof(Image)));
            view.star = Get<Image>(UI("Star", row.transform, typeof(Image)));
        }
        GameObject rank = UI("Rank", box.transform, typeof(MissionIDText));
        Animate(rank, Clip("Idle", 1));
        MissionIDText idText = Get<MissionIDText>(rank);
        idText.rankNameText = Label("RankName", rank.transform);
        idText.rankImage = Get<Image>(UI("Medal", rank.transform, typeof(Image)));
        idText.missionIDText = Label("MissionNumber", rank.transform);

        // The notice starts hidden; its loop fires UpdateView at 0 s and DeactivateOrNot at 2 s.
        GameObject notice = Off(UI("MissionNotice", canvas, typeof(MissionCompleatedView)));
        Label("NoticeText", notice.transform);
        Animate(notice, Clip("Notice", 2, true, (0, "UpdateView"), (2, "DeactivateOrNot")));

        MissionsController mc = Get<MissionsController>(controller);
        mc.missionContainer = container;
        mc.missionCompleated = Get<MissionCompleatedView>(notice);
        mc.waitForUpdateNewNission = 1.5f;
        mc.starOff = new Sprite("StarOff");
        mc.starOn = new Sprite("StarOn");
        // Both values are set to 1, and there are three rank names, three medals and three mission
        // sets.
        mc.changeRankImageEachMissionSet = mc.changeRankNameEachMissionSet = 1;
        mc.rankName = new[] { "Cadet", "Pilot", "Captain" };
        mc.rankImage = new[]
        {
            new RankMedal { image = new Sprite("Bronze"), textColor = new Color(0.8f, 0.5f, 0.2f) },
            new RankMedal { image = new Sprite("Silver"), textColor = new Color(0.75f, 0.75f, 0.75f) },
            new RankMedal { image = new Sprite("Gold"), textColor = new Color(1, 0.85f, 0) },
        };
        // Set 1 pays 100 coins, set 2 pays 200 and set 3 pays 300, and each set holds three
        // missions.
        mc.missionSets = new[]
        {
            Set(100, (MissionType.Distance, 10, "Fly 10 m"), (MissionType.PickCoins, 3, "Pick up 3 coins"), (MissionType.ScoreInRound, 15, "Score 15 in one round")),
            Set(200, (MissionType.PickFuel, 1, "Pick up a jerrican"), (MissionType.AvoidCrash, 1, "Fly close by a plane"), (MissionType.BuyUpgrade, 1, "Buy an upgrade")),
            Set(300, (MissionType.Distance, 500, "Fly 500 m"), (MissionType.PickCoins, 100, "Pick up 100 coins"), (MissionType.BeatHighscore, 3, "Beat your best 3 times")),
        };
        return container;
    }

    static MissionSet Set(int reward, params (MissionType type, int goal, string text)[] missions)
    {
        // Turns each (type, goal, text) tuple into a Mission.
        return new MissionSet
        {
            coinsReward = reward,
            mission = missions.Select(m => new Mission { missionType = m.type, goal = m.goal, description = m.text }).ToArray(),
        };
    }

    static GameObject MainMenu(GameController gm, Transform canvas)
    {
        GameObject menu = UI("MainMenu", canvas);
        // The main menu's container lists only Play as its deactivateIn period.
        Container(menu, Period.Play);
        Transform t = menu.transform;
        Get<ScoreAndCoins>(UI("AllCoins", t, typeof(Text), typeof(ScoreAndCoins))).scoreType = ScoreAndCoins.ScoreType.AllCoins;
        UI("BestScore", t, typeof(Text), typeof(RecordsUIUpdate));
        Get<ChangeSpriteOnLocation>(UI("LocationImage", t, typeof(Image), typeof(ChangeSpriteOnLocation))).locationsSprites = Sprites("Location", locations);
        Get<ChangeSpriteOnBalloon>(UI("BalloonImage", t, typeof(Image), typeof(ChangeSpriteOnBalloon))).balloonsSprites = Sprites("Balloon", balloons);

        GameObject playMenu = UI("PlayMenu", t, typeof(MenuController));
        // ShowMenuArrow fires DeactivatePlayBuyMenu at its end, 0.3 s.
        Animate(playMenu, Clip("Idle", 1), Clip("ShowMenuArrow", 0.3f, false, (0.3f, "DeactivatePlayBuyMenu")), Clip("HideMenuArrow", 0.3f));
        Button play = Click("PlayButton", playMenu.transform, gm.CallStartGameEvent);
        GameObject buyMenu = Off(UI("BuyMenu", t, typeof(BuyLocation)));
        // Animate returns the Animator, and that Animator is what buyMenu holds.
        Get<MenuController>(playMenu).buyMenu = Animate(buyMenu, Clip("BuyShow", 0.3f), Clip("BuyHide", 0.3f));
        BuyLocation buy = Get<BuyLocation>(buyMenu);
        // Five prices, starting at 0.
        buy.prices = new[] { 0, 100, 300, 600, 1000 };
        buy.priceText = Label("PriceText", buyMenu.transform);
        Click("BuyLocationButton", buyMenu.transform, buy.Buy);

        GameObject selector = UI("LocationSelector", t, typeof(SelectLevel));
        SelectLevel select = Get<SelectLevel>(selector);
        select.changingLevelDuration = 0.5f;
        select.playBtn = play;
        select.leftBtn = Click("PrevLocationButton", selector.transform, select.PrevLevel);
        // The previous-location button starts non-interactable; the next-location button does not.
        select.leftBtn.interactable = false;
        select.rightBtn = Click("NextLocationButton", selector.transform, select.NextLevel);

        Click("ShareAppButton", t, Get<ShareAppLink>(UI("ShareApp", t, typeof(ShareAppLink))).OnShareAppLink);
        return menu;
    }

    static GameObject EndMenu(GameController gm, GameObject controller, Transform canvas, MissionContainer missions)
    {
        GameObject menu = UI("EndMenu", canvas, typeof(EndMenuContainer));
        // Container reuses the EndMenuContainer already added, so the cast back succeeds.
        EndMenuContainer end = (EndMenuContainer)Container(menu, Period.Play, Period.MainMenu);
        end.missionContainer = missions;
        Transform t = menu.transform;
        gm.endMenuScoreText = Label("EndScoreTitle", t, "Score");
        Get<ScoreAndCoins>(UI("Score", t, typeof(Text), typeof(ScoreAndCoins))).scoreType = ScoreAndCoins.ScoreType.Score;
        Get<ScoreAndCoins>(UI("RoundCoins", t, typeof(Text), typeof(ScoreAndCoins))).scoreType = ScoreAndCoins.ScoreType.Coins;

        // The share card gets a Button but no Image.
        GameObject card = UI("ShareScoreButton", t, typeof(Button), typeof(AudioSource), typeof(ScreenshotShare));
        Animate(card, Clip("ButtonIdle", 1), Clip("ShareButtonPulse", 1, true));
        ScreenshotShare share = Get<ScreenshotShare>(card);
        Get<Button>(card).onClick.AddListener(share.OnShareWithFriends);
        share.rendTexture = new RenderTexture(64, 64, 24);
        share.imgName = "score.png";
        share.photo = Off(UI("Photo", card.transform, typeof(RawImage)));
        Animate(share.photo, Clip("PhotoIdle", 1), Clip("PhotoHide", 0.3f), Clip("PhotoToButton", 0.4f));
        share.scoreText = Label("CardScore", card.transform);
        share.shotAudio = Get<AudioSource>(card);
        // The score camera and score canvas start inactive, as children of the card.
        share.cameraObj = Off(Obj("ScoreCamera", card.transform, typeof(Camera)));
        share.canvasObj = Off(UI("ScoreCanvas", card.transform));

        GameObject buttons = UI("EndButtons", t);
        // The end buttons have their own container, with the same two deactivateIn periods as the
        // end menu.
        end.endMenuButtons = Container(buttons, Period.Play, Period.MainMenu);
        Click("PlayAgainButton", buttons.transform, gm.CallStartGameEvent);
        Click("MenuButton", buttons.transform, gm.CallMainMenuEvent);
        AdsController ads = Get<AdsController>(controller);
        ads.interstitialId = "interstitial";
        ads.rewardedId = "rewarded";
        ads.coinsToReward = 50;
        // The double-coins button starts hidden inside the hidden button group.
        ads.doubleCoinsButton = Off(Click("DoubleCoinsButton", buttons.transform, ads.WatchAdsForDoubleCoins).gameObject);
        Off(buttons);
        return Off(menu);
    }

    static void Panels(Transform canvas)
    {
        // The shared dim background and both panels start inactive and hide through Panel's
        // MenuHide clip.
        GameObject alpha = Off(UI("AlphaBackground", canvas, typeof(Image)));
        Animator alphaAnim = Panel(alpha);
        GameObject shop = Off(UI("ShopPanel", canvas, typeof(UpgradeController)));
        Animator shopAnim = Panel(shop);
        GameObject board = Off(UI("LeaderboardPanel", canvas, typeof(LeaderbordController)));
        Animator boardAnim = Panel(board);
        MenuShowSingeltone panels = Get<MenuShowSingeltone>(Obj("Panels", canvas, typeof(MenuShowSingeltone)));
        panels.alphaBackgroundAnim = alphaAnim;
        panels.Menus = new[]
        {
            new MenuShowSingeltone.TheMenu { gameObject = shop, anim = shopAnim },
            new MenuShowSingeltone.TheMenu { gameObject = board, anim = boardAnim },
        };
        // Opening activates the panel and the background. Closing plays MenuHide on both, and
        // Panel's Deactivator event at the clip's end follows.
        Click("ShopButton", canvas.Find("MainMenu"), () => { shop.SetActive(true); alpha.SetActive(true); });
        Click("CloseShopButton", shop.transform, () => { shopAnim.Play("MenuHide"); alphaAnim.Play("MenuHide"); });
        Click("LeaderboardButton", canvas.Find("MainMenu"), () => { board.SetActive(true); alpha.SetActive(true); });
        Click("CloseLeaderboardButton", board.transform, () => { boardAnim.Play("MenuHide"); alphaAnim.Play("MenuHide"); });

        UpgradeController upgrades = Get<UpgradeController>(shop);
        upgrades.upgradePrices = new[] { 50, 100, 200, 400, 800 };
        upgrades.costPlusButtonSprite = new Sprite("CostPlus");
        upgrades.freePlusButtonSprite = new Sprite("FreePlus");
        upgrades.maxPlusButtonSprite = new Sprite("MaxPlus");
        // Slots are indexed by each Upgrade's integer value, and the assignments below read slots
        // 0 to 4.
        var rows = new GameObject[5];
        foreach (SaveLoadData.Upgrade u in Enum.GetValues(typeof(SaveLoadData.Upgrade)))
        {
            // Each listener captures this iteration's id, so every row's buttons act on their own
            // upgrade.
            int id = (int)u;
            GameObject row = UI(u.ToString(), shop.transform, typeof(UIVerticalLayout));
            ((RectTransform)row.transform).sizeDelta = new Vector2(600, 80);
            Get<UIVerticalLayout>(row).distance = 10;
            UpgradePoints points = Get<UpgradePoints>(UI("PointsPanel", row.transform, typeof(UpgradePoints)));
            points.empty = new Sprite("PointEmpty");
            points.filled = new Sprite("PointFilled");
            // Five point images per row.
            for (int i = 0; i < 5; i++) UI("Point" + i, points.transform, typeof(Image));
            Button plus = Click("BuyButton", row.transform, () => upgrades.OnPressBtn(id));
            UI("Icon", plus.transform, typeof(Image));
            Label("Price", plus.transform);
            Click("MinusButton", row.transform, () => upgrades.OnPressMinusBtn(id));
            rows[id] = row;
        }
        upgrades.Shield = rows[0];
        upgrades.Magnet = rows[1];
        upgrades.CoinsX2 = rows[2];
        upgrades.Fuel = rows[3];
        upgrades.Power = rows[4];
        var products = new[] { ("CoinsSmallPack", InAppPurchases.PRODUCT_COINS_SMALL_PACK), ("CoinsMiddlePack", InAppPurchases.PRODUCT_COINS_MIDDLE_PACK), ("CoinsBigPack", InAppPurchases.PRODUCT_COINS_BIG_PACK), ("AdsFreeButton", InAppPurchases.PRODUCT_NOADS) };
        foreach (var (name, product) in products)
            Click(name, shop.transform, () => UnityEngine.Object.FindObjectOfType<InAppPurchases>().BuyProductID(product));
        // AdsController.instance is read at click time too, not at build time.
        Button reward = Click("CoinsRewardButton", shop.transform, () => AdsController.instance.WatchAdsForCoins());
        Animate(reward.gameObject, Clip("Wobble", 1, true));
        reward.gameObject.AddComponent<CoinsRewardAdsButton>().text = Label("RewardText", reward.transform);

        LeaderbordController leaderboard = Get<LeaderbordController>(board);
        leaderboard.InternetConection = Off(Label("NoConnection", board.transform, "Sign in with Facebook to see your friends").gameObject);
        leaderboard.LoadingCircle = Off(UI("LoadingCircle", board.transform, typeof(Image)));
        leaderboard.ProblemText = Off(Label("ProblemText", board.transform, "Leaderboard is not available").gameObject);
        GameObject list = UI("Rows", board.transform);
        leaderboard.ScrollList = list.transform;
        leaderboard.PanelFitter = (RectTransform)list.transform;
        for (int i = 0; i < 5; i++)
        {
            // The five records start hidden and stack downward 42 units apart: y 0, -42, -84, -126
            // and -168.
            GameObject row = At(Off(UI("Record" + (i + 1), list.transform, typeof(Image), typeof(RecordEntry))), 0, -42 * i);
            Label("Rank", row.transform);
            RecordEntry entry = Get<RecordEntry>(row);
            entry.photo = Get<RawImage>(UI("Photo", row.transform, typeof(RawImage)));
            entry.name = Label("Name", row.transform);
            entry.score = Label("Score", row.transform);
        }
        GameObject invite = Off(UI("InviteRow", board.transform));
        leaderboard.InviteFriendsRecord = (RectTransform)invite.transform;
        // Sync.instance is read at click time.
        Click("InviteFriendsButton", invite.transform, () => Sync.instance.InviteFriends());
    }

    static GameObject RateMenu()
    {
        GameObject menu = UI("RateMenu", null, typeof(RateButtons));
        RateButtons rate = Get<RateButtons>(menu);
        Click("RateNowButton", menu.transform, rate.RateNow);
        Click("RateLaterButton", menu.transform, rate.RemindLater);
        Click("RateNeverButton", menu.transform, rate.NotRate);
        return Prefab(menu);
    }

    // ---- the flying world ----

    static GameObject Player(int balloon, GameObject boom)
    {
        GameObject player = Obj("Player", null, typeof(Rigidbody2D), typeof(PolygonCollider2D), typeof(SpriteRenderer), typeof(Dissipation), typeof(AudioListener));
        player.tag = "Player";
        Sprite(player, 1, 1);
        // The polygon collider is sized 1 by 0.8, narrower in height than the 1 by 1 sprite.
        Get<PolygonCollider2D>(player).size = new Vector2(1, 0.8f);
        Animate(player, Clip("Fly", 1, true));
        GameObject fire = Off(Sprite(Obj("Fire", player.transform), 0.4f, 0.4f));
        GameObject zone = Obj("NearMissZone", player.transform, typeof(DistanceBonusDetect));
        // The near-miss zone is on layer 11, and obstacles are put on layer 10.
        zone.layer = 11;
        // A 4 by 3 trigger box around the player.
        Collider<BoxCollider2D>(zone, 4, 3, true);
        GameObject wow = Off(Label("Wow", zone.transform, "Wow!").gameObject);
        wow.AddComponent<DeactivatorMenu>();
        // Wow hides itself through Deactivator at 1 s, the same way panels do.
        Animate(wow, Clip("Wow", 1, false, (1, "Deactivator")));
        Get<DistanceBonusDetect>(zone).wowText = wow;

        PlayerController pc = player.AddComponent<PlayerController>();
        pc.fire = fire;
        pc.boomObject = boom;
        pc.baseForceUp = 15;
        pc.baseForceDown = 8;
        pc.forceUpMultiplicate = 1;
        pc.forceDownMultiplicate = 0.5f;
        pc.baseStartFuel = 100;
        pc.startFuelMultiplicate = 20;
        pc.baseFuelPerFrame = 0.1f;
        pc.fuelPerFrameMultiplicate = 0.01f;
        pc.fuelFromJerrican = 0.25f;
        pc.decreasePowerWithHeight = 20;
        pc.decreasePowerWithHeightPower = 30;
        // The fade-out and fade-in times are both 0.05, set through a chained assignment.
        pc.audioFadeOutTime = pc.audioFadeInTime = 0.05f;
        pc.percentInterectableScreen = 0.85f;
        pc.baseShieldTime = pc.baseMagnetTime = pc.baseCoinsX2Time = 5;
        pc.shieldTimeMultiplicate = pc.magnetTimeMultiplicate = pc.coinsX2TimeMultiplicate = 1;
        Transform sounds = Obj("Sounds", player.transform).transform;
        pc.coinSound = Get<AudioSource>(Obj("CoinSound", sounds, typeof(AudioSource)));
        pc.fireSound = Get<AudioSource>(Obj("FireSound", sounds, typeof(AudioSource)));
        pc.bonusSound = Get<AudioSource>(Obj("BonusSound", sounds, typeof(AudioSource)));
        pc.fuelSound = Get<AudioSource>(Obj("FuelSound", sounds, typeof(AudioSource)));
        // Each player's sprite is named after its Balloon enum value, replacing the one Sprite set
        // above.
        Get<SpriteRenderer>(player).sprite = new Sprite(((SaveLoadData.Balloon)balloon).ToString());
        return Prefab(player);
    }

    static GameObject Boom()
    {
        GameObject boom = Obj("Boom", null, typeof(AudioSource), typeof(DestroyAfterAnimation), typeof(PlayAudioFromAnimation), typeof(SoundFading));
        Animate(boom, Clip("Explosion", 0.6f, false, (0, "PlayAudio"), (0.6f, "Destroy")));
        Get<PlayAudioFromAnimation>(boom).audioSource = Get<AudioSource>(boom);
        SoundFading fading = Get<SoundFading>(boom);
        fading.audioSource = Get<AudioSource>(boom);
        fading.startAfter = 0.2f;
        fading.speed = 0.05f;
        return Prefab(boom);
    }

    /// <summary>Something that flies in from the right and leaves at the left edge.</summary>
    static GameObject Mover(string name, string tag, float width, float height, float speed, float minY, float maxY)
    {
        // Every mover gets an EnemyController and an ObjectWithBoundary and ends its path at x
        // -10.
        GameObject go = Obj(name, null, typeof(EnemyController), typeof(ObjectWithBoundary));
        go.tag = tag;
        Sprite(go, width, height);
        EnemyController enemy = Get<EnemyController>(go);
        enemy.baseSpeed = speed;
        enemy.endPointX = -10;
        enemy.rangePositionY = new Vector2(minY, maxY);
        return go;
    }

    static GameObject Obstacle(string name, string tag, float width, float height)
    {
        // Obstacles move at speed 4 and get a y range from -45 to 30.
        GameObject go = Mover(name, tag, width, height, 4, -45, 30);
        go.layer = 10;
        go.AddComponent<Dissipation>();
        go.AddComponent<AudioSource>();
        Collider<PolygonCollider2D>(go, width, height, false);
        return go;
    }

    static GameObject Pickup(string name, float size, float minY)
    {
        // Pickups are tagged with their own name and get a y range from minY up to -38.
        GameObject go = Mover(name, name, size, size, 4, minY, -38);
        Collider<BoxCollider2D>(go, size, size, true);
        go.AddComponent<DestroyAfterAnimation>();
        // FadeOut ends by firing Destroy at 0.3 s.
        Animate(go, Clip("Idle", 1, true), Clip("FadeOut", 0.3f, false, (0.3f, "Destroy")));
        return Prefab(go);
    }

    static Spawner.SpawnableGO[] Chances(params (GameObject go, int chance)[] items)
    {
        return items.Select(i => new Spawner.SpawnableGO { gameObject = i.go, spawnChance = i.chance }).ToArray();
    }

    static void World()
    {
        for (int i = 1; i <= 3; i++) Obj("Particle" + i, null, typeof(ParticleSystem));

        Spawner obstacles = Get<Spawner>(Obj("ObstacleSpawner", null, typeof(Spawner)));
        GameObject big = Obstacle("BigAirplane", "BigAirplane", 4, 2);
        Shaker shaker = big.AddComponent<Shaker>();
        shaker.waitTime = 0.5f;
        shaker.test = 1;
        // Plane gets spawnChance 3 and BigAirplane 1, with the Shaker added before BigAirplane is
        // registered.
        obstacles.generalGO = Chances((Prefab(Obstacle("Plane", "Untagged", 2, 1)), 3), (Prefab(big), 1));
        obstacles.locationGO = new Spawner.LocationGO[0];
        obstacles.spawnValues = new Vector2(9, 0);
        obstacles.startWait = 2;
        obstacles.increscentSpeed = 0.1f;
        obstacles.minWaveWait = 1;
        obstacles.maxWaveWait = 3;
        obstacles.distanceBetweenObjects = 1;
        obstacles.isSameObjectSpawn = true;

        CoinsAndBonusSpawner coins = Get<CoinsAndBonusSpawner>(Obj("CoinSpawner", null, typeof(CoinsAndBonusSpawner)));
        GameObject coin = Pickup("Coin", 0.5f, -46.5f);
        coin.AddComponent<CoinController>();
        coins.generalGO = Chances((coin, 1));
        coins.locationGO = new Spawner.LocationGO[0];
        // Three bonus pickups share one size and range, 0.8 and -46.
        coins.bonuses = new[] { Pickup("Magnet", 0.8f, -46), Pickup("CoinsX2", 0.8f, -46), Pickup("Shield", 0.8f, -46) };
        coins.spawnValues = new Vector2(9, 0);
        coins.startWait = 0.3f;
        coins.minWaveWait = 0.4f;
        coins.maxWaveWait = 1;
        coins.distanceBetweenObjects = 0.3f;
        coins.isSameObjectSpawn = true;
        coins.startBonusWait = 4;
        coins.minBonusWait = 6;
        coins.maxBonusWait = 12;

        GroundSpawner ground = Get<GroundSpawner>(Obj("GroundSpawner", null, typeof(GroundSpawner)));
        ground.generalGO = new Spawner.SpawnableGO[0];
        // One ground prefab per location, named after the Location value, tagged Ground and fixed
        // at y -49.
        ground.locationGO = Enumerable.Range(0, locations)
            .Select(i => new Spawner.LocationGO { gameObjects = Chances((Prefab(Mover("Ground" + (Location)i, "Ground", 4, 2, 4, -49, -49)), 1)) }).ToArray();
        // One fuel prefab per location, in the same enum order.
        ground.fuels = Enumerable.Range(0, locations).Select(i => Fuel((Location)i)).ToArray();
        ground.spawnValues = new Vector2(9, -49);
        ground.minWaveWait = 0.1f;
        ground.maxWaveWait = 0.2f;
        ground.distanceBetweenObjects = -4;
        ground.isSameObjectSpawn = true;
        ground.startFuelWait = 3;
        ground.minFuelWait = 5;
        ground.maxFuelWait = 10;
        // A 40-wide trigger at y -49, tagged Ground like the ground movers.
        GameObject floor = At(Obj("Floor", null), 0, -49);
        floor.tag = "Ground";
        Collider<BoxCollider2D>(floor, 40, 2, true);

        // A kinematic trigger 94 tall at x -8.5.
        GameObject destroyer = At(Obj("Destroyer", null, typeof(Destroy), typeof(Rigidbody2D)), -8.5f, 0);
        Get<Rigidbody2D>(destroyer).isKinematic = true;
        Collider<BoxCollider2D>(destroyer, 1, 94, true);

        LayerController clouds = Get<LayerController>(Obj("Clouds", null, typeof(LayerController)));
        GameObject cloud = Prefab(Sprite(Obj("Cloud", null), 3, 1));
        // Every location shares the same single cloud prefab.
        clouds.levelGO = Enumerable.Range(0, locations).Select(i => new LayerController.LocationGO { gameObjects = new[] { cloud } }).ToArray();
        clouds.speed = 0.5f;
        clouds.endPointX = -15;
        clouds.instantable = true;
        clouds.startPoint = new Vector3(12, -38, 0);
        clouds.multiplicateChangeLevel = 4;

        GameObject hills = Obj("Hills", null, typeof(LayerController), typeof(LayerInstantiator));
        LayerController hillLayer = Get<LayerController>(hills);
        hillLayer.speed = 0.8f;
        hillLayer.endPointX = -15;
        hillLayer.multiplicateChangeLevel = 4;
        hillLayer.levelGO = new LayerController.LocationGO[0];
        LayerInstantiator instantiator = Get<LayerInstantiator>(hills);
        instantiator.pointWhenNeedInstance = new Vector2(8, 0);
        instantiator.distanceRange = new Vector2(3, 6);
        // Builds one hill prefab per location.
        instantiator.locationObjects = Enumerable.Range(0, locations)
            .Select(i => new LayerInstantiator.GameObjectList { objects = new[] { Prefab(Sprite(Obj("Hill" + i, null), 4, 2)) } }).ToArray();
        // One hill already placed under Hills at y -47.
        At(Sprite(Obj("Hill", hills.transform), 4, 2), 0, -47);

        Get<Paralax>(Sprite(Obj("Sky", null, typeof(Paralax)), 12, 20)).coeficient = 0.5f;

        TimeSpawner birds = Get<TimeSpawner>(Obj("Birds", null, typeof(TimeSpawner)));
        // Birds move at speed 2 between y -46 and -38, and tweet every 2 to 5 s.
        GameObject bird = Mover("Bird", "Untagged", 0.5f, 0.3f, 2, -46, -38);
        bird.AddComponent<AudioSource>();
        Animate(bird, Clip("Flap", 0.5f, true));
        StopAnimation stop = bird.AddComponent<StopAnimation>();
        stop.resumeActive = true;
        PlayAudioWithTimer tweet = bird.AddComponent<PlayAudioWithTimer>();
        tweet.audioSource = Get<AudioSource>(bird);
        tweet.waitTimeMin = 2;
        tweet.waitTimeMax = 5;
        birds.gameObjects = new[] { Prefab(bird) };
        birds.spawnValues = new Vector3(9, -46, 0);
        birds.spawnerAreaSize = new Vector2(1, 8);
        birds.goCount = 2;
        birds.waveWait = 5;
        birds.timeMode = true;

        GameObject weather = Obj("Weather", null, typeof(ParticleSystem), typeof(StopParticles));
        StopParticles particles = Get<StopParticles>(weather);
        // Three flags set through one chained assignment.
        particles.startGameActive = particles.mainMenuActive = particles.resumeActive = true;
        particles.particleSystems = new[] { Get<ParticleSystem>(weather) };
    }

    static GameObject Fuel(Location location)
    {
        GameObject fuel = Mover("Fuel" + location, "Untagged", 1, 1, 4, -49, -49);
        // The jerrican is a child 4.5 units above the ground-level root. The child carries the
        // Fuel tag and trigger, and the root stays Untagged.
        GameObject can = At(Sprite(Obj("Jerrican", fuel.transform), 0.8f, 0.8f), 0, 4.5f);
        can.tag = "Fuel";
        Collider<BoxCollider2D>(can, 0.8f, 0.8f, true);
        return Prefab(fuel);
    }
}

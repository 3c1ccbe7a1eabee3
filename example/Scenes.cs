/*
 * Builds each scene's objects in code and registers a builder per scene name with Engine.AddScene.
 * Obj creates named, optionally parented and optionally inactive objects, and Prefab passes a bare
 * object through Engine.Prefab. Builders then wire component fields directly to the objects they
 * make. Menu puts the persistent managers on one root and the panels on a separate "Menu" root.
 * Every single-player stage and "Multiplayer" share Run, which differs only in adding a second
 * player and match components.
 */
using GameSparks.Core;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The scenes, built in code from the game's real components. Art, sounds and animations are blank
/// placeholders; object names are those the scripts use.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Program loads "Logo" first, right after Register.
        Engine.AddScene("Logo", Logo);
        Engine.AddScene("Main", Menu);
        // The lambda ignores the stage name, so all six scenes build identical objects.
        foreach (string stage in new[] { "Game", "Stage_1", "Stage_2", "Stage_3", "Stage_4", "Stage_5" })
            Engine.AddScene(stage, () => Run(false));
        // Same builder as the stages, plus a second stick man and the match components.
        Engine.AddScene("Multiplayer", () => Run(true));
    }

    /// <summary>
    /// Parents without keeping world position, so the parent's placement applies to the child's
    /// local position. Active is set after parenting; objects made with active false stay switched
    /// off until a script or a "send X SetActive true" command turns them on.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Builders hand the object returned by Engine.Prefab to prefab fields.
    /// </summary>
    static GameObject Prefab(string name) { return Engine.Prefab(new GameObject(name)); }
    static Text Label(string name, GameObject parent, bool active = true) { return Obj(name, parent, active).AddComponent<Text>(); }

    /// <summary>
    /// The BoxCollider2D gives every tagged object a collider; the hit and trigger commands find
    /// their other party by tag.
    /// </summary>
    static GameObject Tagged(string name, string tag, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.tag = tag;
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    static void Logo()
    {
        GameObject logo = Obj("Logo");
        logo.AddComponent<Animator>();
        PrinoroLogo script = logo.AddComponent<PrinoroLogo>();
        // The script's canvas field is the logo object itself, with UP and DOWN as its children.
        script.MainCanvas = logo;
        script.UP = Obj("UP", logo);
        script.DOWN = Obj("DOWN", logo);
    }

    static void Menu()
    {
        // The menu's root stays across scenes; a copy built when Main loads again removes itself.
        GameObject root = Obj("BaseSceneManager");
        // BaseSceneManager's Awake keeps this root with DontDestroyOnLoad, so everything added to
        // root below lives across scenes with it, or is destroyed along with a later duplicate
        // root.
        BaseSceneManager manager = root.AddComponent<BaseSceneManager>();
        manager.Loading = Obj("Loading", root, false);
        manager.NewLevel = Obj("NewLevel", root, false);
        manager.NewLevelText = Label("Level", manager.NewLevel);
        manager.RatePanel = Obj("RatePanel", root, false);
        manager.RatePanel.AddComponent<RatePanel>();
        manager.RewardedButton = Obj("RewardedButton", root, false);
        // The reward popup is a hidden GameMessage panel under the root.
        manager.PlayerRewarded = Message("PlayerRewarded", root);
        manager.OfferGift = Obj("OfferGift", root);
        Outfit(root);
        Achievements(root);
        // The in-process backend stands for GameSparks' preview stage, whose label the game draws.
        GameSparksSettings.PreviewBuild = true;
        // The backend components sit on the persistent root. GameSparksLogic's sign-in callback
        // calls DailyRewardManager.instance, which DailyReward below adds to the same root.
        root.AddComponent<GameSparksUnity>();
        root.AddComponent<GameSparksLogic>();
        // FyberUnity's settings field receives the Settings component of the new "Settings" panel.
        root.AddComponent<FyberUnity>().settings = SoundSettings(root);
        DailyReward(root);

        // Nothing here keeps "Menu" across scenes, so its panels are built anew whenever Main
        // loads.
        GameObject menu = Obj("Menu");
        ChangeNameScript name = Obj("NamePanel", menu).AddComponent<ChangeNameScript>();
        // Reachable as "Menu/NamePanel/Confirm" with a slash path.
        name.ConfirmButton = Obj("Confirm", name.gameObject).AddComponent<Button>();
        name.Cancel = Obj("Cancel", name.gameObject);
        Stages(menu);
        // Animator and SocialManager both go on the same "Social" object.
        Obj("Social", menu).AddComponent<Animator>().gameObject.AddComponent<SocialManager>();
        Shop(menu);
        Obj("Banner", menu).AddComponent<BannerPanel>().showOnEnable = true;
        GameObject badges = Obj("AchievementsPanel", menu, false);
        // Each badge object is named after its ID, so "show ach_quiet" finds it even though the
        // panel starts inactive.
        foreach (string id in new[] { "ach_quiet", "ach_loser", "ach_stylish" })
        {
            AchievementItem badge = Obj(id, badges).AddComponent<AchievementItem>();
            badge.ID = id;
            badge.Star = Obj("Star", badge.gameObject).AddComponent<Image>();
            badge.Reward = Obj("Reward", badge.gameObject);
        }
        SmallComponents(menu);
    }

    /// <summary>
    /// Returns the popup object rather than the GameMessage component; the popup and both fields
    /// start hidden.
    /// </summary>
    static GameObject Message(string name, GameObject parent)
    {
        GameObject popup = Obj(name, parent, false);
        popup.AddComponent<Animator>();
        popup.AddComponent<Panel>();
        GameMessage message = popup.AddComponent<GameMessage>();
        message.Field1 = Obj("Field1", message.gameObject, false);
        message.Field2 = Obj("Field2", message.gameObject, false);
        return message.gameObject;
    }

    static void Outfit(GameObject root)
    {
        // StickOutfit goes on the persistent root; its UI object gets seven child anchors for
        // head, eyes, mouth, hands and shoes.
        StickOutfit outfit = root.AddComponent<StickOutfit>();
        StickManUI ui = Obj("StickManUI", root).AddComponent<StickManUI>();
        ui.HeadPos = Obj("HeadPos", ui.gameObject).transform;
        ui.EyePos = Obj("EyePos", ui.gameObject).transform;
        ui.MouthPos = Obj("MouthPos", ui.gameObject).transform;
        ui.HandsPos_R = Obj("HandsPos_R", ui.gameObject).transform;
        ui.HandsPos_L = Obj("HandsPos_L", ui.gameObject).transform;
        ui.ShoesPos_R = Obj("ShoesPos_R", ui.gameObject).transform;
        ui.ShoesPos_L = Obj("ShoesPos_L", ui.gameObject).transform;
        outfit._StickManUI = ui.gameObject;
        // Each slot gets a prefab list and a sprite list with the same IDs in the same order: head
        // index 1 is "Mask" and "MaskSprite", both with ID "0002" and mask set.
        outfit.Head_Prefabs = new[] { Item("Cap", "0001"), Item("Mask", "0002", mask: true) };
        outfit.Eye_Prefabs = new[] { Item("Glasses", "1001") };
        outfit.Mouth_Prefabs = new[] { Item("Smile", "2001") };
        outfit.Hand_Prefabs = new[] { Item("Rose", "3003", pair: true) };
        outfit.Shoes_Prefabs = new[] { Item("Boots", "4001", pair: true) };
        outfit.Head_PrefabsSprite = new[] { Item("CapSprite", "0001"), Item("MaskSprite", "0002", mask: true) };
        outfit.Eye_PrefabsSprite = new[] { Item("GlassesSprite", "1001") };
        outfit.Mouth_PrefabsSprite = new[] { Item("SmileSprite", "2001") };
        outfit.Hand_PrefabsSprite = new[] { Item("RoseSprite", "3003", pair: true) };
        outfit.Shoes_PrefabsSprite = new[] { Item("BootsSprite", "4001", pair: true) };
    }

    /// <summary>
    /// Pair items get two children with L and R suffixes, e.g. "RoseL" and "RoseR".
    /// </summary>
    static GameObject Item(string name, string id, bool mask = false, bool pair = false)
    {
        GameObject prefab = Prefab(name);
        ItemInfo info = prefab.AddComponent<ItemInfo>();
        info.ID = id;
        info.Mask = mask;
        if (pair)
        {
            info.LeftPart = Obj(name + "L", prefab);
            info.RightPart = Obj(name + "R", prefab);
        }
        return prefab;
    }

    static void Achievements(GameObject root)
    {
        AchievementManager achievements = root.AddComponent<AchievementManager>();
        // The sprites are named so Format prints them by name.
        achievements.UnlockedAchievement = new Sprite { name = "Unlocked" };
        achievements.LockedAchievement = new Sprite { name = "Locked" };
        achievements.AllSceneCanvas = Obj("AllSceneCanvas", root).transform;
        // The popup prefab holds Name and Amount labels. AllSceneCanvas is a child of the
        // persistent root.
        GameObject popup = Prefab("AchievementPopup");
        popup.AddComponent<Animator>();
        AchievementUnlcokedNotification notification = popup.AddComponent<AchievementUnlcokedNotification>();
        notification.Name = Label("Name", popup);
        notification.Amount = Label("Amount", popup);
        achievements.AchPrefab = popup;
    }

    static Settings SoundSettings(GameObject root)
    {
        GameObject panel = Obj("Settings", root);
        panel.AddComponent<Animator>();
        Settings settings = panel.AddComponent<Settings>();
        // The mixers are named so Show prints them by name.
        settings.Music = new AudioMixer { name = "Music" };
        settings.SFX = new AudioMixer { name = "SFX" };
        settings.MusicMute = Obj("MusicMute", panel).AddComponent<Image>();
        settings.SFXMute = Obj("SFXMute", panel).AddComponent<Image>();
        return settings;
    }

    static void DailyReward(GameObject root)
    {
        GameObject button = Obj("DailyReward", root);
        // The button's Animator starts disabled.
        button.AddComponent<Animator>().enabled = false;
        DailyRewardManager daily = button.AddComponent<DailyRewardManager>();
        daily.Marker = Obj("Marker", button, false);
        daily.DailyRewardPanel = Obj("DailyRewardPanel", button, false);
        daily.DailyRewardPanel.AddComponent<Animator>();
        daily.DailyRewardPanel.AddComponent<Panel>();
        GameObject list = Obj("DailyRewardList", daily.DailyRewardPanel);
        list.AddComponent<RectTransform>();
        daily.DailyRewardList = list.transform;
        // Seven items, Day1 to Day7, each knowing its day number and holding a hidden Check and
        // TakeButton.
        for (int day = 1; day <= 7; day++)
        {
            DailyRewardItem item = Obj("Day" + day, list).AddComponent<DailyRewardItem>();
            item.Day = day;
            item.Check = Obj("Check", item.gameObject, false);
            item.TakeButton = Obj("TakeButton", item.gameObject, false);
        }
        daily.Successfully = Message("Successfully", button);
        // RewardTimer and its Text field share one hidden object.
        daily.timer = Obj("RewardTimer", button, false).AddComponent<RewardTimer>();
        daily.timer.timerField = daily.timer.gameObject.AddComponent<Text>();
    }

    static void Stages(GameObject menu)
    {
        GameObject panel = Obj("Stages", menu);
        panel.AddComponent<Animator>();
        panel.AddComponent<Panel>();
        StagesRun stages = panel.AddComponent<StagesRun>();
        stages.scrollSnap = Obj("ScrollSnap", panel).AddComponent<ScrollSnap>();
        // Six pages named after the six single-player scenes go under ScrollSnap, while Stages
        // holds five lock objects, Lock1 to Lock5, one fewer than the pages.
        foreach (string page in new[] { "Game", "Stage_1", "Stage_2", "Stage_3", "Stage_4", "Stage_5" }) Obj(page, stages.scrollSnap.gameObject);
        stages.Stages = new GameObject[5];
        for (int i = 0; i < 5; i++) stages.Stages[i] = Obj("Lock" + (i + 1), panel);
        stages.Level = Label("Level", panel);
        stages.LevelPanel = Obj("LevelPanel", panel, false);
    }

    static void Shop(GameObject menu)
    {
        GameObject shop = Obj("Shop", menu);
        ShopManager manager = shop.AddComponent<ShopManager>();
        // The remove_ads and double_jump codes reappear below as the bundle values of the two
        // RemoveItemIfBought items.
        manager.Products = new[] { "coins_500", "remove_ads", "double_jump" };
        shop.AddComponent<ShopInit>().shopManager = manager;
        RemoveItemIfBought removeAds = Obj("RemoveAdsItem", shop).AddComponent<RemoveItemIfBought>();
        removeAds.ID = "removeAds";
        removeAds.bundle = "remove_ads";
        RemoveItemIfBought doubleJump = Obj("DoubleJumpItem", shop).AddComponent<RemoveItemIfBought>();
        doubleJump.ID = "djump";
        doubleJump.bundle = "double_jump";
        OfferTimer offer = Obj("Offer", shop).AddComponent<OfferTimer>();
        offer.Timer = 90061;
        offer.timerField = offer.gameObject.AddComponent<Text>();
    }

    static void SmallComponents(GameObject menu)
    {
        Obj("Panel", menu).AddComponent<Animator>().gameObject.AddComponent<Panel>();
        // This GameMessage is switched on at once; Message builds every popup hidden.
        Message("GameMessage", menu).SetActive(true);
        Obj("BackPanelScript", menu).AddComponent<Animator>().gameObject.AddComponent<BackPanelScript>();
        Obj("SaveCityID", menu).AddComponent<SaveCityID>();
        Obj("Links", menu).AddComponent<TextPic>().gameObject.AddComponent<testHref>();
        Obj("Accordion", menu).AddComponent<UnityEngine.UI.Extensions.Accordion>();
        Obj("Outline", menu).AddComponent<SpriteRenderer>().gameObject.AddComponent<SpriteOutline>();
        // The emitter holds the Bubble prefab, which carries a Rigidbody2D and the bubble script.
        GameObject bubble = Prefab("Bubble");
        bubble.AddComponent<Rigidbody2D>();
        bubble.AddComponent<bubble>();
        Obj("BubbleEmitter", menu).AddComponent<bubbleEmitter>().bubble = bubble;
        GameObject thrown = Obj("Throw", menu);
        thrown.AddComponent<Rigidbody2D>();
        Throw toss = thrown.AddComponent<Throw>();
        toss.Xcord = new Vector2(1, 3);
        toss.Ycord = new Vector2(2, 4);
        // pos is the "Pivot" child of the thrown object.
        toss.pos = Obj("Pivot", thrown).transform;
        ArmTrigger arm = Obj("Arm", menu).AddComponent<ArmTrigger>();
        // Arm gets children "target" and "Home"; only Home is assigned, to arm.home.
        Obj("target", arm.gameObject);
        arm.home = Obj("Home", arm.gameObject).transform;
    }

    /// <summary>A run: "Game" and "Stage_1" to "Stage_5" alone, "Multiplayer" as a race of two.</summary>
    static void Run(bool multiplayer)
    {
        GameObject managerObject = Obj("RunManager");
        // One manager object holds RunManager and Revive, and also MatchManager and
        // GameSparksRTUnity in a race.
        RunManager run = managerObject.AddComponent<RunManager>();
        Revive revive = managerObject.AddComponent<Revive>();
        run.Multiplayer = multiplayer;

        GameObject camera = Obj("MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CamAspect>();
        // CameraFollow is added disabled; CamAspect on the same object records it as MainCam in
        // its Awake.
        camera.AddComponent<CameraFollow>().enabled = false;

        GameObject canvas = Obj("Canvas");
        run.Canvas = canvas.transform;
        run.ScoreT = Label("Score", canvas);
        run.ComboT = Label("Combo", canvas);
        run.CoinsT = Label("Coins", canvas);
        run.YouFailed = Obj("YouFailed", canvas, false);
        // The count prefab has a Text and a disabled Animator.
        run.CountPrefab = Prefab("Count");
        run.CountPrefab.AddComponent<Text>();
        run.CountPrefab.AddComponent<Animator>().enabled = false;
        // Each result label starts hidden, with a hidden Reward child holding an Amount label.
        run.Multip_P1 = Result("Multip_P1", canvas);
        run.Multip_P2 = Result("Multip_P2", canvas);

        GameObject back = Obj("BackPanel", canvas, false);
        back.AddComponent<Animator>();
        back.AddComponent<BackPanelScript>();
        // RunManager and Revive share this one back panel.
        run.BackPanel = revive.BackPanel = back;
        revive.ReviveButton = Obj("ReviveButton", back).AddComponent<Button>();
        revive.Confirm = Obj("Confirm", back, false);
        revive.CostText = Label("CostText", revive.Confirm);
        revive.AdContainer = Obj("AdContainer", back);
        Label("Label", revive.AdContainer);
        revive.DiamondsContainer = Obj("DiamondsContainer", back);

        GameObject world = Obj("World");
        revive.Parent = world.transform;
        // The main player lives under World; in a race the second man is built with MainPlayer
        // false.
        run.controller = StickMan("StickMan", world, true);
        if (multiplayer)
        {
            run.controller2 = StickMan("StickMan2", world, false);
            MatchManager match = managerObject.AddComponent<MatchManager>();
            // MatchManager's field points to the GameSparksRTUnity on the same object; "packet"
            // commands reach GameSparksRTUnity.Deliver.
            match.gameSparksRTUnity = managerObject.AddComponent<GameSparksRTUnity>();
            match.ScoreText1 = Label("P1Score", canvas);
            match.ScoreText2 = Label("P2Score", canvas);
        }
        // A separate stick man with no parent, passed to Engine.Prefab, with its own Blood prefab;
        // it is not the one in World.
        revive.StickPrefab = Engine.Prefab(StickMan("StickMan", null, true).gameObject);

        TutorialPanel tutorial = Obj("TutorialPanel", canvas, false).AddComponent<TutorialPanel>();
        tutorial.Left = Obj("Left", tutorial.gameObject, false);
        tutorial.Right = Obj("Right", tutorial.gameObject, false);
        // The tutorial refers to the main player's object.
        tutorial.StickManController = run.controller.gameObject;
        run.TutorialPanel = tutorial.gameObject;

        run.Parent = Obj("Blocks");
        // Arguments after the name are name and tag pairs: BlockA gets Coin tagged "Coins", Spike
        // tagged "spike" and Crate tagged "crate". BlockB gets Glass tagged "Glass", Danger tagged
        // "Danger" and a coin.
        run.Blocks = new[] { Block("BlockA", "Coin", "Coins", "Spike", "spike", "Crate", "crate"), Block("BlockB", "Glass", "Glass", "Danger", "Danger", "Coin", "Coins") };
        run.GlassPrefab = Prefab("GlassShards");
        run.GlassPrefab.AddComponent<GlassExplosion>();

        GameObject ground = Obj("Ground");
        // Three tiles at x 0, 20 and 40 and y -2, each tagged "ground" and scrolled by
        // GroundScroll.
        for (int i = 0; i < 3; i++)
        {
            GameObject tile = Tagged("Tile" + i, "ground", ground);
            tile.transform.position = new Vector3(i * 20, -2);
            tile.AddComponent<GroundScroll>();
        }
    }

    static Text Result(string name, GameObject canvas)
    {
        Text result = Label(name, canvas, false);
        Label("Amount", Obj("Reward", result.gameObject, false));
        return result;
    }

    static GameObject Block(string name, params string[] children)
    {
        GameObject block = Prefab(name);
        block.AddComponent<ScrollBlocks>();
        // Every block also gets a "Ground" child tagged "ground" at its origin.
        Tagged("Ground", "ground", block);
        // The list must hold whole pairs. i steps by 2 and the x offset is i * 3, so the three
        // children sit at x 0, 6 and 12.
        for (int i = 0; i < children.Length; i += 2)
        {
            GameObject child = Tagged(children[i], children[i + 1], block);
            child.transform.localPosition = new Vector3(i * 3, 0);
            // Only children tagged "Coins" get a Coin component.
            if (child.tag == "Coins") child.AddComponent<Coin>();
        }
        return block;
    }

    static StickManController StickMan(string name, GameObject parent, bool main)
    {
        GameObject man = Obj(name, parent);
        man.AddComponent<Animator>();
        man.AddComponent<Rigidbody2D>();
        man.AddComponent<AudioSource>();
        StickManController controller = man.AddComponent<StickManController>();
        controller.MainPlayer = main;
        // JumpForce 60 and four body sounds, all blank clips.
        controller.JumpForce = 60;
        controller.BodySounds = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
        // One Blood prefab per man, shared by its head and body.
        GameObject blood = Prefab("Blood");
        StickPart head = Part("Head", man, controller, blood);
        StickPart body = Part("Body", man, controller, blood);
        controller.Head = head.gameObject;
        controller.Body = body.GetComponent<Rigidbody2D>();
        // Head's joint first, then the body's.
        controller.joints = new[] { head.GetComponent<HingeJoint2D>(), body.GetComponent<HingeJoint2D>() };
        StkcmanSpriteOutfit outfit = man.AddComponent<StkcmanSpriteOutfit>();
        // Head, eye and mouth anchors go under Head; hand and foot anchors go under Body.
        outfit.HeadPos = Obj("HeadPos", head.gameObject).transform;
        outfit.EyePos = Obj("EyePos", head.gameObject).transform;
        outfit.MouthPos = Obj("MouthPos", head.gameObject).transform;
        outfit.HandR_Pos = Obj("HandR", body.gameObject).transform;
        outfit.HandL_Pos = Obj("HandL", body.gameObject).transform;
        outfit.ShoesR_Pos = Obj("FootR", body.gameObject).transform;
        outfit.ShoesL_Pos = Obj("FootL", body.gameObject).transform;
        return controller;
    }

    static StickPart Part(string name, GameObject man, StickManController controller, GameObject blood)
    {
        GameObject go = Obj(name, man);
        // Kinematic bodies, each with a hinge, a collider, an audio source and five blank sounds.
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        go.AddComponent<HingeJoint2D>();
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<AudioSource>();
        StickPart part = go.AddComponent<StickPart>();
        part.controller = controller;
        part.Sounds = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
        part.Blood = blood;
        return part;
    }
}

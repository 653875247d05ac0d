// Builds each scene's objects in code, as Unity would load them from the scene files: the names, tags, prefabs and
// wired fields that the scripts look up, with blank sprites for the art and the sounds on one AudioManager.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Build is the engine's SceneBuilder: Engine.Load calls it with a BuildList name after the old
/// scene's root objects are destroyed, and everything made here belongs to the new scene. BuildList
/// holds 66 names: Splash, MainMenu and LevelMenu at 0 to 2, "Level n" at n + 2, then
/// LevelSelection, Loading and GamePlay at 63 to 65.
/// </summary>
public static class Scenes
{
    // Build index minus two is the level number.
    public static readonly string[] BuildList = new[] { "Splash", "MainMenu", "LevelMenu" }
        .Concat(Enumerable.Range(1, 60).Select(n => "Level " + n))
        .Concat(new[] { "LevelSelection", "Loading", "GamePlay" }).ToArray();

    static readonly Color[] colors = { new Color(1, 0.5f, 0), new Color(0, 1, 0), new Color(0, 0.5f, 1) };

    /// <summary>
    /// Every scene starts with a camera tagged MainCamera; Camera.main finds it by that tag, and
    /// pointer input needs Camera.main. LevelMenu and LevelSelection match no case and fall through
    /// to LevelMenu(), because neither starts with "Level " with its space.
    /// </summary>
    public static void Build(string scene)
    {
        GameObject camera = Make("Camera", 0, 0, null, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        if (scene == "Splash")
        {
            Add<LoadScence>(Make("LoadScence"), ("WaitTime", 2f), ("ScenceName", "MainMenu"));
        }
        else if (scene == "Loading")
        {
            Make("loading").AddComponent<loading>();
        }
        else if (scene == "MainMenu")
        {
            MainMenu();
        }
        else if (scene == "GamePlay")
        {
            GamePlay();
        }
        else if (scene.StartsWith("Level "))
        {
            Level(camera);
        }
        else
        {
            LevelMenu();
        }
    }

    static void MainMenu()
    {
        Sounds();
        Smoky();
        Sprite("BG", 0, 0, null, "BG");
        Sprite("PowerPlane", -5, 3);
        Sprite("Goal", 0, -3, null, "Goal").AddComponent<BoxCollider2D>().isTrigger = true;
        Make("btnPlay", 0, -4.2f).AddComponent<BoxCollider2D>();
        // The menu ball carries both MainMenuScript and MainMenuBall, with a collider so taps can
        // pick it. The goal is a trigger, so touching it sends OnTriggerEnter2D rather than
        // OnCollisionEnter2D.
        GameObject ball = Sprite("MenuBall", 0, 1);
        ball.AddComponent<CircleCollider2D>();
        ball.AddComponent<Rigidbody2D>();
        Add<MainMenuScript>(ball, ("BG", new[] { Blank("BG1"), Blank("BG2"), Blank("BG3") }),
            ("hand", new[] { Hand("Hand1", -0.6f, 1, null), Hand("Hand2", 0.6f, 1, null) }), ("PlanePos", new Vector3(1.5f, 3, 0)));
        Add<MainMenuBall>(ball, ("Effects", Effects()), ("myCol", colors));
    }

    // "LevelMenu" and "LevelSelection": six blocks of ten level holders, a block to a page.
    static void LevelMenu()
    {
        Sounds();
        Smoky();
        ButtonManager buttons = Make("ButtonManager").AddComponent<ButtonManager>();
        UIButton("btnRight", null, buttons, "btnRight");
        UIButton("btnLeft", null, buttons, "btnLeft");
        // One Effects prefab is shared by all sixty level balls.
        GameObject effects = Effects();
        for (int b = 0; b < 6; b++)
        {
            // Blocks are named by their level range, "1-10" to "51-60", and stand 5.625 units
            // apart, the camera's view width, so each page shows one block. The name works because
            // b * 10 + 1 is added as a number before it meets the "-" string.
            GameObject block = Make(b * 10 + 1 + "-" + (b * 10 + 10), b * 5.625f, 0);
            for (int i = 0; i < 10; i++)
            {
                // Holders are named by level number and laid out in two columns at x = ±1.2, in
                // five rows from y = 3.2 stepping down by 1.6. So i = 0 sits at (-1.2, 3.2) and i
                // = 9 at (1.2, -3.2), and integer i / 2 keeps each pair of levels on one row.
                GameObject holder = Make((b * 10 + i + 1).ToString(), i % 2 * 2.4f - 1.2f, 3.2f - i / 2 * 1.6f, block);
                // Each ball has a collider for taps, plus a Label text and a Lock sprite as
                // children. The two hands belong to the holder beside the ball, not to the ball.
                GameObject ball = Sprite("LevelBall", 0, 0, holder);
                Add<LevelSelection>(ball, ("Effects", effects), ("myCol", colors));
                ball.AddComponent<LockedLevels>();
                ball.AddComponent<CircleCollider2D>();
                ball.AddComponent<Rigidbody2D>();
                GameObject label = Make("Label", 0, 0, ball);
                label.AddComponent<MeshRenderer>();
                label.AddComponent<TextMesh>();
                label.AddComponent<SortingScript>();
                Sprite("Lock", 0, 0, ball);
                Hand("Hand1", -0.5f, 0, holder);
                Hand("Hand2", 0.5f, 0, holder);
            }
        }
    }

    // Every level shares one layout; the ball starts at (0, 3) above the goal at (0, -3).
    static void Level(GameObject camera)
    {
        // CameraFollow is bounded to ±2 on both axes. The camera's trigger collider is never
        // picked by pointer input, because Physics2D.At skips objects that carry a Camera.
        Add<CameraFollow>(camera, ("xMax", 2f), ("xMin", -2f), ("yMax", 2f), ("yMin", -2f));
        camera.AddComponent<BoxCollider2D>().isTrigger = true;
        Sounds();
        GameObject effects = Effects(), impact = Prefab("hitImpact");
        impact.AddComponent<ParticleSystem>();
        impact.AddComponent<DestroyParticle>();

        // The offer canvas is a child of the GameManager prefab and starts inactive. Its No and
        // Video buttons call the GameManager component on that prefab.
        GameObject manager = Prefab("GameManager");
        GameObject offer = Make("OfferCanvas", 0, 0, manager);
        offer.AddComponent<Canvas>();
        offer.SetActive(false);
        GameManager gameManager = Add<GameManager>(manager, ("OfferCanvas", offer));
        UIButton("No", offer, gameManager, "btnOfferCanvasNo");
        UIButton("Video", offer, gameManager, "WatchVideoReward");

        // The Ball prefab holds the Player-tagged Circle and its hands. One copy is placed at (0,
        // 3) and named Ball so that commands can reach it, while DeadScript keeps the prefab
        // itself as PlayerPrefab.
        GameObject player = Prefab("Ball");
        GameObject circle = Sprite("Circle512X512", 0, 0, player, "Player");
        circle.AddComponent<CircleCollider2D>();
        circle.AddComponent<Rigidbody2D>();
        Add<PlayerScript>(circle, ("hand", new[] { Hand("Hand1", -0.6f, 0, player), Hand("Hand2", 0.6f, 0, player) }),
            ("Effects", effects), ("myCol", colors), ("GameManager", manager), ("hitImpact", impact));
        Object.Instantiate(player, new Vector3(0, 3, 0), Quaternion.identity).name = "Ball";
        // A 20 by 1 trigger at y = -8, much wider than the 5.625-unit view.
        GameObject dead = Make("DeadZone", 0, -8);
        BoxCollider2D deadBox = dead.AddComponent<BoxCollider2D>();
        deadBox.size = new Vector2(20, 1);
        deadBox.isTrigger = true;
        Add<DeadScript>(dead, ("PlayerPrefab", player));
        // The goal is 2 by 0.5 at (0, -3). Its GoalChild post sits at local (1.2, 0.5), which is
        // world (1.2, -2.5), and carries its own GoalChild tag.
        GameObject goal = Sprite("Goal", 0, -3, null, "Goal");
        goal.AddComponent<BoxCollider2D>().size = new Vector2(2, 0.5f);
        Sprite("GoalChild", 1.2f, 0.5f, goal, "GoalChild").AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 1);

        // The plane prefab gets a Gun child half a unit to the right and 0.3 down.
        // PlanePowerScript receives the powerBall prefab, which comes with its 0.2-radius collider
        // and its hitImpact.
        GameObject powerBall = Prefab("powerBall");
        powerBall.AddComponent<SpriteRenderer>();
        powerBall.AddComponent<CircleCollider2D>().radius = 0.2f;
        powerBall.AddComponent<Rigidbody2D>();
        Add<BallPowerScript>(powerBall, ("hitImpact", impact));
        GameObject plane = Prefab("PowerPlane");
        plane.AddComponent<SpriteRenderer>();
        Make("Gun", 0.5f, -0.3f, plane);
        Add<PlanePowerScript>(plane, ("powerBall", powerBall));
        Make("PowerUpsText").AddComponent<Text>();
        // ButtonManager gets the plane prefab and the LevelNumber text, and btnPower and
        // btnRestart are wired to its btnPower and Restart methods.
        ButtonManager buttons = Add<ButtonManager>(Make("ButtonManager"), ("PowerPlane", plane), ("levelNumber", Make("LevelNumber").AddComponent<Text>()));
        GameObject power = UIButton("btnPower", null, buttons, "btnPower").gameObject;
        Add<TrignometricScale>(power, ("ScaleLimit", new Vector3(0.1f, 0.1f, 0)), ("ScaleFrequency", new Vector3(4, 4, 0)));
        Make("PowerLabel", 0, 0, power).AddComponent<Text>();
        UIButton("btnRestart", null, buttons, "Restart");

        // BG and BG2 share the BG tag, and LevelText, with its TextMesh, hangs 4 units up from
        // BG2.
        Add<BGFlip>(Sprite("BG", 0, 0, null, "BG"), ("bg", Blank("BGFlip")));
        GameObject levelText = Make("LevelText", 0, 4, Sprite("BG2", 0, 0, null, "BG"));
        levelText.AddComponent<MeshRenderer>();
        levelText.AddComponent<TextMesh>();
        levelText.AddComponent<BGTextScript>();
        GameObject gravity = Make("Gravity", 2, 0.5f, null, "Gravity");
        gravity.AddComponent<CircleCollider2D>().isTrigger = true;
        gravity.AddComponent<GravityScript>();
        // The Hat trigger is a child of "Blue hat 1" at (-2, 1.5). "Red hat1" at (2, -1.5) is a
        // bare object with no collider.
        Make("Hat", 0, 0, Make("Blue hat 1", -2, 1.5f), "Hat").AddComponent<CircleCollider2D>().isTrigger = true;
        Make("Red hat1", 2, -1.5f);

        GameObject drag = Sprite("DragBox", -1.5f, -1);
        drag.AddComponent<BoxCollider2D>();
        Add<ObstacleMove>(drag, ("obstacleBG", Sprite("DragBG", 0, 0, drag)), ("xMin", -2f), ("xMax", 2f), ("yMin", -2f), ("yMax", 1f));
        GameObject turn = Sprite("TurnBox", 1.5f, -1);
        turn.AddComponent<BoxCollider2D>();
        turn.AddComponent<ObstacleRotate>();
        GameObject platform = Sprite("Platform", 0, 1.8f);
        // MovingPlatform1 gets its own transform as movingPlatforms, with Pos1 at (-1, 1.8) and
        // Pos2 at (1, 1.8) on either side of it.
        Add<MovingPlatform1>(platform, ("movingPlatforms", platform.transform), ("position1", Make("Pos1", -1, 1.8f).transform),
            ("position2", Make("Pos2", 1, 1.8f).transform), ("smooth", 2f), ("resetTime", 2f));
        GameObject lift = Sprite("Lift", 2.2f, -3.5f);
        lift.AddComponent<BoxCollider2D>();
        Add<MovingSpeed>(lift, ("movPos", new Vector3(0, 1, 0)), ("upSpeed", 1), ("downSpeed", 1), ("force", 200));
        Add<RotateScript>(Sprite("Spinner", 2, 2.5f), ("Speed", 3f));
        GameObject swinger = Sprite("Swinger", -2, 3.5f);
        Add<TrignometricMovement>(swinger, ("Distance", new Vector3(1, 0, 0)), ("MovementFrequency", new Vector3(2, 0, 0)));
        Add<TrignometricRotation>(Sprite("Rocker", 2, 3.5f), ("AngleLimit", new Vector3(0, 0, 30)), ("RotationFrequency", new Vector3(0, 0, 2)));
        Add<TanMov>(Sprite("Tan1", -2.5f, 4.5f), ("Distance", new Vector3(0.5f, 0, 0)), ("MovementFrequency", new Vector3(1, 0, 0)));
        Add<TanMovement>(Sprite("Tan2", 2.5f, 4.5f), ("Distance", new Vector3(0.5f, 0, 0)), ("MovementFrequency", new Vector3(1, 0, 0)));

        // Rope1 hangs from the swinger, so its line follows it.
        GameObject knob = Prefab("Knob");
        knob.AddComponent<SpriteRenderer>();
        var rope = new Material("Rope");
        // Rope1's local (0, -0.5) on the swinger at (-2, 3.5) puts it at world (-2, 3), two units
        // below its anchor at (-2, 5).
        GameObject rope1 = Make("Rope1", 0, -0.5f, swinger);
        rope1.AddComponent<LineRenderer>();
        rope1.AddComponent<DistanceJoint2D>().connectedAnchor = new Vector2(-2, 5);
        Add<DistanceJoint2Points>(rope1, ("Knob", knob), ("mat", rope));
        // Rope2 has End1 and End2 children 0.3 to either side, and Rope3 uses a HingeJoint2D
        // rather than a distance joint. All three ropes share one Material and the Knob prefab.
        GameObject rope2 = Make("Rope2", 0.5f, 2.5f);
        rope2.AddComponent<LineRenderer>();
        rope2.AddComponent<DistanceJoint2D>().connectedAnchor = new Vector2(0.5f, 4.5f);
        Make("End1", -0.3f, 0, rope2);
        Make("End2", 0.3f, 0, rope2);
        Add<DistanceJointLineRender>(rope2, ("Knob", knob), ("mat", rope));
        GameObject rope3 = Make("Rope3", -0.8f, 2.5f);
        rope3.AddComponent<LineRenderer>();
        rope3.AddComponent<HingeJoint2D>().connectedAnchor = new Vector2(-0.8f, 4.5f);
        Add<LineRenderScript>(rope3, ("Knob", knob), ("mat", rope));

        // One object for each lifetime script: Music carries DntDestroyOnLoad, and OneShot gets a
        // 2-second clip for DestroyAfterPlay.
        Make("Music").AddComponent<AudioSource>().gameObject.AddComponent<DntDestroyOnLoad>();
        Make("Transition").AddComponent<DestroyAfterLoad>();
        GameObject shot = Make("OneShot");
        shot.AddComponent<AudioSource>().clip = new AudioClip("Shot", 2);
        shot.AddComponent<DestroyAfterPlay>();
        GameObject sparks = Make("Sparks");
        sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<DestroyParticle>();
        Make("Decal").AddComponent<DecalDestroyer>();
    }

    static void GamePlay()
    {
        Add<SDKManager>(Make("SDK"), ("m_SDKType", SDKType.AD), ("UpdateToQuit", true), ("IsUpdateShowBanner", true), ("UpdateShowBannerTime", 30f));
        // Skins registers these sprites in Resources as "Ball/1" to "Ball/12" and "Sling/1" to
        // "Sling/27". Sling receives the same arrays.
        Sprite[] balls = Skins("Ball", 12), slings = Skins("Sling", 27);
        // The SkinItem prefab is registered in Resources under "SkinItem", as TIP is under "TIP".
        // Its CurImage child carries both the curImage Image and the Button wired to SkinItem's
        // Select.
        GameObject item = Prefab("SkinItem");
        GameObject image = Make("CurImage", 0, 0, item);
        SkinItem skin = Add<SkinItem>(item, ("select", Make("Select", 0, 0, item).AddComponent<Image>()),
            ("locked", Make("Locked", 0, 0, item).AddComponent<Image>()), ("curImage", image.AddComponent<Image>()));
        skin.SelectButton = image.AddComponent<Button>();
        skin.SelectButton.AddListener(skin, "Select");
        Resources.Add("SkinItem", item);
        GameObject tip = Prefab("TIP");
        Make("Text", 0, 0, tip).AddComponent<Text>();
        Resources.Add("TIP", tip);

        GameObject canvas = Make("ShopCanvas");
        ShopCanvas shop = canvas.AddComponent<ShopCanvas>();
        // Each shop panel is a child of the canvas. btnSlingShop and btnBallShop both call
        // OpenShop, with 0 and 1 as the argument.
        shop.Ball = Shop("Ball", PopShopType.Ball, canvas);
        shop.Sling = Shop("Sling", PopShopType.Sling, canvas);
        shop.coinPanel = Make("CoinPanel", 0, 0, canvas);
        shop.coinPanel.AddComponent<ShopCoins>().curCoinTxt = Make("Coins", 0, 0, shop.coinPanel).AddComponent<Text>();
        UIButton("btnSlingShop", canvas, shop, "OpenShop", 0);
        UIButton("btnBallShop", canvas, shop, "OpenShop", 1);
        UIButton("btnCloseShop", canvas, shop, "CloseShop");
        GameObject tips = Make("TIPS");
        tips.AddComponent<Canvas>();
        tips.AddComponent<TIPS>();

        GameObject sling = Make("Slingshot");
        Make("Patch", 0, 0, sling).AddComponent<SpriteRenderer>();
        Make("SlingBall", 0, 0, sling).AddComponent<SpriteRenderer>();
        Add<Sling>(sling, ("PatchSprites", slings), ("BallSprites", balls));
        GameObject panel = Make("VicRewardPanel");
        VicRewardPanel reward = Add<VicRewardPanel>(panel, ("curImage", Make("RewardImage", 0, 0, panel).AddComponent<Image>()),
            ("mask", Make("Mask", 0, 0, panel).AddComponent<Image>()), ("progressText", Make("Progress", 0, 0, panel).AddComponent<Text>()));
        reward.ClaimButton = UIButton("ClaimButton", panel, reward, "OnClaimByAd");
    }

    /// <summary>
    /// Makes one shop panel named after the type, with a name + "Grid" child as its grid and
    /// buttons wired to RandomByCoin and RandomByAd.
    /// </summary>
    static GameObject Shop(string name, PopShopType type, GameObject canvas)
    {
        GameObject go = Make(name, 0, 0, canvas);
        PopShop shop = Add<PopShop>(go, ("curShopType", type), ("grid", Make(name + "Grid", 0, 0, go).transform));
        UIButton(name + "Coin", go, shop, "RandomByCoin");
        UIButton(name + "Ad", go, shop, "RandomByAd");
        return go;
    }

    static Sprite[] Skins(string type, int count)
    {
        Sprite[] sprites = Enumerable.Range(1, count).Select(i => Blank(type + "/" + i)).ToArray();
        foreach (Sprite sprite in sprites)
        {
            Resources.Add(sprite.name, sprite);
        }
        return sprites;
    }

    // One AudioManager, each sound on a child named after its field: "ColSound1".."ColSound3", "Fail1".."Fail3".
    static void Sounds()
    {
        GameObject go = Make("AudioManager");
        AudioManager manager = go.AddComponent<AudioManager>();
        // GetFields() with no flags returns the public fields. An array field gets three children
        // named after the field with 1, 2 and 3 appended; any other field gets one child named
        // after the field. All of them are made under the AudioManager object.
        foreach (FieldInfo f in typeof(AudioManager).GetFields())
        {
            f.SetValue(manager, f.FieldType.IsArray ? (object)new[] { Sound(f.Name + 1, go), Sound(f.Name + 2, go), Sound(f.Name + 3, go) } : Sound(f.Name, go));
        }
    }

    static AudioSource Sound(string name, GameObject parent)
    {
        return Make(name, 0, 0, parent).AddComponent<AudioSource>();
    }

    static void Smoky()
    {
        Make("Smoke", 0, 0, Make("Smoky", 0, 0, null, "Smoky")).AddComponent<Animator>();
    }

    static GameObject Effects()
    {
        GameObject effects = Prefab("Effects");
        GameObject particles = Make("Particles", 0, 0, effects);
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<ParticleSystemRenderer>();
        return effects;
    }

    static GameObject Hand(string name, float x, float y, GameObject parent)
    {
        GameObject hand = Sprite(name, x, y, parent);
        hand.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        return hand;
    }

    /// <summary>
    /// arg is handed to the listener along with the method; it is null when no argument is given.
    /// </summary>
    static Button UIButton(string name, GameObject parent, MonoBehaviour target, string method, object arg = null)
    {
        Button button = Make(name, 0, 0, parent).AddComponent<Button>();
        button.AddListener(target, method, arg);
        return button;
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, or world
    /// coordinates when there is none.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Sprite(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = Make(name, x, y, parent, tag);
        go.AddComponent<SpriteRenderer>().sprite = Blank(name);
        return go;
    }

    static GameObject Prefab(string name)
    {
        GameObject go = Make(name);
        go.isPrefab = true;
        return go;
    }

    static Sprite Blank(string name)
    {
        return new Sprite(name);
    }

    /// <summary>
    /// Sets each named field on the new component through reflection, public or not, in the order
    /// given. A name the type lacks makes GetField return null, so SetValue throws a
    /// NullReferenceException. A value of the wrong type makes SetValue throw an ArgumentException.
    /// </summary>
    static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }
}

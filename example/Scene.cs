// The host's part: builds the objects and wiring that the Unity scene holds, then turns each command
// into what the scene's buttons, the player's input or the physics engine would deliver.
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a reference to each object that the commands in Do and the line from Status reach; the
/// constructor sets them all once.
/// </summary>
public class Scene
{
    public GameController GC;
    public TextManager TM;
    public CanvasManager CM;
    public PlayerController PC;
    public GameObject Player;
    public BoxCollider2D Body;
    public GameObject[] Wheels;
    public SoundsManager SNM;
    public AudioSource Music;
    public SettingsController Settings;
    public ThemesShopManager Shop;
    public StatsManager Stats;
    public TutorialManager Tutorial;
    public FunnyFactsController Facts;
    public RandomColorSetter RCS;
    public AdManager Ads;

    /// <summary>Builds the scene with its PlayerPrefs kept in prefsFile, and runs its first frame.</summary>
    public Scene(string prefsFile)
    {
        // Must come first: it empties the object list and loads the prefs file before any
        // component exists, and every MonoBehaviour added below gets its Awake inside
        // AddComponent, so prefs read in Awake already see the file.
        Engine.LoadScene(prefsFile);
        var canvas = new GameObject("Canvas").transform;
        // The stub CanvasGroup starts at alpha 1, so all seven screens count as shown until some
        // ShowOnly call hides the others.
        CM = Make<CanvasManager>("CanvasManager");
        CanvasGroup Screen(string name) => Make<CanvasGroup>(name, canvas);
        CM.MenuCG = Screen("menu");
        CM.GameCG = Screen("game");
        CM.TutorialCG = Screen("tutorial");
        CM.ShopCG = Screen("shop");
        CM.SettingsCG = Screen("settings");
        CM.StatsCG = Screen("stats");
        CM.PauseCG = Screen("pause");

        SNM = Make<SoundsManager>("SoundsManager", null, "SoundsManager");
        var sounds = new GameObject("Sounds").transform;
        // These sources sit under one container that Settings receives as SoundsContainer; while
        // that container is inactive, Play on any of them does nothing, because the stub
        // AudioSource plays only while active in the hierarchy.
        AudioSource Sound(string name) => Make<AudioSource>(name, sounds);
        (SNM.Gem, SNM.Throttle, SNM.Brake, SNM.Explode) = (Sound("Gem"), Sound("Throttle"), Sound("Brake"), Sound("Explode"));
        (SNM.Button, SNM.Unlock, SNM.Flip, SNM.BackToMenu) = (Sound("Button"), Sound("Unlock"), Sound("Flip"), Sound("BackToMenu"));
        var music = new GameObject("MusicContainer").transform;
        Music = Make<AudioSource>("Music", music);

        // TextManager and PlayerPrefsManager go on GameController's own object, and each one's
        // Awake runs as it is added, before any of the text fields below are assigned.
        GC = Make<GameController>("GameController");
        TM = GC.gameObject.AddComponent<TextManager>();
        var PPM = GC.gameObject.AddComponent<PlayerPrefsManager>();
        (TM.T_Score_Menu, TM.T_Best_Menu, TM.T_Gems_Menu) = (Make<Text>("Score", CM.MenuCG.transform), Make<Text>("Best", CM.MenuCG.transform), Make<Text>("Gems", CM.MenuCG.transform));
        (TM.T_Score_Game, TM.T_Gems_Game) = (Make<Text>("Score", CM.GameCG.transform), Make<Text>("Gems", CM.GameCG.transform));
        TM.T_Gems_Shop = Make<Text>("Gems", CM.ShopCG.transform);
        GC.PlayerInitialPos = new GameObject("PlayerInitialPos").transform;
        GC.CM = CM;

        // The tag is set before any component is added, so the Player can be found by tag from the
        // first Awake on; ChunkManager.Start looks it up this way.
        Player = new GameObject("Player") { tag = "Player" };
        PC = Player.AddComponent<PlayerController>();
        Player.AddComponent<Rigidbody2D>();
        Body = Player.AddComponent<BoxCollider2D>();
        for (int i = 0; i < 3; i++) Player.AddComponent<WheelJoint2D>();
        // Each wheel is a child of the bike with GroundDetection and two circle colliders; land,
        // takeoff and enemy use GetComponent, which returns the first of the two.
        Wheels = new[] { "FrontWheel", "RearWheel" }.Select(name =>
        {
            var wheel = Make<GroundDetection>(name, Player.transform).gameObject;
            wheel.AddComponent<CircleCollider2D>();
            wheel.AddComponent<CircleCollider2D>();
            return wheel;
        }).ToArray();
        (PC.F_Wheel, PC.R_Wheel, PC.Speed, PC.flipTorque) = (Wheels[0], Wheels[1], 1500, 10);
        PC.T_FlipText = Make<Text>("Flips", CM.GameCG.transform);
        (PC.T_FlipText.text, PC.T_FlipText.fontSize) = ("0", 100);
        PC.GC = GC;
        PC.PSM = Make<ParticleSystemManager>("Explosion");
        PC.PSM.DieParticleSystems = new[] { Make<ParticleSystem>("Sparks", PC.PSM.transform) };

        // One RandomColorSetter is shared by the bike and Status, which reads its Background
        // colour.
        RCS = PC.RCS = Make<RandomColorSetter>("RandomColorSetter");
        RCS.Background = Make<SpriteRenderer>("Background");

        Settings = Make<SettingsController>("SettingsController");
        (Settings.SoundsContainer, Settings.MusicContainer) = (sounds.gameObject, music.gameObject);
        (Settings.SoundImage, Settings.MusicImage) = (Make<Image>("Sound", CM.SettingsCG.transform), Make<Image>("Music", CM.SettingsCG.transform));
        (Settings.SoundOn, Settings.SoundOff) = (new Sprite { name = "SoundOn" }, new Sprite { name = "SoundOff" });
        (Settings.MusicOn, Settings.MusicOff) = (new Sprite { name = "MusicOn" }, new Sprite { name = "MusicOff" });
        (Settings.SoundImage.sprite, Settings.MusicImage.sprite) = (Settings.SoundOn, Settings.MusicOn);
        (Settings.facebookLink, Settings.twitterLink) = ("https://www.facebook.com/", "https://twitter.com/");

        Shop = Make<ThemesShopManager>("Themes", CM.ShopCG.transform);
        // Child index equals theme index, which the theme N command relies on. RoadColor is worked
        // out from the bits of i; for example, i = 3 gives (1, 1, 0.75, 0.5), and i = 0 gives
        // opaque black. Only theme 0 has its Lock inactive.
        for (int i = 0; i < 5; i++)
        {
            Image theme = Make<Image>("Theme" + i, Shop.transform);
            theme.gameObject.AddComponent<Button>();
            Make<Image>("RoadColor", theme.transform).color = new Color(i % 2, i / 2 % 2, i / 4f, i == 0 ? 1 : 0.5f);
            Make<Image>("Lock", theme.transform).gameObject.SetActive(i > 0);
        }
        (Shop.PPM, Shop.themePrice) = (PPM, 100);
        Shop.NewThemePanel = Make<CanvasGroup>("NewTheme", CM.ShopCG.transform);
        Shop.NewRoadImage = Make<Image>("NewRoad", Shop.NewThemePanel.transform);

        // A single StatsManager is shared by Scene, the shop and the bike.
        Stats = Shop.SM = PC.SM = Make<StatsManager>("StatsManager", CM.StatsCG.transform);
        Stats.PPM = PPM;
        (Stats.T_Gems_Stats, Stats.T_racesPlayed) = (Make<Text>("Gems", Stats.transform), Make<Text>("Races", Stats.transform));
        (Stats.T_totalScore, Stats.T_averageScore) = (Make<Text>("TotalScore", Stats.transform), Make<Text>("AverageScore", Stats.transform));
        (Stats.T_totalGems, Stats.T_totalFlips) = (Make<Text>("TotalGems", Stats.transform), Make<Text>("TotalFlips", Stats.transform));
        (Stats.T_unlockedBikes, Stats.T_unlockedThemes) = (Make<Text>("Bikes", Stats.transform), Make<Text>("Themes", Stats.transform));
        (Stats.BikeFill, Stats.ThemeFill) = (Make<Image>("BikeFill", Stats.transform), Make<Image>("ThemeFill", Stats.transform));
        Stats.BikesTransform = new GameObject("Bikes").transform;
        // The four bikes sit under a root object of their own, outside every canvas.
        for (int i = 0; i < 4; i++) new GameObject("Bike" + i).transform.SetParent(Stats.BikesTransform);
        // Stats reads themes from the same five Theme children that the shop holds.
        Stats.ThemesTransform = Shop.transform;

        Tutorial = Make<TutorialManager>("TutorialManager", CM.TutorialCG.transform);
        (Tutorial.T_Tuto, Tutorial.BlackScreen) = (Make<Text>("Tuto", Tutorial.transform), Make<Image>("BlackScreen", canvas));
        // There are two stops, at x 20 and x 40. The tutostop command takes the first active
        // object with the tag in creation order, which is TutoStop1 while it stays active.
        Make<BoxCollider2D>("TutoStop1", null, "TutoStop").transform.position = new Vector3(20, 0, 0);
        Make<BoxCollider2D>("TutoStop2", null, "TutoStop").transform.position = new Vector3(40, 0, 0);
        var sun = Make<RotateScript>("Sun");
        (sun.RotationVector, sun.angle) = (Vector3.forward, 2);

        GC.FFC = Facts = Make<FunnyFactsController>("FunnyFacts", CM.MenuCG.transform);
        Facts.T_FunnyFact = Make<Text>("Fact", Facts.transform);
        GC.adManager = Ads = Make<AdManager>("AdManager");

        GC.ChM = Make<ChunkManager>("ChunkManager");
        // The container is inactive, so the chunk templates get no Awake, Start or Update, and tag
        // searches skip them. Instantiate makes active top-level copies, and each copy gets its
        // Awake as it is made.
        var prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        GC.ChM.ChunkPrefabs = new[] { Chunk(prefabs, 10), Chunk(prefabs, 20) };
        (GC.ChM.chunkLength, GC.ChM.distanceAhead) = (30, 60);

        // Started before the first frame; the stub prints "sound Music" because its container is
        // active.
        Music.Play();
        // This first frame runs every Start, the point where the components see the wiring
        // assigned above.
        Engine.RunFrame();
    }

    /// <summary>A 30-unit chunk: a road, and a gem, an enemy and a boost pad from gemX on.</summary>
    static GameObject Chunk(Transform prefabs, float gemX)
    {
        var chunk = new GameObject("Chunk");
        chunk.transform.SetParent(prefabs);
        Make<SpriteRenderer>("Road", chunk.transform, "Road").gameObject.AddComponent<BoxCollider2D>();
        var gem = Make<GemBehavior>("Gem", chunk.transform, "Gem");
        gem.gameObject.AddComponent<SpriteRenderer>();
        gem.gameObject.AddComponent<CircleCollider2D>();
        Make<ParticleSystem>("GemParticles", gem.transform);
        Make<BoxCollider2D>("Enemy", chunk.transform, "Enemy").transform.position = new Vector3(gemX + 5, 0, 0);
        var pad = Make<PushPowerUp>("PushPowerUp", chunk.transform, "PowerUp");
        pad.gameObject.AddComponent<BoxCollider2D>();
        (pad.boostForce, pad.direction) = (500, new Vector2(1, 0));
        gem.transform.position = new Vector3(gemX, 1, 0);
        pad.transform.position = new Vector3(gemX - 5, 0, 0);
        return chunk;
    }

    /// <summary>
    /// The tag is set before AddComponent, so it is already in place when the new component's Awake
    /// runs. If the parent is inactive, no Awake is sent here at all.
    /// </summary>
    static T Make<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component, new()
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    /// <summary>The one object with that tag nearest the bike along the road.</summary>
    public GameObject Nearest(string tag) =>
        GameObject.FindGameObjectsWithTag(tag).OrderBy(o => Math.Abs(o.transform.position.x - Player.transform.position.x)).First();

    /// <summary>Delivers one command, then runs its frames: one, or N for hold and wait.</summary>
    public void Do(string command)
    {
        // Program skips blank lines, so words[0] always exists here.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The argument defaults to 1. It is parsed with the invariant culture, so "2.5" reads the
        // same on any machine; a word that is not a number throws FormatException.
        float arg = words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1;
        int frames = 1;
        // Looked up at each call, so it gives the road nearest the bike's current position.
        Collider2D Road() => Nearest("Road").GetComponent<Collider2D>();
        switch (words[0])
        {
            case "play": GC.SetGame(); break;
            case "pause": GC.SetPause(); break;
            case "menu": GC.SetMenu(); break;
            case "quit-to-menu": GC.SetMenuFromPause(); break;
            case "shop": GC.SetShop(); break;
            case "buy": Shop.TryPurchaseTheme(); break;
            // The cast truncates, so "theme 2.7" clicks child 2; the Button's onClick holds
            // whatever listeners the shop added.
            case "theme": Shop.transform.GetChild((int)arg).GetComponent<Button>().onClick.Invoke(); break;
            case "close-theme": Shop.DisableNewThemeCG(); break;
            case "settings": GC.SetSettings(); break;
            case "sound": Settings.ChangeSoundState(); break;
            case "music": Settings.ChangeMusicState(); break;
            case "facebook": Settings.OpenFacebookURL(); break;
            case "twitter": Settings.OpenTwitterURL(); break;
            case "stats": GC.SetStats(); break;
            case "escape": Input.keyPressed = KeyCode.Escape; break;
            case "tap": Input.mouseHeld = true; break;
            // The button stays held for N frames, so "hold 30" lasts 0.5 s of scaled time at time
            // scale 1.
            case "hold": (Input.mouseHeld, frames) = (true, (int)arg); break;
            case "wait": frames = (int)arg; break;
            case "land":
            case "takeoff":
                // Both wheels receive the nearest road as collider and their own first collider as
                // otherCollider, the order the stub Collision2D uses.
                string message = words[0] == "land" ? "OnCollisionEnter2D" : "OnCollisionExit2D";
                foreach (GameObject wheel in Wheels) wheel.SendMessage(message, new Collision2D(Road(), wheel.GetComponent<Collider2D>()));
                break;
            // Only x changes; the next frame's ChunkManager.Update lays road out to the new
            // position.
            case "move": Player.transform.position = new Vector3(arg, Player.transform.position.y, 0); break;
            // The gem's first Collider2D is its CircleCollider2D, since its SpriteRenderer is not
            // a collider.
            case "gem": Player.SendMessage("OnTriggerEnter2D", Nearest("Gem").GetComponent<Collider2D>()); break;
            case "enemy": Wheels[0].SendMessage("OnCollisionEnter2D", new Collision2D(Nearest("Enemy").GetComponent<Collider2D>(), Wheels[0].GetComponent<Collider2D>())); break;
            // The road touches the body's box collider, not a wheel, which is how a landing on the
            // roof differs from land.
            case "roof": Player.SendMessage("OnCollisionEnter2D", new Collision2D(Road(), Body)); break;
            case "tutostop": Player.SendMessage("OnTriggerEnter2D", GameObject.FindGameObjectWithTag("TutoStop").GetComponent<Collider2D>()); break;
            // The pad receives the bike's body for a single frame, so a longer stay needs repeated
            // boost commands.
            case "boost": Nearest("PowerUp").SendMessage("OnTriggerStay2D", Body); break;
            // Returns before any frame runs, so an unknown command leaves the scene untouched.
            default: Console.WriteLine("unknown command: " + command); return;
        }
        for (int i = 0; i < frames; i++) Engine.RunFrame();
        // Cleared only after all the frames, so hold keeps the button down for exactly its N
        // frames.
        Input.mouseHeld = false;
    }

    /// <summary>State, visible screen, time scale, score, best, gems, flips, banner, road and background colour, the screen's text.</summary>
    public string Status()
    {
        // Picks the first group at alpha 1 in this fixed order, and throws if every group is
        // hidden.
        CanvasGroup shown = new[] { CM.MenuCG, CM.GameCG, CM.TutorialCG, CM.ShopCG, CM.SettingsCG, CM.StatsCG, CM.PauseCG }.First(cg => cg.alpha == 1);
        // Only the tutorial, shop, stats and menu screens list texts; the game, settings and pause
        // screens add none.
        Text[] texts = shown == CM.TutorialCG ? new[] { Tutorial.T_Tuto }
            : shown == CM.ShopCG ? new[] { TM.T_Gems_Shop }
            : shown == CM.StatsCG ? new[] { Stats.T_racesPlayed, Stats.T_totalScore, Stats.T_averageScore, Stats.T_totalGems, Stats.T_totalFlips, Stats.T_unlockedBikes, Stats.T_unlockedThemes }
            : shown == CM.MenuCG ? new[] { Facts.T_FunnyFact } : new Text[0];
        // The cast to the stub BannerClient is what exposes the banner's last state.
        return $"{GameController.gameState} {shown.gameObject.name} x{Time.timeScale} score {GameController.SCORE} best {GameController.bestScore} gems {GameController.GEMS}"
            + $" flips {PC.T_FlipText.text} banner {((BannerClient)Ads.banner).state} road {Hex(Nearest("Road").GetComponent<SpriteRenderer>().color)}"
            + $" background {Hex(RCS.Background.color)} | {string.Join(" | ", texts.Select(t => t.gameObject.name + ": " + t.text.Replace("\n", " ")))}";
    }

    /// <summary>
    /// Alpha is dropped. For example, (1, 0.5, 0) gives 255, then 127.5, which rounds to the even
    /// 128, then 0, so the result is "#FF8000".
    /// </summary>
    static string Hex(Color c) => "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)Math.Round(v * 255)).ToString("X2")));
}

/*
 * Drives a whole game scene through the text commands of Scene.Do and checks what each player
 * action leaves in the game state, the UI panels, the saved prefs and the stats. Each test builds
 * its scene on one temporary prefs file, and tests that build a second Scene on the same path rely
 * on values saved by the first being found again. Game state, score, gems, stats and time scale
 * live in statics that later asserts read directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the game keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    /// <summary>
    /// Fresh per test instance, so no saved best, gems, themes or first-launch flag carry over
    /// between tests.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    public void Dispose() => File.Delete(prefs);

    /// <summary>A scene after an earlier launch, in a race with both wheels on the road.</summary>
    Scene Race()
    {
        var scene = new Scene(prefs);
        // Saving the first-launch flag before "play" sends play straight to the race; on fresh
        // prefs, play enters the tutorial instead, as the tutorial test shows.
        PlayerPrefs.SetInt("FIRSTLAUNCH", 1);
        scene.Do("play");
        scene.Do("land");
        return scene;
    }

    /// <summary>A scene whose shop has set up its theme buttons, entered with gems to buy a theme.</summary>
    Scene Buy(int gems)
    {
        var scene = new Scene(prefs);
        // The shop's theme buttons are only read after this wait; buying before it is not what
        // these tests check.
        scene.Do("wait 5");
        GameController.GEMS = gems;
        scene.Do("shop");
        scene.Do("buy");
        return scene;
    }

    static PlayerPrefsManager Prefs(Scene scene) => scene.GC.GetComponent<PlayerPrefsManager>();

    static Color RoadColor(GameObject road) => road.GetComponent<SpriteRenderer>().color;

    /// <summary>
    /// The banner is read through its client's state string, "hidden" or "shown", instead of
    /// through a method on the ad object.
    /// </summary>
    static string Banner(Scene scene) => ((GoogleMobileAds.Common.BannerClient)scene.Ads.banner).state;

    [Fact]
    public void StartShowsMenuWithSavedBestAndGemsAndHidesBanner()
    {
        // Saving through one scene and then building another on the same file shows that the menu
        // text comes from the prefs file.
        PlayerPrefsManager earlier = Prefs(new Scene(prefs));
        earlier.SaveBestScore(12);
        earlier.SaveGems(7);

        var scene = new Scene(prefs);

        Assert.Equal(GameController.GameState.MENU, GameController.gameState);
        Assert.Equal(1, scene.CM.MenuCG.alpha);
        Assert.Equal(0, scene.CM.GameCG.alpha);
        Assert.Equal("12", scene.TM.T_Best_Menu.text);
        Assert.Equal("7", scene.TM.T_Gems_Menu.text);
        Assert.Equal("hidden", Banner(scene));
    }

    [Fact]
    public void FirstPlayRunsTutorialOnce()
    {
        var scene = new Scene(prefs);
        scene.Do("play");
        Assert.Equal(GameController.GameState.TUTORIAL, GameController.gameState);
        // The tutorial starts frozen at time scale 0, and each tap resumes it at 1.3.
        Assert.Equal(0, Time.timeScale);
        scene.Do("tap");
        Assert.Equal(1.3f, Time.timeScale);

        scene.Do("tutostop");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Press the screen in air to flip !", scene.Tutorial.T_Tuto.text);
        scene.Do("tap");
        scene.Do("tutostop");
        Assert.StartsWith("Now, you know how to play !", scene.Tutorial.T_Tuto.text);

        scene.Do("tap");
        scene.Do("wait 10");
        // After ten steps of waiting, the black screen is more than half opaque and the run counts
        // as dead; a longer wait brings the menu back.
        Assert.True(scene.Tutorial.BlackScreen.color.a > 0.5f);
        Assert.Equal(GameController.GameState.DEAD, GameController.gameState);
        scene.Do("wait 120");
        Assert.Equal(GameController.GameState.MENU, GameController.gameState);

        // A second play skips the tutorial, so it runs only once per prefs file.
        scene.Do("play");
        Assert.Equal(GameController.GameState.GAME, GameController.gameState);
    }

    [Fact]
    public void RaceDrivesFlipsScoresAndCollectsGems()
    {
        var scene = Race();
        WheelJoint2D[] joints = scene.Player.GetComponents<WheelJoint2D>();
        scene.Do("hold 5");
        // Holding runs every wheel joint's motor at the controller's speed; one released step
        // turns every motor off and sets its speed to 0.
        Assert.All(joints, j => Assert.True(j.useMotor && j.motor.motorSpeed == scene.PC.Speed));
        scene.Do("wait 1");
        Assert.All(joints, j => Assert.False(j.useMotor || j.motor.motorSpeed != 0));

        scene.Do("move 30");
        Assert.Equal(10, GameController.SCORE);
        // The further 27 units do not reach the next scoring step, so the score stays 10.
        scene.Do("move 27");
        Assert.Equal(10, GameController.SCORE);
        scene.Do("gem");
        Assert.Equal(1, GameController.GEMS);

        scene.Do("takeoff");
        scene.Do("hold 22");
        // Zeroing the rotation after the takeoff hold makes flip counting start from upright, so
        // the first check still reads "0".
        scene.Player.transform.localEulerAngles = Vector3.zero;
        scene.Do("wait 1");
        Assert.Equal("0", scene.PC.T_FlipText.text);
        scene.Do("hold 48");
        Assert.Equal("1", scene.PC.T_FlipText.text);
        Assert.True(scene.SNM.Flip.isPlaying);
        Assert.Equal("shown", Banner(scene));
    }

    [Theory]
    [InlineData("enemy")]
    [InlineData("roof")]
    public void GameOverRecordsRaceAndResetsToMenu(string cause)
    {
        var scene = Race();
        scene.Do("move 30");
        scene.Do("gem");
        scene.Do("takeoff");
        scene.Do("hold 57");
        scene.Do("land");
        // Blanking the fact and blackening the background first lets the later asserts prove that
        // the reset chose a fact from the list and changed the colour.
        scene.Facts.T_FunnyFact.text = "";
        scene.RCS.Background.color = new Color(0, 0, 0, 1);

        scene.Do(cause);
        Assert.Equal(GameController.GameState.DEAD, GameController.gameState);
        // One race scoring 10 gives an average of 10 / 1 = 10; the single gem and the 57-step flip
        // give one each.
        Assert.Equal((1, 10, 10, 1, 1), (StatsManager.racesPlayed, StatsManager.totalScore, StatsManager.averageScore, StatsManager.totalGems, StatsManager.totalFlips));

        scene.Do("wait 120");
        Assert.Equal(GameController.GameState.MENU, GameController.gameState);
        Assert.Equal((10, 1), (Prefs(scene).LoadBestScore(), Prefs(scene).LoadGems()));
        Assert.Equal("10", scene.TM.T_Best_Menu.text);
        // Vector3 equality allows a difference under 1e-5, so a position that is nearly zero after
        // the reset still passes.
        Assert.True(scene.Player.transform.position == Vector3.zero && scene.Player.transform.localEulerAngles == Vector3.zero);
        GameObject[] gems = GameObject.FindGameObjectsWithTag("Gem");
        // Both gems are back and visible, including the one collected in this race.
        Assert.Equal(2, gems.Length);
        Assert.All(gems, g => Assert.True(g.GetComponent<SpriteRenderer>().enabled));
        Assert.Contains(scene.Facts.T_FunnyFact.text, scene.Facts.FunnyFacts);
        Assert.NotEqual(new Color(0, 0, 0, 1), scene.RCS.Background.color);
        Assert.Equal("hidden", Banner(scene));

        scene.Do("play");
        scene.Do("hold 2");
        scene.Do("takeoff");
        scene.Do("hold 49");
        // A new 49-step flip reads "1", not "2", so the flip count starts again with each race.
        Assert.Equal("1", scene.PC.T_FlipText.text);
    }

    [Fact]
    public void PauseThenQuitToMenu()
    {
        var scene = Race();
        scene.Do("move 30");
        scene.Do("pause");
        Assert.Equal(GameController.GameState.PAUSE, GameController.gameState);
        Assert.Equal(1, scene.CM.PauseCG.alpha);

        scene.Do("quit-to-menu");
        Assert.Equal(GameController.GameState.MENU, GameController.gameState);
        Assert.Equal(1, scene.CM.MenuCG.alpha);
        // After moving 30, quitting to the menu puts the bike back at x = 0.
        Assert.Equal(0, scene.Player.transform.position.x);
        Assert.Equal("hidden", Banner(scene));
    }

    [Fact]
    public void BoughtThemeColoursRoadsAndStaysUnlocked()
    {
        var scene = Buy(150);

        // Buying with 150 gems leaves 50, so a theme costs 100.
        Assert.Equal(50, Prefs(scene).LoadGems());
        // Exactly one of the theme buttons at children 1 to 4 must have its child at index 1
        // hidden after the purchase; child 0 carries the theme colour.
        int bought = Enumerable.Range(1, 4).Single(i => !scene.Shop.transform.GetChild(i).GetChild(1).gameObject.activeSelf);
        Color colour = scene.Shop.transform.GetChild(bought).GetChild(0).GetComponent<Image>().color;
        Assert.Equal(1, colour.a);
        Assert.Equal(1, scene.Shop.NewThemePanel.alpha);
        scene.Do("move 100");
        // Roads reached after moving 100 take the bought colour too, not only the road shown at
        // purchase.
        Assert.All(GameObject.FindGameObjectsWithTag("Road"), road => Assert.Equal(colour, RoadColor(road)));

        scene = new Scene(prefs);
        scene.Do("wait 5");
        // A scene rebuilt on the same prefs file still shows the bought theme unlocked.
        Assert.False(scene.Shop.transform.GetChild(bought).GetChild(1).gameObject.activeSelf);
        scene.Do("theme 2");
        Assert.Equal(scene.Shop.transform.GetChild(2).GetChild(0).GetComponent<Image>().color, RoadColor(scene.Nearest("Road")));

        GameController.GEMS = 400;
        scene.Do("shop");
        for (int i = 0; i < 4; i++) scene.Do("buy");
        // Four buys from 400 leave 100: three purchases at 100 each unlock the other themes, and
        // the fourth buy spends nothing.
        Assert.Equal(100, Prefs(scene).LoadGems());
        Assert.All(Enumerable.Range(1, 4), i => Assert.False(scene.Shop.transform.GetChild(i).GetChild(1).gameObject.activeSelf));
    }

    [Fact]
    public void TooFewGemsBuyNothing()
    {
        var scene = Buy(99);

        Assert.Equal(99, GameController.GEMS);
        // With 99 gems, all four buttons keep their child at index 1 active and the new-theme
        // panel stays hidden.
        Assert.Equal(4, Enumerable.Range(1, 4).Count(i => scene.Shop.transform.GetChild(i).GetChild(1).gameObject.activeSelf));
        Assert.Equal(0, scene.Shop.NewThemePanel.alpha);
    }

    [Fact]
    public void SettingsSwitchSoundAndMusicAndOpenLinks()
    {
        var scene = new Scene(prefs);
        scene.Do("settings");
        scene.Do("sound");
        scene.Do("music");
        scene.SNM.PlayGemSound();
        Assert.Equal((scene.Settings.SoundOff, scene.Settings.MusicOff), (scene.Settings.SoundImage.sprite, scene.Settings.MusicImage.sprite));
        // With both switched off, even an explicit gem sound call does not play.
        Assert.False(scene.SNM.Gem.isPlaying || scene.Music.isPlaying);

        scene.Do("sound");
        scene.Do("music");
        scene.SNM.PlayGemSound();
        Assert.Equal((scene.Settings.SoundOn, scene.Settings.MusicOn), (scene.Settings.SoundImage.sprite, scene.Settings.MusicImage.sprite));
        Assert.True(scene.SNM.Gem.isPlaying && scene.Music.isPlaying);

        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Application.OpenURL only prints "open " followed by the link, so the console is captured
        // to see it. It is restored before the asserts run.
        Console.SetOut(output);
        scene.Do("facebook");
        scene.Do("twitter");
        Console.SetOut(console);
        Assert.Contains("open " + scene.Settings.facebookLink, output.ToString());
        Assert.Contains("open " + scene.Settings.twitterLink, output.ToString());
    }

    [Fact]
    public void StatsScreenShowsSavedTotals()
    {
        var race = Race();
        race.Do("move 30");
        race.Do("enemy");

        var scene = new Scene(prefs);
        scene.Do("stats");
        Assert.Equal(1, scene.CM.StatsCG.alpha);
        StatsManager stats = scene.Stats;
        // Saved totals from the earlier race: one race, score 10, average 10, and no gems or
        // flips.
        Assert.Equal(new[] { "1", "10", "10", "0", "0" }, new[] { stats.T_racesPlayed.text, stats.T_totalScore.text, stats.T_averageScore.text, stats.T_totalGems.text, stats.T_totalFlips.text });
        // With no theme bought, themes read 20.0%, matching a fill of 0.2; bikes read 0.
        Assert.Equal(("0.0%", "20.0%"), (stats.T_unlockedBikes.text, stats.T_unlockedThemes.text));
        Assert.Equal((0, 0.2f), (stats.BikeFill.fillAmount, stats.ThemeFill.fillAmount));
    }

    [Fact]
    public void EscapeInMenuQuits()
    {
        var scene = new Scene(prefs);
        scene.Do("escape");
        Assert.True(Application.hasQuit);
    }

    [Theory]
    [InlineData(false, 20)]
    [InlineData(true, 10)]
    public void BoostPadPushesEveryStepOrOnce(bool canDisable, float speed)
    {
        var scene = Race();
        scene.Nearest("PowerUp").GetComponent<PushPowerUp>().canDisable = canDisable;
        scene.Do("boost");
        scene.Do("boost");
        // An enabled pad pushes on each of the two steps, giving 20; a pad that can disable itself
        // pushes once, giving 10. Each push therefore adds 10 to x velocity. The comparison uses
        // three decimal places.
        Assert.Equal(speed, scene.Player.GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void EnemyOutsideRaceDoesNotEndIt()
    {
        // In the menu an enemy hit changes neither the game state nor the race count.
        new Scene(prefs).Do("enemy");
        Assert.Equal(GameController.GameState.MENU, GameController.gameState);
        Assert.Equal(0, StatsManager.racesPlayed);
    }

    [Fact]
    public void RoofHitInTutorialSetsBikeUprightAndLifts()
    {
        var scene = new Scene(prefs);
        scene.Do("play");
        scene.Do("hold 20");
        Assert.NotEqual(0, scene.Player.transform.localEulerAngles.z);
        float y = scene.Player.transform.position.y;

        // A roof hit in the tutorial does not end it: the bike is set upright and lifted by
        // exactly 1.
        scene.Do("roof");
        Assert.Equal(GameController.GameState.TUTORIAL, GameController.gameState);
        Assert.True(scene.Player.transform.localEulerAngles == Vector3.zero);
        Assert.Equal(y + 1, scene.Player.transform.position.y);
    }

    [Fact]
    public void TakenGemCountsOnce()
    {
        var scene = Race();
        scene.Do("gem");
        // The second pickup of the same gem adds nothing.
        scene.Do("gem");
        Assert.Equal(1, GameController.GEMS);
    }

    [Fact]
    public void NoFlipBeforeQuarterSecondInAir()
    {
        var scene = Race();
        scene.Do("takeoff");
        scene.Do("hold 12");
        // Twelve steps of holding in the air leave the bike unturned; one more step turns it by
        // exactly flipTorque degrees.
        Assert.Equal(0, scene.Player.transform.localEulerAngles.z);
        scene.Do("hold 1");
        Assert.Equal(scene.PC.flipTorque, scene.Player.transform.localEulerAngles.z);
    }
}

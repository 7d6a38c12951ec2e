/*
 * Runs the game's screen flow. The static gameState is read by the player, wheel and gem scripts,
 * and the Set* methods switch it while swapping canvases, banner ads and time scale. Start loads
 * the best score and gem count through PlayerPrefsManager, then opens the menu. Update works per
 * state: on the menu it handles Escape and puts the player back upright, in a race it computes the
 * score from the player's x and saves gems when they change, and in the shop it refreshes texts.
 * SetMenuFromPause is the way back after a race: it resets player and road and saves the scores.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public enum GameState { MENU, SHOP, GAME, SETTINGS, PAUSE, STATS, DEAD, TUTORIAL }
    /// <summary>
    /// Static so other scripts can read and set it directly, as PlayerController.Die does when it
    /// switches to DEAD.
    /// </summary>
    public static GameState gameState;

    [Header("Controllers / Managers")]
    public CanvasManager CM;
    public ChunkManager ChM;
    public FunnyFactsController FFC;
    public AdManager adManager;
    TextManager TM;
    PlayerPrefsManager PPM;

    [Header("Player Values")]
    public Transform PlayerInitialPos;
    GameObject Player;

    [Header("Score Management")]
    public static int SCORE;
    public static int bestScore;
    public static int GEMS;
    int previousGEMS;
   
    void Start()
    {
        // TextManager and PlayerPrefsManager must sit on this same GameObject; the other managers
        // are assigned in the inspector.
        TM = GetComponent<TextManager>();
        PPM = GetComponent<PlayerPrefsManager>();
        Player = GameObject.FindGameObjectWithTag("Player");
        Invoke("SetTimeScale", 0.5f);
        SCORE = 0;

        // PlayerPrefs.GetInt gives 0 for a missing key, so a first run starts with best score 0
        // and 0 gems.
        bestScore = PPM.LoadBestScore();
        GEMS = PPM.LoadGems();

        SetMenu();
    }

    public void SetMenu()
    {
        gameState = GameState.MENU;
        CM.SetMenuCG();
        TM.UpdateMenuTexts();
        adManager.HideBanner();
    }

    public void SetGame()
    {
        if (PlayerPrefs.GetInt("FIRSTLAUNCH") == 1)
        {
            gameState = GameState.GAME;
            CM.SetGameCG();
            SCORE = 0;
            // A race runs at 1.3 times normal speed.
            Time.timeScale = 1.3f;
            adManager.ReallyShowBanner();
        }
        else
        {
            PlayerPrefs.SetInt("FIRSTLAUNCH", 1);
            gameState = GameState.TUTORIAL;
            TutorialManager.tutorialPhase = TutorialManager.tutoPhase.THROTTLE;
            CM.SetTutorialCG();
            // Time is frozen while the tutorial is open.
            Time.timeScale = 0;

        }
    }

    void TimeScaleOne()
    {
        Time.timeScale = 1.3f;
    }

    public void SetShop()
    {
        gameState = GameState.SHOP;
        CM.SetShopCG();
        // Gems are saved on entering the shop, before anything is bought.
        PPM.SaveGems(GEMS);
    }

    public void SetSettings()
    {
        gameState = GameState.SETTINGS;
        CM.SetSettingsCG();
    }

    public void SetStats()
    {
        gameState = GameState.STATS;
        CM.SetStatsCG();
    }

    public void SetPause()
    {
        gameState = GameState.PAUSE;
        CM.SetPauseCG();
    }

    public void SetMenuFromPause()
    {
        gameState = GameState.MENU;
        CM.SetMenuCG();
        // The player is reset before the texts are refreshed and before the scores are written.
        ResetPlayerAndRoad();
        TM.UpdateMenuTexts();
        // bestScore is the value Update has been raising during the race.
        PPM.SaveBestScore(bestScore);
        PPM.SaveGems(GEMS);
        FFC.NewFunnyFact();
        adManager.HideBanner();
    }

    void SetTimeScale()
    {
    }
    
    void Update()
    {
        if (gameState == GameState.MENU)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ExitApp();
            }

            // The snap-back only happens when the bike is rotated; a bike that has moved but is
            // still level stays where it is.
            if (Player.transform.localEulerAngles != Vector3.zero)
            {
                Player.transform.position = PlayerInitialPos.position;
                Player.transform.localEulerAngles = Vector3.zero;
            }
        }
        else if(gameState == GameState.GAME)
        {
            // Score is player x / 3 truncated, e.g. x = 10.5 gives 3. It keeps its highest value of
            // the race, and is set to 0 only while that value is 0 or below.
            if ((int)(Player.transform.position.x / 3 )> 0 && SCORE <= (int)(Player.transform.position.x / 3))
            {
                SCORE = (int)(Player.transform.position.x / 3);
            }
            else if ((int)(Player.transform.position.x / 3) <= 0)
            {
                SCORE = 0;
            }

            // bestScore can only grow, so it never drops below the loaded saved value.
            bestScore = (SCORE > bestScore) ? SCORE : bestScore;

            // previousGEMS starts at 0, so the first race frame saves right away if gems were
            // loaded. After that it writes only on frames where a gem was picked up.
            if (previousGEMS != GEMS)
            {
                PPM.SaveGems(GEMS);
                previousGEMS = GEMS;
            }
        }
        else if(gameState == GameState.SHOP)
        {
            // Shop texts are rebuilt every frame while the shop is open.
            TM.UpdateShopTexts();
        }
    }

    public void ResetPlayerAndRoad()
    {
        Player.transform.position = PlayerInitialPos.position;
        Player.transform.localEulerAngles = Vector3.zero;
        // ChunkManager rebuilds the road so the next race starts from the beginning.
        ChM.ResetRoad();
    }

    public void ExitApp()
    {
        Application.Quit();
    }

}

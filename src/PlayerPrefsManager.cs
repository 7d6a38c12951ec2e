/*
 * Wraps PlayerPrefs with fixed key strings: a save and load pair for each stat, the best score and
 * the gem count, plus a purchase flag for each bike and theme index. Every load uses
 * PlayerPrefs.GetInt without a default, so a missing key reads as 0 and a fresh install starts
 * with everything at zero or not bought. Saving goes through PlayerPrefs.SetInt, and nothing here
 * calls PlayerPrefs.Save.
 */
using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour
{
    [Header("Strings for Player Prefs")]
    [Header("Stats")]
    string unlockedBikes = "UNLOCKEDBIKES";
    string unlockedThemes = "UNLOCKEDTHEMES";
    string racesPlayed = "RACES";
    string totalScore = "TSCORE";
    string averageScore = "ASCORE";
    string totalGems = "TGEMS";
    string totalFlips = "TFLIPS";

    [Header("General")]
    string bestScore = "BESTSCORE";
    string gems = "GEMS";
    
    [Header("Bikes & Themes")]
    string bikePurchased = "BIKEPURCHASED";
    string themePurchased = "THEMEPURCHASED";

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void SaveUnlockedBikes(int unlockedBikesAmount)
    {
        PlayerPrefs.SetInt(unlockedBikes, unlockedBikesAmount);
    }

    public int LoadUnlockedBikes()
    {
        return PlayerPrefs.GetInt(unlockedBikes);
    }

    public void SaveUnlockedThemes(int unlockedThemesAmount)
    {
        PlayerPrefs.SetInt(unlockedThemes, unlockedThemesAmount);
    }

    public int LoadUnlockedThemes()
    {
        return PlayerPrefs.GetInt(unlockedThemes);
    }

    public void SaveRacesPlayed(int rp)
    {
        PlayerPrefs.SetInt(racesPlayed, rp);
    }

    public int LoadRacesPlayed()
    {
        return PlayerPrefs.GetInt(racesPlayed);
    }

    public void SaveTotalScore(int ts)
    {
        PlayerPrefs.SetInt(totalScore, ts);
    }

    public int LoadTotalScore()
    {
        return PlayerPrefs.GetInt(totalScore);
    }

    public void SaveAverageScore(int avs)
    {
        PlayerPrefs.SetInt(averageScore, avs);
    }

    public int LoadAverageScore()
    {
        return PlayerPrefs.GetInt(averageScore);
    }

    public void SaveTotalGems(int tg)
    {
        PlayerPrefs.SetInt(totalGems, tg);
    }

    public int LoadTotalGems()
    {
        return PlayerPrefs.GetInt(totalGems);
    }

    public void SaveTotalFlips(int tf)
    {
        PlayerPrefs.SetInt(totalFlips, tf);
    }

    public int LoadTotalFlips()
    {
        return PlayerPrefs.GetInt(totalFlips);
    }

    public void SaveBestScore(int bs)
    {
        PlayerPrefs.SetInt(bestScore, bs);
    }

    public int LoadBestScore()
    {
        return PlayerPrefs.GetInt(bestScore);
    }

    public void SaveGems(int g)
    {
        PlayerPrefs.SetInt(gems, g);
    }

    public int LoadGems()
    {
        return PlayerPrefs.GetInt(gems);
    }

    public void SaveBikePurchased(int bikeIndex)
    {
        // The key is the prefix followed by the index: index 3 gives "BIKEPURCHASED3". The stored
        // value is always 1, and nothing here clears it.
        PlayerPrefs.SetInt(bikePurchased+bikeIndex, 1);
        Debug.Log("Bike purchased Saved : " + PlayerPrefs.GetInt(bikePurchased + bikeIndex));
    }

    public int LoadBikePurchased(int bikeIndex)
    {
        // Returns 1 for a bike that was bought and 0 for any other index.
        return PlayerPrefs.GetInt(bikePurchased+bikeIndex);
    }

    public void SaveThemePurchased(int themeIndex)
    {
        // Uses the same scheme as bikes: "THEMEPURCHASED" followed by the index, set to 1.
        PlayerPrefs.SetInt(themePurchased+themeIndex, 1);
    }

    public int LoadThemePurchased(int themeIndex)
    {
        return PlayerPrefs.GetInt(themePurchased+themeIndex);
    }
}

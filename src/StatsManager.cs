/*
 * Reads player statistics through PPM into static fields and turns the unlocked bike and theme
 * counts into fractions of the shop's entries. It then writes these values to UI texts and fill
 * images. Start loads them once. SaveStats writes the static values back and reloads them, so
 * changes other code makes to the statics show up after a save.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsManager : MonoBehaviour {

	[Header ("Managers")]
	public PlayerPrefsManager PPM;

	[Header ("Gems Text")]
	public Text T_Gems_Stats;

	[Header ("Stats Texts")]
	public Text T_unlockedBikes;
	public Text T_unlockedThemes;
	public Text T_racesPlayed;
	public Text T_totalScore;
	public Text T_averageScore;
	public Text T_totalGems;
	public Text T_totalFlips;

	[Header ("Stats Values")]
	public static int unlockedBikes;
	public static int unlockedThemes;
	float bikesPercentage;
	float themesPercentage;
	public static int racesPlayed;
	public static int totalScore;
	public static int averageScore;
	public static int totalGems;
	public static int totalFlips;

	[Header ("Shop Bikes & Themes Transforms")]
	public Transform BikesTransform;
	public Transform ThemesTransform;

	[Header ("Bikes & Themes Fill Images")]
	public Image BikeFill;
	public Image ThemeFill;

	// Use this for initialization
	void Start () {
		LoadStatsValues ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void LoadStatsValues () {		
		unlockedBikes = PPM.LoadUnlockedBikes ();
		unlockedThemes = PPM.LoadUnlockedThemes ();
		racesPlayed = PPM.LoadRacesPlayed ();
		totalScore = PPM.LoadTotalScore ();
		averageScore = PPM.LoadAverageScore ();
		totalGems = PPM.LoadTotalGems ();
		totalFlips = PPM.LoadTotalFlips ();

		// The shop transform's child count is the total, so 3 unlocked of 6 children gives 0.5,
		// shown as "50.0%". Both values are floats, so the division is not truncated to 0.
		float lengthBikes = BikesTransform.childCount;
		float xBikes = unlockedBikes;
		bikesPercentage = xBikes / lengthBikes;

		float lengthThemes = ThemesTransform.childCount;
		// One is added to the theme count before dividing, so 2 unlocked with 4 children gives
		// 0.75.
		float xThemes = unlockedThemes + 1;
		themesPercentage = xThemes / lengthThemes;

		SetTexts ();
		SetFillAmount ();
	}

	public void SetTexts () {
		T_unlockedBikes.text = (bikesPercentage * 100).ToString ("0.0") + "%";
		T_unlockedThemes.text = (themesPercentage * 100).ToString ("0.0") + "%";
		T_racesPlayed.text = System.String.Empty + racesPlayed;
		T_totalScore.text = System.String.Empty + totalScore;
		T_averageScore.text = System.String.Empty + averageScore;
		T_totalGems.text = System.String.Empty + totalGems;
		T_totalFlips.text = System.String.Empty + totalFlips;
		T_Gems_Stats.text = System.String.Empty + GameController.GEMS;
	}

	public void SetFillAmount () {
		// The fractions go straight into fillAmount, which Unity clamps to 0 to 1.
		BikeFill.fillAmount = bikesPercentage;
		ThemeFill.fillAmount = themesPercentage;
	}

	public void SaveStats () {
		PPM.SaveUnlockedBikes (unlockedBikes);
		PPM.SaveUnlockedThemes (unlockedThemes);
		PPM.SaveRacesPlayed (racesPlayed);
		PPM.SaveTotalScore (totalScore);
		PPM.SaveAverageScore (averageScore);
		PPM.SaveTotalFlips (totalFlips);
		PPM.SaveTotalGems (totalGems);
		// Reloading re-reads every value and redraws the percentages, texts and fills.
		LoadStatsValues ();
	}
}

/*
 * Runs a road-color theme shop built from this object's children. Each child is a button whose
 * first child Image holds the theme color and whose second child serves as a lock overlay. Start
 * only sizes the array, and delayed Invokes then fill it, wire the click handlers and apply saved
 * purchases. Clicking a theme copies its color into the static ROADSCOLOR and onto every
 * Road-tagged sprite. TryPurchaseTheme spends gems to unlock a random locked theme from index 1
 * up, saves it and shows the new-theme panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class ThemesShopManager : MonoBehaviour {

    [Header("Managers")]
    public PlayerPrefsManager PPM;
    public StatsManager SM;
    SoundsManager SNM;

    [Header("Static value for colors")]
    public static Color ROADSCOLOR;

    [Header("Purchase Theme Button")]
    public int themePrice;
    public CanvasGroup NewThemePanel;
    public Image NewRoadImage;

    [Header("Storing the Themes")]
    GameObject[] Themes;

    void Start () {
        SNM = GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<SoundsManager>();
        ROADSCOLOR = Color.white;

        // Entries stay null until PopulateThemesArray runs 0.05 s later. AddListeners and
        // LoadPrefValues, at 0.07 s, read the array and need it filled first.
        Themes = new GameObject[transform.childCount];

        Invoke("PopulateThemesArray", 0.05f);
        Invoke("AddListeners", 0.07f);
        Invoke("LoadPrefValues", 0.07f);

        DisableNewThemeCG();
    }

    void PopulateThemesArray(){
        for ( int i = 0; i < Themes.Length; i++ ){
            Themes[i] = transform.GetChild(i).gameObject;
        }
    }

    void AddListeners(){

        int i = 0;
        foreach ( GameObject theme in Themes ){
            // Copying i into a fresh local gives each lambda its own index, so the third child
            // calls SetRoadsColor(2) rather than the final value of i.
            int tempTheme = i++;
            theme.GetComponent<Button>().onClick.AddListener( () => { SetRoadsColor(tempTheme); } );
        }

    }

    public void LoadPrefValues(){
        // Starts at 1, so theme 0 is never looked up in saved purchases. A saved 1 unlocks the
        // theme: the lock child is hidden, the button turns white and the color swatch becomes
        // fully opaque.
        for ( int i = 1; i < Themes.Length; i++ ){
            if ( PPM.LoadThemePurchased(i) == 1 ){
                Themes[i].transform.GetChild(1).gameObject.SetActive(false);
                Themes[i].GetComponent<Image>().color = Color.white;

                Color unlockedColor = Themes[i].transform.GetChild(0).GetComponent<Image>().color;
                unlockedColor.a = 1;
                Themes[i].transform.GetChild(0).GetComponent<Image>().color = unlockedColor;
            }
        }
    }

    void SetRoadsColor(int colorIndex){
        ROADSCOLOR = Themes[colorIndex].transform.GetChild(0).GetComponent<Image>().color;

        GameObject[] roads = GameObject.FindGameObjectsWithTag("Road");

        foreach ( GameObject road in roads ){
            road.GetComponent<SpriteRenderer>().color = ROADSCOLOR;
        }
    }

    public void TryPurchaseTheme(){
        if ( PPM.LoadGems() >= themePrice ){
            int rand = Random.Range(1, Themes.Length);
            // Starts agreed when no theme from 1 up is still locked, so nothing is bought.
            bool agreed = System.Array.FindIndex(Themes, 1, theme => theme.transform.GetChild(1).gameObject.activeSelf) < 0;
            // Draws indices in 1..Length-1, because the int Range upper bound is exclusive, until
            // it finds one whose lock child is active. The FindIndex check above guarantees such
            // an index exists, so the loop ends.
            while ( !agreed ){
                if ( Themes[rand].transform.GetChild(1) != null && Themes[rand].transform.GetChild(1).gameObject.activeSelf ){

                    Themes[rand].transform.GetChild(1).gameObject.SetActive(false);

                    Themes[rand].GetComponent<Image>().color = Color.white;

                    Color unlockedColor = Themes[rand].transform.GetChild(0).GetComponent<Image>().color;
                    unlockedColor.a = 1;
                    Themes[rand].transform.GetChild(0).GetComponent<Image>().color = unlockedColor;

                    // The static gem count is lowered and saved together, so the menu and saved
                    // values stay in step.
                    GameController.GEMS -= themePrice;
                    PPM.SaveGems(GameController.GEMS);

                    StatsManager.unlockedThemes++;
                    SM.SaveStats();


                    print ( StatsManager.unlockedThemes );

                    PPM.SaveThemePurchased(rand);

                    // The panel previews the unlocked color, and then the roads switch to it.
                    NewRoadImage.color = Themes[rand].transform.GetChild(0).GetComponent<Image>().color;

                    EnableCG(NewThemePanel);

                    SetRoadsColor(rand);

                    SNM.PlayUnlockedSound();

                    agreed = true;
                }else{
                    rand = Random.Range(1, Themes.Length);
                }
            }
        }
    }

    public void DisableNewThemeCG(){
        DisableCG(NewThemePanel);
    }

    void EnableCG(CanvasGroup cg){
        // Alpha, interactable and raycast blocking are set together, so a hidden panel does not
        // keep catching clicks.
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }

    void DisableCG(CanvasGroup cg){
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    void Update(){

    }

}

/*
 * Copies GameController's static score, best score and gem counts into UI Text fields. In the GAME
 * state Update refreshes the in-game score and gems every frame, while the menu and shop texts
 * change only when UpdateMenuTexts or UpdateShopTexts is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour {
    [Header("MENU PANEL TEXTS")]
    public Text T_Score_Menu;
    public Text T_Best_Menu;
    public Text T_Gems_Menu;

    [Header("GAME PANEL TEXTS")]
    public Text T_Score_Game;
    public Text T_Gems_Game;

    [Header("SHOP PANEL TEXTS")]
    public Text T_Gems_Shop;
    void Start(){ }

    void Update(){
        if ( GameController.gameState == GameController.GameState.GAME ){
            // Adding string.Empty turns the number into its text form.
            T_Score_Game.text   = GameController.SCORE+string.Empty;
            T_Gems_Game.text    = GameController.GEMS+string.Empty;
        }
    }
    
    public void UpdateMenuTexts(){
        T_Score_Menu.text   = GameController.SCORE+string.Empty;
        T_Best_Menu.text    = GameController.bestScore+string.Empty;
        T_Gems_Menu.text    = GameController.GEMS+string.Empty;
    }

    public void UpdateShopTexts(){
        T_Gems_Shop.text    = GameController.GEMS+string.Empty;
    }

}

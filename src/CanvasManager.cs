/*
 * Switches the UI between seven screen groups: each public Set method hands its group to ShowOnly,
 * which sets that group opaque and clickable and every other one transparent and non-blocking. All
 * seven fields must be assigned before the first Set call, since a null entry throws at the alpha
 * write.
 */
using UnityEngine;

/// <summary>
/// One CanvasGroup per screen. Each Set*CG call shows its own group and hides all the others.
/// </summary>
public class CanvasManager : MonoBehaviour {

    [Header("Canvas Groups")]
    public CanvasGroup MenuCG;
    public CanvasGroup GameCG;
    public CanvasGroup TutorialCG;
    public CanvasGroup ShopCG;
    public CanvasGroup SettingsCG;
    public CanvasGroup StatsCG;
    public CanvasGroup PauseCG;

    public void SetMenuCG(){ ShowOnly(MenuCG); }

    public void SetGameCG(){ ShowOnly(GameCG); }

    public void SetTutorialCG(){ ShowOnly(TutorialCG); }

    public void SetShopCG(){ ShowOnly(ShopCG); }

    public void SetSettingsCG(){ ShowOnly(SettingsCG); }

    public void SetStatsCG(){ ShowOnly(StatsCG); }

    public void SetPauseCG(){ ShowOnly(PauseCG); }

    void ShowOnly(CanvasGroup shown){
        foreach ( CanvasGroup cg in new CanvasGroup[]{ MenuCG, GameCG, TutorialCG, ShopCG, SettingsCG, StatsCG, PauseCG } ){
            bool show = cg == shown;
            // Hiding also clears interactable and blocksRaycasts, so a transparent screen cannot
            // catch clicks meant for the shown one. Scene.Status finds the current screen by its
            // alpha of 1.
            cg.alpha = show ? 1 : 0;
            cg.interactable = show;
            cg.blocksRaycasts = show;
        }
    }
}

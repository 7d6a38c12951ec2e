/*
 * Drives the tutorial overlay through three phases held in the static tutorialPhase, which this
 * class only reads. In the TUTORIAL state, a tap in THROTTLE or FLIP sets Time.timeScale to 1.3,
 * and each later phase shows its own prompt. A tap in END also starts a coroutine that darkens
 * BlackScreen, kills the player once it is more than half dark, waits two seconds and fades back
 * out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;



public class TutorialManager : MonoBehaviour {

    public enum tutoPhase{
        THROTTLE,
        FLIP,
        END
    }

    public static tutoPhase tutorialPhase;
    
    [Header("Managers")]
    PlayerController PC;
    
    [Header("Tutorial Text")]
    public Text T_Tuto;
    public Image BlackScreen;

	/// <summary>
	/// Finds the player by its Player tag, and makes BlackScreen fully transparent so that the END
	/// fade starts from alpha 0.
	/// </summary>
	void Start () {
        PC = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        T_Tuto.text = "Press the screen to throttle !";
        Color newColor = BlackScreen.color;
        newColor.a = 0;
        BlackScreen.color = newColor;

        
    }

	void Update () {
        // The THROTTLE prompt is set once in Start, so this branch handles only the tap.
        if ( GameController.gameState == GameController.GameState.TUTORIAL && Input.GetMouseButtonDown(0) && tutorialPhase == tutoPhase.THROTTLE ){
            Time.timeScale = 1.3f;
        }
        if ( GameController.gameState == GameController.GameState.TUTORIAL){
            if ( tutorialPhase == tutoPhase.FLIP ){
                SetTutoText("Press the screen in air to flip !");
                if ( Input.GetMouseButtonDown(0) ){
                    Time.timeScale = 1.3f;
                }
            }else if ( tutorialPhase == tutoPhase.END ){
                SetTutoText("Now, you know how to play ! \nHave Fun !");
                if ( Input.GetMouseButtonDown(0) ){
                    Time.timeScale = 1.3f;
                    StartCoroutine("LerpBlackScreen");
                }
            }
        }
	}

    public void SetTutoText(string text){
        T_Tuto.text = text;
    }

    IEnumerator LerpBlackScreen(){
        while ( BlackScreen.color.a < 1.0f ){
            Color tempColor = BlackScreen.color;
            // Each fixed step closes 10% of the gap to 1, giving 0, 0.1, 0.19, 0.271 and so on, so
            // alpha passes 0.5 on the seventh step.
            tempColor.a = Mathf.Lerp(tempColor.a, 1.0f, 0.1f);
            BlackScreen.color = tempColor;

            // Kills the player once the screen is more than half dark, unless
            // PlayerController.isDead already reports it.
            if ( tempColor.a > 0.5f && !PlayerController.isDead ){
                PC.Die();
            }

            // Lerp only closes part of the gap, so this snap to 1 ends the loop. Since alpha is 1
            // - 0.9^n, it passes 0.99 after 44 steps.
            if ( tempColor.a > 0.99 ){
                tempColor.a = 1.0f;
                BlackScreen.color = tempColor;
            }

            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(2);
        while ( BlackScreen.color.a > 0 ){
            Color tempColor = BlackScreen.color;
            tempColor.a = Mathf.Lerp(tempColor.a, 0, 0.1f);
            BlackScreen.color = tempColor;

            // The same snap for the fade-out lets the loop end at exactly 0.
            if ( tempColor.a < 0.01 ){
                tempColor.a = 0;
                BlackScreen.color = tempColor;
            }
            yield return new WaitForFixedUpdate();
        }
        yield return null;
    }

}

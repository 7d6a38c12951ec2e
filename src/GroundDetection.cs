/*
 * Sits on each wheel and tracks road contact. Each instance adds at most one to
 * PlayerController.groundedWheels while touching a "Road" collider and takes it back when it
 * leaves. Touching an "Enemy" during a race kills the player through the PlayerController on a
 * parent object.
 */
using UnityEngine;

public class GroundDetection : MonoBehaviour
{
    /// <summary>
    /// Keeps this wheel's share of groundedWheels at 0 or 1, so two wheels on the road give a count
    /// of 2.
    /// </summary>
    bool alreadyGrounded;
    bool isDead;

    void Start()
    {
        alreadyGrounded = false;
    }

    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Road")
        {
            if (!alreadyGrounded)
            {
                PlayerController.groundedWheels++;
                alreadyGrounded = true;
            }
        }
        else if(collision.transform.tag == "Enemy")
        {
            // Stops a second death while already dead, and stops deaths outside a race, such as in
            // the tutorial.
            if (!PlayerController.isDead && GameController.gameState == GameController.GameState.GAME)
            {
                Debug.Log("Dead");
                GetComponentInParent<PlayerController>().Die();
            }
             
        }
    }

    /// <summary>
    /// If the wheel leaves one road piece while still on another, the exit clears the flag; this
    /// re-adds the wheel on the next contact step with the other piece.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.transform.tag == "Road")
        {
            if (!alreadyGrounded)
            {
                PlayerController.groundedWheels++;
                alreadyGrounded = true;
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "Road")
        {
            if (alreadyGrounded)
            {
                PlayerController.groundedWheels--;
                alreadyGrounded = false;
            }
        }
    }
}

/*
 * Drives the bike. Holding the mouse runs the wheel motors when a wheel touches the road; keeping
 * it held while airborne spins the bike; releasing brakes. It reads groundedWheels, which
 * GroundDetection keeps, and GameController.gameState. Full turns are counted by adding up each
 * frame's signed rotation, and every change is shown with a sound and a growing text. Die stores
 * stats in StatsManager, resets the race counters, sets DEAD and 2.5 s later returns to the menu
 * through GameController.SetMenuFromPause. Triggers collect gems and move the tutorial through its
 * phases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    [Header("Managers")]
    public GameController GC;
    public ParticleSystemManager PSM;
    public StatsManager SM;
    public RandomColorSetter RCS;
    SoundsManager SNM;

    /// <summary>
    /// Starts true so the first Throttle stops the throttle audio before it is played again.
    /// </summary>
    bool brakePlayed = true;
    [Header("Bike Caracs")]
    public float Speed;
    /// <summary>
    /// Static so GroundDetection can check it before calling Die.
    /// </summary>
    public static bool isDead;

    [Header("Wheels GameObjects n Colliders")]
    public GameObject F_Wheel;
    public GameObject R_Wheel;
    /// <summary>
    /// Each wheel has two colliders and only one is on at a time: cx while throttling
    /// (SetBikeCollider) and cy while braking (SetRoadCollider).
    /// </summary>
    CircleCollider2D F_Wheel_cx;
    CircleCollider2D F_Wheel_cy;

    CircleCollider2D R_Wheel_cx;
    CircleCollider2D R_Wheel_cy;

    [Header("Wheels Joints")]
    WheelJoint2D WheelOne;
    WheelJoint2D WheelTwo;
    WheelJoint2D WheelMiddle;
    JointMotor2D jointMotor;
    JointMotor2D jointMotorBack;
    
    
    [Header("Flip Management")]
    public float flipTorque;
    bool coroutineStarted;
    /// <summary>
    /// Set to 0 in Start and changed only by GroundDetection; it counts the wheels touching the
    /// road.
    /// </summary>
    public static int groundedWheels;
    /// <summary>
    /// Seconds the button must be held in the air before Flip starts; flipTime goes back to 0
    /// whenever the bike throttles on the ground.
    /// </summary>
    float timeBeforeFlip = 0.25f;
    float flipTime;

    [Header("Other")]
    int gemsCollectedThisRace;
    int flipsMadeThisRace;

    [Header("Flips Counter Variables")]
    public Text T_FlipText;
    int initialFontSize;
    float totalRotation;
    public int nrOfRotations
    {
        get
        {
            // The cast applies to totalRotation before the division, so it works like
            // flipsMadeThisRace: 725.5 gives 725 / 360 = 1, and -400 gives -1.
            return (int)totalRotation / 360;
        }
    }
    /*****************************/
    Vector3 lastPoint;
    /*****************************/

    void Start()
    {
        SNM = GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<SoundsManager>();
        isDead = false;
        // These two are replaced by the loop below, which takes the joints on this object in
        // component order: the first is WheelOne, the second WheelTwo, and the last of any others
        // is WheelMiddle. Throttle and Brake use all three.
        WheelOne = transform.GetChild(0).GetComponent<WheelJoint2D>();
        WheelTwo = transform.GetChild(1).GetComponent<WheelJoint2D>();

        WheelJoint2D[] wheelJoints = GetComponents<WheelJoint2D>();
        int i = 0;
        foreach (WheelJoint2D t in wheelJoints)
        {
            switch (i)
            {
                case 0:
                    WheelOne = t;
                    break;
                case 1:
                    WheelTwo = t;
                    break;
                default:
                    WheelMiddle = t;
                    break;
            }
            i++;
        }

        //Throttle joint init
        jointMotor.maxMotorTorque = 100000;
        
        //Searches the colliders attached to the front wheel GameObject
        CircleCollider2D[] colliders_F_Wheel = F_Wheel.transform.GetComponents<CircleCollider2D>();
        // The first CircleCollider2D in component order becomes cx and the last of the rest
        // becomes cy; the rear wheel is split the same way.
        int k = 0;
        foreach (CircleCollider2D t in colliders_F_Wheel)
        {
            switch (k)
            {
                case 0:
                    F_Wheel_cx = t;
                    break;
                default:
                    F_Wheel_cy = t;
                    break;
            }
            k++;
        }

        //Searches the colliders attached to the back wheel GameObject
        CircleCollider2D[] colliders_R_Wheel = R_Wheel.transform.GetComponents<CircleCollider2D>();
        int j = 0;
        foreach (CircleCollider2D t in colliders_R_Wheel)
        {
            switch (j)
            {
                case 0:
                    R_Wheel_cx = t;
                    break;
                default:
                    R_Wheel_cy = t;
                    break;
            }
            j++;
        }
        groundedWheels = 0;
        // Kept so BumpFlipText can shrink the text back to its starting size.
        initialFontSize = T_FlipText.fontSize;
    }

    void Update()
    {
        // The tutorial uses the same hold, fly and release controls as a race but has no
        // press-frame branch, and flips are not counted.
        if(GameController.gameState == GameController.GameState.TUTORIAL)
        {
            if (Input.GetMouseButton(0))
            {
                //Check whether the wheel was grounded or not
                if (groundedWheels > 0)
                {
                    Throttle();
                    SetBikeCollider();
                    flipTime = 0;
                }
                else
                {
                    flipTime += Time.deltaTime;
                    if (flipTime >= timeBeforeFlip)
                    {   
                        Flip();
                    }
                }
            }
            else
            {
                Brake();
                SetRoadCollider();
            }
        }

        if (GameController.gameState != GameController.GameState.GAME)
        {
            transform.position = transform.position;
        }
        if (GameController.gameState == GameController.GameState.GAME)
        {
            ///////////////////////REGULAR MOVEMENT (LEFT CLICK)///////////////////////
            if (Input.GetMouseButtonDown(0))
            {
                if (groundedWheels > 0)
                {
                    SetBikeCollider();
                    Throttle();
                }
            }
            else if (Input.GetMouseButton(0))
            {
                //Check whether the wheel was grounded or not
                if (groundedWheels > 0)
                {
                    Throttle();
                    SetBikeCollider();
                    flipTime = 0;
                }
                else
                {
                    // While the button is held in the air, flipTime grows. Once it reaches 0.25 s,
                    // Flip runs every frame, so the spin depends on frame rate: flipTorque 5 at 60
                    // fps gives 300 degrees per second.
                    flipTime += Time.deltaTime;
                    if (flipTime >= timeBeforeFlip)
                    {
                        Flip();
                    }
                }
            }
            else
            {
                // Releasing the button brakes and switches both wheels to their cy colliders.
                Brake();
                SetRoadCollider();
            }
            ///////////////////////////////////////////////////////////////////////

            
            int lastFlip = flipsMadeThisRace;

            // With z zeroed and the bike turning about z, dir stays in the xy plane. Each frame adds
            // the signed angle turned since the last one, so only a full turn adds 360, and rocking
            // back takes off what tilting added.
            Vector3 dir = transform.TransformDirection(Vector3.right);
            dir.z = 0; 


            // Vector3.Angle is unsigned, from 0 to 180. The z of the cross product gives the sign:
            // a counterclockwise turn is positive and a clockwise turn negative. On the first
            // frame lastPoint is zero, and the angle to a zero vector is 0, so nothing is added.
            float thisFrameRotation = Vector3.Angle(lastPoint, dir);
            if ((Vector3.Cross(lastPoint, dir)).z < 0)
            {
                thisFrameRotation *= -1;
            }
            totalRotation += thisFrameRotation;
            lastPoint = dir;

            // The cast truncates toward zero: 370 gives 1, 355 gives 0, and -370 gives -1. Any
            // change in the count, up or down, plays the sound and updates the text.
            flipsMadeThisRace = (int)totalRotation / 360;

            if (lastFlip != flipsMadeThisRace)
            {
                SNM.PlayFlipSound();
                lastFlip = flipsMadeThisRace;
                T_FlipText.text = flipsMadeThisRace + "";
                StartCoroutine("BumpFlipText");
            }
        }
    }

    /*******************BIKE ROTATION MANAGEMENT*******************/
    void Throttle()
    {

        // The throttle sound starts again only when it is not playing and both wheels are down
        // (groundedWheels above 1).
        if(brakePlayed)
        {
            SNM.Throttle.Stop();
            brakePlayed = false;
        }
        SNM.Throttle.volume = 1;
        if(!SNM.Throttle.isPlaying && groundedWheels > 1)
        {
            SNM.PlayThrottleSound();
        }

        brakePlayed = false;

        // useMotor is switched only when it changes. JointMotor2D is a struct, so the updated
        // jointMotor has to be assigned to each joint again.
        if (!WheelOne.useMotor)
        {
            WheelOne.useMotor = true;
            WheelTwo.useMotor = true;
            WheelMiddle.useMotor = true;
        }
        jointMotor.motorSpeed = Speed;
        WheelOne.motor = jointMotor;
        WheelTwo.motor = jointMotor;
        WheelMiddle.motor = jointMotor;
    }

    void Brake()
    {
        // The throttle sound stops only in a race or the tutorial, but the motors are stopped in
        // every state.
        if(GameController.gameState == GameController.GameState.GAME || GameController.gameState == GameController.GameState.TUTORIAL)
        {
            SNM.StopThrottleSound();
            brakePlayed = true;
        }
        
        jointMotor.motorSpeed = 0;
        WheelOne.motor = jointMotor;
        WheelTwo.motor = jointMotor;
        WheelMiddle.motor = jointMotor;

        if (WheelOne.useMotor)
        {
            WheelOne.useMotor = false;
            WheelTwo.useMotor = false;
            WheelMiddle.useMotor = false;
        }
    }

    void Flip()
    {
        transform.Rotate(Vector3.forward * flipTorque);
    }
    /**************************************************************/

    void SetRoadCollider()
    {
        // Only the front wheel's state is checked and the rear follows it, so both wheels must
        // start with the same collider on. Calling this again while already on cy changes nothing.
        if (F_Wheel_cx.enabled)
        {
            F_Wheel_cy.enabled = true;
            F_Wheel_cx.enabled = false;
            
            R_Wheel_cy.enabled = true;
            R_Wheel_cx.enabled = false;
        }
    }

    void SetBikeCollider()
    {
        if (F_Wheel_cy.enabled)
        {
            F_Wheel_cx.enabled = true;
            F_Wheel_cy.enabled = false;

            R_Wheel_cx.enabled = true;
            R_Wheel_cy.enabled = false;
        }
    }
    
    /// <summary>
    /// racesPlayed goes up before the division, so it is never 0 there. The average uses integer
    /// division: a total of 25 over 2 races gives 12. Per-race counters and lastPoint are reset so
    /// the next race counts from zero. DEAD stops input, scoring and flip counting. Only WheelOne
    /// and WheelTwo are disabled here; SetMenuAfterGameOver enables them again.
    /// </summary>
    public void Die()
    {
        AdManager.gameoverCounter++;
        SNM.Throttle.Stop();
        SNM.PlayExplodeSound();
        isDead = true;
        StatsManager.racesPlayed++;
        StatsManager.totalScore += GameController.SCORE;
        StatsManager.averageScore = StatsManager.totalScore / StatsManager.racesPlayed;
        StatsManager.totalGems += gemsCollectedThisRace;
        StatsManager.totalFlips += flipsMadeThisRace;
        SM.SaveStats();
        gemsCollectedThisRace = 0;
        flipsMadeThisRace = 0;
        totalRotation = 0;
        lastPoint = Vector3.zero;
        PSM.PlayDieParticleSystems();
        GameController.gameState = GameController.GameState.DEAD;
        WheelOne.enabled = false;
        WheelTwo.enabled = false;
        Invoke("SetMenuAfterGameOver", 2.5f);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // otherCollider is this bike's own collider in the contact, so any hit on its
        // BoxCollider2D kills the player in a race. In the tutorial the bike is set level and
        // lifted one unit instead.
        if (collision.otherCollider is BoxCollider2D && 
            !isDead)
        {
            if(GameController.gameState == GameController.GameState.GAME)
            {
                Die();
            }
            else if(GameController.gameState == GameController.GameState.TUTORIAL)
            {
                transform.localEulerAngles = Vector3.zero;
                transform.position += Vector3.up;
            }
        }
        else if(collision.transform.tag == "Enemy"&& !isDead)
        {
            Die();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.transform.tag == "Gem")
        {
            collision.transform.GetComponent<GemBehavior>().ActivateParticles();
            gemsCollectedThisRace++;
        }
        else if(collision.transform.tag == "TutoStop" && TutorialManager.tutorialPhase == TutorialManager.tutoPhase.THROTTLE)
        {
            Time.timeScale = 0;
            TutorialManager.tutorialPhase = TutorialManager.tutoPhase.FLIP;
            Destroy(collision.gameObject);
        }
        else if(collision.transform.tag == "TutoStop" && TutorialManager.tutorialPhase == TutorialManager.tutoPhase.FLIP)
        {
            Time.timeScale = 0;
            TutorialManager.tutorialPhase = TutorialManager.tutoPhase.END;
        }
    }

    void SetMenuAfterGameOver()
    {
        // The joints are enabled again before SetMenuFromPause puts the bike back in its start
        // position; isDead is cleared only after that.
        WheelOne.enabled = true;
        WheelTwo.enabled = true;
        GC.SetMenuFromPause();
        isDead = false;
        RCS.BeddelLounDialLbackground();
        SNM.PlayBackToMenuSound();
        T_FlipText.text = 0 + "";
    }

    IEnumerator BumpFlipText()
    {
        float maxFontSize = 200;

        //Starts growing
        while (T_FlipText.fontSize < maxFontSize) 
        {
            T_FlipText.fontSize += 10;
            yield return new WaitForSeconds(.001f);
        }

        //Ends growing
        while(T_FlipText.fontSize > initialFontSize)
        {
            T_FlipText.fontSize -= 10;
            yield return new WaitForSeconds(.001f);
        }

        T_FlipText.fontSize = initialFontSize;
        yield return null;
    }
}

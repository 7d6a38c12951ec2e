/*
 * A boost zone. While a collider stays in its trigger, it adds direction * boostForce to the
 * player's Rigidbody2D. With canDisable off it pushes on every physics step of contact; with it on
 * it pushes once for the life of this object.
 */
using UnityEngine;

public class PushPowerUp : MonoBehaviour
{
    [Header("Boost properties")]
    public float boostForce;
    public Vector2 direction;
    GameObject Player;
    public bool canDisable;
    bool powerUpAdded;

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        powerUpAdded = false;
    }
    
    void Update()
    {
        
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!canDisable)
        {
            // The force always goes to the object tagged Player, whatever collider is in the
            // trigger.
            Player.GetComponent<Rigidbody2D>().AddForce(direction * boostForce);
        }
        else if (!powerUpAdded)
        {
            Player.GetComponent<Rigidbody2D>().AddForce(direction * boostForce);
            powerUpAdded = true;
        }

    }
}

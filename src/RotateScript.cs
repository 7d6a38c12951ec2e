/*
 * Rotates its object every frame by RotationVector * angle degrees, so speed depends on frame
 * rate: (0, 0, 1) * 2 at 60 fps gives 120 degrees per second.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour
{
    [Header("Rotation Variables")]
    public Vector3 RotationVector;
    public float angle;

    void Start()
    {

    }

    void Update()
    {
        transform.Rotate(RotationVector * angle);
    }
}

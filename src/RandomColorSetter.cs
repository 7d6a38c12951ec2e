/*
 * Holds five fixed opaque colors and, when called after a game over, paints the Background sprite
 * with one of them picked at random.
 */
using UnityEngine;

public class RandomColorSetter : MonoBehaviour
{
    [Header("Colors to Change")]
    public SpriteRenderer Background;

    [Header("Colors Array")]
    Color32[] Colors;

    void Start()
    {
        Colors = new Color32[5];
        Colors[0] = new Color32(0, 23, 255, 255);
        Colors[1] = new Color32(255, 0, 0, 255);
        Colors[2] = new Color32(251, 0, 255, 255);
        Colors[3] = new Color32(0, 255, 213, 255);
        Colors[4] = new Color32(101, 255, 0, 255);
    }

    public void BeddelLounDialLbackground()
    {
        // The upper bound of the int overload of Random.Range is excluded, so rand is 0 to 4 and
        // always a valid index.
        int rand = Random.Range(0, Colors.Length);
        Background.color = Colors[rand];
    }
}

/*
 * Tints the sprite with a random hue at 0.9 saturation and value on Awake.
 */
using UnityEngine;


[RequireComponent(typeof(SpriteRenderer))]
public class RandomColor : MonoBehaviour
{
    protected void Awake()
    {
        GetComponent<SpriteRenderer>().color = Color.HSVToRGB(Random.value, 0.9f, 0.9f);
    }
}

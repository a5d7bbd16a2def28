/*
 * Assigns the sprite at index CurrentVariation of SpriteVariations to this object's SpriteRenderer
 * once, at start.
 */
using UnityEngine;

public class TextureVariation : MonoBehaviour
{
    public Sprite[] SpriteVariations;
    public int CurrentVariation = 0;

    // Use this for initialization
    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = SpriteVariations[CurrentVariation];
    }

    void Update()
    {
        
    }
}

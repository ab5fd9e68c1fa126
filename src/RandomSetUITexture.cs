/*
 * On start, shows a sprite picked at random from textures on the same object's Image; integer
 * Random.Range never returns textures.Length.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Image))]
public class RandomSetUITexture : MonoBehaviour
{
    public Sprite[] textures;
    Image uiTexture;	    
    // Use this for initialization
    void Start ()
    {
        uiTexture = GetComponent<Image>();
        uiTexture.sprite = textures[Random.Range(0, textures.Length)];
    }
}

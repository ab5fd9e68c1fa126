/*
 * Each frame, sets slider to the parent GameItem's remaining life as a fraction of its item's full
 * life (3 of 4 gives 0.75). It hides the slider at zero or below and shows it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowGameItemLife : MonoBehaviour
{
    public Slider slider;

    GameItem gameItem;
    // Use this for initialization
    void Start ()
    {
        gameItem = GetComponentInParent<GameItem>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        float value = gameItem.life * 1f/gameItem.item.life;
        slider.value = value;
        if(value <= 0)
        {
            slider.gameObject.SetActive(false);
        }else
        {
            slider.gameObject.SetActive(true);
        }
	}
}

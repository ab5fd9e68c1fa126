/*
 * Destroys its own GameObject destroyTime seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemEffect : MonoBehaviour {
    public float destroyTime=2f;

    // Use this for initialization
    void Start () {
        Destroy(this.gameObject,destroyTime);

    }

    public void Play()
    {

    }

    public void Play(Vector2 effectSize)
    {
        // The two-argument Vector3 constructor sets z to 0, so only x and y are scaled.
        this.transform.localScale = new Vector3(effectSize.x, effectSize.y);
    }
}

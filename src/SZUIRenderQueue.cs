/*
 * Sets the render queue of this object's shared material on Awake, in edit mode too. With
 * runOnlyOnce set, the component disables itself on its first frame in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SZUIRenderQueue : MonoBehaviour {
	public bool runOnlyOnce;
	public int renderQueue = 3000;

	void Awake()
	{
		SetQueue (renderQueue);
	}

	void Update () {
		if (runOnlyOnce && Application.isPlaying) {
			this.enabled = false;
		}
	}

	public void SetQueue(int queue)
	{
		if (GetComponent<Renderer> () != null && GetComponent<Renderer> ().sharedMaterial != null) {
			GetComponent<Renderer> ().sharedMaterial.renderQueue = queue;
		}
	}
}

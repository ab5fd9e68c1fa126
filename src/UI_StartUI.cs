using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_StartUI : MonoBehaviour {

	public GUI_Button startButton;
	public GUI_Button facebookButton;
	
	// Use this for initialization
	void Start () {
		startButton.SetNewListener(startButton_OnClick);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void startButton_OnClick(GameObject go)
	{
		// LoadScene switches scenes only after this frame ends, so the following call still runs
		// within the start screen.
		SceneManager.LoadScene("Level");
		ZyManager.ShowPopWindow();
	}

	void facebookButton_OnClick(GameObject go)
	{

	}

}

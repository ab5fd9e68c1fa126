/*
 * Handles the Escape key, which is also the Android back key. If the loading, target or settings
 * panel is active in the hierarchy, it does nothing. Otherwise it asks ZyManager to exit the app.
 */
using UnityEngine;
using UnityEngine.UI;

public class returnKey : MonoBehaviour {
    public Transform objLevelMain;
    public Transform objLevelLoading;
    public Transform objLevelTarget;
    public Transform objLevelSettings;
		
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))  
		{  
			if (objLevelLoading.gameObject.activeInHierarchy || objLevelTarget.gameObject.activeInHierarchy || objLevelSettings.gameObject.activeInHierarchy) 
			{  
				return;  
			}
			else
			{  
				ZyManager.CallAppExit();
			}
		}
	}
}

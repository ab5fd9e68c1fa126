using UnityEngine;
using UnityEngine.UI;

public class Cyvotor_MultiLanguageText : MonoBehaviour
{
	public Cyvotor_MultiLanguage multiLanguage=new Cyvotor_MultiLanguage();
	
	private Text uiText;
	// Use this for initialization
	void Start ()
	{
		// The text is set once at Start and is not refreshed later. An object without a Text
		// component is left as it is.
		uiText=GetComponent<Text>();
		
		if(uiText!=null)
		{
			uiText.text=multiLanguage.GetLanguage();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}

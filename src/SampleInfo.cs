/*
 * Redraws an immediate-mode info panel on every GUI pass. It shows a description label, then one
 * row holding a label and a button that opens the iTween documentation page.
 */
using UnityEngine;

/// <summary>
/// Summary label and link to the iTween documentation.
/// </summary>
public class SampleInfo : MonoBehaviour
{
    void OnGUI()
    {
        GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
        // The begin and end calls must pair within the same OnGUI pass, or Unity's layout reports
        // an error.
        GUILayout.BeginHorizontal();
        GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
        if (GUILayout.Button("http://itween.pixelplacement.com"))
        {
            Application.OpenURL("http://itween.pixelplacement.com");
        }
        GUILayout.EndHorizontal();
    }
}

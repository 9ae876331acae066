/*
 * Draws an immediate-mode label panel about iTween on every OnGUI pass, with a button that opens
 * the documentation site in the browser when clicked.
 */
using UnityEngine;

public class SampleInfo : MonoBehaviour {

	//  Some basic information regarding iTween.

	void OnGUI(){
		GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		GUILayout.BeginHorizontal();
		GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
		if (GUILayout.Button("http://itween.pixelplacement.com")){
			Application.OpenURL("http://itween.pixelplacement.com");
		}
		GUILayout.EndHorizontal();
	}
}

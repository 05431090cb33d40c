using UnityEngine;
using tv.ouya.console.api;

/// <summary>
/// The main menu: each player claims a controller with O, then O acts on the selected item.
/// Holds the state that the other scripts read.
/// </summary>
public class MenuScript : MonoBehaviour {
	public static int BLAINEcontroller = 5; //5 = no controller yet
	public static int ALBERTcontroller = 5;
	public static bool stealBananaRules;
	public static bool purchased;
	public static bool Checked01;
	public static bool reqRec;
	public static int selected; //0=steal rule, 1=play, 2=buy
	public GUIStyle menustyle;

	// Update is called once per frame
	void Update () {
		for (int i = 0; i < 4; i++) {
			//moves the cursor
			if (OuyaSDK.OuyaInput.GetButtonUp (i, OuyaController.BUTTON_DPAD_DOWN) && selected < 2) {
				selected++;
			}
			if (OuyaSDK.OuyaInput.GetButtonUp (i, OuyaController.BUTTON_DPAD_UP) && selected > 0) {
				selected--;
			}
			if (!OuyaSDK.OuyaInput.GetButtonUp (i, OuyaController.BUTTON_O)) {
				continue;
			}
			//the first O claims Blaine, another controller's claims Albert
			if (BLAINEcontroller == 5) {
				BLAINEcontroller = i;
			} else if (ALBERTcontroller == 5 && i != BLAINEcontroller) {
				ALBERTcontroller = i;
			} else if (ALBERTcontroller != 5) {
				if (selected == 0) {
					stealBananaRules = !stealBananaRules;
				} else if (selected == 1) {
					Application.LoadLevel ("Game");
				} else {
					GetComponent<IAPScript> ().Buy ();
				}
			}
		}
	}

	void OnGUI(){
		string[] items = {"Steal Bananas: " + (stealBananaRules ? "On" : "Off"), "Play", "Buy Full Game"};
		GUI.Label (new Rect (100, 100, 50, 50), BLAINEcontroller == 5 ? "Blaine: press O" : "Blaine: controller " + BLAINEcontroller, menustyle);
		GUI.Label (new Rect (100, 150, 50, 50), ALBERTcontroller == 5 ? "Albert: press O" : "Albert: controller " + ALBERTcontroller, menustyle);
		for (int i = 0; i < 3; i++) {
			GUI.Label (new Rect (100, 250 + 50 * i, 50, 50), (selected == i ? "> " : "  ") + items[i], menustyle);
		}
		GUI.Label (new Rect (100, 450, 50, 50), "High Score: " + PlayerPrefs.GetInt ("TBBHighScore") + " by " + PlayerPrefs.GetString ("TBBHighScoreWinnerName"), menustyle);
	}
}

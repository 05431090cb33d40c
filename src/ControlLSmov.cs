using UnityEngine;
using tv.ouya.console.api;

/// <summary>
/// Reads the left stick of the controller that the menu chose for this object's player.
/// </summary>
public class ControlLSmov : MonoBehaviour {
	public float moveLX;
	public float moveLY;

	// Update is called once per frame
	void Update () {
		int controllerNum = MenuScript.ALBERTcontroller;
		if (GetComponent<HoldBanana> ().playerNum == 1) {
			controllerNum = MenuScript.BLAINEcontroller;
		}
		moveLX = OuyaSDK.OuyaInput.GetAxis (controllerNum, OuyaController.AXIS_LS_X);
		//the console reports up as a negative y
		moveLY = -OuyaSDK.OuyaInput.GetAxis (controllerNum, OuyaController.AXIS_LS_Y);
	}
}

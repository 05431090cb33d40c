using UnityEngine;

/// <summary>
/// A banana left for 10 seconds costs its owner 2 points and raises that player's rot popup.
/// </summary>
public class rottingBanana : MonoBehaviour {
	private float counter; //counts time passed
	private GameObject rottenBanana; //not used
	public int playerPlantNum; //whos banana it is

	// Use this for initialization
	void Start () {
		Quaternion rotation = transform.rotation;
		// Gives a random turn around y so dropped bananas do not all face the same way.
		rotation = Quaternion.Euler(new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y + Random.Range(1.0f, 359.0f), rotation.eulerAngles.z));
		transform.rotation = rotation;
		counter = Time.time;
	}
	//if the banana gets to 10 sec without eating the banana is destroyed and points are deducted
	void Update () {
		// Stops at round end so the final scores no longer change.
		if (playerPlantNum == 0 && (Time.time - counter) >= 10 && !GameObject.Find ("First Person Controller").GetComponent<HoldBanana>().gameOver ) {
			GameObject.Find ("First Person Controller").GetComponent<HoldBanana>().score -=2;
			GameObject.Find ("First Person Controller").GetComponent<HoldBanana>().bananaRotted = true;
			GameObject.Find ("First Person Controller").GetComponent<HoldBanana>().anotherRotted = true;
			Destroy (gameObject);
		}
		if (playerPlantNum == 1 && (Time.time - counter) >= 10 && !GameObject.Find ("Second First Person Controller").GetComponent<HoldBanana>().gameOver ) {
			GameObject.Find ("Second First Person Controller").GetComponent<HoldBanana>().score -=2;
			GameObject.Find ("Second First Person Controller").GetComponent<HoldBanana>().bananaRotted = true;
			GameObject.Find ("Second First Person Controller").GetComponent<HoldBanana>().anotherRotted = true;
			Destroy (gameObject);
		}
	}
}

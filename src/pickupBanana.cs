using UnityEngine;

/// <summary>
/// A dropped banana is taken by whichever player comes within 4 units and has a free hand; hand 1
/// fills first, then hand 2.
/// </summary>
public class pickupBanana : MonoBehaviour {
	public GameObject player;
	public GameObject player2;
	public int playerPlantNum;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("PrefabHolder").GetComponent<HoldsPrefabs> ().player1;
		player2 = GameObject.Find ("PrefabHolder").GetComponent<HoldsPrefabs> ().player2;
	}
	
	// Update is called once per frame
	void Update () {
		//checks if the player is close and if he has room hand2
		if (Vector3.Distance (transform.position, player.transform.position) < 4.0f && !(player.GetComponent<HoldBanana> ().bananahand2) && player.GetComponent<HoldBanana> ().bananahand1) {
			// Destroy takes effect at the end of the frame, so the first check that takes the
			// banana ends the others.
			Destroy (gameObject);
			player.GetComponent<HoldBanana> ().bananahand2 = true;

			//if the player is configured to steal then gives points for stealing
			if (playerPlantNum == 1 && MenuScript.stealBananaRules == true){
				player2.GetComponent<HoldBanana>().score +=1;
				player2.GetComponent<HoldBanana>().showTwoUp = true;
				player2.GetComponent<HoldBanana>().showTwoUpCount = Time.time;
			}
		}
		//same code as above but for hand1
		else if (Vector3.Distance (transform.position, player.transform.position) < 4.0f && !(player.GetComponent<HoldBanana> ().bananahand1)) {
			Destroy (gameObject);
			player.GetComponent<HoldBanana> ().bananahand1 = true;
			if (playerPlantNum == 1 && MenuScript.stealBananaRules == true){
				player2.GetComponent<HoldBanana>().score +=1;
				player2.GetComponent<HoldBanana>().showTwoUp = true;
				player2.GetComponent<HoldBanana>().showTwoUpCount = Time.time;
			}
		}

		//same code as above but for other player
		else if (Vector3.Distance (transform.position, player2.transform.position) < 4.0f && !(player2.GetComponent<HoldBanana> ().bananahand2) && player2.GetComponent<HoldBanana> ().bananahand1) {
			Destroy (gameObject);
			player2.GetComponent<HoldBanana> ().bananahand2 = true;
			// Mirror case: player 2 taking player 1's banana scores player 1.
			if (playerPlantNum == 0 && MenuScript.stealBananaRules == true){
				player.GetComponent<HoldBanana>().score +=1;
				player.GetComponent<HoldBanana>().showTwoUp = true;
				player.GetComponent<HoldBanana>().showTwoUpCount = Time.time;
			}
		}
		//same code as above but for other player's hand1
		else if (Vector3.Distance (transform.position, player2.transform.position) < 4.0f && !(player2.GetComponent<HoldBanana> ().bananahand1)) {
			Destroy (gameObject);
			player2.GetComponent<HoldBanana> ().bananahand1 = true;
			if (playerPlantNum == 0 && MenuScript.stealBananaRules == true){
				player.GetComponent<HoldBanana>().score +=1;
				player.GetComponent<HoldBanana>().showTwoUp = true;
				player.GetComponent<HoldBanana>().showTwoUpCount = Time.time;
			}
		}
	}
}

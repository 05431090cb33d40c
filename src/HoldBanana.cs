using UnityEngine;
using System.Collections.Generic;
using tv.ouya.console.api;

/// <summary>
/// Per-player banana state, scoring and HUD for one half of the split screen; the end-of-round
/// result and high score are read from both player objects.
/// </summary>
public class HoldBanana : MonoBehaviour {
	public Camera mainCamera;

	public bool bananahand1;
	public bool bananahand2;
	public GameObject bhhud1;
	public GameObject bhhud2;
	public bool powerUp;
	public GameObject bananaPrefab;
	public GameObject tooClose;
	public GameObject eatParticles;

	public AudioSource eatingsound; //eating sound
	
	private float startTime;
	
	public GameObject OuyaGameObject;
	public int playerNum;
	private float additionalvertGUI;
	/// <summary>
	/// Static, so both players share one list of planted spots; it must be cleared before reloading
	/// or old positions would block planting next round.
	/// </summary>
	private static List<Vector3> GrownTrees = new List<Vector3>();
	public bool showTwoUp;
	public float showTwoUpCount;
	private bool showTenUp;
	private float tenUpCount;
	private bool showFiveUp;
	private float fiveUpCount;
	public bool bananaRotted;
	private int rottedCount;
	public bool anotherRotted;

	public int score;
	public GUIStyle scorestyle;
	public GUIStyle scorestyle2;
	public GUIStyle rottenstyle;
	public bool gameOver;
	private bool scoreOnce;
	private int highscore;
	private int winnerScore;
	/// <summary>
	/// Replaced in Awake by the controller chosen in the menu for this player.
	/// </summary>
	private int controllerNum = 5;
	private int yLabelRotPos = 250;
	string winnername = "Nobody";

	void Awake(){
		// Player 1 draws on the top half of the screen, player 2 is shifted down by half the
		// screen height.
		if (playerNum == 1) {
			additionalvertGUI = 0;
			controllerNum = MenuScript.BLAINEcontroller;
		} else {
			additionalvertGUI = Screen.height / 2f;
			controllerNum = MenuScript.ALBERTcontroller;
		}
		// plantedBanana is indexed from zero, so playerNum must be 1 or 2.
		bananaPrefab = GameObject.Find("PrefabHolder").GetComponent<HoldsPrefabs>().plantedBanana[playerNum-1];
		eatParticles.SetActive (false);
		//start time is when the game starts
		startTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		//if the game is not over then
		if (!gameOver) {
			//sets bhhud tree active if tree is in hand
			if (bananahand1){
				bhhud1.SetActive(true);
			} else if (!bananahand1){
				bhhud1.SetActive(false);
			}
			if (bananahand2){
				bhhud2.SetActive(true);
			} else if (!bananahand2){
				bhhud2.SetActive(false);
			}

			//plants a banana
			RaycastHit hit;
			
			//If holding a banana and not showing the +5 GUI
			if (bananahand1 && !showFiveUp) {
				Ray ray;
				if(playerNum == 1){
					// Player 1's view is the top half, so the aim point is the centre of that
					// half; in screen space y counts up from the bottom, hence 0.75.
					ray = mainCamera.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height*0.75f, 0));
				} else {
					ray = mainCamera.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height/4f, 0));
				}
				//when the right bumper is released raycast
				if (OuyaSDK.OuyaInput.GetButtonUp (controllerNum, OuyaController.BUTTON_R1) && Physics.Raycast (ray, out hit, 3)) {
					if(checkDistanceFromTree(hit.point)){
						//not holding banana
						bananahand1 = false;
						//instantiate prefab
						Instantiate (bananaPrefab, hit.point, Quaternion.Euler (new Vector3 (-90, 0, 0)));
						// Recorded before scoring so later plants by either player are checked
						// against this spot.
						GrownTrees.Add (hit.point);
						treeGrowScore ();
					}
				}
				//if O is pressed
				if (OuyaSDK.OuyaInput.GetButtonDown (controllerNum,OuyaController.BUTTON_O)) {
					//no banana
					bananahand1 = false;
					eatBanana ();
				}
			}

			//If holding a banana and not showing the +5 GUI
			if (bananahand2 && !showFiveUp) {
				Ray ray;
				if(playerNum == 1){
					ray = mainCamera.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height*0.75f, 0));
				} else {
					ray = mainCamera.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height/4f, 0));
				}
				//when the left bumper is released raycast
				if (OuyaSDK.OuyaInput.GetButtonUp (controllerNum, OuyaController.BUTTON_L1) && Physics.Raycast (ray, out hit, 3)) {
					if(checkDistanceFromTree(hit.point)){
						//not holding banana
						bananahand2 = false;
						//instantiate prefab
						Instantiate (bananaPrefab, hit.point, Quaternion.Euler (new Vector3 (-90, 0, 0)));
						GrownTrees.Add (hit.point);
						treeGrowScore ();
					}
				}
				//if O is pressed
				if (OuyaSDK.OuyaInput.GetButtonDown (controllerNum,OuyaController.BUTTON_O)) {
					//no banana
					bananahand2 = false;
					eatBanana ();
				}
			}

			// The score is clamped at 0 once per frame, so rot penalties can briefly push it
			// negative before the clamp.
			if(score < 0 ){
				score = 0;
			}

		} 
		//if the game is over...
		else {
			//if A is pressed, return to main menu
			if(OuyaSDK.OuyaInput.GetButtonUp(controllerNum, OuyaController.BUTTON_A)){
				// highscore was read in OnGUI when the round ended, so the saved record is
				// replaced only when beaten.
				if(highscore < winnerScore){
					PlayerPrefs.SetInt("TBBHighScore", winnerScore);
					PlayerPrefs.SetString("TBBHighScoreWinnerName", winnername);
				}
				GrownTrees.Clear();
				Destroy(this.OuyaGameObject);
				Application.LoadLevel("MainMenu");
			}
		}

		//timers for GUI
		if (Time.time - fiveUpCount >= 2.5f) {
			showFiveUp = false;
			eatParticles.SetActive(false);
		}
		if (Time.time - tenUpCount >= 2.5f) {
			showTenUp = false;
		}
		if (Time.time - showTwoUpCount >= 2.5f) {
			showTwoUp = false;
		}
	}

	//checks the distance of a planted tree from the other trees
	bool checkDistanceFromTree(Vector3 point){
		//checks the banana against the first player's origin
		if (Vector3.Distance (point, new Vector3 (0, 0, 0)) <= 3) {
			Instantiate (this.tooClose, transform.position, Quaternion.identity);
			return false;
		}
		//checks the banana against second player's origin +5 on z
		if (Vector3.Distance (point, new Vector3 (0, 0, 5)) <= 3) {
			Instantiate (this.tooClose, transform.position, Quaternion.identity);
			return false;
		}
		//check the banana agains all grown trees
		foreach (Vector3 treePosition in GrownTrees) {
			if (Vector3.Distance (point, treePosition) <= 3) {
				Instantiate (this.tooClose, transform.position, Quaternion.identity);
				return false;
			}
		}
		//all checks clear return true
		return true;
	}

	//eats banana and adds 5 to score
	void eatBanana(){
		showFiveUp = true;
		fiveUpCount = Time.time;
		score += 5;
		eatParticles.SetActive (true);
		// The eating sound is always played from player 1's object, whichever player eats.
		GameObject.Find ("First Person Controller").GetComponent<HoldBanana> ().eatingsound.Play ();
	}

	//add 10 to score once tree grows
	void treeGrowScore(){
		showTenUp = true;
		tenUpCount = Time.time;
		score += 10;
	}

	void OnGUI(){
		// The round lasts 300 seconds from Awake; for example 125.4 seconds left shows as 2:5.
		float time = 300 + startTime - Time.time;
		float minutes = Mathf.Floor(time / 60);
		float seconds = Mathf.Floor(time % 60);

		if (time <= 0) {
			// The round ends here, in OnGUI, not in Update.
			gameOver = true;
			GUI.Label (new Rect (300, 200 + additionalvertGUI, 50, 50), "Time Left: 0:0", scorestyle);
		} else {
			GUI.Label(new Rect(300, 200+additionalvertGUI, 50, 50), "Time Left: " + minutes + ":" + seconds, scorestyle);
		}

		GUI.Label(new Rect(200, 100+additionalvertGUI, 50, 50), "Score: " + score, scorestyle);
		if (!gameOver) {
			//+5 permanent
			if (showFiveUp) {
				GUI.Label (new Rect (400, 300 + additionalvertGUI, 50, 50), "Yum yum Banana +5", scorestyle);
			}

			//+10 permanent
			if (showTenUp) {
				GUI.Label (new Rect (500, 400 + additionalvertGUI, 50, 50), "Growing a Tree +10", scorestyle);
			}

			//steal banana +1
			if (showTwoUp) {
				GUI.Label (new Rect (800, 100+ additionalvertGUI, 50, 50), "He Took Your Banana +1", scorestyle);
			}

			// The rot label stays up for about 300 OnGUI calls, which is a count of calls, not
			// seconds.
			if (bananaRotted && rottedCount <= 300) {
				GUI.Label (new Rect (800, yLabelRotPos+additionalvertGUI, 50, 50), "Rotten Banana -2", rottenstyle);
				rottedCount++;
				if (anotherRotted){
					// Each new rot moves the label down 50 pixels; reaching 350 wraps it back to
					// 250, so only two slots are used.
					yLabelRotPos +=50;
					anotherRotted = false;
					if (yLabelRotPos == 350){
						yLabelRotPos = 250;
					}
				}
			} else {
				bananaRotted = false;
				rottedCount = 0;
			}
		}

		//if the game is over...
		if(gameOver){
			int player1 = GameObject.Find("First Person Controller").GetComponent<HoldBanana>().score;
			int player2 = GameObject.Find("Second First Person Controller").GetComponent<HoldBanana>().score;
			OuyaController.ButtonData dataButton = OuyaController.getButtonData(OuyaController.BUTTON_A);
			//compares scores and returns winner
			if(player1 > player2){
				winnerScore = player1;
				winnername = "Blaine";
				GUI.Label(new Rect(800, 500, 50, 50), "BLAINE WINS!\nPress "+dataButton.buttonName+" to return to main menu.", scorestyle2);
			}
			if(player2 > player1){
				winnerScore = player2;
				winnername = "Albert";
				GUI.Label(new Rect(800, 500, 50, 50), "ALBERT WINS!\nPress "+dataButton.buttonName+" to return to main menu.", scorestyle2);
			}
			//scores are identical
			if(player1 == player2){
				winnerScore = player1;
				winnername = "Both players (TIE)";
				GUI.Label(new Rect(800, 500, 50, 50), "GAME ENDS IN A TIE!\nPress "+ dataButton.buttonName +" to return to main menu.", scorestyle2);
			}

			// The stored record is read only once, so the "NEW HIGH SCORE" check does not reread
			// it every frame.
			if(!scoreOnce){
				highscore = PlayerPrefs.GetInt("TBBHighScore");
			}
			if(highscore < winnerScore){
				GUI.Label(new Rect(800, 650+additionalvertGUI, 50, 50), "NEW HIGH SCORE!", scorestyle);
			}
			scoreOnce = true;
		}
	}
}

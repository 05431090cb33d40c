using UnityEngine;

/// <summary>
/// Lives for 1000 frames, so its time on screen depends on the frame rate.
/// </summary>
public class tooClose : MonoBehaviour {
	//destroys itself after 1000 frames
	int counter;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		counter++;
		if (counter >= 1000) {
			Destroy(gameObject);
		}
	}
}

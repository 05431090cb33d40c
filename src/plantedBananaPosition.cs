using UnityEngine;

/// <summary>
/// Snaps a planted banana to a fixed height as soon as it is created.
/// </summary>
public class plantedBananaPosition : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		//uses raycast from plant script to set the position close to the ground
		Vector3 newPosition = transform.position;
		newPosition.y = -0.5f;
		transform.position = newPosition;
	}
	
	// Update is called once per frame
	void Update () {
	}
}

using UnityEngine;

/// <summary>
/// Clamps the object to a 60 by 60 square around the origin on x and z each frame.
/// </summary>
public class StayInBounds : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 newPosition = transform.position;
		//checks boundaries
		if (transform.position.x < -29.99f){
			newPosition.x = -29.99f;
		}
		if (transform.position.x > 29.99f){
			newPosition.x = 29.99f;
		}
		if (transform.position.z > 29.99f){
			newPosition.z = 29.99f;
		}
		if (transform.position.z < -29.99f){
			newPosition.z = -29.99f;
		}
		transform.position = newPosition;
	}
}

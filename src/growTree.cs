using UnityEngine;

/// <summary>
/// Turns a planted banana into its owner's tree after 3.75 seconds.
/// </summary>
public class growTree : MonoBehaviour {
	float counter; //time the planted banana appeared
	public GameObject treePrefab; //tree prefab
	public int playerPlantNum; //0=player, 1=other player

	// Use this for initialization
	void Awake () {
		// playerPlantNum is read in Awake, so it must already be set on the prefab; a value set
		// after Instantiate comes too late.
		treePrefab = GameObject.Find ("PrefabHolder").GetComponent<HoldsPrefabs>().bananaTree[playerPlantNum];
		counter = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		//once a banana has existed for 3.75 sec it is destroyed and replaced with a tree
		if (Time.time - counter >= 3.75f){
			Vector3 position = transform.position;
			position.y = 0;
			Quaternion rotation = transform.rotation;
			// Setting the quaternion's x directly does not set an angle; the result is not
			// normalised.
			rotation.x = 0;
			Instantiate (treePrefab, position, rotation);
			Destroy (gameObject);
		}
	}
}

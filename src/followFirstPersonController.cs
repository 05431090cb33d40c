using UnityEngine;

/// <summary>
/// Copies the target's position every frame, not its rotation.
/// </summary>
public class followFirstPersonController : MonoBehaviour {
    public GameObject firstCont;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = firstCont.transform.position;
	}
}

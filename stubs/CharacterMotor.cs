// Stand-in for Unity's standard-asset CharacterMotor: walks its object along inputMoveDirection at a
// fixed speed; no gravity, no jumping.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump;
	public float walkSpeed = 6;

	void Update () {
		transform.position = transform.position + inputMoveDirection * (walkSpeed * Time.deltaTime);
	}
}

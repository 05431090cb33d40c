using UnityEngine;

/// <summary>
/// Sits on the scene's "PrefabHolder" and hands the prefabs and the two players to the other scripts.
/// </summary>
public class HoldsPrefabs : MonoBehaviour {
	public GameObject[] plantedBanana; //0=player 1, 1=player 2
	public GameObject[] bananaTree; //0=player 1, 1=player 2
	public GameObject player1;
	public GameObject player2;
}

using UnityEngine;

public class Player : MonoBehaviour {

	[System.NonSerialized]
	public bool Dead;

	void Update () {
		// The player dies once HP runs out, as AI_Enemy does for enemies.
		if(GetComponent<MaxHP>().HP <= 0){
			Dead = true;
		}
	}
}

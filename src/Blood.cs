/*
 * Removes a spawned blood effect four seconds after it starts.
 */
using UnityEngine;


public class Blood : MonoBehaviour { // Call On Bullet_Particle.cs
	void Start () {
		Invoke("Destroy_Blood",4);
	}
	void Destroy_Blood () {
		Destroy(gameObject);
	}

}

/*
 * Removes a spawned bullet-hole decal six seconds after it starts.
 */
using UnityEngine;


public class BulletHole : MonoBehaviour { // Call On Bullet_Particle.cs
	void Start () {
		Invoke("Destroy_BulletHole",6);
	}
	void Destroy_BulletHole () {
		Destroy(gameObject);
	}

}

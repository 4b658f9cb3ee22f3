using UnityEngine;


public class Blood : MonoBehaviour { // Call On Bullet_Particle.cs
	void Start () {
		// Removes the blood effect four seconds after it spawns.
		Invoke("Destroy_BulletHole",4);
	}
	void Destroy_BulletHole () {
		Destroy(gameObject);
	}

}

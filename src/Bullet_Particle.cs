/*
 * Handles a bullet particle's impact. It raycasts along its own forward axis to find the hit
 * point, then spawns blood on a Human-layer target or a bullet hole on anything else, and destroys
 * itself. Hits on the Player trigger the UI blood flash, sound, score and health penalties, a
 * random blood splash and 34 to 48 damage. Hits on a living enemy add a kill plus head or body
 * points, and any enemy hit takes 100 damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bullet_Particle : MonoBehaviour {

	Ray ray;
	RaycastHit hit;

	GameObject Blood;
	GameObject BulletHole;

	List<GameObject> bloods = new List<GameObject>();
	Animator GotbloodAnime;

	void Awake () {
		bloods.Add(Resources.Load("Prefab/Blood01") as GameObject);
		bloods.Add(Resources.Load("Prefab/Blood02") as GameObject);
		bloods.Add(Resources.Load("Prefab/Blood03") as GameObject);
		bloods.Add(Resources.Load("Prefab/Blood04") as GameObject);
		GotbloodAnime = GameObject.Find("Canvas/GotBlood").GetComponent<Animator>();
		Blood = Resources.Load("Prefab/Blood") as GameObject;
		BulletHole = Resources.Load("Prefab/BulletHole") as GameObject;

	}
	void Start () {
		
	}
	void Update () {
	}
	Vector3 HitPoint () {
		ray = new Ray(transform.position, transform.forward);
		Debug.DrawRay(ray.origin, ray.direction*100, Color.red);
		if (Physics.Raycast (ray, out hit))
			return hit.point;
		// When the ray hits nothing, effects spawn at the world origin.
		return Vector3.zero; 
	}
	void OnParticleCollision(GameObject other) {
		Vector3 HitPos = HitPoint();

		//.......< If bullet hit object "Human" on layer name
		if(other.layer == LayerMask.NameToLayer("Human")){
			GameObject BloodObject =Instantiate(Blood,HitPos,Quaternion.identity) as GameObject;
			BloodObject.transform.LookAt(transform.position);
			BloodObject.transform.eulerAngles = new Vector3(0,BloodObject.transform.eulerAngles.y,0);
			// The collider's grandparent is the character root, which holds MaxHP and AI_Enemy.
			BloodObject.transform.parent = other.transform.parent.parent;

			//.......< If bullet hit "Player"
			if( other.transform.parent.parent.name == "Player"){	
				GotbloodAnime.SetTrigger("GotBlood");
				GameObject.Find("GameManage").GetComponent<Sound>().BloodSound();
				GameObject.FindWithTag("Map").GetComponent<GamePlay>().MissionPoint -= 9;

				GameObject.FindWithTag("Map").GetComponent<GamePlay>().Heath -= 1;

				// r is 0 to 3, one index into each of the four blood prefabs.
				int r = Random.Range(0,4);
				GameObject BloodSplash = Instantiate(bloods[r], randomPos(), Quaternion.identity) as GameObject;
				BloodSplash.transform.parent = GameObject.FindWithTag("Map").transform.FindChild("Canvas");
				// The int maximum is excluded, so damage ranges from 34 to 48.
				int BloodDamg = Random.Range(34,49);
				other.transform.parent.parent.GetComponent<MaxHP>().Out_HP(BloodDamg);
			}
			//.......< If bullet hit "Human" ----> Dead or Alive
			else {
				if(other.transform.parent.parent.GetComponent<AI_Enemy>().Dead == false){

					GameObject.FindWithTag("Map").GetComponent<GamePlay>().Killed += 1 ;
					
					//.......< if bullet hit at head
					if(other.transform.name == "Head"){
						print("Head 25%");
						GameObject.Find("GameManage").GetComponent<Sound>().HeadshotSound();
						GameObject.FindWithTag("Map").GetComponent<GamePlay>().MissionPoint += 25;

						GameObject.FindWithTag("Map").GetComponent<GamePlay>().Headshot += 1;
					}
					//.......< if bullet hit at body
					if(other.transform.name == "Body"){
						print("Body 13%");		
						GameObject.FindWithTag("Map").GetComponent<GamePlay>().MissionPoint += 13;

					}
				}
				// 100 Damg
				other.transform.parent.parent.GetComponent<MaxHP>().Out_HP(100);
			}
		}
		else{
			BulletHoleCreate();
		}

		Destroy(gameObject);

	}

	void BulletHoleCreate () {
		Vector3 HitPos = HitPoint();
		// Reuses hit from HitPoint so the decal's up axis lies along the surface normal.
		GameObject ClonBulletHole = Instantiate(BulletHole,HitPos,Quaternion.FromToRotation(Vector3.up,hit.normal))  as GameObject;
		ClonBulletHole.transform.parent = transform.root;
	}
	//For Blood Effect
	Vector2 randomPos()
	{
		// Spawn position with x from 100 to 399 and y from 100 to 199, set before the splash is
		// parented under the map's Canvas.
		int x = Random.Range(100, 400);
		int y = Random.Range(100, 200);
		return new Vector2(x , y);
	}

}

/*
 * Drives an enemy that moves between a hiding spot and a firing spot. Update feeds a timer-driven
 * state machine in AI, which starts the Show and Hide coroutines to walk the enemy between SpotA
 * and SpotB inside Box. Status, AiTime, AiDelay and FireAmount carry the state between frames. The
 * AnimeIE flag stops AI from advancing while the Move blend parameter is still being ramped. At
 * SpotA the enemy faces the player and fires a bullet aimed at Player/Target, and when its MaxHP
 * component reaches zero HP it plays the death trigger and stops updating.
 */
using UnityEngine;
using System.Collections;

public class AI_Enemy : MonoBehaviour {
	
	Transform Player;
	public GameObject Box;
	Transform SpotA,SpotB;
	GameObject Guns;
	GameObject Hand;
	Animator Anime;
	/// <summary>
	/// MoveSpeed is both the per-frame walking step and the signal BlendTree reads: above zero
	/// ramps the walk blend up, below 0.0001 ramps it down.
	/// </summary>
	float MoveSpeed= 0;

	/// <summary>
	/// True while WalkAnime or IdleAnime is running; AI, Show and Hide wait for it to clear before
	/// acting.
	/// </summary>
	bool AnimeIE = false;
	float AiTime = 0;
	float AiDelay = 2.0f;
	int FireAmount = 0;

	string Status = "Hide";
	bool here;
	bool OnWalk;
	[System.NonSerialized]
	public bool Dead;

	//shot
	GameObject PlayerTarget;
	Player PlayerScipt;
	GameObject Triangle;
	GameObject Bullet;

	void Awake () {
		// Random.Range with int arguments excludes the maximum, so the first hide lasts 2 to 7
		// whole seconds.
		AiDelay = Random.Range(2,8);

		Guns = Resources.Load("Prefab/Rifle") as GameObject;
		PlayerTarget = GameObject.Find("Player/Target");
		Triangle = Resources.Load("Prefab/Triangle") as GameObject;
		Bullet = Resources.Load("Prefab/Bullet_Particle") as GameObject;

		Anime = GetComponent<Animator>();
		Hand = transform.FindChild("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:RightShoulder/mixamorig:RightArm/mixamorig:RightForeArm/mixamorig:RightHand").gameObject;
		Player = GameObject.Find("Player").transform;
		PlayerScipt = GameObject.Find("Player").GetComponent<Player>();
	}
	void Start () {
		if(Box != null){
			SpotA = Box.transform.FindChild("SpotA");
			SpotB = Box.transform.FindChild("SpotB");
			
			// The enemy starts at SpotB, the hiding spot.
			transform.position = SpotB.position;
		}

		if(Guns != null){
			GameObject ClonGun = Instantiate(Guns,transform.position,Quaternion.identity) as GameObject;
			ClonGun.name = Guns.name;
			Guns = ClonGun;
			Guns.transform.parent = Hand.transform;
			Guns.transform.localEulerAngles = new Vector3(289.604f,219.1051f,223.1633f);
			Guns.transform.localPosition = new Vector3(0.026f,0.625f,-0.024f);
		}

		GameObject Tri =Instantiate(Triangle,transform.position,Quaternion.identity)  as GameObject;
		Tri.GetComponent<Triangle>().Enemy = this.gameObject;
		Tri.transform.parent = transform.root;
	}

	void Update () {
		if(!Dead){
			BlendTree();
			if (!PlayerScipt.Dead) {
				AI();
			}
			if(GetComponent<MaxHP>().HP <= 0){
				DeadNow();
			}
		}
	}

	void BlendTree () {
		if(MoveSpeed > 0f && !AnimeIE){
			AnimeIE = true;
			StartCoroutine(WalkAnime());
		}
		if(MoveSpeed < 0.0001f && !AnimeIE){
			AnimeIE = true;
			StartCoroutine(IdleAnime());
		}
	}

	void AI () {
		// The timer pauses while travelling, so the delay counts only time spent standing at a
		// spot.
		if(Status != "Walk"){
			AiTime += Time.deltaTime;
		}
		if(AiTime >= AiDelay && !AnimeIE){
			AiTime = 0;
			if(Status == "Hide"){
				Status = "Walk";
				StartCoroutine(Show());
			}
			// Trace: Show sets AiDelay to 1 on arrival, so one second later this fires one bullet,
			// FireAmount becomes 1, and the branch below starts Hide in the same tick.
			if(Status == "Show"){
				AiDelay = Random.Range(3,5);
				Fire();
				Fire2();
				FireAmount++;
			}
			if(FireAmount >= 1){
				Status = "Walk";
				Anime.SetTrigger("EndFire");
				FireAmount = 0;
				StartCoroutine(Hide());
			}
		}
	}

	IEnumerator Show () {
		OnWalk = true;
		// Arrival is tested on rounded x and z, so the enemy must come within about half a unit on
		// each axis, stepping 0.021 units per frame.
		while(!here && !Dead){
			if(Mathf.Round(transform.position.x) == Mathf.Round(SpotA.position.x))
			{
				if(Mathf.Round(transform.position.z) == Mathf.Round(SpotA.position.z))
				{
					MoveSpeed = 0.0f;
					if(!AnimeIE){
						LookAtPlayer();
						Fire();
						Status = "Show";
						AiDelay = 1.0f;
						here = true;
					}
				}
				else
				{
					MoveSpeed = 0.021f;
					transform.LookAt(SpotA.position);
					transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
					transform.Translate(0,0,MoveSpeed);
				}
			}
			else
			{
				MoveSpeed = 0.021f;
				transform.LookAt(SpotA.position);
				transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
				transform.Translate(0,0,MoveSpeed);
			}
			yield return null;
		}
		here = false;
		OnWalk = false;
	}

	IEnumerator Hide () {
		OnWalk = true;

		// A short pause after the EndFire trigger before walking back.
		yield return new WaitForSeconds(0.5f);

		while(!here && !Dead){
			if(Mathf.Round(transform.position.x) == Mathf.Round(SpotB.position.x))
			{
				if(Mathf.Round(transform.position.z) == Mathf.Round(SpotB.position.z))
				{
					MoveSpeed = 0.0f;
					if(!AnimeIE){
						// Int Random.Range gives 4 or 5 seconds of hiding.
						AiDelay = Random.Range(4,6);
						Status = "Hide";
						here = true;
					}
				}
				else
				{
					MoveSpeed = 0.021f;
					transform.LookAt(SpotB.position);
					transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
					transform.Translate(0,0,MoveSpeed);
				}
			}
			else
			{
				MoveSpeed = 0.021f;
				transform.LookAt(SpotB.position);
				transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
				transform.Translate(0,0,MoveSpeed);
			}
			yield return null;
		}
		here = false;
		OnWalk = false;
	}

	void LookAtPlayer () {
		transform.LookAt(Player.position);
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		AnimeIE = false;
	}

	IEnumerator WalkAnime () {
		// Steps 0.1 per frame, about ten frames; the clamp below corrects float overshoot past 1.
		while(Anime.GetFloat("Move") < 1){
			Anime.SetFloat("Move" , Anime.GetFloat("Move")+0.1f);
			yield return null;
		}
		if(Anime.GetFloat("Move") > 1){
			Anime.SetFloat("Move",1);
		}
		AnimeIE = false;
	}

	IEnumerator IdleAnime () {
		while(Anime.GetFloat("Move") > 0){
			Anime.SetFloat("Move" , Anime.GetFloat("Move")-0.1f);
			yield return null;
		}
		if(Anime.GetFloat("Move") < 0){
			Anime.SetFloat("Move",0);
		}
		AnimeIE = false;
	}

	void Fire () {
		Anime.SetTrigger("Fire");
	}
	void Fire2 () {
		GameObject.Find("GameManage").GetComponent<Sound>().Rifle2Sound();
		Vector3 ShotPoint = transform.FindChild("TopGun").position;

		GameObject bullet =Instantiate(Bullet,ShotPoint,Quaternion.identity)  as GameObject;
		bullet.transform.parent = transform.root;
		bullet.transform.LookAt(PlayerTarget.transform.position);
	}

	public void HideNow () {
		if(!OnWalk && Status == "Show" && !Dead){
			OnWalk = true;
			// OnWalk blocks repeat calls, and FireAmount 100 makes the FireAmount >= 1 branch in
			// AI start Hide once the current delay elapses.
			FireAmount=100;	
		}
	}

	void DeadNow () {
		Dead = true;
		Anime.SetTrigger("Dead");
	}
}

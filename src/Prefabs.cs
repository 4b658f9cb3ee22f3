/*
 * Fills the stub Resources store with every path the game loads and names layer 8 "Human"; Boot
 * calls Register before the first frame, because Game_Manage's Start loads Prefab/Map1. All
 * prefabs other than the clips are builders, so each Instantiate runs the lambda again and gets a
 * fresh hierarchy. Map assembles a level under a root tagged Map, with its characters made by Man
 * and each enemy given its spots and cover by Enemy.
 */
using UnityEngine;

/// <summary>
/// What Assets/Resources holds, and the layer "Human". The art is blank: clips are silent and
/// prefabs carry only the scripts and children that the game looks up.
/// </summary>
public static class Prefabs {

	/// <summary>
	/// Layer index for characters and their hit boxes; NameToLayer("Human") finds it only after
	/// Register writes the name.
	/// </summary>
	const int Human = 8;

	public static void Register () {
		LayerMask.Names[Human] = "Human";
		foreach(string Clip in new string[] { "Rifle", "Rifle2", "Reload", "Blood", "Headshot" }){
			Resources.Add("Audio/" + Clip, new AudioClip(Clip, 1f));
		}
		// Short clips last one second and the background clip sixty, which is how long the stub's
		// AudioSource reports isPlaying for a clip that does not loop.
		Resources.Add("Audio/BgSound", new AudioClip("BgSound", 60f));

		foreach(string Blank in new string[] { "Rifle", "Blood01", "Blood02", "Blood03", "Blood04" }){
			Resources.Add("Prefab/" + Blank, () => new GameObject());
		}
		Resources.Add("Prefab/Triangle", () => With<Triangle>());
		Resources.Add("Prefab/Blood", () => With<Blood>());
		Resources.Add("Prefab/BulletHole", () => With<BulletHole>());
		Resources.Add("Prefab/Bullet_Particle", () => {
			GameObject Bullet = With<Bullet_Particle>();
			// In the stub this component casts a ray along the bullet's forward on its first
			// Update and sends OnParticleCollision with what it hits.
			Bullet.AddComponent<ParticleSystem>();
			return Bullet;
		});
		Resources.Add("Prefab/Map1", () => Map(2));
		// Map2 is Map1 with a third enemy.
		Resources.Add("Prefab/Map2", () => Map(3));
	}

	static GameObject With<T> () where T : Component, new() {
		GameObject G = new GameObject();
		G.AddComponent<T>();
		return G;
	}

	static GameObject Child (string Name, GameObject Parent, Vector3 Local) {
		GameObject G = new GameObject(Name);
		// The parent is set first so that Local is measured from Parent; setting it keeps the new
		// object's world origin, which localPosition then replaces.
		G.transform.parent = Parent.transform;
		G.transform.localPosition = Local;
		return G;
	}

	static GameObject Box (string Name, GameObject Parent, Vector3 Local, Vector3 Size) {
		GameObject G = Child(Name, Parent, Local);
		G.AddComponent<BoxCollider>().size = Size;
		return G;
	}

	static GameObject Bones (GameObject From, Vector3 Step, params string[] Names) {
		foreach(string Name in Names){
			From = Child("mixamorig:" + Name, From, Step);
		}
		return From;
	}

	/// <summary>
	/// A character on layer Human: the bones, and the Head and Body colliders that ColldierFollow
	/// keeps on them, two levels below the character.
	/// </summary>
	static GameObject Man (string Name, GameObject Root) {
		GameObject Man = Child(Name, Root, Vector3.zero);
		Man.layer = Human;
		Man.AddComponent<MaxHP>();
		Man.AddComponent<Animator>();
		// Hips sit 0.9 above the character, and Spine, Spine1 and Spine2 each sit 0.1 higher, so
		// Spine2, where the neck and right arm branch off, is 1.2 up.
		GameObject Spine2 = Bones(Bones(Man, new Vector3(0, 0.9f, 0), "Hips"), new Vector3(0, 0.1f, 0), "Spine", "Spine1", "Spine2");
		Bones(Spine2, new Vector3(0, 0.25f, 0), "Neck", "Head");
		Bones(Spine2, new Vector3(0.15f, 0.1f, 0), "RightShoulder", "RightArm", "RightForeArm", "RightHand");
		GameObject Colliders = Child("Colliders", Man, Vector3.zero);
		Box("Head", Colliders, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f)).layer = Human;
		Box("Body", Colliders, Vector3.zero, new Vector3(0.6f, 0.8f, 0.4f)).layer = Human;
		Colliders.AddComponent<ColldierFollow>();
		return Man;
	}

	/// <summary>
	/// Hides at SpotB behind its cover and fires from SpotA, which it reaches a little short of
	/// SpotA's x.
	/// </summary>
	static void Enemy (GameObject Root, GameObject Level, int Number, Vector3 SpotB, Vector3 SpotA) {
		GameObject Spots = Child("Box" + Number, Root, Vector3.zero);
		Child("SpotA", Spots, SpotA);
		Child("SpotB", Spots, SpotB);
		// The cover stands 1.5 nearer the player on z than SpotB, and, being 2.5 high and centred
		// at 1.25, it rests on the ground; for enemy 1 its centre is (-4, 1.25, 28.5).
		Box("Cover" + Number, Level, SpotB + new Vector3(0, 1.25f, -1.5f), new Vector3(3, 2.5f, 0.5f));
		GameObject Enemy = Man("Enemy" + Number, Root);
		Child("TopGun", Enemy, new Vector3(0.2f, 1.3f, 0.7f));
		// Inside Instantiate the Awake calls wait until the whole copy is built, so AI_Enemy
		// already has Box set when its Awake runs.
		Enemy.AddComponent<AI_Enemy>().Box = Spots;
	}

	static void Button (GameObject Ui, string Name, float X, float Y, bool Shown) {
		GameObject Button = Child(Name, Ui, Vector3.zero);
		RectTransform Rect = Button.AddComponent<RectTransform>();
		Rect.anchoredPosition = new Vector2(X, Y);
		Rect.sizeDelta = new Vector2(160, 160);
		// Fire and Zoom start inactive, and GameObject.Find skips inactive objects, so the
		// player's tap commands ignore them until something activates them.
		Button.SetActive(Shown);
	}

	static GameObject Map (int Enemies) {
		GameObject Root = new GameObject("Map");
		Root.tag = "Map";
		Root.AddComponent<GamePlay>();
		Root.AddComponent<SYTATIA_InputController>();
		Root.AddComponent<SYTATIA_Controller>();

		// A and D stand where the enemies straight ahead stop at their SpotA.
		float[] SpotX = { -0.45f, 5.5f, 11.5f, 18.45f };
		GameObject PlayerPos = Child("PlayerPos", Root, Vector3.zero);
		for(int i = 0; i < 4; i++){
			Child("Pos" + "ABCD"[i], PlayerPos, new Vector3(SpotX[i], 0, 0));
		}

		GameObject Cam = Child("Cam", Root, Vector3.zero);
		Cam.AddComponent<Animator>();
		// The camera sits two levels below Cam, at the path Cam/Main Camera/Main Camera through
		// which UnityPlayer sends the fire and result commands.
		GameObject Eye = Child("Main Camera", Child("Main Camera", Cam, Vector3.zero), Vector3.zero);
		Eye.tag = "MainCamera";
		Camera Lens = Eye.AddComponent<Camera>();
		Lens.fieldOfView = 40;
		Lens.nearClipPlane = 1;
		Child("TopGun", Eye, new Vector3(0, 0, 0.3f));
		Eye.AddComponent<TargetScan>().TestScope = Child("Scope", Root, Vector3.zero);

		GameObject Ui = Child("Canvas", Root, Vector3.zero);
		Ui.AddComponent<Canvas>();
		Ui.AddComponent<CanvasArea>();
		Ui.AddComponent<Animator>();
		Button(Ui, "Button_MoveLeft", 120, 360, true);
		Button(Ui, "Button_MoveRight", 1160, 360, true);
		Button(Ui, "Button_Fire", 1160, 140, false);
		Button(Ui, "Button_Zoom", 1160, 580, false);
		Child("Gun_Focus", Ui, Vector3.zero);
		Child("GotBlood", Ui, Vector3.zero).AddComponent<Animator>();

		GameObject Player = Man("Player", Root);
		Player.AddComponent<Player>();
		Child("Body", Player, Vector3.zero).AddComponent<SkinnedMeshRenderer>();
		Child("Target", Player, new Vector3(0, 1.1f, 0));
		GameObject Rifle = Child("Rifle", Player, new Vector3(0.2f, 1.2f, 0.3f));
		PlayerMove Move = Player.AddComponent<PlayerMove>();
		Move.Rifle = Rifle.transform;
		Move.Gun_Skin = Rifle.AddComponent<MeshRenderer>();
		Move.HeadCam = Child("HeadCam", Player, new Vector3(0, 1.7f, 0)).transform;

		GameObject Level = Child("Level", Root, Vector3.zero);
		// The wall, 60 wide and centred at x 9, spans x -21 to 39 and y 0 to 10 at z 40, beyond
		// every enemy spot.
		Box("Wall", Root, new Vector3(9, 5, 40), new Vector3(60, 10, 1));
		Enemy(Root, Level, 1, new Vector3(-4, 0, 30), new Vector3(0, 0, 30));
		Enemy(Root, Level, 2, new Vector3(22, 0, 30), new Vector3(18, 0, 30));
		if(Enemies > 2){
			Enemy(Root, Level, 3, new Vector3(13, 0, 34), new Vector3(9, 0, 34));
		}
		return Root;
	}
}

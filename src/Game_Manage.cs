using UnityEngine;

/// <summary>
/// On the GameManage object beside Sound: builds the level, and builds it again for TargetScan's
/// Replay and Next_Mission.
/// </summary>
public class Game_Manage : MonoBehaviour {

	public static Game_Manage GameManage;
	public int CurrentMapNumber = 1;

	void Awake () {
		GameManage = this;
	}
	void Start () {
		Create_Map(CurrentMapNumber);
	}

	void Create_Map (int Number) {
		CurrentMapNumber = Number;
		GameObject Map = Instantiate(Resources.Load("Prefab/Map" + Number),Vector3.zero,Quaternion.identity) as GameObject;
		// TargetScan looks the level up as "GamePlay".
		Map.name = "GamePlay";
	}
}

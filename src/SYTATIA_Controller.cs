using UnityEngine;

/// <summary>
/// Turns the camera rig "Cam" for SYTATIA_InputController; Stun holds the aim still after a shot.
/// </summary>
public class SYTATIA_Controller : MonoBehaviour {

	Transform Cam;
	float StunTime = 0;

	void Start () {
		Cam = transform.FindChild("Cam");
	}

	void Update () {
		if(StunTime > 0){
			StunTime -= Time.deltaTime;
		}
	}

	public void Stun (float Seconds) {
		StunTime = Seconds;
	}

	public void Turn (float Yaw, float Pitch) {
		if(StunTime <= 0){
			Vector3 Angles = Cam.eulerAngles;
			Cam.eulerAngles = new Vector3(Angles.x - Pitch * Mathf.Rad2Deg, Angles.y + Yaw * Mathf.Rad2Deg, 0);
		}
	}
}

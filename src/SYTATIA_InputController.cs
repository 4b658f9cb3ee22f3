using UnityEngine;

/// <summary>
/// Touch aiming: a drag that begins off the four buttons turns the camera by its movement times
/// TouchSensMult, in radians.
/// </summary>
public class SYTATIA_InputController : MonoBehaviour {

	public float TouchSensMult = 0.0075f;
	CanvasArea Area;
	SYTATIA_Controller Controll;
	bool OnAim;

	void Start () {
		Area = transform.FindChild("Canvas").GetComponent<CanvasArea>();
		Controll = GetComponent<SYTATIA_Controller>();
	}

	void Update () {
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began){
				OnAim = true;
				for(int i = 0; i < 4; i++){
					OnAim = OnAim && Area.AreaScan(i,touch.position);
				}
			}
			if(touch.phase == TouchPhase.Moved && OnAim){
				Controll.Turn(touch.deltaPosition.x * TouchSensMult, touch.deltaPosition.y * TouchSensMult);
			}
		}
	}
}

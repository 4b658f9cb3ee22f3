/*
 * Runs a scope toggle and forwards move-button presses. Update ticks a 0.8 second cooldown toward
 * zero, and ZoomButton acts only once that cooldown has reached exactly zero and the Player is not
 * dead. Each press flips Swith, then swaps the touch sensitivity, the TargetScan stun value, the
 * animator trigger and the Gun_Focus child. It also starts a coroutine that steps the main
 * camera's field of view by one degree per frame, inward to 4 or outward to 40. The coroutines
 * change the near clip plane around those steps.
 */
using UnityEngine;
using System.Collections;

public class Canvas : MonoBehaviour {
    Animator anime;
    public bool Swith = false;
    SYTATIA_InputController SYTATIAInputController;
    TargetScan TargetSC;
    /// <summary>
    /// Cooldown in seconds; starting at 0.8 also locks the zoom button for the first 0.8 seconds
    /// after load.
    /// </summary>
    private float ButtonDelay = 0.8f;
	void Start () {
        SYTATIAInputController = transform.root.GetComponent<SYTATIA_InputController>();
        anime = GetComponent<Animator>();
        TargetSC = GameObject.Find("Cam/Main Camera/Main Camera").GetComponent<TargetScan>();
	}

    // Update is called once per frame
	void Update () {
        DelayTime();
	}
   public void MoveLeft()
    {
        GameObject.FindWithTag("Map").transform.FindChild("Player").SendMessage("MoveLeft", SendMessageOptions.DontRequireReceiver);
    }
    public void MoveRight()
    {
        GameObject.FindWithTag("Map").transform.FindChild("Player").SendMessage("MoveRight", SendMessageOptions.DontRequireReceiver);
    }
    //스코프 버튼 딜레이 줄이기 함수
    void DelayTime()
    {
        if (ButtonDelay >0f)
        {
            ButtonDelay -= Time.deltaTime;
            // Clamped to exactly zero because ZoomButton tests ButtonDelay == 0f; for example 0.01
            // - 0.016 gives -0.006, which becomes 0.
            if (ButtonDelay < 0f)
                ButtonDelay = 0f;
        }
    }
    //스코프 버튼
    public void ZoomButton()
    {
        if (ButtonDelay == 0f&&!GameObject.Find("Player").GetComponent<Player>().Dead)
        {
            ButtonDelay = 0.8f;
            // Stops any running zoom coroutine so ZoomIn and ZoomOut never push the field of view
            // in opposite directions on the same frames.
            StopAllCoroutines();
            if (Swith == false)
            {
                Swith = true;
                SYTATIAInputController.TouchSensMult = 0.0007f;
                TargetSC.stun = 0.2f;
                anime.SetTrigger("Show");
                StartCoroutine(ZoomIn());
                transform.FindChild("Gun_Focus").gameObject.SetActive(false);
            }
            else
            {
                Swith = false;
                SYTATIAInputController.TouchSensMult = 0.0075f;
                TargetSC.stun = 1f;
                anime.SetTrigger("Hide");
                StartCoroutine(ZoomOut());
                transform.root.FindChild("Cam/Main Camera/Main Camera").GetComponent<Camera>().nearClipPlane = 1f;
                transform.FindChild("Gun_Focus").gameObject.SetActive(true);
            }
        }
    }
    IEnumerator ZoomIn()
    {
        
        // Subtracts 1 each frame, so going from 40 takes 36 frames to reach 4.
        while (transform.root.FindChild("Cam/Main Camera/Main Camera").GetComponent<Camera>().fieldOfView >4f)
        {
            transform.root.FindChild("Cam/Main Camera/Main Camera").GetComponent<Camera>().fieldOfView--;
            yield return null;
        }
        // The near clip plane is pushed out to 20 only after zoom-in has finished.
        transform.root.FindChild("Cam/Main Camera/Main Camera").GetComponent<Camera>().nearClipPlane = 20f;
    }
   /// <summary>
   /// Restarts only the camera widening and leaves Swith, the animator, sensitivity and cooldown as
   /// they are.
   /// </summary>
   public void DoZoomOut()
    {
        StopAllCoroutines();
        StartCoroutine(ZoomOut());
    }
    //스코프 들어가있는거 집중 견착 풀리게 만들기
    public void HideScopeWalk()
    {
        // Only acts while scoped. It sets sensitivity to 0.008 rather than 0.0075 and leaves the
        // cooldown, coroutines and field of view untouched.
        if (Swith)
        {
            transform.FindChild("Gun_Focus").gameObject.SetActive(true);
            Swith = false;

            SYTATIAInputController.TouchSensMult = 0.008f;
            anime.SetTrigger("Hide");
        }
    }
    IEnumerator ZoomOut()
    {
        // The near plane is reset to 1 before widening, so close geometry shows during the
        // zoom-out.
        transform.root.FindChild("Cam/Main Camera/Main Camera").GetComponent<Camera>().nearClipPlane = 1f;
        while (transform.root.FindChild("Cam/Main Camera/Main Camera").GetComponent<Camera>().fieldOfView < 40f)
        {
            transform.root.FindChild("Cam/Main Camera/Main Camera").GetComponent<Camera>().fieldOfView++;
            yield return null;
        }
    }
}

/*
 * Walks the player character between four map waypoints, A to D in path order, and switches the
 * camera between a follow view and a head view. MoveLeft and MoveRight start the Moveto coroutine,
 * which sets OnMove for the whole walk. Each frame Update runs Status, which sets imHere from the
 * current position; the rifle pose and the two move buttons both depend on imHere and MoveSpeed.
 * When a walk ends at A or D, RotateTo and MoveCam1ToHead turn the player and bring Cam1 to the
 * head, then show the fire and zoom buttons. Leaving A or D runs MoveCam1OutHead to go back to the
 * follow view.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerMove : MonoBehaviour
{
    /// <summary>
    /// Waypoints found in Awake under the tagged map's PlayerPos child. The player starts at B; A
    /// and D are the end spots where the player stops to aim.
    /// </summary>
    Transform PosA; 
    Transform PosB;
    Transform PosC;
    Transform PosD;
    public Transform HeadCam;
    /// <summary>
    /// Head camera position, sampled in Moveto when a walk ends and used later as the target of
    /// MoveCam1ToHead.
    /// </summary>
    Vector3 HeadCamPosition;
    public MeshRenderer Gun_Skin;
    SkinnedMeshRenderer Skin;
    Animator PlayerAnima;
    Player PlayerScript;
    SYTATIA_Controller Controll;
    Transform Cam1;
    Transform Cam3;
    /// <summary>
    /// Current walk speed. Moveto raises it by 0.5 each frame up to MaxSpeed and sets it back to 0
    /// on arrival. Update uses it to choose between the walking pose and the idle pose.
    /// </summary>
    float MoveSpeed;
    private float MaxSpeed = 8f;
    /// <summary>
    /// Set while a walk or the turn after it is running; MoveLeft and MoveRight do nothing while it
    /// is true.
    /// </summary>
    bool OnMove;
    /// <summary>
    /// Name of the last waypoint Status matched. It keeps that value during a walk, until the next
    /// waypoint is reached.
    /// </summary>
    string imHere;
    public Transform Rifle;
    Vector3 RifleAngles;
    Vector3 RiflePosition;
    GameObject Button_MoveLeft;
    GameObject Button_MoveRight;
    /// <summary>
    /// When true, Update keeps Cam1 following the player. MoveCam1ToHead clears it and
    /// MoveCam1OutHead sets it again.
    /// </summary>
    bool CamMove = true;

    void Awake()
    {
        Skin = transform.FindChild("Body").GetComponent <SkinnedMeshRenderer >();
        PlayerAnima = GetComponent <Animator >();
        RifleAngles = Rifle.localEulerAngles;
        RiflePosition = Rifle.localPosition;
        PlayerScript = GetComponent<Player>();
        // Cam1 is the camera rig that gets moved; Cam3 is the nested camera whose roll Update
        // eases back toward zero.
        Cam1 = GameObject.Find("Cam").transform;
        Cam3 = GameObject.Find("Cam/Main Camera/Main Camera").transform;
        PosA = GameObject.FindWithTag("Map").transform.FindChild("PlayerPos/PosA");
        PosB = GameObject.FindWithTag("Map").transform.FindChild("PlayerPos/PosB");
        PosC = GameObject.FindWithTag("Map").transform.FindChild("PlayerPos/PosC");
        PosD = GameObject.FindWithTag("Map").transform.FindChild("PlayerPos/PosD");
    }

    void Start()
    {
        
        Button_MoveLeft = transform.root.FindChild("Canvas/Button_MoveLeft").gameObject;
        Button_MoveRight = transform.root.FindChild("Canvas/Button_MoveRight").gameObject;
        Controll = transform.root.GetComponent<SYTATIA_Controller>();
        // Places the player on B. Status will therefore report "B" in the first Update, which
        // shows both move buttons.
        transform.position = PosB.position;
        transform.localEulerAngles = new Vector3(0, 84.5f, 0);
        // Same offset of (+3, +5, -10) that Update follows, so the camera starts in place and does
        // not drift in.
        Cam1.position = new Vector3(transform.position.x + 3f, transform.position.y + 5, transform.position.z - 10);  
    }

	void Update ()
    {
        if (CamMove)
        {
            // Eases toward the follow offset by a factor of 3 times deltaTime each frame. At 60
            // fps that covers about 5% of the remaining gap per frame.
            Cam1.position = Vector3.Lerp(Cam1.position, new Vector3(transform.position.x + 3f, transform.position.y + 5, transform.position.z - 10), 3 * Time.deltaTime);
        }
        // Euler z is in the range 0 to 360. A roll between 0.5 and 180 falls by 10 degrees per
        // second. A roll above 180 rises toward 360, where Unity wraps it to 0.
        float RotPin = Cam3.eulerAngles.z;
        if (RotPin != 0)
        {
            if (RotPin > 0.5f && RotPin < 180f)
            {
                RotPin -= Time.deltaTime * 10f;
            }
            if (RotPin > 180f && RotPin < 360f)
            {
                RotPin += Time.deltaTime * 10f;
            }
            Cam3.eulerAngles = new Vector3(Cam3.eulerAngles.x, Cam3.eulerAngles.y, RotPin);
        }

        PlayerAnima.SetFloat("Speed", MoveSpeed);
        // Runs before the rifle and button code below, so both use this frame's imHere.
        Status();
        if (MoveSpeed > 0)
        {      
            Rifle.localEulerAngles = RifleAngles;
            Rifle.localPosition = RiflePosition;
        }
        else
        {
            // At B or C while standing still, the rifle takes a fixed held pose. At A or D it
            // keeps whatever pose was last set.
            if (imHere == "B" || imHere == "C")
            {
                Rifle.localEulerAngles = new Vector3(1f, 306.2f, 68.8f);
                Rifle.localPosition = new Vector3(-0.3f, 0, -0.1f);                
            }
        }
        Button_Move();

    }

    void Button_Move()
    {
        // While moving, both buttons are hidden. When stopped, a button is shown only if a
        // waypoint lies in that direction: left from A to C, right from B to D.
        if(MoveSpeed !=0)
        {
            Button_MoveLeft.SetActive(false);
            Button_MoveRight.SetActive(false);
        }
        else
        {
            if(imHere =="B" || imHere =="C")
            {
                Button_MoveLeft.SetActive(true);
                Button_MoveRight.SetActive(true);
            }
            if (imHere == "A")
            {
                Button_MoveLeft.SetActive(true);
                Button_MoveRight.SetActive(false);
            }
            if (imHere == "D")
            {
                Button_MoveLeft.SetActive(false);
                Button_MoveRight.SetActive(true);
            }
        }

    }
    
    void Status()
    {
        // Compares rounded x and z only, so any point within about half a unit of a waypoint
        // counts as that waypoint. For example, 12.4 and 11.6 both round to 12. If no waypoint
        // matches, imHere keeps its previous value.
        if (Mathf.Round(transform.position.x) == Mathf.Round (PosA.position.x))
        {
            if (Mathf.Round(transform.position.z) == Mathf.Round(PosA.position.z))
            {
                imHere = "A";
            }
        }

        if (Mathf.Round(transform.position.x) == Mathf.Round(PosB.position.x))
        {
            if (Mathf.Round(transform.position.z) == Mathf.Round(PosB.position.z))
            {
                imHere = "B";
            }
        }

        if (Mathf.Round(transform.position.x) == Mathf.Round(PosC.position.x))
        {
            if (Mathf.Round(transform.position.z) == Mathf.Round(PosC.position.z))
            {
                imHere = "C";
            }
        }

        if (Mathf.Round(transform.position.x) == Mathf.Round(PosD.position.x))
        {
            if (Mathf.Round(transform.position.z) == Mathf.Round(PosD.position.z))
            {
                imHere = "D";
            }
        }

    }
    public void MoveLeft()
    {
        // Only one branch runs per call, because imHere changes only in Status and Moveto does not
        // call Status.
        if (!OnMove && !PlayerScript.Dead)
        {
            if (imHere == "A")
            {
                // Leaving A drops the camera back from the head view to follow height. The target
                // height and depth are taken from the position at departure.
                StartCoroutine(MoveCam1OutHead(transform.position.y + 5f, transform.position.z - 10));
                GameObject.Find("Canvas").GetComponent<Canvas>().HideScopeWalk();
                StartCoroutine(Moveto(PosB.position));
            }
            if(imHere == "B")
            {
                StartCoroutine(Moveto(PosC.position));
            }
            if(imHere == "C")
            {
                StartCoroutine(Moveto(PosD.position));
            }
        }
        
    }

    public void MoveRight()
    {
        // Same guard as MoveLeft, with the path walked in reverse order: D to C to B to A.
        if (!OnMove && !PlayerScript.Dead)
        {
            if (imHere == "D")
            {
                StartCoroutine(MoveCam1OutHead(transform.position.y + 5f, transform.position.z - 10));
                GameObject.Find("Canvas").GetComponent<Canvas>().HideScopeWalk();
                StartCoroutine(Moveto(PosC.position));
            }
            if (imHere == "C")
            {
                StartCoroutine(Moveto(PosB.position));
            }
            if (imHere == "B")
            {
                StartCoroutine(Moveto(PosA.position));
            }
        }
    }

    public void SkinHide()
    {
        Skin.enabled = false;
        Gun_Skin.enabled = false;
    }

    void SkinShow()
    {
        Skin.enabled = true;
        Gun_Skin.enabled = true;
    }

    IEnumerator Moveto(Vector3 Target)
    {
        // Turns to face the target before walking; RotateTo later turns the player back to
        // identity at the end spots.
        transform.LookAt(Target);
        OnMove = true;
        GameObject.Find("Canvas").GetComponent<Canvas>().DoZoomOut();
        // Loop continues until both x and z match the target exactly.
        while (transform.position.x != Target.x || transform.position.z != Target.z)
        {
            // Accelerates by 0.5 per frame, so full speed of 8 is reached after 16 frames. The
            // clamp that follows caps any overshoot.
            if (MoveSpeed < MaxSpeed)
            {
                MoveSpeed += 0.5f;
            }
            if(MoveSpeed > MaxSpeed)
            {
                MoveSpeed = MaxSpeed;
            }
            // MoveTowards lands exactly on Target once the remaining distance is less than one
            // step, so the exact-equality loop condition does end.
            transform.position = Vector3.MoveTowards(transform.position, Target, MoveSpeed * Time.deltaTime);
            yield return null;
        }
        HeadCamPosition = HeadCam.position;
        // Status ran in Update before this resumed, so imHere already holds the spot just reached.
        if (imHere == "A" || imHere =="D")
        {
            MoveSpeed = 0;
            PlayerAnima.SetTrigger("Aiming");
            StartCoroutine(RotateTo());
        }
        else
        {
            MoveSpeed = 0;
            // At B or C the player stays still for 0.1 s before OnMove releases the buttons'
            // actions.
            yield return new WaitForSeconds(0.1f);
            OnMove = false;
        }
    }

    IEnumerator RotateTo()
    {
        if (imHere =="A")
        {
            StartCoroutine(MoveCam1ToHead());
        }
        if (imHere == "D")
        {
            StartCoroutine(MoveCam1ToHead());
        }
        // Turns by up to 20 degrees per frame. The 84.5-degree starting yaw takes 5 frames. OnMove
        // is cleared 0.4 s after the turn ends.
        while (transform.rotation != Quaternion.identity)
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.identity, 20);
            yield return null;
        }
        yield return new WaitForSeconds (0.4f);
        OnMove = false;
    }

    IEnumerator MoveCam1OutHead (float YY, float ZZ)
    {
        CamMove = true;
        SkinShow();
        GameObject.Find("Canvas").transform.FindChild("Button_Fire").gameObject.SetActive (false);
        GameObject.Find("Canvas").transform.FindChild("Button_Zoom").gameObject.SetActive(false);
        // Moves only y and z; x is left to Update's follow, which runs at the same time because
        // CamMove is true.
        while (Vector3.Distance(Cam1.position, new Vector3(Cam1.position.x, YY, ZZ)) >0.1f)
        {
            Cam1.position = Vector3.Lerp(Cam1.position, new Vector3(Cam1.position.x, YY, ZZ), 7f * Time.deltaTime);
            yield return null;
        }
    }

    IEnumerator MoveCam1ToHead()
    {
        // Stops Update's follow so it does not pull Cam1 away from the head.
        CamMove = false;
        // HeadCamPosition was sampled when the walk ended.
        while (Vector3.Distance(Cam1.position, HeadCamPosition) > 0.1f)
        {
            Cam1.position = Vector3.Lerp(Cam1.position, HeadCamPosition, 7f * Time.deltaTime);
            yield return null;
        }
        GameObject.Find("Canvas").transform.FindChild("Button_Fire").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.FindChild("Button_Zoom").gameObject.SetActive(true);
        // Hides the body and gun meshes once the camera sits at the head, giving a first-person
        // view; MoveCam1OutHead shows them again.
        SkinHide();
        
    }
}

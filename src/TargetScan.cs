/*
 * Casts a ray each frame from this transform along the main camera's forward direction. The hit
 * point moves TestScope, and any human enemy the ray lands on is told to hide. FireButton fires at
 * most once per 1.5 s: it stuns the controller, plays the shake animation, spawns a bullet
 * particle at TopGun and plays the rifle sound. Replay and Next_Mission destroy the whole root
 * hierarchy and ask GameManage to build a map.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TargetScan : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    public GameObject TestScope;
    GameObject Enemy;
    float BloodTime = 0;
    bool IsDelay = false;
    Animator anime;
    private GameObject Bullet;
    /// <summary>
    /// Public so other scripts can set it, but NonSerialized so the Inspector cannot override the
    /// 0.2 default.
    /// </summary>
    [System.NonSerialized]
    public float stun = 0.2f;

    void Start()
    {
        Bullet = Resources.Load("Prefab/Bullet_Particle") as GameObject;
        // The Animator is on this object's grandparent.
        anime = transform.parent.parent.GetComponent<Animator>();
    }

	void Update ()
    {
        ray = new Ray(transform.position, Camera.main.transform.forward);
        Debug.DrawRay (transform.FindChild("TopGun").position, transform.FindChild("TopGun").forward * 10f);
        if (Physics.Raycast (ray, out hit))
        {
            if (TestScope != null)
            {
                TestScope.transform.position = hit.point;
            }
            
            // A character's colliders sit two levels below it; a collider with fewer parents is no
            // enemy.
            Enemy = hit.transform.parent != null && hit.transform.parent.parent != null ? hit.transform.parent.parent.gameObject : null;
            // The object named Player is excluded, so the player's own body never triggers
            // HideNow.
            if (Enemy != null && Enemy.layer == LayerMask.NameToLayer ("Human") && Enemy.name != "Player")
            {
                Enemy.GetComponent<AI_Enemy>().HideNow();
            }
        }
        else
        {
            Enemy = null;
        }
        
	}

    IEnumerator FireDelay (float Delay)
    {
        yield return new WaitForSeconds(Delay);
        IsDelay = false;
    }

    public void FireButton()
    {
        if (!IsDelay && !GameObject.Find("Player").GetComponent<Player>().Dead)
        {
            transform.root.GetComponent<SYTATIA_Controller>().Stun(stun);
            // IsDelay blocks further shots until FireDelay clears it 1.5 s later.
            IsDelay = true;
            anime.SetTrigger("ShakeFire");
            StartCoroutine(FireDelay(1.5f));

            Vector3 firePos = transform.FindChild("TopGun").position;            
            GameObject Particle = Instantiate(Bullet, firePos, Quaternion.identity) as GameObject;
            Particle.transform.rotation = transform.FindChild("TopGun").rotation;
            // Parented to the root, so the bullet is destroyed along with the gameplay hierarchy
            // on Replay or Next_Mission.
            Particle.transform.parent = transform.root;
            GameObject.Find("GameManage").GetComponent<Sound>().RifleSound();
        }
    }


    void HideScope()
    {
        // Swith is checked first, so ZoomButton is called only while zoom is on.
        if (GameObject.Find("GamePlay/Canvas").GetComponent<Canvas>().Swith)
        {            
            GameObject.Find("GamePlay/Canvas").GetComponent<Canvas>().ZoomButton();
            
        }
    }

    public void Replay()
    {
        Destroy(transform.root.gameObject);
        // Create_Map is reached through SendMessage with the current map number. Next_Mission
        // passes that number plus 1.
        GameObject.Find("GameManage").SendMessage("Create_Map", Game_Manage.GameManage.CurrentMapNumber);
        GameObject.Find("GameManage").GetComponent<Sound>().Remove_BgSound();
    }

    public void Next_Mission()
    {
        Destroy(transform.root.gameObject);
        GameObject.Find("GameManage").SendMessage("Create_Map", (Game_Manage.GameManage.CurrentMapNumber + 1));
        GameObject.Find("GameManage").GetComponent<Sound>().Remove_BgSound();
    }

    public void Rate()
    {
        print("Rate");
        Application.OpenURL("market://details?id=" + "com.example.game");
        GameObject.Find("GameManage").GetComponent<Sound>().Remove_BgSound();
    }



}

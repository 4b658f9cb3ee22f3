/*
 * Keeps a marker 8 units above Enemy, turned once in Start to face the camera on the horizontal
 * plane only, and destroys the marker when that enemy's AI_Enemy reports it dead.
 */
using UnityEngine;

public class Triangle : MonoBehaviour
{
    public GameObject Enemy;
    GameObject MainCamera;

	void Start ()
    {
        MainCamera = GameObject.Find("Cam/Main Camera/Main Camera");
        transform.LookAt(MainCamera.transform.position);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }
	
	void Update ()
    {
        transform.position = new Vector3(Enemy.transform.position.x, Enemy.transform.position.y + 8f, Enemy.transform.position.z);
        if (Enemy.GetComponent<AI_Enemy>().Dead)
        {
            Destroy (this.gameObject);
        }
	}
}

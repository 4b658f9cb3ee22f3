/*
 * Copies the world pose of the rig's head and upper-spine bones onto the Head and Body children
 * every frame.
 */
using UnityEngine;

public class ColldierFollow : MonoBehaviour {
    Transform Head;
    Transform Body;
    Transform Headring;
    Transform Bodyring;
    Transform Left_legring;
    Transform Right_legring;
	// Use this for initialization
	void Awake () {
        Head = transform.FindChild("Head");
        Body = transform.FindChild("Body");
        Headring = transform.parent.Find("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:Neck/mixamorig:Head");
        Bodyring = transform.parent.Find("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1");
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        followIt(Head, Headring);
        followIt(Body, Bodyring);
	}
    void followIt(Transform me , Transform It)
    {
        // Sets world-space values, so the child's local offset is overwritten.
        me.rotation = It.rotation;
        me.position = It.position;
    }
}

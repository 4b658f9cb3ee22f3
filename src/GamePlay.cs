using UnityEngine;

/// <summary>
/// The mission's score, on the level's root (tag "Map"); Bullet_Particle changes it.
/// </summary>
public class GamePlay : MonoBehaviour {

	public int MissionPoint = 0;
	public int Heath = 3;
	public int Killed = 0;
	public int Headshot = 0;
}

/*
 * Hit points; Out_HP subtracts the damage, and HP may fall below zero.
 */
using UnityEngine;

public class MaxHP : MonoBehaviour {

	public int HP = 100;

	public void Out_HP (int Damg) {
		HP -= Damg;
	}
}

/*
 * Holds the chosen ground index in a static field, starting at 0.
 */
using UnityEngine;

public class PlayerGroundSelection : MonoBehaviour {

	public static int IndexOfPlayGround = 0;
}

/*
 * Wraps Input so that one static Enabled flag can mute player input. While it is false, button and
 * key queries return false, touchCount returns 0 and touches returns null. GameController and
 * MultiplayerCode switch it off during pauses and the handshake.
 */
using UnityEngine;

public class InputX {

	public static bool Enabled = true;

	public static Touch[] touches{
		get {
			if(Enabled){
				return Input.touches;
			} else {
				// While disabled, callers get null here, not an empty array.
				return null;
			}
		}
	}
	
	public static bool GetMouseButton(int index){
		if(Enabled){
			return Input.GetMouseButton(index);
		} else {
			return false;
		}
	}
	
	public static bool GetMouseButtonDown(int index){
		if(Enabled){
			return Input.GetMouseButtonDown(index);
		} else {
			return false;
		}
	}
	
	public static bool GetMouseButtonUp(int index){
		if(Enabled){
			return Input.GetMouseButtonUp(index);
		} else {
			return false;
		}
	}

	public static bool GetKey(KeyCode keyCode){
		if(Enabled){
			return Input.GetKey(keyCode);
		} else {
			return false;
		}
	}
	
	public static bool GetKeyDown(KeyCode keyCode){
		if(Enabled){
			return Input.GetKeyDown(keyCode);
		} else {
			return false;
		}
	}
	
	public static bool GetKeyUp(KeyCode keyCode){
		if(Enabled){
			return Input.GetKeyUp(keyCode);
		} else {
			return false;
		}
	}

	/// <summary>
	/// Not gated by Enabled; the z component of Input.mousePosition is dropped.
	/// </summary>
	public static Vector2 mousePosition{
		get {
			return Input.mousePosition;
		}
	}

	public static int touchCount{
		get {
			if(Enabled){
				return Input.touchCount;
			} else {
				return 0;
			}
		}
	}
}

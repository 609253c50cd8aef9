/*
 * On click, sends the message named decapitateFunction to the object tagged playerTag, if one
 * exists.
 */
using UnityEngine;

public class DecapitateCharacter : MonoBehaviour {
	public string playerTag = "Player";
	public string decapitateFunction = "DoDecapitate";
	
	void Clicked() {
		GameObject player = GameObject.FindGameObjectWithTag(playerTag);
		if(player != null)
			player.SendMessage(decapitateFunction);
	}
}

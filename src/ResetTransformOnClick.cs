/*
 * Start stores the tagged player's position, rotation and scale, and Clicked puts them back and
 * zeroes every child Rigidbody's velocity. If no tagged object exists at Start, the default values
 * are restored.
 */
using UnityEngine;

public class ResetTransformOnClick : MonoBehaviour 
{
	public string playerTag = "Player";
	public Vector3 copyPos;
	public Quaternion copyRot;
	public Vector3 copyScale;
	
	void Start()
	{
		GameObject p = GameObject.FindGameObjectWithTag(playerTag);
		if(p != null)
		{
			copyPos = p.transform.position;
			copyRot = p.transform.rotation;
			copyScale = p.transform.localScale;
		}
	}
	
	void Clicked()
	{
		GameObject p = GameObject.FindGameObjectWithTag(playerTag);
		if(p == null) return;
		p.transform.position = copyPos;
		p.transform.rotation = copyRot;
		p.transform.localScale = copyScale;
		foreach(Rigidbody r in p.GetComponentsInChildren<Rigidbody>()) r.velocity = Vector3.zero;
	}
}

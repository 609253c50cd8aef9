/*
 * Frees the head: destroys its joints, unparents it and gives it a non-kinematic Rigidbody with
 * gravity. Without a head it does nothing.
 */
using UnityEngine;

public class Decapitate : MonoBehaviour 
{
	public GameObject head;
	
	void DoDecapitate()
	{
		if(head == null) return;
		foreach(Joint j in head.GetComponentsInChildren<Joint>(true)) Destroy(j);
		head.transform.parent = null;
		Rigidbody r = head.GetComponent<Rigidbody>();
		if(r == null) r = head.AddComponent<Rigidbody>();
		r.isKinematic = false;
		r.useGravity = true;
	}
}

/*
 * Slides the object from its start to endPoint over fTransitionTime seconds, then destroys it
 * fDelayDestroy seconds later.
 */
using UnityEngine;

public class MoveToPosition : MonoBehaviour 
{
	public Transform endPoint;
	public float fTransitionTime;
	public float fDelayDestroy;
	
	private float fLerp;
	private Vector3 startPoint;
	
	void Start()
	{
		startPoint = transform.position;
	}
	
	void Update()
	{
		fLerp += Time.deltaTime / fTransitionTime;
		transform.position = Vector3.Lerp(startPoint, endPoint.position, fLerp);
		
		// Vector3.Lerp clamps fLerp above 1, so the object rests on endPoint while it waits.
		if (fLerp > 1.0f)
			Invoke("DestroySelf", fDelayDestroy);
	}
	
	void DestroySelf()
	{
		Destroy(gameObject);
	}
}

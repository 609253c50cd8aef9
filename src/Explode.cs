/*
 * When enabled, nudges the object by up to ±0.1 on x and y every vibrateRate seconds. Each nudge
 * adds to the last, and rigidbody drag is zeroed on every tick.
 */
using UnityEngine;

public class Explode : MonoBehaviour {

	Vector3 originalPosition;
	
	public float vibrateRate = 0.2f;
	
	public float fVibrateXRange = 0.1f;
	public float fVibrateYRange = 0.1f;
	
	
	// Use this for initialization
	void OnEnable () 
	{
		Invoke("Vibrate", vibrateRate);
	}
	
	void Vibrate()
	{
		transform.position += new Vector3(Random.Range(-fVibrateXRange, fVibrateXRange), Random.Range(-fVibrateYRange, fVibrateYRange), 0);
		Invoke("Vibrate", vibrateRate);
		
		rigidbody.angularDrag = 0;
		rigidbody.drag = 0;
	}
}

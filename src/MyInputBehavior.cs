/*
 * Hosts the static MyInput system: Awake keeps this object across scene loads, hands MyInput the
 * camera and records the camera's starting pose and field of view, and the Unity callbacks below
 * forward to MyInput.
 */
using UnityEngine;

public class MyInputBehavior : MonoBehaviour {
	public Camera cam;
	public static System.Action doLateInput;
	
  	public Vector3 originalPos;
  	public Quaternion originalRotation;
  	public float originalFOV;
	
	void Awake() {
		DontDestroyOnLoad(this);
		MyInput.Awake();
		MyInput.SetCamera(cam);
		
		originalPos = cam.transform.position;
		originalRotation = cam.transform.rotation;
		originalFOV = cam.fieldOfView;
	}
	
	void Start() {
		MyInput.Start();
	}
	
	void LateUpdate() {
	    // Any doLateInput handler runs before MyInput.Update in the same frame.
	    if(doLateInput != null) doLateInput();
	    MyInput.Update();
  	}
	
	void OnMouseDown() {
		MyInput.OnMouseDown();
	}
  
  	void OnMouseDrag() {
	    MyInput.OnMouseDrag();
  	}
  
  	void OnMouseUp() {
	    MyInput.OnMouseUp();
  	}
}

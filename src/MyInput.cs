/*
 * All state is static, so every caller shares one drag. SetCamera must run first, since
 * OnMouseDrag does nothing while cam is null.
 */
using UnityEngine;

// Drags the camera with the pointer; driven by MyInputBehavior.
public static class MyInput
{
	public static float dragSpeed = 0.05f;
	static Camera cam;
	static Vector3 last;
	static bool dragging;
	
	public static void Awake() { dragging = false; }
	public static void SetCamera(Camera c) { cam = c; }
	public static void Start() {}
	public static void Update() {}
	
	public static void OnMouseDown()
	{
		last = Input.mousePosition;
		dragging = true;
	}
	
	public static void OnMouseDrag()
	{
		if(!dragging || cam == null) return;
		Vector3 d = Input.mousePosition - last;
		Transform t = cam.transform;
		// The camera moves opposite the pointer: 20 pixels to the right shifts it 1 unit left at
		// 0.05.
		t.position -= (t.right * d.x + t.up * d.y) * dragSpeed;
		last = Input.mousePosition;
	}
	
	public static void OnMouseUp() { dragging = false; }
}

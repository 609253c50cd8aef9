using UnityEngine;

public class WheelSpin : MonoBehaviour {

	public Vector3 rotateVector;

	// Update is called once per frame
	void Update () {

        // rotateVector is in degrees per second, e.g. (0, 90, 0) makes a quarter turn each second
        // at any frame rate.
        transform.Rotate(rotateVector * Time.deltaTime);
	}
}

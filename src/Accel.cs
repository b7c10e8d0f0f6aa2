using UnityEngine;

public class Accel : MonoBehaviour {
	public float speed = 10f;

	// Update is called once per frame
	void Update () {
		// Tilting the device forward or back pitches the camera and tilting it sideways turns it, at
		// speed degrees per second for each g; a device lying flat leaves the camera still.
		transform.Rotate(new Vector3(-Input.acceleration.y, Input.acceleration.x, 0f) * Time.deltaTime * speed);
	}
}

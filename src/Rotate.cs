/*
 * Spins its object about its local down axis at speed degrees per second while isEnabled, which
 * SetRotation sets, is true.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
    public float speed = 10f;
    public bool isEnabled;

    // Update is called once per frame
    void Update () {
    	if (isEnabled) {
        	transform.Rotate(Vector3.down * Time.deltaTime * speed);
    	}
    }
    
    public void SetRotation(bool opt) {
        isEnabled = opt;
    }
}

/*
 * Spins the object about its vertical axis by speed degrees on each physics step.
 */
using UnityEngine;

public class GunRotate : MonoBehaviour {
	public float speed = 6f;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		Vector3 eulerAngleVelocity = new Vector3(0, 1 * speed,0);
		transform.Rotate(eulerAngleVelocity);
	}
}

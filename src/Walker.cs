/*
 * Moves a Rigidbody from input. Vertical input beyond a 0.2 dead zone pushes along the facing,
 * horizontal input turns at turnRate degrees per second, and the child camera bobs while moving.
 */
using UnityEngine;

public class Walker : MonoBehaviour {
	public AudioClip[] footsteps;
	Camera cam;
	Vector3 baseCamPos; Quaternion baseCamRot;
	public float moveSpeed = 0.5f;
	public float turnRate = 90f;
	Vector3 moveVector;

	// Use this for initialization
	void Start () {
		cam = GetComponentInChildren<Camera>();
		baseCamPos = cam.transform.localPosition;
		baseCamRot = cam.transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
		if(Mathf.Abs(Input.GetAxis("Vertical")) > 0.2f){
		 	moveVector = Input.GetAxis("Vertical") * transform.forward * moveSpeed;
		} else {
			moveVector = Vector3.zero;
		}
		if(Mathf.Abs(Input.GetAxis("Horizontal")) > 0.2f){
			transform.Rotate(0f, Input.GetAxis("Horizontal") * turnRate * Time.deltaTime, 0);
		}
		if(rigidbody.velocity.sqrMagnitude > 0.5f){
			cam.transform.localPosition = baseCamPos + transform.up * 0.05f * Mathf.Sin(Time.time * 12f);
		}else{
			cam.transform.localPosition = baseCamPos;
		}
	}
	void FixedUpdate(){
		if(moveVector != Vector3.zero){
			// Each step with input adds moveVector as a velocity change; the branch below brakes
			// by accelerating against the velocity.
			rigidbody.AddForce(moveVector,ForceMode.VelocityChange);
		}
		else
			rigidbody.AddForce(-rigidbody.velocity,ForceMode.Acceleration);
		// Adds twice Physics.gravity as extra acceleration every step, whether or not there is
		// input.
		rigidbody.AddForce(Physics.gravity * 2f,ForceMode.Acceleration);
	}
}

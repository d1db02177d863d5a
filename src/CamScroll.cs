/*
 * Passes control from one Grunt in the scene to the next and drives the camera rig that follows
 * it. Start collects the Grunts, and NextGrunt moves the selection on: it hides the old Grunt's
 * timer and marker, shows the new one's, restarts the command clock and, once play runs, pulses
 * the zoom. Update advances the selection when cmdTime runs out or the current Grunt is gone,
 * shrinks its timer bar, reads input into moveVector and eases the rig ahead of the Grunt.
 * FixedUpdate turns moveVector into force. The static instance lets other scripts call
 * ScreenShake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CamScroll : MonoBehaviour {
	public static CamScroll instance;
	public float moveSpeed = 1;
	public float turnRate = 120f;
	public List<Grunt> grunts = new List<Grunt>();
	/// <summary>
	/// List indexing throws when gruntIndex is out of range, so callers check gruntIndex &lt;
	/// grunts.Count before reading this.
	/// </summary>
	Grunt currentGrunt{ get { return grunts[gruntIndex]; } }
	int gruntIndex;
	Vector3 moveVector;
	public float cmdTime = 5f;
	float cmdTimestamp;
	void Start(){
		instance = this;
		grunts = new List<Grunt>(FindObjectsOfType(typeof(Grunt)) as Grunt[]);
		fov = Camera.main.fov;
		NextGrunt();
	}
	void NextGrunt(){
		if(grunts.Count <= 0) return;
		audio.Play();
		// A destroyed Grunt compares equal to null, so a stale index or a dead Grunt rebuilds the
		// list from the scene and restarts from index 0.
		if(gruntIndex < grunts.Count && currentGrunt != null){
			currentGrunt.timeIndicator.enabled = false;
			currentGrunt.selected.enabled = false;
		} else {
			grunts = new List<Grunt>(FindObjectsOfType(typeof(Grunt)) as Grunt[]);
			gruntIndex = 0;
			NextGrunt();
			return;
		}
		// With 3 Grunts, index 2 becomes 3 and wraps to 0.
		gruntIndex++;
		if(gruntIndex >= grunts.Count) gruntIndex = 0;
		if(currentGrunt != null){
			currentGrunt.timeIndicator.enabled = true;
			currentGrunt.selected.enabled = true;
		}
		cmdTimestamp = Time.time;
		// The zoom waits for play, so selections made during the briefing don't move the camera.
		if(Eternal.gameStarted) StartCoroutine(Zoom());
	}
	/// <summary>
	/// Widens the view by 30% over 0.5 s, eases back over 1 s, then snaps to fov, read in Start.
	/// </summary>
	public IEnumerator Zoom(){
		float t = 0f;
		while(t < 1f){
			t += Time.deltaTime / 0.5f;
			Camera.main.fov = Mathf.Lerp(fov,fov * 1.3f,t);
			yield return 0;
		}
		t = 0f;
		while(t < 1f){
			t += Time.deltaTime / 1f;
			Camera.main.fov = Mathf.Lerp( fov * 1.3f, fov,t);
			yield return 0;
		}
		Camera.main.fov = fov;
	}
	public void ScreenShake(){
		StartCoroutine(Shake());
	}
	public IEnumerator Shake(){
		float t = 1f;
		Vector3 basePos = Camera.main.transform.localPosition;
		while(t > 0f){
			t -= Time.deltaTime;
			// The amplitude is t, which falls from 1 to 0 over one second, and the 50 and 55
			// frequencies on x and z keep the path from being a straight line.
			Camera.main.transform.localPosition = basePos + t * (Mathf.Sin(Time.time * 50f) * Vector3.right + Mathf.Sin(Time.time * 55f) * Vector3.forward);
			yield return 0;
		}
		Camera.main.transform.localPosition = basePos;
	}
	/// <summary>
	/// Stays 0 until Start copies the camera's field of view, and Zoom and Update use it as the
	/// base value.
	/// </summary>
	float fov = 0;
	bool wasStarted = true;
	void Update(){
		if(!Eternal.gameStarted){
			// Keeps pushing the turn's start forward so the timer cannot expire before play starts.
			cmdTimestamp = Time.time;
			// Applied once per pause; a base of 60 becomes 150 until play starts.
			if(wasStarted){ 
				Camera.main.fov = fov * 2.5f;
				wasStarted = false;
			}
		}else if(!wasStarted){
			Camera.main.fov = fov;
			wasStarted = true;
		}
		if(grunts.Count == 0) { NextGrunt(); return;}
		if(gruntIndex >= grunts.Count || currentGrunt == null){ NextGrunt(); return;}
		if(Time.time > cmdTimestamp + cmdTime) NextGrunt();

		if(currentGrunt != null){
			
			currentGrunt.timeIndicator.transform.position = currentGrunt.transform.position - Vector3.forward * 2f;
			currentGrunt.timeIndicator.transform.rotation = Quaternion.LookRotation(Vector3.right);
			Vector3 newScale = currentGrunt.timeIndicator.transform.localScale;
			// The y scale is the share of cmdTime left: with cmdTime 5, after 2 s it is 0.6.
			currentGrunt.timeIndicator.transform.localScale = new Vector3(newScale.x,1f - (Time.time - cmdTimestamp) / cmdTime,newScale.z);

			moveVector = Vector3.zero;
			// Uses fixed world axes, not the Grunt's facing.
			moveVector += Input.GetAxis("Vertical") * -Vector3.right;
			moveVector += Input.GetAxis("Horizontal") * Vector3.forward;
			
			// Aims 10 units ahead along the velocity; a zero velocity normalizes to zero, so a
			// still Grunt is followed directly.
			transform.position = Vector3.Lerp(transform.position,currentGrunt.transform.position + currentGrunt.rigidbody.velocity.normalized * 10f,Time.deltaTime * 2f);
		}
	}
	void FixedUpdate(){
		if(grunts.Count == 0) return;
		if(gruntIndex >= grunts.Count || currentGrunt == null) return;
		if(currentGrunt != null && Eternal.gameStarted){
			if(moveVector != Vector3.zero){
				// Input adds 1.5 times moveVector to the velocity each physics step, while the
				// branch below brakes by accelerating against the velocity.
				currentGrunt.rigidbody.AddForce(moveVector * 1.5f,ForceMode.VelocityChange);
			}
			else
				currentGrunt.rigidbody.AddForce(-currentGrunt.rigidbody.velocity,ForceMode.Acceleration);
			// Turns only above a speed of about 0.71, so a near-zero velocity never sets the
			// facing.
			if(currentGrunt.rigidbody.velocity.sqrMagnitude > 0.5f)
				currentGrunt.transform.rotation = Quaternion.Slerp(currentGrunt.transform.rotation,Quaternion.LookRotation(currentGrunt.rigidbody.velocity),Time.fixedDeltaTime * 10f);
		}
	}
}

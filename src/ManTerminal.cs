/*
 * Reacts to one CapsuleBody: plays sound and effects, then drops its Node and itself from
 * Eternal's terminal count, or freezes the body and reloads scene 1.
 */
using UnityEngine;
using System.Collections;

public class ManTerminal : MonoBehaviour {
	public Renderer screen;
	public ParticleSystem particles;
	public bool loadNextLevel = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider c){
		if(c.tag == "CapsuleBody"){
			audio.Play();
			particles.startSpeed *= 10f;
			collider.enabled = false;
			screen.enabled = true;
			if(!loadNextLevel){
				Destroy(GetComponent<Node>());
				Destroy(this);
			}else{
				c.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				StartCoroutine(LoadNext());
			}
		}
	}
	IEnumerator LoadNext(){
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(1);
	}
}

/*
 * On contact with a CapsuleBody, explodes and removes the parent Grunt and the body's parent,
 * shaking the camera.
 */
using UnityEngine;

public class ManKiller : MonoBehaviour {
	void Start () {
	
	}
	void Update () {
	
	}
	void OnTriggerEnter(Collider c){
		if(c.tag == "CapsuleBody"){
			transform.parent.GetComponent<Grunt>().Explode();
			CamScroll.instance.ScreenShake();
			AudioSource.PlayClipAtPoint(transform.parent.audio.clip,transform.position);
			Destroy(c.transform.parent.gameObject,0.1f);
			Destroy(transform.parent.gameObject,0.1f);
		}
	}
}

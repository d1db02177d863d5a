/*
 * Slides a tinted effect from start to destination, one unit above both, shrinking it, then
 * destroys itself. Man sets both ends before Start runs.
 */
using UnityEngine;
using System.Collections;

public class InfluenceWave : MonoBehaviour {
	public Vector3 start;
	public Vector3 destination;
	float speed = 20;
	float startScale = 1.5f;
	Color color = new Color(0.6f,0f,0f,0.4f);
	
	// Use this for initialization
	void Start () {
		transform.rotation = Quaternion.LookRotation(destination - start);
		renderer.material.SetColor("_TintColor",color);
		StartCoroutine(UpdateWave());
	}
	IEnumerator UpdateWave(){
		float t = 0f;
		float dist = Vector3.Distance(start,destination);
		while(t < 1f){
			// The rate is speed / dist, so a 40-unit trip at speed 20 takes 2 s.
			t += Time.deltaTime * speed / dist;
			transform.position = Vector3.Lerp(start + Vector3.up,destination + Vector3.up,t);
			transform.localScale = Vector3.Lerp(Vector3.one * startScale,Vector3.one * startScale / dist,t);
			yield return 0;
		}
		Destroy(gameObject);
	}
	
}

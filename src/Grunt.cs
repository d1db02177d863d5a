/*
 * Marks a controllable unit, spins its selection marker during play, and spawns a two-second
 * explosion.
 */
using UnityEngine;

public class Grunt : MonoBehaviour {
	public Renderer timeIndicator;
	public GameObject explosion;
	public Renderer selected;
	void Start () {
	}
	void Update () {
		if(Eternal.gameStarted){
			selected.transform.Rotate(0f,15f * Time.deltaTime,0f);
		}
	}
	public void Explode(){
		GameObject go = Instantiate(explosion,transform.position,Quaternion.identity) as GameObject;
		Destroy(go,2f);
	}
	
}

using UnityEngine;

/// <summary>
/// Exit zone: a figure reaching it ends the level as a failure.
/// </summary>
public class ManEscape : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider c){
		if(c.tag == "CapsuleBody"){
			Destroy(c.gameObject);
			// Cleared before Escaped so UpdateGameState stops and cannot start a second GameEnd.
			Eternal.gameStarted = false;
			Eternal.instance.Escaped();
		}
	}
}

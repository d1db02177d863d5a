using UnityEngine;

/// <summary>
/// Influence marker read by Man: positive weight repels, zero or negative marks a terminal.
/// </summary>
public class Node : MonoBehaviour {
	public float weight = 1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

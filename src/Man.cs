/*
 * Walks a NavMeshAgent toward a fixed exit and steers around the Node triggers it has touched.
 * Trigger enter and exit keep the memory list. PathUpdate, every tickDelay seconds, mixes a
 * weighted push away from positive-weight nodes with the exit direction and the current velocity,
 * pulls toward a nearby zero- or negative-weight node, draws the path and sends waves from
 * remembered nodes. DropBreadcrumb leaves weak, short-lived Nodes behind it that it can then enter
 * and remember.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Man : MonoBehaviour {
	Vector3 exit = new Vector3(-8f,2f,75f);
	Vector3 destination;
	NavMeshAgent nAgent;
	public List<Node> memory = new List<Node>();
	public Node terminal;

	public float tickDelay = 0.3f;
	public Transform nervousness;
	Animation anim;
	LineRenderer line;
	public InfluenceWave wavePrefab;

	void Start () {
		line = GetComponent<LineRenderer>();
		anim = GetComponentInChildren<Animation>();
		nAgent = GetComponent<NavMeshAgent>();
		nAgent.SetDestination(exit);
		StartCoroutine(PathUpdate());
		StartCoroutine(DropBreadcrumb());
		StartCoroutine(TickDelay());
	}
	IEnumerator TickDelay(){
		while(true){
			tickDelay += 0.05f;
			yield return new WaitForSeconds(30f); // every 30 seconds, he gets more confused.
		}
	}
	IEnumerator PathUpdate(){
		while(true){
		if(!Eternal.gameStarted) {
			nAgent.speed = 0f;
		}else{
			nAgent.speed = 6f;
		}
		
		if(memory.Count > 0){
			Vector3 averageDirAway = Vector3.zero;
			int totalCount = 0;
			List<Node> toClean = new List<Node>();
			terminal = null;
			foreach(Node n in memory){
				// Destroyed nodes are removed after the loop, because removing from a list inside
				// its foreach throws.
				if(n == null) {
					toClean.Add(n);
					continue;
				}
				Vector3 nodeForce = Vector3.zero;
				if(n.weight > 0){
					// The push is 40 / sqrt(distance) times the weight: at distance 16 that is 10
					// for weight 1 and 0.5 for a breadcrumb.
					nodeForce = (transform.position - n.transform.position).normalized * (40f / Mathf.Sqrt((transform.position - n.transform.position).magnitude) );
					nodeForce *= n.weight;
				}else{
					// The last such node in the list wins; it adds no force but still counts
					// toward totalCount.
					terminal = n;
				}
				averageDirAway += nodeForce;
				totalCount++;
			}
			foreach(Node n in toClean){
				memory.Remove(n);
			}
			if(totalCount > 0)
				averageDirAway /= totalCount;
			// The three terms are averaged and scaled by 10, so with no push and no velocity the
			// target is about 3.3 units toward the exit.
			destination = transform.position + (averageDirAway + (exit - transform.position).normalized + nAgent.velocity) / 3 * 10f;
			if(terminal != null) {
				// Within about 4.47 units (squared distance 20), the target moves halfway to the
				// terminal.
				if((terminal.transform.position - transform.position).sqrMagnitude < 20) destination = (destination + terminal.transform.position) / 2f;
			}
			nAgent.SetDestination(destination);
		}else{
			nAgent.SetDestination(exit);
		}
		if(nAgent.hasPath){
			line.SetVertexCount(nAgent.path.corners.Length);
			for(int i=0;i<nAgent.path.corners.Length;i++){
				line.SetPosition(i,nAgent.path.corners[i]);
			}
		}
		foreach(Node n in memory){
			// Breadcrumbs and negative-weight nodes send no waves, but zero-weight nodes still do.
			if(n.name == "breadcrumb" || n.weight < 0) continue;
			InfluenceWave wave = Instantiate(wavePrefab,n.transform.position,Quaternion.LookRotation(transform.position - n.transform.position)) as InfluenceWave;
			wave.start = n.transform.position;
			wave.destination = transform.position;
		}
		yield return new WaitForSeconds(tickDelay);
		}
	}
	IEnumerator DropBreadcrumb(){
		while(true){
			GameObject breadcrumb = new GameObject("breadcrumb");
			breadcrumb.transform.position = transform.position - transform.forward;
			yield return new WaitForSeconds(1f);
			// The collider and Node are added a second after placement and vanish 4 s later, in a
			// 3-second cycle.
			breadcrumb.AddComponent<SphereCollider>();
			breadcrumb.collider.isTrigger = true;
			breadcrumb.AddComponent<Node>();
			breadcrumb.GetComponent<Node>().weight = 0.05f;
			Destroy(breadcrumb,4f);
			yield return new WaitForSeconds(2f);
		}
	}
	void OnTriggerEnter(Collider c){
		if(c.GetComponent<Node>()){
			Node n = c.GetComponent<Node>();
			// Checking membership keeps duplicate entries and repeat flashes out when a node is
			// re-entered.
			if(! memory.Contains(n)){
				StartCoroutine(Nervous());
				memory.Add(n);
			}
		}
	}
	IEnumerator Nervous(){
		nervousness.renderer.material.color = Color.red;
		yield return new WaitForSeconds(0.5f);
		nervousness.renderer.material.color = Color.white;
	}
	void OnTriggerExit(Collider c){
		if(c.GetComponent<Node>()){
			Node n = c.GetComponent<Node>();
			if(memory.Contains(n))
				memory.Remove(n);
		}
	}
	void Update(){
		if(nAgent.velocity.sqrMagnitude > 0 && nAgent.speed > 0){
			// The 0.2 floor keeps the walk cycle moving at low speed; skipped while nAgent.speed is
			// 0, where the ratio would be infinite.
			anim["WalkCycle"].speed = nAgent.velocity.magnitude / nAgent.speed + 0.2f;
		}
		if(memory.Count > 0){
			// The bob speeds up with each remembered node.
			nervousness.localPosition = new Vector3(0f,2.5f,0f) + Vector3.up * 0.4f * Mathf.Sin(Time.time * memory.Count * 2f);

		}
	}
}

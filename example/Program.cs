// The start: plays the game on the Unity stand-in as Unity's player would, with the input lines
// "SECONDS AXIS VALUE" or "SECONDS Escape" read from standard input, until the game quits.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main(){
		// Prefabs must exist before any scene is built, because Figure and Guard copy wavePrefab
		// and explosionPrefab into their components. They are made while the engine is not
		// playing, so their components get no Awake here.
		Scenes.Prefabs();
		// The order of this array matters: Begin(0) builds Intro, and a pending load of index 1
		// builds Level.
		Engine.scenes = new System.Action[]{ Scenes.Intro, Scenes.Level };
		List<string[]> input = new List<string[]>();
		// All input is read to the end of the stream before the first frame. Blank lines are
		// dropped and the rest are split on single spaces, so the words of a line must be
		// separated by exactly one space.
		for(string line; (line = System.Console.ReadLine()) != null;)
			if(line.Trim().Length > 0) input.Add(line.Trim().Split(' '));
		Engine.Begin(0);
		int next = 0;
		while(!Engine.quit){
			// Lines are applied in file order once their time is reached, and the loop halts at
			// the first line still in the future, so the lines must be sorted. For example, with
			// Time.time at 0.04, a line at 0.03 is applied now, and a line at 0.05 waits until the
			// next frame sets the clock to 0.06.
			for(; next < input.Count && Number(input[next][0]) <= Time.time; next++){
				// An Escape press lasts one frame, because Frame moves the pressed set into
				// Input.down and starts a new set. An axis line needs a third word, and its value
				// stays until a later line sets that axis again.
				if(input[next][1] == "Escape") Engine.Press(KeyCode.Escape);
				else Engine.SetAxis(input[next][1], Number(input[next][2]));
			}
			// Each frame advances the clock by 0.02 s. Running out of input does not end this
			// loop; only Engine.quit does.
			Engine.Step(1);
		}
	}
	/// <summary>
	/// Invariant culture makes a point the decimal mark whatever the machine's locale.
	/// </summary>
	static float Number(string text){ return float.Parse(text, CultureInfo.InvariantCulture); }
}

// The two scenes, built in code from small pieces that the tests reuse.
public static class Scenes {
	public static InfluenceWave wavePrefab;
	public static GameObject explosionPrefab;
	public static readonly Vector3 exit = new Vector3(-8f, 2f, 75f);

	/// <summary>
	/// Engine.Prefab takes each of these objects out of the live list, so a prefab gets no Start or
	/// Update and is not killed when a scene loads.
	/// </summary>
	public static void Prefabs(){
		GameObject wave = new GameObject("InfluenceWave");
		wavePrefab = wave.AddComponent<InfluenceWave>();
		wave.AddComponent<Renderer>();
		Engine.Prefab(wave);
		explosionPrefab = new GameObject("Explosion");
		explosionPrefab.AddComponent<ParticleSystem>();
		Engine.Prefab(explosionPrefab);
	}
	// Scene 0: the walker faces its terminal a few units ahead.
	public static void Intro(){
		Walker(Vector3.zero);
		Terminal(new Vector3(0f, 0f, 6f), true);
	}
	// Scene 1: the level; the second level starts without the far terminal.
	public static void Level(){
		Eternal eternal = Eternal();
		Rig(new Vector3(0f, 0f, 30f));
		Guard(new Vector3(25f, 0f, 20f));
		Guard(new Vector3(20f, 0f, 55f));
		Figure(new Vector3(0f, 0f, 30f));
		Figure(new Vector3(10f, 0f, 0f));
		Terminal(new Vector3(6f, 0f, 20f), false);
		// levels[1] is the second EternalLevel that Eternal() adds, which is why the Eternal
		// object is built first in this scene.
		eternal.levels[1].destroyOnWake.Add(Terminal(new Vector3(-20f, 0f, 60f), false).gameObject);
		Exit();
	}
	static GameObject Make(string name, Vector3 position, Transform parent = null){
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}
	static SphereCollider Sphere(GameObject go, float radius, bool isTrigger){
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = isTrigger;
		return sphere;
	}
	static Renderer Hidden(GameObject go){
		Renderer renderer = go.AddComponent<Renderer>();
		renderer.enabled = false;
		return renderer;
	}
	public static Walker Walker(Vector3 position){
		GameObject go = Make("Walker", position);
		go.tag = "CapsuleBody";
		// In the engine's Move, drag 5 scales the velocity by 1 - 5 × 0.02 = 0.9 each frame.
		go.AddComponent<Rigidbody>().drag = 5f;
		Sphere(go, 0.5f, false);
		Make("Camera", new Vector3(0f, 0.8f, 0f), go.transform).AddComponent<Camera>();
		return go.AddComponent<Walker>();
	}
	public static ManTerminal Terminal(Vector3 position, bool loadNextLevel){
		GameObject go = Make("Terminal", position);
		ManTerminal terminal = go.AddComponent<ManTerminal>();
		terminal.loadNextLevel = loadNextLevel;
		// Only terminals that do not load the next level carry a Node, and its weight is -1.
		if(!loadNextLevel) go.AddComponent<Node>().weight = -1f;
		Sphere(go, 1f, true);
		go.AddComponent<AudioSource>();
		terminal.screen = Hidden(Make("Screen", Vector3.up, go.transform));
		terminal.particles = go.AddComponent<ParticleSystem>();
		return terminal;
	}
	public static Eternal Eternal(){
		Eternal eternal = Make("Eternal", Vector3.zero).AddComponent<Eternal>();
		eternal.skipIntro = false;
		eternal.fadeBG = Make("FadeBG", Vector3.zero).AddComponent<GUITexture>();
		eternal.port = Make("Portrait", Vector3.zero).AddComponent<GUITexture>();
		eternal.txt = Make("Text", Vector3.zero).AddComponent<GUIText>();
		eternal.txt.gameObject.AddComponent<AudioSource>();
		eternal.levels.Add(new EternalLevel{ levelTitle = "THE FIRST BREACH", portrait = new Texture2D(64, 64),
			lines = { "Links are waking in the lower stacks.", "Steer the Nodes; let none reach the exit." } });
		eternal.levels.Add(new EternalLevel{ levelTitle = "THE SECOND BREACH", portrait = new Texture2D(64, 64),
			lines = { "Now they seek the terminals.", "Bind them before they link." } });
		return eternal;
	}
	public static CamScroll Rig(Vector3 position){
		GameObject go = Make("Rig", position);
		go.AddComponent<AudioSource>();
		Make("Camera", new Vector3(0f, 30f, 0f), go.transform).AddComponent<Camera>();
		return go.AddComponent<CamScroll>();
	}
	public static Grunt Guard(Vector3 position){
		GameObject go = Make("Grunt", position);
		Grunt grunt = go.AddComponent<Grunt>();
		go.AddComponent<Node>();
		go.AddComponent<Rigidbody>().drag = 5f;
		Sphere(go, 1f, false);
		go.AddComponent<AudioSource>().clip = new AudioClip();
		grunt.explosion = explosionPrefab;
		GameObject killer = Make("Killer", Vector3.zero, go.transform);
		// Against a figure's 0.5 body, this trigger touches when the centres are under 2 units
		// apart; against the figure's 10-unit sensing trigger, it touches under 11.5.
		Sphere(killer, 1.5f, true);
		killer.AddComponent<ManKiller>();
		grunt.timeIndicator = Hidden(Make("TimeIndicator", Vector3.zero, go.transform));
		grunt.selected = Hidden(Make("Selected", Vector3.up, go.transform));
		return grunt;
	}
	// Faces the exit; its sensing trigger reaches 10 units.
	public static Man Figure(Vector3 position){
		GameObject go = Make("Man", position);
		// The target keeps this figure's own y, so the facing stays level. For a figure at (0, 0,
		// 30), the direction is (-8, 0, 45).
		go.transform.rotation = Quaternion.LookRotation(new Vector3(exit.x, position.y, exit.z) - position);
		Man man = go.AddComponent<Man>();
		man.wavePrefab = wavePrefab;
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<LineRenderer>();
		Sphere(go, 10f, true);
		GameObject body = Make("Body", Vector3.zero, go.transform);
		body.tag = "CapsuleBody";
		Sphere(body, 0.5f, false);
		body.AddComponent<Animation>();
		GameObject marker = Make("Nervousness", new Vector3(0f, 2.5f, 0f), go.transform);
		marker.AddComponent<Renderer>();
		man.nervousness = marker.transform;
		return man;
	}
	public static ManEscape Exit(){
		GameObject go = Make("Exit", exit);
		Sphere(go, 3f, true);
		return go.AddComponent<ManEscape>();
	}
}

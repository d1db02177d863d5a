// Stand-in for the Unity engine (not Unity itself): the frame loop, plain physics, triggers and
// coroutines, and Engine, the host's part that Unity's player plays (shared/ENGINE.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { Escape }
	public enum ForceMode { VelocityChange, Acceleration }
	public enum RigidbodyConstraints { FreezeAll = 126 }

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 s every frame in this stub, unlike Unity, where deltaTime follows the real
		/// time each frame took.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public static class Input {
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static float GetAxis(string axisName){ float v; axes.TryGetValue(axisName, out v); return v; }
		public static bool GetKeyDown(KeyCode key){ return down.Contains(key); }
	}

	public static class Application {
		public static void LoadLevel(int index){ Engine.pendingLoad = index; }
		public static void Quit(){ Engine.quit = true; }
	}

	public static class Physics {
		/// <summary>
		/// Move never reads this, so bodies in this stub do not fall, unlike Unity, where a
		/// Rigidbody uses gravity by default.
		/// </summary>
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	public static class Engine {
		class Routine {
			public MonoBehaviour owner; public IEnumerator steps; public string name;
			public float wake; public int frame; public bool done;
		}
		// One builder per scene index; a builder makes the scene's objects.
		public static Action[] scenes;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static int pendingLoad = -1;
		internal static bool playing;
		static int frame;
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static List<Routine> routines = new List<Routine>();
		static List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Keeps the object and its children out of the scene, as a prefab to Instantiate.
		public static void Prefab(GameObject go){
			foreach(GameObject g in Tree(go)) objects.Remove(g);
		}
		// Starts a run at the clock's zero with the given scene.
		public static void Begin(int scene){
			quit = false;
			frame = 0;
			Time.time = 0f;
			Input.axes.Clear();
			pressed.Clear();
			Load(scene);
		}
		public static void SetAxis(string axisName, float value){ Input.axes[axisName] = value; }
		public static void Press(KeyCode key){ pressed.Add(key); }
		// Runs that many frames, or fewer when Application.Quit ends the run.
		public static void Step(int frames){
			for(int i = 0; i < frames && !quit; i++) Frame();
		}

		static void Frame(){
			Input.down = pressed;
			pressed = new HashSet<KeyCode>();
			playing = true;
			// Start runs here even for a disabled behaviour, unlike Unity, which calls Start only
			// once the script is enabled.
			foreach(MonoBehaviour b in Live<MonoBehaviour>())
				if(!b.started){ b.started = true; Call(b, "Start"); }
			Send("FixedUpdate");
			Move();
			Send("Update");
			foreach(Routine r in routines.ToArray())
				if(!r.done && r.frame < frame && Due(r.wake)) Resume(r);
			routines.RemoveAll(r => r.done);
			foreach(var d in doomed.Where(d => Due(d.at)).ToList()){ doomed.Remove(d); Kill(d.obj); }
			playing = false;
			if(pendingLoad >= 0) Load(pendingLoad);
			frame++;
			Time.time = frame * Time.fixedDeltaTime;
		}
		static bool Due(float at){ return Time.time + 0.001f >= at; }
		static List<T> Live<T>(){ return objects.SelectMany(g => g.components).OfType<T>().ToList(); }
		static void Send(string message){
			foreach(MonoBehaviour b in Live<MonoBehaviour>()) if(b.enabled) Call(b, message);
		}
		internal static object Call(Component target, string method, params object[] args){
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null || target.destroyed) return null;
			return m.Invoke(target, args);
		}
		static void Load(int scene){
			foreach(GameObject g in objects.ToArray()) Kill(g);
			pendingLoad = -1;
			scenes[scene]();
			Wake(objects.ToList());
		}
		static void Wake(List<GameObject> made){
			foreach(GameObject g in made)
				foreach(Component c in g.components.ToArray()) Call(c, "Awake");
		}
		static IEnumerable<GameObject> Tree(GameObject go){
			yield return go;
			foreach(Transform child in go.transform.children.ToArray())
				foreach(GameObject g in Tree(child.gameObject)) yield return g;
		}

		internal static void Destroy(Object obj, float seconds){ doomed.Add((obj, Time.time + seconds)); }
		internal static void Kill(Object obj){
			if(obj == null) return;
			GameObject go = obj as GameObject;
			if(go == null){
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			go.transform.parent = null;
			foreach(GameObject g in Tree(go).ToList()){
				g.destroyed = true;
				objects.Remove(g);
				foreach(Component c in g.components) c.destroyed = true;
			}
		}
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			List<GameObject> made = new List<GameObject>();
			GameObject copy = Clone(source, null, made);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Wake(made);
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}
		static GameObject Clone(GameObject source, Transform parent, List<GameObject> made){
			GameObject copy = new GameObject(source.name);
			made.Add(copy);
			copy.tag = source.tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach(Component c in source.components.Skip(1)){
				// MemberwiseClone copies fields as they are, so a script's references to objects
				// inside the source still point at the source's objects, unlike Unity's
				// Instantiate, which redirects them to the copies.
				Component k = (Component)c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach(Transform child in source.transform.children) Clone(child.gameObject, copy.transform, made);
			return copy;
		}
		internal static Object[] Find(Type type){
			Component[] found = Live<Component>().Where(c => type.IsInstanceOfType(c)).ToArray();
			Object[] result = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps, string name){
			Routine r = new Routine{ owner = owner, steps = steps, name = name };
			routines.Add(r);
			Resume(r);
		}
		internal static void StopCoroutine(MonoBehaviour owner, string name){
			foreach(Routine r in routines) if(r.owner == owner && r.name == name) r.done = true;
		}
		static void Resume(Routine r){
			r.frame = frame;
			if(r.owner.destroyed || !r.steps.MoveNext()){ r.done = true; return; }
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.wake = Time.time + (wait == null ? 0f : wait.seconds);
		}

		static void Move(){
			float dt = Time.fixedDeltaTime;
			foreach(Rigidbody body in Live<Rigidbody>()){
				if(body.constraints == RigidbodyConstraints.FreezeAll){ body.velocity = Vector3.zero; continue; }
				body.velocity = body.velocity * (1f - body.drag * dt);
				Vector3 p = body.transform.position + body.velocity * dt;
				// The flat ground at y = 0.
				if(p.y < 0f){ p.y = 0f; if(body.velocity.y < 0f) body.velocity.y = 0f; }
				body.transform.position = p;
			}
			foreach(NavMeshAgent agent in Live<NavMeshAgent>()) agent.Walk(dt);
			List<SphereCollider> spheres = Live<SphereCollider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < spheres.Count; i++)
				for(int j = i + 1; j < spheres.Count; j++){
					SphereCollider a = spheres[i], b = spheres[j];
					// Pairs without a trigger are skipped, so solid spheres pass through each
					// other and never push apart, and no Rigidbody is needed for trigger messages.
					// In Unity, solid colliders collide, and a trigger event needs a Rigidbody on
					// one side.
					if(!Touch(a, b)) continue;
					now.Add((a, b));
					if(!touching.Contains((a, b))) Meet(a, b, "OnTriggerEnter");
				}
			// Colliders destroyed or switched off leave without a message, as in Unity.
			foreach(var pair in touching)
				if(!now.Contains(pair) && Alive(pair.Item1) && Alive(pair.Item2)) Meet(pair.Item1, pair.Item2, "OnTriggerExit");
			touching = now;
		}
		static bool Alive(Collider c){ return c.enabled && !c.destroyed; }
		static bool Touch(SphereCollider a, SphereCollider b){
			return Alive(a) && Alive(b) && (a.isTrigger || b.isTrigger)
				&& Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
		}
		static void Meet(Collider a, Collider b, string message){
			foreach(Component c in a.gameObject.components.ToArray()) Call(c, message, b);
			foreach(Component c in b.gameObject.components.ToArray()) Call(c, message, a);
		}
	}
}

// Stand-in for the Unity engine (not Unity itself): the components that src/ calls. Nothing is
// drawn or heard; each keeps what it is told, and the engine moves bodies and agents.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force, ForceMode mode){
			velocity += mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material : Object {
		public Color color;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color value){ colors[name] = value; }
	}

	public class Camera : Behaviour {
		public float fov = 60f;
		public static Camera main {
			// Returns the first Camera of any live object, unlike Unity, which returns the first
			// enabled camera tagged MainCamera.
			get { Object[] all = Engine.Find(typeof(Camera)); return all.Length > 0 ? (Camera)all[0] : null; }
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play(){ isPlaying = true; }
		public void Stop(){ isPlaying = false; }
		// A one-shot source left at the point, playing the clip.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position){
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
		}
	}

	public class ParticleSystem : Component {
		public float startSpeed = 5f;
	}

	public class AnimationState {
		public float speed = 1f;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] {
			get {
				// An unknown name creates a new state here, unlike Unity, where the indexer gives
				// null for a clip the Animation does not hold.
				if(!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count){ System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position){ positions[index] = position; }
	}

	public class NavMeshPath {
		public Vector3[] corners = new Vector3[0];
	}

	// Walks straight to its destination on the ground plane; no mesh, no avoidance.
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public NavMeshPath path = new NavMeshPath();
		public Vector3 velocity { get; private set; }
		public bool hasPath { get; private set; }
		Vector3 destination;
		public void SetDestination(Vector3 target){
			destination = target;
			hasPath = true;
			path.corners = new Vector3[]{ transform.position, target };
		}
		internal void Walk(float dt){
			if(!hasPath) return;
			Vector3 here = transform.position;
			Vector3 way = new Vector3(destination.x, here.y, destination.z) - here;
			Vector3 step = way.magnitude > speed * dt ? way.normalized * speed * dt : way;
			velocity = step / dt;
			if(step == Vector3.zero) return;
			transform.position = here + step;
			transform.rotation = Quaternion.LookRotation(step);
		}
	}

	public class Texture2D : Object {
		public Texture2D(int width, int height){
		}
	}

	public class GUITexture : Behaviour {
		public Color color;
		public Texture2D texture;
	}

	// The only screen: each new text is written to standard output with the game time.
	public class GUIText : Behaviour {
		string shown = "";
		public string text {
			get { return shown; }
			set {
				shown = value;
				System.Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:0.00}] {1}", Time.time, value));
			}
		}
	}
}

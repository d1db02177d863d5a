// Stand-in for the Unity engine (not Unity itself): the object model that src/ calls.
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 660, 661 // == without Equals: the default Equals serves

namespace UnityEngine {
	public class Object {
		string ownName;
		internal bool destroyed;
		public virtual string name { get { return ownName; } set { ownName = value; } }
		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b){
			bool aGone = (object)a == null || a.destroyed, bGone = (object)b == null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public static implicit operator bool(Object o){ return o != null; }
		internal Object Copy(){ return (Object)MemberwiseClone(); }
		public static void Destroy(Object obj, float seconds = 0f){ Engine.Destroy(obj, seconds); }
		public static void DestroyImmediate(Object obj){ Engine.Kill(obj); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			return Engine.Instantiate(original, position, rotation);
		}
		public static Object[] FindObjectsOfType(System.Type type){ return Engine.Find(type); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			// Awake runs at once only while a frame is playing; during a scene build it waits
			// until Load has run the builder. Unity calls Awake as the component is added to an
			// active object.
			if(Engine.playing) Engine.Call(c, "Awake");
			return c;
		}
		public T GetComponent<T>() where T : Component {
			foreach(Component c in components) if(c is T) return (T)c;
			return null;
		}
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		/// <summary>
		/// Only the getter is overridden, so setting a component's name writes the base field,
		/// which nothing reads here. In Unity, setting it renames the GameObject.
		/// </summary>
		public override string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			foreach(Transform child in transform.children)
				if(found == null) found = child.GetComponentInChildren<T>();
			return found;
		}
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(IEnumerator routine){ Engine.StartCoroutine(this, routine, null); }
		public void StartCoroutine(string methodName){
			Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName), methodName);
		}
		public void StopCoroutine(string methodName){ Engine.StopCoroutine(this, methodName); }
	}

	// Scale is kept but not applied to children.
	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Transform parent {
			get { return parentTransform; }
			set {
				if(parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null) value.children.Add(this);
			}
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public void Rotate(float x, float y, float z){ localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}
}

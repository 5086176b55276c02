// A plain stand-in for the Unity engine: objects, components, transforms and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static void Destroy(Object obj) {
			if (obj != null) Engine.destroyed.Add(obj);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = original.Clone(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name, params Type[] types) {
			this.name = name;
			Engine.objects.Add(this);
			foreach (Type type in types) AddComponent(type);
			if (transform == null) AddComponent(typeof(Transform));
		}

		public Component AddComponent(Type type) {
			return Add((Component)Activator.CreateInstance(type));
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		Component Add(Component component) {
			component.gameObject = this;
			component.awoken = component.started = false;
			if (component is Transform t) transform = t;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInParent<T>() where T : class {
			return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(g => g.tag == tag);
		}

		// A copy with its children, components and their field values, live in the scene.
		internal GameObject Clone(Transform parent) {
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = new List<Component>();
			Engine.objects.Add(copy);
			foreach (Component component in components) copy.Add(component.Copy());
			copy.transform.children = new List<Transform>();
			copy.transform.parent = null;
			copy.transform.SetParent(parent);
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform => gameObject.transform;

		internal virtual Component Copy() {
			return (Component)MemberwiseClone();
		}

		// Calls the message method of that name, public or private, if the script has one.
		internal void Send(string message, object arg = null) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {}

	public class Transform : Component {
		public Transform parent;
		public List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation;

		// World position: a child moves with its parent.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform parent) {
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}
	}

	public class RectTransform : Transform {}

	// The host's side: the live objects and one frame at a time.
	public static class Engine {
		public const float deltaTime = 0.02f;
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static List<Object> destroyed = new List<Object>();
		internal static string sceneToLoad, activeScene;

		internal static Component[] Components() {
			return objects.ToArray().SelectMany(g => g.components.ToArray()).ToArray();
		}

		static void SendAll(string message) {
			foreach (Component component in Components()) if (component.started) component.Send(message);
		}

		// One frame; true when it ended by building a new scene.
		public static bool Frame() {
			// Awake is deferred to the start of the next frame in this stub, unlike Unity, which
			// calls it as soon as an active object is created.
			foreach (Component c in Components()) if (!c.awoken) { c.awoken = true; c.Send("Awake"); }
			foreach (Component c in Components()) if (!c.started) { c.started = true; c.Send("Start"); }
			// One FixedUpdate per frame with a fixed step of 0.02 in this stub, unlike Unity,
			// which runs zero or more fixed steps per frame and varies deltaTime.
			SendAll("FixedUpdate");
			Physics2D.Simulate();
			SendAll("Update");
			SendAll("LateUpdate");
			Input.last = new HashSet<KeyCode>(Input.down);
			foreach (Object obj in destroyed) {
				if (obj is GameObject g) Remove(g);
				else if (obj is Component c) c.gameObject.components.Remove(c);
			}
			destroyed.Clear();
			if (sceneToLoad == null) return false;
			foreach (GameObject g in objects.ToArray()) Remove(g);
			activeScene = sceneToLoad;
			sceneToLoad = null;
			SceneManagement.SceneManager.scenes[activeScene]();
			return true;
		}

		// Takes an object and its children out of the scene.
		internal static void Remove(GameObject g) {
			// Removal sends no OnDisable or OnDestroy in this stub, unlike Unity.
			objects.Remove(g);
			foreach (Transform child in g.transform.children) Remove(child.gameObject);
		}
	}
}

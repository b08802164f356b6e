// Stand-in for the Unity engine's objects: game objects with their components, behaviours and
// transforms, as far as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public string name;

		/// <summary>
		/// Only null counts as false here; Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool (Object obj) {
			return obj != null;
		}

		/// <summary>
		/// Only a GameObject can be copied here, and any other Object fails the cast, while Unity
		/// also copies components.
		/// </summary>
		public static Object Instantiate (Object original) {
			return Instantiate (original, ((GameObject)original).transform.position, Quaternion.identity);
		}

		/// <summary>
		/// The copy joins the scene and gets Awake at once; the rotation is not kept.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy (null);
			copy.transform.position = position;
			Engine.Awake ();
			return copy;
		}

		public override string ToString () {
			return name;
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public readonly Transform transform;
		private bool active = true;
		private readonly List<Component> components = new ();

		public GameObject (string name, params Type[] components) {
			this.name = name;
			foreach (Type type in components.Prepend (typeof (Transform))) {
				Component component = (Component)Activator.CreateInstance (type);
				component.gameObject = this;
				this.components.Add (component);
			}
			transform = (Transform)this.components[0];
			Engine.objects.Add (this);
		}

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject (name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			foreach (Component component in components.Skip (1))
				copy.components.Add (component.CopyTo (copy));
			foreach (Transform child in transform.children)
				child.gameObject.Copy (copy.transform);
			return copy;
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes; unlike Unity, no OnEnable or OnDisable is sent.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		public Renderer renderer => GetComponent<Renderer> ();

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent (typeof (T));
		}

		public Component GetComponent (Type type) {
			return components.Find (type.IsInstanceOfType);
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return GetComponent<T> () ?? transform.children.Select (child => child.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (found => found != null);
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (obj => obj.name == name && obj.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.Find (obj => obj.tag == tag && obj.activeInHierarchy);
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Camera camera => GetComponent<Camera> ();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public Component GetComponent (Type type) {
			return gameObject.GetComponent (type);
		}

		internal Component CopyTo (GameObject copy) {
			Component component = (Component)MemberwiseClone ();
			component.gameObject = copy;
			return component;
		}
	}

	public class Behaviour : Component {

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (routine);
		}
	}

	public class Transform : Component {

		private Transform parentTransform;
		private Vector3 localPosition;
		internal readonly List<Transform> children = new ();

		public Vector3 position {
			// A transform has only a position offset from its parent, with no rotation or scale
			// applied as Unity does.
			get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
			set { localPosition = parentTransform ? value - parentTransform.position : value; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value)
					value.children.Add (this);
				position = world;
			}
		}

		public void Translate (Vector3 translation) {
			position += translation;
		}

		public Transform FindChild (string name) {
			return children.Find (child => child.gameObject.name == name);
		}
	}
}

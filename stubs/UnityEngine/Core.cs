// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform): only what the scripts call, run for real on simulated time by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u && this == u;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		/// <summary>Copies a GameObject with its children and components, or a texture.</summary>
		public static Object Instantiate(Object original)
		{
			// Anything that is not a Texture2D or a GameObject, a component included, throws on
			// the cast below, while Unity copies a component's object and returns the copied
			// component.
			if (original is Texture2D t) return t.Copy();
			var go = Engine.Clone((GameObject)original, null);
			go.name = original.name + "(Clone)";
			Engine.Created(go);
			return go;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var go = (GameObject)Instantiate(original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		/// <summary>Takes effect at the end of the frame; null does nothing.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// A component passed here does nothing, while Unity keeps that component's object.
			if (target is GameObject go) go.keep = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; } = true;
		internal bool keep, asset;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			asset = Engine.buildingAsset;
			if (!asset) Engine.live.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Engine.Say((value ? "[show] " : "[hide] ") + name);
			// Unlike Unity, no OnEnable or OnDisable is ever called.
			if (value) Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (!Engine.loading && !asset) Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public void SendMessage(string methodName) => Engine.Send(this, methodName, null, true);

		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();

		/// <summary>
		/// Only whole names match here, while Unity also takes a path separated by slashes.
		/// </summary>
		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public new string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public AudioSource audio => gameObject.audio;
		public Camera camera => gameObject.camera;
		public Renderer renderer => gameObject.renderer;

		/// <summary>What `show` prints of this component; null for none.</summary>
		internal virtual string State => null;
		/// <summary>Engine-side work each frame on an active object (clips advancing).</summary>
		internal virtual void Tick() { }
		/// <summary>Engine-side work when its object first starts (a default clip playing).</summary>
		internal virtual void Started() { }
		/// <summary>Gives a clone its own copy of mutable engine state.</summary>
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending(this, methodName, Time.now + time, -1));
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Pending(this, methodName, Time.now + time, repeatRate));
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(p => p.target == this && p.method == methodName);
		public bool IsInvoking(string methodName) => Engine.invokes.Any(p => p.target == this && p.method == methodName);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			// If the owner is inactive, the routine is dropped without a message, while Unity logs
			// an error.
			Engine.Step(c);
			return c;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		/// <summary>
		/// Engine.Frame resumes a routine only after it yields null or WaitForEndOfFrame, so any
		/// other yielded value leaves it waiting forever, while Unity resumes on those later.
		/// </summary>
		internal object waitFor;
	}

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;

		/// <summary>Setting the parent keeps the world position and rotation, as the engine does.</summary>
		public Transform parent
		{
			get => parentT;
			set
			{
				var p = position; var r = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				parentT?.children.Add(this);
				// World scale is not kept, because localScale stays as it was, unlike in Unity.
				position = p; rotation = r;
			}
		}

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(LossyScale, p);
		Vector3 LossyScale => parentT == null ? localScale : Vector3.Scale(parentT.LossyScale, localScale);

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var s = LossyScale;
			var l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
	}
}

// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only the members that src/, example/ and tests/ call. It is not Unity and renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// False for null and for destroyed objects, as `if(!BallController.Instance)` expects.
		public static implicit operator bool(Object o){ return o != null && !o.destroyed; }

		public static void Destroy(Object o){ Host.doomed.Add(o); }
		public static void DestroyImmediate(Object o){ Host.Kill(o); }

		// Components of active objects, in an array of the very type asked for.
		public static Object[] FindObjectsOfType(Type type){
			Component[] found = Host.Components().Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform;

		public GameObject(string name){
			this.name = name;
			transform = Attach(new Transform());
			Host.objects.Add(this);
		}

		T Attach<T>(T c) where T : Component {
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = Attach(new T());
			Host.Send(c, "Awake");
			if(c is Behaviour && activeInHierarchy && !c.destroyed) Host.Send(c, "OnEnable");
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value){
			bool was = activeInHierarchy;
			active = value;
			if(was != activeInHierarchy) Notify(value ? "OnEnable" : "OnDisable");
		}

		// Tells the enabled behaviours of this object and of its active children.
		void Notify(string message){
			foreach(Behaviour b in components.OfType<Behaviour>().Where(b => b.enabled).ToArray()) Host.Send(b, message);
			foreach(GameObject child in Host.objects.Where(o => o.transform.parent == transform && o.active).ToArray()) child.Notify(message);
		}

		public static GameObject Find(string name){ return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		// Calls the method of that name, with no parameter or with arg, on each MonoBehaviour here.
		public void SendMessage(string method, object arg = null){
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Host.Send(b, method, arg);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if(on == value) return;
				on = value;
				if(gameObject.activeInHierarchy) Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Fires on scaled time, on disabled components too, never on destroyed ones.
		public void Invoke(string method, float delay){ Host.invokes.Add((this, method, Time.time + delay)); }
		public void CancelInvoke(){ Host.invokes.RemoveAll(i => i.target == this); }
		public static void print(object message){ Debug.Log(message); }
	}

	public class Transform : Component {
		Vector3 local;
		Transform up;
		public Vector3 forward = new Vector3(0, 0, 1);

		// A new parent keeps the world position.
		public Transform parent {
			get { return up; }
			set { Vector3 p = position; up = value; position = p; }
		}

		public Vector3 position {
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}

		public void LookAt(Transform target){ forward = (target.position - position).normalized; }
	}
}

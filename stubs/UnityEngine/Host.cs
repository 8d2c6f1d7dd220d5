// The host's part of the engine stand-in, not Unity's API: what the engine does around the scripts and what
// a device feeds it. Scenes are registered as builders in code, frames are run with Step, taps are pressed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static string pending;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// Input as the device reports it; a press shows as "down" for one frame.
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static HashSet<object> held = new HashSet<object>(), down = new HashSet<object>(), up = new HashSet<object>();

		public static void Press(object key){ held.Add(key); down.Add(key); }
		public static void Release(object key){ held.Remove(key); up.Add(key); }

		public static void Register(string scene, Action build){ scenes[scene] = build; }

		// Destroys every object and builds the scene registered under that name.
		public static void Load(string scene){
			foreach(GameObject o in objects.ToArray()) Kill(o);
			invokes.Clear();
			touching.Clear();
			pending = null;
			Application.loadedLevelName = scene;
			if(scenes.TryGetValue(scene, out Action build)) build();
		}

		// One frame of dt seconds of real time.
		public static void Step(float dt){
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach(MonoBehaviour b in Live()) if(!b.started && Runs(b)){ b.started = true; Send(b, "Start"); }
			foreach(MonoBehaviour b in Live()) if(Runs(b)) Send(b, "FixedUpdate");
			Triggers();
			foreach(MonoBehaviour b in Live()) if(Runs(b)) Send(b, "Update");
			foreach(var call in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToArray()){
				invokes.Remove(call);
				if(call.target) Send(call.target, call.method);
			}
			down.Clear();
			up.Clear();
			foreach(Object o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			if(pending != null) Load(pending);
		}

		public static void Run(float seconds, float dt = 0.02f){
			for(float t = 0; t < seconds; t += dt) Step(dt);
		}

		public static void Pause(bool pause){ Broadcast("OnApplicationPause", pause); }
		public static void DrawGizmos(){ Broadcast("OnDrawGizmos"); }

		static void Broadcast(string method, object arg = null){
			foreach(MonoBehaviour b in Live()) if(Runs(b)) Send(b, method, arg);
		}

		static MonoBehaviour[] Live(){ return Components().OfType<MonoBehaviour>().ToArray(); }
		static bool Runs(MonoBehaviour b){ return b && b.enabled && b.gameObject.activeInHierarchy; }

		internal static Component[] Components(){ return objects.SelectMany(o => o.components).ToArray(); }

		internal static void Send(Component target, string method, object arg = null){
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if(m == null) return;
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[]{ arg }, null);
		}

		internal static void Kill(Object o){
			o.destroyed = true;
			if(o is GameObject g){
				foreach(Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			} else if(o is Component c){
				c.gameObject.components.Remove(c);
			}
		}

		// OnTriggerEnter to both objects when an enabled collider starts to overlap an enabled trigger.
		static void Triggers(){
			Collider[] all = Components().OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			foreach(Collider a in all) foreach(Collider b in all)
				if(!a.isTrigger && b.isTrigger && a.bounds.Intersects(b.bounds)) now.Add((a, b));
			foreach(var (a, b) in now.Where(p => !touching.Contains(p)).ToArray()){
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			}
			touching = now;
		}
	}
}

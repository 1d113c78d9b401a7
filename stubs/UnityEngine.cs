// Stand-in for the Unity engine (UnityEngine) and the small part of its player loop that this game
// needs: scene objects and components, PlayerPrefs kept in a file, Resources, Input, Time, and the
// frame loop (Awake, Start, Update, invokes). It draws nothing. Written from the calls in src/ and example/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public class Object {

		public string name;

		public static Object Instantiate(Object original){
			// Only GameObjects can be cloned here, and copied components get no Awake; Unity
			// copies any Object and calls Awake on active clones.
			return ((GameObject)original).Clone(null);
		}

		/// <summary>
		/// Removal happens at once and only for GameObjects, while Unity destroys at the end of the
		/// frame and also accepts components.
		/// </summary>
		public static void Destroy(Object obj){
			GameObject go = (GameObject)obj;
			go.transform.parent = null;
			go.Unlist();
		}

		//场景里激活的物体上的组件
		public static T[] FindObjectsOfType<T>() where T : Component {
			return GameObject.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		internal Component Copy(){ return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {

		internal bool started;

		//Unity calls its messages (Awake, Start, Update, SendMessage, invokes) by name, private ones too.
		internal void Call(string method, object value = null){
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate){
			PlayerLoop.invokes.Add(new Invocation { behaviour = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(){
			PlayerLoop.invokes.RemoveAll(i => i.behaviour == this);
		}
	}

	public class Transform : Component {

		internal List<Transform> children = new List<Transform>();

		Transform parentTransform;

		public Vector3 localPosition;

		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>
		/// World position here is the sum of local positions, ignoring the parent scale and
		/// rotation that Unity applies.
		/// </summary>
		public Vector3 position { get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; } }

		public Transform GetChild(int index){ return children[index]; }
	}

	public class GameObject : Object {

		//场景里的物体；预制体和销毁的物体不在其中
		internal static List<GameObject> scene = new List<GameObject>();

		internal List<Component> components = new List<Component>();

		public readonly Transform transform;

		bool activeSelf = true;

		public GameObject(string name){
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find(string name){
			return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// Awake runs here even on an inactive object; Unity waits until the object becomes active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			(c as MonoBehaviour)?.Call("Awake");
			return c;
		}

		public void SetActive(bool value){ activeSelf = value; }

		public void SendMessage(string methodName, object value = null){
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, value);
		}

		internal GameObject Clone(Transform parent){
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				Component added = c.Copy();
				added.gameObject = copy;
				copy.components.Add(added);
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
			return copy;
		}

		internal void Unlist(){
			scene.Remove(this);
			foreach (Transform child in transform.children) child.gameObject.Unlist();
		}
	}

	//存档：一个 key=value 的文本文件，放在工作目录里，下次启动还在
	public static class PlayerPrefs {

		const string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Read(){
			return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key, int defaultValue){
			return Read().TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value){
			Dictionary<string, int> saved = Read();
			saved[key] = value;
			File.WriteAllLines(path, saved.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {

		public static void Log(object message){ Console.WriteLine(message); }
	}

	public static class Resources {

		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		//The host's part: what the editor keeps under Resources/, taken out of the scene.
		public static void Register(string path, GameObject prefab){
			prefab.Unlist();
			prefabs[path] = prefab;
		}

		//A path nothing registered is missing art: a blank object named after it.
		public static Object Load(string path){
			if (!prefabs.ContainsKey(path)) Register(path, new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
			return prefabs[path];
		}
	}

	public static class Application {

		public static bool quitted { get; private set; }

		public static void Quit(){ quitted = true; }
	}

	public enum KeyCode { None, Escape }

	public static class Input {

		internal static KeyCode held;

		public static bool GetKeyDown(KeyCode key){ return key == held; }
	}

	public static class Time {

		/// <summary>
		/// A fixed 0.05 s per frame, where Unity measures each frame's real time.
		/// </summary>
		public static float deltaTime = 0.05f;

		public static float time;
	}

	class Invocation {

		internal MonoBehaviour behaviour;

		internal string method;

		internal float next, rate;
	}

	//The host's part: Unity's player loop, one frame at a time.
	public static class PlayerLoop {

		internal static List<Invocation> invokes = new List<Invocation>();

		static bool Live(MonoBehaviour b){ return GameObject.scene.Contains(b.gameObject); }

		//A key given is held down for this frame only.
		public static void Frame(KeyCode key = KeyCode.None){
			Input.held = key;
			Time.time += Time.deltaTime;
			MonoBehaviour[] active = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in active) {
				if (!b.started && Live(b)) {
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (MonoBehaviour b in active) {
				if (Live(b)) b.Call("Update");
			}
			foreach (Invocation i in invokes.ToArray()) {
				while (invokes.Contains(i) && Live(i.behaviour) && i.next <= Time.time) {
					i.next += i.rate;
					i.behaviour.Call(i.method);
				}
			}
			Input.held = KeyCode.None;
		}

		public static void Run(float seconds){
			for (float t = 0; t < seconds && !Application.quitted; t += Time.deltaTime) Frame();
		}
	}
}

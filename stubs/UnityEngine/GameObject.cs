// Stand-in for Unity's scene objects (Unity, the engine that hosts these scripts, is not here):
// only the members the project calls, plus UnityPlayer.UnitySendMessage for the device's answers.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// Destroy acts at once in this stub, whereas Unity waits until the end of the current
		/// frame.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject gameObject = obj as GameObject;
			if (gameObject != null) {
				GameObject.live.Remove(gameObject);
			}
			Texture2D texture = obj as Texture2D;
			if (texture != null) {
				texture.Release();
			}
		}

		// There is one scene and it is never unloaded.
		public static void DontDestroyOnLoad(Object target) {
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> live = new List<GameObject>();
		private readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

		public string name { get; set; }

		public GameObject(string name) {
			this.name = name;
			live.Add(this);
		}

		public static GameObject Find(string name) {
			return live.Find(obj => obj.name == name);
		}

		public T AddComponent<T>() where T : MonoBehaviour, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Only Awake is called here, and Start never runs, unlike Unity.
			Call(component, "Awake", null);
			return component;
		}

		// Calls the named method, private ones too, on every component that has it.
		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach (MonoBehaviour component in components.ToArray()) {
				received |= Call(component, methodName, value);
			}
			if (!received) {
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		private static bool Call(MonoBehaviour component, string methodName, object value) {
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null) {
				return false;
			}
			method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] {value});
			return true;
		}
	}

	public class MonoBehaviour : Object {
		public GameObject gameObject { get; internal set; }

		// Nothing is rendered here, so the end of the current frame has come: the routine runs to its end at once.
		public void StartCoroutine(IEnumerator routine) {
			while (routine.MoveNext()) {
			}
		}
	}

	public class WaitForEndOfFrame {
	}

	// The way the device's native side answers a game, as Unity's UnitySendMessage does.
	public static class UnityPlayer {
		public static void UnitySendMessage(string gameObjectName, string methodName, string message) {
			GameObject obj = GameObject.Find(gameObjectName);
			if (obj == null) {
				Debug.Log("SendMessage: object " + gameObjectName + " not found!");
				return;
			}
			obj.SendMessage(methodName, message);
		}
	}
}

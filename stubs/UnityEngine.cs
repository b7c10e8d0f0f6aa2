// A plain stand-in for the Unity engine, which can't run here: only the members that the viewer's
// scripts, its start and its tests call, doing the engine's work on plain objects. It draws nothing.
// PlayerLoop and Input.Press are the stand-in's own, for the start to run frames and press keys.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		public string tag;
		// Unity 4's switch: an inactive object gets no frames and is not found by tag.
		public bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			PlayerLoop.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T) {
					return (T)component;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return PlayerLoop.objects.FindAll(found => found.active && found.tag == tag).ToArray();
		}

		/// <summary>
		/// Calls the method, public or private, on each of this object's MonoBehaviours that has it, as a
		/// phone app's UnitySendMessage reaches a script; throws when none of them has it.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach (Component component in components.ToArray()) {
				if (component is MonoBehaviour && PlayerLoop.Call(component, methodName, value)) {
					received = true;
				}
			}
			if (!received) {
				throw new MissingMethodException("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component {
		public Vector3 position;
		// The rotation as Euler angles in degrees.
		public Vector3 eulerAngles;

		public void Rotate(Vector3 eulers) {
			eulerAngles = new Vector3(eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material ownMaterial;

		// The renderer's own material, made on first use.
		public Material material {
			get {
				if (ownMaterial == null) {
					ownMaterial = new Material();
				}
				return ownMaterial;
			}
		}
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture : Object {
	}

	public class Animation : Behaviour {
	}

	public class TextMesh : Component {
		public string text;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString() {
			return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	public enum KeyCode {
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input {
		// The device's accelerometer reading, in g; the start sets it.
		public static Vector3 acceleration;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}

		// Presses the key for the next frame.
		public static void Press(KeyCode key) {
			keysDown.Add(key);
		}
	}

	public static class Screen {
		public static int height = 1080;
	}

	public static class Time {
		// Each frame of the stand-in lasts a sixtieth of a second.
		public static float deltaTime = 1f / 60f;
	}

	/// <summary>
	/// The stand-in's scene, one per process, and its frame step in place of the engine's player loop.
	/// </summary>
	public static class PlayerLoop {
		internal static readonly List<GameObject> objects = new List<GameObject>();

		public static void NewScene() {
			objects.Clear();
			Input.keysDown.Clear();
			Input.acceleration = new Vector3();
		}

		// Update on every enabled MonoBehaviour of every active object, then LateUpdate on each; then
		// this frame's keys are released.
		public static void Step() {
			foreach (string method in new[] { "Update", "LateUpdate" }) {
				foreach (GameObject found in objects.ToArray()) {
					foreach (Component component in found.components.ToArray()) {
						if (found.active && component is MonoBehaviour && ((MonoBehaviour)component).enabled) {
							Call(component, method, null);
						}
					}
				}
			}
			Input.keysDown.Clear();
		}

		internal static bool Call(Component component, string methodName, object value) {
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return false;
			}
			try {
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
}

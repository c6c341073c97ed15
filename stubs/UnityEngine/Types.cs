// Stand-in for the Unity engine (not Unity's code): plain values, input, settings and the components
// that src/ uses. Nothing is drawn or heard: players record that they played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public record struct Vector2 (float x, float y) {
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
	}

	// Rotation is not simulated
	public struct Quaternion {
		public static Quaternion identity => default;
		public static Quaternion Euler (float x, float y, float z) => default;
	}

	public record struct Rect (float x, float y, float width, float height);

	public class ExecuteInEditMode : Attribute { }

	public class RequireComponent : Attribute {
		public RequireComponent (Type type) { }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) { }
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	// The host sets the keys held in a frame, by Unity's names, and the mouse
	public static class Input {
		public static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
		public static Vector3 mousePosition;
		public static bool mouseHeld, mouseWasHeld;

		public static bool GetKey (string name) => held.Contains(name);
		public static bool GetKeyDown (string name) => held.Contains(name) && !last.Contains(name);
		public static bool GetKeyUp (string name) => !held.Contains(name) && last.Contains(name);
	}

	public static class Time {
		/// <summary>
		/// Fixed and settable here, so every frame lasts exactly deltaTime; Unity measures
		/// deltaTime for each frame as it runs.
		/// </summary>
		public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		/// <summary>
		/// Fixed here; Unity reports the size of the actual window.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public static class Random {
		static readonly System.Random rng = new System.Random();

		public static int Range (int min, int max) => rng.Next(min, max);
		public static float Range (float min, float max) => min + (max - min) * rng.Next(1000001) / 1000000f;
	}

	public static class Application {
		public static void LoadLevel (string name) {
			Engine.nextScene = name;
		}
	}

	// Kept in memory; ints and strings apart
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		public static void SetInt (string key, int value) => ints[key] = value;
		public static int GetInt (string key) => ints.GetValueOrDefault(key);
		public static void SetString (string key, string value) => strings[key] = value;
		public static string GetString (string key) => strings.GetValueOrDefault(key, "");
	}

	// Orthographic: the screen's pixels span orthographicSize above and below the camera
	public class Camera : Component {
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		float unit => orthographicSize * 2 / Screen.height;

		public Vector3 ScreenToWorldPoint (Vector3 p) => transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, 0) * unit;
		public Vector3 WorldToScreenPoint (Vector3 p) => (p - transform.position) * (1 / unit) + new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		public override string ToString () => $"camera rect {rect.x:0.##} {rect.y:0.##} {rect.width:0.##} {rect.height:0.##} size {orthographicSize:0.##}";
	}

	public class Player : Component {
		public int plays;

		public void Play () => plays++;
		public override string ToString () => $"{GetType().Name} played {plays}";
	}

	public class AudioSource : Player {
		public float volume = 1f, pitch = 1f;

		public override string ToString () => $"{base.ToString()} volume {volume:0.##} pitch {pitch:0.##}";
	}

	public class ParticleSystem : Player { }

	public class Animation : Player { }

	public class Renderer : Component {
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public override string ToString () => $"layer {sortingLayerName} order {sortingOrder}";
	}

	// Art is a blank placeholder with a name
	public class Sprite : Object { }

	public class SpriteRenderer : Renderer {
		public Sprite sprite;

		public override string ToString () => "sprite " + sprite?.name;
	}

	// AddForce adds force × 0.02 / mass to the velocity; there is no gravity
	public class Body : Component {
		public Vector3 velocity;
		public float mass = 1f;

		public void AddForce (Vector3 force) => velocity += force * (0.02f / mass);
	}

	public class Rigidbody2D : Body { }

	public class Rigidbody : Body {
		public RigidbodyConstraints constraints;
	}

	/// <summary>
	/// Only None and FreezePositionX exist here; Unity's enum also has the other axes and the
	/// rotations.
	/// </summary>
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2 }

	// A box of the given size round its object
	public class Collider : Component {
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		internal bool Touches (Vector3 p, Vector2 other) => Math.Abs(p.x - transform.position.x) * 2 < size.x + other.x && Math.Abs(p.y - transform.position.y) * 2 < size.y + other.y;
	}

	public class Collision2D {
		public GameObject gameObject;
	}
}

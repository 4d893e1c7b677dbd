// Stand-in for Unity's built-in components (UnityEngine): Camera, AudioSource, Light, Material, Renderer,
// Animator, Rigidbody. They hold their state; nothing is drawn, heard or simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>An orthographic camera looking along its forward axis.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// Only an orthographic view is modelled, whereas Unity's Camera also renders in
		/// perspective and starts that way.
		/// </summary>
		public float aspect = 4f / 3, orthographicSize = 1;
		public int pixelWidth = 800, pixelHeight = 600;

		/// <summary>The first active camera tagged "MainCamera".</summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		float WorldPerPixel => 2 * orthographicSize / pixelHeight;

		public Vector3 ScreenToWorldPoint (Vector3 point) => transform.position + transform.rotation *
			new Vector3((point.x - pixelWidth / 2f) * WorldPerPixel, (point.y - pixelHeight / 2f) * WorldPerPixel, point.z);

		public Vector3 WorldToScreenPoint (Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			return new Vector3(local.x / WorldPerPixel + pixelWidth / 2f, local.y / WorldPerPixel + pixelHeight / 2f, local.z);
		}

		public Ray ScreenPointToRay (Vector3 point) => new Ray(ScreenToWorldPoint(point), transform.rotation * Vector3.forward);
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public class Light : Behaviour { }

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool (string name, bool value) => bools[name] = value;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Velocity is only held here, whereas Unity's physics moves the body by it at each step.
		/// </summary>
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
	}
}

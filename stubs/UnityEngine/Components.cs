// Stand-ins for the engine's built-in components: AudioSource (playing for its clip's length), Camera,
// Animation, Renderer, Light, ParticleEmitter and GUITexture. Nothing is rendered or heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float volumeValue = 1f;
		public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
		public bool loop;
		public bool playOnAwake = true;
		float playingUntil = -1f;

		public bool isPlaying { get { return enabled && gameObject.activeInHierarchy && (loop ? playingUntil >= 0 : Time.time < playingUntil); } }

		public void Play() { playingUntil = Time.time + (clip != null ? clip.length : 0f); }

		public void Stop() { playingUntil = -1f; }

		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { PlayClipAtPoint(c, position, 1f); }

		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume)
		{
			GameObject one = new GameObject("One shot audio");
			one.transform.position = position;
			AudioSource source = one.AddComponent<AudioSource>();
			source.clip = c;
			source.volume = volume;
			source.Play();
			Object.Destroy(one, c != null ? c.length : 0f);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g != null ? g.GetComponent<Camera>() : null; } }
		public float fieldOfView = 60f;
		public Color backgroundColor = Color.black;
		public RenderTexture targetTexture;

		/// <summary>Renders into the target texture: nothing is drawn, so the picture is the background colour.</summary>
		public void Render()
		{
			if (targetTexture != null) targetTexture.color = backgroundColor;
		}

		/// <summary>The ray from the camera through a point of the screen: it meets what the mouse points at.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }

		/// <summary>Where a point of the world shows on the screen, seen through the camera's field of view.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			float f = Screen.height / 2f / Mathf.Tan(fieldOfView / 2f * Mathf.Deg2Rad);
			return new Vector3(Screen.width / 2f + v.x / v.z * f, Screen.height / 2f + v.y / v.z * f, v.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Material[] materials = new Material[0];

		/// <summary>The box of the model: a unit box of its object's scale.</summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class HingeJoint : Component
	{
		public Vector3 axis;
		public bool useLimits;
		public Rigidbody connectedBody;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	/// <summary>A text shown in the world, such as a name over a head.</summary>
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		/// <summary>
		/// Unity's Ray normalizes the direction it is given, but this stub keeps it as passed, so
		/// GetPoint moves by distance times its length.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

}

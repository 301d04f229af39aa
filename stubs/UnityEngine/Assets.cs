// Stand-in for the Unity engine: textures, audio, shaders, materials, colliders, renderers, cameras, Screen and Input.
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Engine asset, camera and device types keep only the data the game reads. Most bodies are
	/// empty, and the camera maps points with a fixed orthographic projection.
	/// </summary>
	public class Texture : Object { }


	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Loop;
		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Material(Shader shader) { name = shader ? shader.name : ""; }
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		/// <summary>
		/// Renderer.enabled has no setter here, while Unity's can be assigned.
		/// </summary>
		public bool enabled { get { return m_Enabled; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 5, m_Near = 0.3f;
		[SerializeField] int m_CullingMask = -1;
		[SerializeField] Rect m_Rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }

		float PixelsPerUnit { get { return Screen.height / 2f / m_OrthographicSize; } }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(v.x * PixelsPerUnit + Screen.width / 2f, v.y * PixelsPerUnit + Screen.height / 2f, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var v = new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit, (s.y - Screen.height / 2f) / PixelsPerUnit, s.z);
			return transform.position + transform.rotation * v;
		}
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, m_Near)), transform.forward); }
	}

	public static class Screen
	{
		/// <summary>
		/// Screen reports a fixed 640 by 1136 pixels at 326 dpi, where Unity reports the actual
		/// display.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
		public static float dpi { get { return 326; } }
	}

	public static class Input
	{
		static bool tapped;
		static Vector3 pos;
		internal static void Tap(Vector3 position) { tapped = true; pos = position; }
		internal static void Reset(bool all = false) { tapped = false; if (all) pos = Vector3.zero; }
		public static Vector3 mousePosition { get { return pos; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }
	}
}

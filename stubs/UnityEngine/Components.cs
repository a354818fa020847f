// Stand-in for the Unity engine: assets and components that hold their state and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { name = "Texture2D"; }
		/// <summary>
		/// SetPixel and Apply do nothing in this stub, so the texture holds no pixels, whereas
		/// Unity stores and uploads them. The width and height passed to the constructor are
		/// ignored as well.
		/// </summary>
		public void SetPixel(int x, int y, Color c) { }
		public void Apply() { }
	}
	public class AudioClip : Object { }
	public class GUISkin : Object { }
	public class TextAsset : Object
	{
		public string text = "";
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; }
	}

	// material hands out the renderer's own copy, as in Unity, so tiles sharing a material keep their own offsets.
	public class Renderer : Component
	{
		public bool enabled = true;
		Material assigned;
		bool bOwnCopy;
		public Material material
		{
			get
			{
				if (assigned != null && !bOwnCopy) { assigned = new Material(assigned); bOwnCopy = true; }
				return assigned;
			}
			set { assigned = value; bOwnCopy = false; }
		}
		internal Material current { get { return assigned; } }
		internal void ForgetCopy() { bOwnCopy = false; }
	}

	public class LineRenderer : Renderer
	{
		public List<Vector3> Positions = new List<Vector3>();
		public void SetVertexCount(int count)
		{
			while (Positions.Count < count) Positions.Add(new Vector3());
			if (Positions.Count > count) Positions.RemoveRange(count, Positions.Count - count);
		}
		public void SetPosition(int index, Vector3 p) { Positions[index] = p; }
		public void SetWidth(float start, float end) { }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying;
		public int iEmitted;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { iEmitted += count; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;
		public bool isPlaying, loop;
		public AudioClip lastPlayed;
		public int iPlayCount;
		public void Play() { isPlaying = true; lastPlayed = clip; iPlayCount++; }
		public void PlayOneShot(AudioClip c) { lastPlayed = c; iPlayCount++; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Material material = new Material();
	}
	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
		public Rect pixelInset;
	}

	// A plain orthographic camera: the view is fSize units high and centred on the camera.
	public class Camera : Behaviour
	{
		public float fSize = 20;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null) return c;
				}
				return null;
			}
		}
		float Width { get { return fSize * Screen.width / Screen.height; } }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / Width + 0.5f, (p.y - c.y) / fSize + 0.5f, p.z - c.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x / Screen.width - 0.5f) * Width, c.y + (p.y / Screen.height - 0.5f) * fSize, c.z), Vector3.forward);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.MaxValue); }

		// Hits the enabled box colliders of scene objects; boxes are axis-aligned around the position.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (GameObject go in Engine.SceneObjects())
			{
				// Only enabled BoxColliders count here, and rotation is ignored, unlike Unity,
				// which tests every collider type. A ray that starts inside a box hits it at
				// distance 0 here, whereas Unity skips a collider that contains the origin.
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled) continue;
				Vector3 c = go.transform.position, s = go.transform.localScale;
				float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
				float[] lo = { c.x - box.size.x * s.x / 2, c.y - box.size.y * s.y / 2, c.z - box.size.z * s.z / 2 };
				float[] hi = { c.x + box.size.x * s.x / 2, c.y + box.size.y * s.y / 2, c.z + box.size.z * s.z / 2 };
				float tMin = 0, tMax = best;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (d[i] == 0) { miss = o[i] < lo[i] || o[i] > hi[i]; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					tMin = System.Math.Max(tMin, t1);
					tMax = System.Math.Min(tMax, t2);
					miss = tMin > tMax;
				}
				if (miss) continue;
				best = tMin;
				found = true;
				hit.point = origin + direction * tMin;
				hit.transform = go.transform;
			}
			return found;
		}
	}
}

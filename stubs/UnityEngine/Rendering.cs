// Stand-in for the Unity engine (not the engine itself): renderers, sprites and an orthographic
// camera. Nothing is drawn; the host reads what would be on screen.
using System.Linq;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Texture2D : Object
	{
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture.name };
		}

		// Local bounds: size in units, centred according to the pivot (0..1 of the rect).
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
				return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0), size);
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		internal override void CopyFrom(Component source)
		{
			Renderer r = (Renderer)source;
			enabled = r.enabled;
			sortingOrder = r.sortingOrder;
			sortingLayerName = r.sortingLayerName;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);

		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Bounds local = sprite.bounds;
				Vector3 s = transform.lossyScale;
				Vector3 offset = new Vector3(local.center.x * s.x, local.center.y * s.y, 0);
				Vector3 size = new Vector3(Mathf.Abs(local.size.x * s.x), Mathf.Abs(local.size.y * s.y), 0);
				return new Bounds(transform.position + offset, size);
			}
		}

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			sprite = ((SpriteRenderer)source).sprite;
			color = ((SpriteRenderer)source).color;
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		internal override void CopyFrom(Component source) { text = ((TextMesh)source).text; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Color backgroundColor;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public static Camera main
		{
			get
			{
				// Does not check that the camera is enabled, as Unity's Camera.main does.
				GameObject go = Engine.objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2 * halfWidth, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 v)
		{
			return ViewportToWorldPoint(new Vector3(v.x / Screen.width, v.y / Screen.height, v.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			// Sets z to 0, where Unity returns the distance from the camera in world units.
			return new Vector3(((w.x - p.x) / (2 * halfWidth) + 0.5f) * Screen.width, ((w.y - p.y) / (2 * orthographicSize) + 0.5f) * Screen.height, 0);
		}

		internal override void CopyFrom(Component source)
		{
			// Copies only the size, so a clone's colour and clear flags take their defaults, where
			// Unity's Instantiate copies every serialized field.
			base.CopyFrom(source);
			orthographicSize = ((Camera)source).orthographicSize;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes, where Unity reports the real window's size.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
	}
}

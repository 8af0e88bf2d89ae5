// Stand-in for the Unity engine (not the engine itself): 2D box colliders used as triggers.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public bool OverlapPoint(Vector2 point) { return bounds.Contains(point); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset = Vector2.zero;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 center = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0);
				// Ignores rotation; Unity's bounds enclose the rotated box.
				return new Bounds(center, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
			}
		}

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			size = ((BoxCollider2D)source).size;
			offset = ((BoxCollider2D)source).offset;
		}
	}
}

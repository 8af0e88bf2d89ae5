// Stand-in for the Unity engine (not the engine itself): a transform with a parent, whose
// children follow it, and whose parent setter keeps the world position.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a local position, rotation and scale under an optional parent, and works out world
	/// position, rotation and lossy scale by walking up the parent chain; setting the parent
	/// recomputes the local values so the world ones stay put.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (_parent != null) _parent.children.Add(this);
				if (_parent != null && _parent.gameObject.isPrefab) Engine.Prefab(gameObject);
				position = pos;
				rotation = rot;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				localScale = new Vector3(Divide(scale.x, ps.x), Divide(scale.y, ps.y), Divide(scale.z, ps.z));
			}
		}

		static float Divide(float a, float b) { return b == 0 ? a : a / b; }

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public Vector3 lossyScale
		{
			get
			{
				if (_parent == null) return localScale;
				Vector3 p = _parent.lossyScale;
				return new Vector3(localScale.x * p.x, localScale.y * p.y, localScale.z * p.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if (_parent == null) return localPosition;
				Vector3 s = _parent.lossyScale;
				Vector3 scaled = new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z);
				return _parent.position + _parent.rotation * scaled;
			}
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 s = _parent.lossyScale;
				Vector3 v = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
				localPosition = new Vector3(Divide(v.x, s.x), Divide(v.y, s.y), Divide(v.z, s.z));
			}
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public void Rotate(float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}

		internal override void CopyFrom(Component source)
		{
			Transform t = (Transform)source;
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
		}
	}
}

// Stand-in for UnityEngine.Transform: parent and children, local position/rotation/scale (world position = sum of local positions).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return _parent; }
			// Unity's parent setter and one-argument SetParent keep the world position, but this
			// stub keeps the local values, so the world position moves with the new parent.
			set { SetParent(value); }
		}

		public Vector3 position
		{
			// World position just adds up local positions along the parent chain and ignores the
			// parents' rotation and scale, which Unity applies.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// Keeps the local values (NGUI's screens set them right after).
		public void SetParent(Transform newParent)
		{
			if ((object)newParent == null || newParent.destroyed)
			{
				newParent = null;
			}
			bool before = gameObject.activeInHierarchy;
			if (_parent != null)
			{
				_parent.children.Remove(this);
			}
			_parent = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			Engine.ActiveChanged(gameObject, before);
		}

		// "a/b": children by name, inactive ones too; null when there is none.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.FindChildNamed(part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		internal Transform FindChildNamed(string childName)
		{
			foreach (Transform child in children)
			{
				if (child.gameObject.name == childName)
				{
					return child;
				}
			}
			return null;
		}
	}
}

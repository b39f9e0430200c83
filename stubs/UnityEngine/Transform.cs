// Stand-in for the Unity engine's Transform (host program, not rebuilt): hierarchy and parent-relative position/rotation/scale.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, GetChild with an index outside 0..childCount-1 throws the List's
	/// ArgumentOutOfRangeException here; Unity throws a UnityException saying the child is out of
	/// bounds.
	/// </summary>
	public class Transform : Component
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 scale = Vector3.one;

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 localScale
		{
			get { return scale; }
			set { scale = value; }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPos : parentValue.ToWorld(localPos); }
			set { localPos = parentValue == null ? value : parentValue.ToLocal(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRot : parentValue.rotation * localRot; }
			set { localRot = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		Vector3 ToWorld(Vector3 p)
		{
			Vector3 inParent = localPos + localRot * Vector3.Scale(scale, p);
			return parentValue == null ? inParent : parentValue.ToWorld(inParent);
		}

		Vector3 ToLocal(Vector3 p)
		{
			Vector3 inParent = parentValue == null ? p : parentValue.ToLocal(p);
			Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
			return new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z);
		}

		Vector3 LossyScale()
		{
			return parentValue == null ? scale : Vector3.Scale(parentValue.LossyScale(), scale);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 lossy = LossyScale();
			bool wasActive = gameObject.activeInHierarchy;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.LossyScale();
				scale = new Vector3(lossy.x / ps.x, lossy.y / ps.y, lossy.z / ps.z);
			}
			StandIn.ParentChanged(gameObject, wasActive);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(xAngle, yAngle, zAngle, Space.Self);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
				{
					if (c.gameObject.objName == part)
					{
						next = c;
						break;
					}
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string n)
		{
			return Find(n);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentValue)
			{
				if (t == p) return true;
			}
			return false;
		}

		internal void ReplaceWith(Transform t)
		{
			t.localPos = localPos;
			t.localRot = localRot;
			t.scale = scale;
			t.parentValue = parentValue;
			t.children.AddRange(children);
			if (parentValue != null) parentValue.children[parentValue.children.IndexOf(this)] = t;
			foreach (Transform c in children) c.parentValue = t;
		}

		internal virtual void CopyLocal(Transform from)
		{
			localPos = from.localPos;
			localRot = from.localRot;
			scale = from.scale;
		}
	}
}

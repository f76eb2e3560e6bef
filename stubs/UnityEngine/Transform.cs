// Stand-in for the Unity engine: Transform and RectTransform. A position is the parent's position
// plus the local one; rotation and scale do not enter it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal Vector3 eulerAngles;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) position = world;
		}

		/// <summary>
		/// relativeTo is ignored here and the offset always goes to localPosition, unlike Unity,
		/// which turns a Space.Self offset by the transform's rotation.
		/// </summary>
		public void Translate(float x, float y, float z, Space relativeTo) { localPosition = localPosition + new Vector3(x, y, z); }

		public void Rotate(float xAngle, float yAngle, float zAngle) { eulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle); }

		internal virtual void CopyFrom(Transform other)
		{
			localPosition = other.localPosition;
			localScale = other.localScale;
			eulerAngles = other.eulerAngles;
		}

		internal void TakeOver(Transform old)
		{
			CopyFrom(old);
			parentTransform = old.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			children = old.children;
			foreach (Transform child in children) child.parentTransform = this;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
		/// <summary>
		/// The rect here always starts at 0,0, unlike Unity's, which starts at minus the pivot
		/// times the size.
		/// </summary>
		public Rect rect { get { return new Rect(0f, 0f, sizeDelta.x, sizeDelta.y); } }

		internal override void CopyFrom(Transform other)
		{
			base.CopyFrom(other);
			if (other is RectTransform) sizeDelta = ((RectTransform)other).sizeDelta;
		}
	}
}

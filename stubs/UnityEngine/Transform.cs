// Stand-in for the Unity engine: the transform tree, with local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 mLocalPosition = Vector3.zero;
		Quaternion mLocalRotation = Quaternion.identity;
		Vector3 mLocalScale = Vector3.one;

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		/// <summary>
		/// Multiplies per axis and ignores the parent's rotation; Unity's lossyScale accounts for
		/// rotation.
		/// </summary>
		public Vector3 lossyScale { get { return mParent != null ? Vector3.Scale(mParent.lossyScale, mLocalScale) : mLocalScale; } }

		public Vector3 position
		{
			get { return mParent != null ? mParent.TransformPoint(mLocalPosition) : mLocalPosition; }
			set { mLocalPosition = mParent != null ? mParent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return mParent != null ? mParent.rotation * mLocalRotation : mLocalRotation; }
			set { mLocalRotation = mParent != null ? Quaternion.Inverse(mParent.rotation) * value : value; }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>The world position, rotation and scale stay as they are.</summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent == value) return;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = value != null ? value.lossyScale : Vector3.one;
				mLocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Divide(l.x, s.x), Divide(l.y, s.y), Divide(l.z, s.z));
		}

		/// <summary>Turns about an axis of this transform's own space.</summary>
		public void Rotate(Vector3 axis, float angle)
		{
			mLocalRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis);
		}

		/// <summary>Moves along this transform's own axes.</summary>
		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
		}

		static float Divide(float a, float b) { return b != 0f ? a / b : 0f; }
	}
}

// Stand-in for UnityEngine.Transform: the object hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value); }
		}

		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool was = go.activeInHierarchy;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			// World position and rotation are kept, but localScale is left as it was, so the world
			// scale follows the new parent's. Unity also adjusts localScale to keep the world
			// scale.
			position = pos;
			rotation = rot;
			if (was != go.activeInHierarchy) Engine.ActivationChanged(go, !was);
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray()) c.parent = null;
		}

		internal IEnumerable<Transform> Self()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform d in c.Self()) yield return d;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		/// <summary>
		/// The step is taken in the parent's space, so a scaled parent scales it. Unity's Translate
		/// moves by the world direction of the object's axes, unscaled.
		/// </summary>
		public void Translate(Vector3 d) { localPosition += localRotation * d; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public void LookAt(Vector3 target) { Vector3 d = target - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d); }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Transform target, Vector3 worldUp) { Vector3 d = target.position - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Vector3 x = rotation * new Vector3(lossyScale.x, 0, 0), y = rotation * new Vector3(0, lossyScale.y, 0), z = rotation * new Vector3(0, 0, lossyScale.z), p = position;
				return new Matrix4x4 { m00 = x.x, m10 = x.y, m20 = x.z, m01 = y.x, m11 = y.y, m21 = y.z, m02 = z.x, m12 = z.y, m22 = z.z, m03 = p.x, m13 = p.y, m23 = p.z, m33 = 1 };
			}
		}
	}
}

// Stand-in for Unity's Transform: hierarchy and position, rotation, scale composed from the parents.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Vector3 lossyScale { get { return ReferenceEquals(_parent, null) ? localScale : Mul(_parent.lossyScale, localScale); } }
		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 position
		{
			get { return ReferenceEquals(_parent, null) ? localPosition : _parent.TransformPoint(localPosition); }
			set
			{
				if (ReferenceEquals(_parent, null))
				{
					localPosition = value;
					return;
				}
				Vector3 v = Quaternion.Inverse(_parent.rotation) * (value - _parent.position), s = _parent.lossyScale;
				localPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
			}
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(_parent, null) ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = ReferenceEquals(_parent, null) ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 TransformPoint(Vector3 position) { return this.position + rotation * Mul(lossyScale, position); }
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		/// <summary>
		/// relativeTo is ignored, so the turn is always about the local axes, as Unity does for
		/// Space.Self.
		/// </summary>
		public void Rotate(Vector3 axis, float angle, Space relativeTo) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d);
		}

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { return ReferenceEquals(_parent, null) ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public int GetSiblingIndex() { return ReferenceEquals(_parent, null) ? 0 : _parent.children.IndexOf(this); }
		public bool IsChildOf(Transform parent) { return ReferenceEquals(this, parent) || !ReferenceEquals(_parent, null) && _parent.IsChildOf(parent); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (!ReferenceEquals(parent, null) && parent.IsChildOf(this)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = go.activeInHierarchy;
			if (!ReferenceEquals(_parent, null)) _parent.children.Remove(this);
			_parent = parent;
			if (!ReferenceEquals(parent, null))
			{
				parent.children.Add(this);
				go.SetScene(parent.go.sceneRec);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				var s = ReferenceEquals(_parent, null) ? Vector3.one : _parent.lossyScale;
				localScale = new Vector3(Div(scale.x, s.x), Div(scale.y, s.y), Div(scale.z, s.z));
			}
			if (!was && go.activeInHierarchy) Engine.Activate(go);
			else if (was && !go.activeInHierarchy) Engine.Deactivate(go);
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.go.name == part);
				if (ReferenceEquals(t, null)) return null;
			}
			return t;
		}
	}
}

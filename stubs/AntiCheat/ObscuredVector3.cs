// Stands in for Anti-Cheat Toolkit's ObscuredVector3: holds the plain Vector3.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredVector3 : IEquatable<ObscuredVector3>
	{
		/// <summary>
		/// Anti-Cheat Toolkit keeps this value encrypted and checks it for tampering; here it is
		/// plain.
		/// </summary>
		public Vector3 value;

		public static implicit operator ObscuredVector3(Vector3 v) { return new ObscuredVector3 { value = v }; }
		public static implicit operator Vector3(ObscuredVector3 o) { return o.value; }

		public bool Equals(ObscuredVector3 o) { return value.Equals(o.value); }
		public override bool Equals(object o) { return o is ObscuredVector3 && value.Equals(((ObscuredVector3)o).value); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}
}

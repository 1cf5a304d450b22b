// Stands in for Anti-Cheat Toolkit's ObscuredInt: holds the plain int.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
	{
		/// <summary>
		/// Edits to this field go unnoticed, unlike the toolkit's type, which can report them to
		/// ObscuredCheatingDetector.
		/// </summary>
		public int value;

		public static implicit operator ObscuredInt(int v) { return new ObscuredInt { value = v }; }
		public static implicit operator int(ObscuredInt o) { return o.value; }

		public bool Equals(ObscuredInt o) { return value == o.value; }
		public override bool Equals(object o) { return o is ObscuredInt && value == ((ObscuredInt)o).value; }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
		public int CompareTo(ObscuredInt o) { return value.CompareTo(o.value); }
	}
}

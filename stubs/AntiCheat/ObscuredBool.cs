// Stands in for Anti-Cheat Toolkit's ObscuredBool: holds the plain bool.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		/// <summary>
		/// Changing this field trips nothing, unlike the toolkit, which can report altered values
		/// to ObscuredCheatingDetector.
		/// </summary>
		public bool value;

		public static implicit operator ObscuredBool(bool v) { return new ObscuredBool { value = v }; }
		public static implicit operator bool(ObscuredBool o) { return o.value; }

		public bool Equals(ObscuredBool o) { return value == o.value; }
		public override bool Equals(object o) { return o is ObscuredBool && value == ((ObscuredBool)o).value; }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}
}

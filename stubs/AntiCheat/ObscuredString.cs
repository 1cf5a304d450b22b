// Stands in for Anti-Cheat Toolkit's ObscuredString: holds the plain string.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredString : IEquatable<ObscuredString>
	{
		/// <summary>
		/// Nothing reports a changed value here, unlike the toolkit's type, which can alert
		/// ObscuredCheatingDetector.
		/// </summary>
		public string value;

		public int Length { get { return value.Length; } }

		public static implicit operator ObscuredString(string v) { return new ObscuredString { value = v }; }
		public static implicit operator string(ObscuredString o) { return o.value; }

		public bool Equals(ObscuredString o) { return value == o.value; }
		public override bool Equals(object o) { return o is ObscuredString && value == ((ObscuredString)o).value; }
		public override int GetHashCode() { return value == null ? 0 : value.GetHashCode(); }
		public override string ToString() { return value; }
	}
}

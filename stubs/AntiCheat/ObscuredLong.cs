// Stands in for Anti-Cheat Toolkit's ObscuredLong: holds the plain long.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredLong : IEquatable<ObscuredLong>
	{
		/// <summary>
		/// Altering this field raises nothing, unlike the toolkit's type, which can alert
		/// ObscuredCheatingDetector.
		/// </summary>
		public long value;

		public static implicit operator ObscuredLong(long v) { return new ObscuredLong { value = v }; }
		public static implicit operator long(ObscuredLong o) { return o.value; }

		public bool Equals(ObscuredLong o) { return value == o.value; }
		public override bool Equals(object o) { return o is ObscuredLong && value == ((ObscuredLong)o).value; }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}
}

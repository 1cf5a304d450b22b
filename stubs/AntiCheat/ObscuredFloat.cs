// Stands in for Anti-Cheat Toolkit's ObscuredFloat: holds the plain float.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		/// <summary>
		/// No change to this field is reported, unlike the toolkit's type, which can alert
		/// ObscuredCheatingDetector.
		/// </summary>
		public float value;

		public static implicit operator ObscuredFloat(float v) { return new ObscuredFloat { value = v }; }
		public static implicit operator float(ObscuredFloat o) { return o.value; }

		public bool Equals(ObscuredFloat o) { return value.Equals(o.value); }
		public override bool Equals(object o) { return o is ObscuredFloat && value.Equals(((ObscuredFloat)o).value); }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(); }
	}
}

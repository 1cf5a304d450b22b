/*
 * Resistance strength levels from VeryWeak to Immune, with Default first at 0.
 */
using UnityEngine;

public enum ResitanceSetter
{
	Default,
	VeryWeak,
	Weak,
	Strong,
	VeryStrong,
	Immune
}

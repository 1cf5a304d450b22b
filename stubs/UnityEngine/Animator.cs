// Stand-in for Unity's Animator: plays nothing; triggers are recorded in order (readable by tests).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetBool(string name, bool value) { }
		public void SetInteger(string name, int value) { }
		public void SetFloat(string name, float value) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
	}

	public struct AnimatorStateInfo
	{
		public float length;
		public float normalizedTime;
		public bool IsName(string name) { return false; }
	}
}

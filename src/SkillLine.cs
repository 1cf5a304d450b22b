/*
 * Holds a list of skill ids, set per component in the Unity editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillLine : MonoBehaviour {

	public List<SkillId> UnlockedBy; 
}

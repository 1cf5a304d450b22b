/*
 * Stores gold, level and item-name values set in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdminManager : MonoBehaviour 
{
    public int Gold;
    public int Level;
	public List<string> ItemNames = new List<string>();
	
	public void Awake () 
	{
	}


	public void WinFight () 
	{
	}
	
}

/*
 * Looks up world parts by id or by name; Single throws unless exactly one part in the list
 * matches.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class WorldPartManager : Singleton<WorldPartManager>
{

	List<WorldPart> worldPartList = new List<WorldPart>();

	public WorldPart GetWorldPart(WorldPartId id)
	{
		return worldPartList.Where(x => x.Id == id).Single();
	}

	public WorldPart GetWorldPart(string name)
	{
		return worldPartList.Where(x => x.Name == name).Single();
	}

    public void InitWorldParts()
    {
    }
}

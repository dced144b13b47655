// Stand-in for iTween (iTweenPath): a named path of world points, placed in the level by the host, that
// a MoveTo can follow.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	/// <summary>The nodes of the level's path with that name, or null.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		foreach (Component c in Host.LiveComponents())
		{
			iTweenPath path = c as iTweenPath;
			if (path != null && path.pathName == requestedName) return path.nodes.ToArray();
		}
		Debug.Log("iTweenPath: no path named " + requestedName);
		return null;
	}
}

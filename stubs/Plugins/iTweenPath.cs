// Replacement for iTween's path component: a named list of world points placed in a scene.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();

	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	void OnEnable()
	{
		paths[pathName] = this;
	}

	public static Vector3[] GetPath(string requestedName) => paths[requestedName].nodes.ToArray();
}

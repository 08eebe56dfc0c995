using System;
using UnityEngine;

/// <summary>
/// A prefab set in the inspector, cloned under a parent at run time.
/// </summary>
[Serializable]
public class Prefab
{
	[SerializeField]
	GameObject prefab = null;

	public Transform Transform
	{
		get { return prefab.transform; }
	}

	public GameObject CloneAsChildren(Transform parent, CloneMode mode = CloneMode.FollowParent)
	{
		var clone = (GameObject)UnityEngine.Object.Instantiate(prefab, parent, false);
		clone.name = prefab.name;
		switch (mode)
		{
			case CloneMode.FollowParent:
				clone.layer = parent.gameObject.layer;
				break;
		}
		return clone;
	}
}
